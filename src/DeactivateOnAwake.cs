/*
 * Deactivates its own GameObject in Awake, so an object left active in the scene starts hidden.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour
{
	void Awake ()
  {
    gameObject.SetActive(false);
  }
}
