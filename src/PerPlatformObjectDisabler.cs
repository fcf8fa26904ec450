/*
 * Deactivates configured objects once in Awake when their DisabledPlatforms list contains the
 * current platform. Awake sets that platform to Mobile, so only entries listing Mobile are hidden,
 * and no object is reactivated here.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerPlatformObjectDisabler : MonoBehaviour
{
    public enum Platforms
    {
        Desktop,
        Mobile
    }
    private Platforms mCurrentPlatform;

    public List<ObjectToDisable> ObjectsToDisable = new List<ObjectToDisable>();

    void Awake()
    {
        mCurrentPlatform = Platforms.Mobile;

        for (int i = 0; i < ObjectsToDisable.Count; i++)
        {
            if (ObjectsToDisable[i].DisabledPlatforms.Contains(mCurrentPlatform))
            {
                ObjectsToDisable[i].GameObject.SetActive(false);
            }
        }
    }

    [System.Serializable]
    public struct ObjectToDisable
    {
        public GameObject GameObject;
        public List<Platforms> DisabledPlatforms;
    }
}
