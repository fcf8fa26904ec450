/*
 * Shows or hides configured objects whenever OrientationTracker reports an orientation change.
 * Objects whose DisabledPlatforms list holds the new orientation are deactivated, and all others
 * are reactivated. Only changes raised after this Awake subscribes are applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrientationObjectDisabler : MonoBehaviour
{

	public List<ObjectToDisable> ObjectsToDisable = new List<ObjectToDisable>();

	void Awake()
	{
		OrientationTracker.OnOrientationChanged += SwitchOrientation;
	}

		void SwitchOrientation(OrientationTracker.Orientations newOrientation)
	{
      for (int i = 0; i < ObjectsToDisable.Count; i++)
		{
			if (ObjectsToDisable[i].DisabledPlatforms.Contains(newOrientation))
			{
				ObjectsToDisable[i].GameObject.SetActive(false);
			}
			else
			{
				ObjectsToDisable[i].GameObject.SetActive(true);
			}
		}
	}

	void OnDestroy()
	{
		OrientationTracker.OnOrientationChanged -= SwitchOrientation;
	}

	[System.Serializable]
	public struct ObjectToDisable
	{
		public GameObject GameObject;
		public List<OrientationTracker.Orientations> DisabledPlatforms;
	}
}
