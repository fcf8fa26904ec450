/*
 * Applies a platform-specific layout once in Awake. For each entry, it copies anchored position,
 * size and rotation from the RectTransform listed for the current platform onto the live one.
 * Awake sets the platform to Mobile, so only Mobile layouts are applied, and entries without one
 * keep their layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerPlatformRectTransformSwapper : MonoBehaviour
{
    public enum Platforms
    {
        Desktop,
        Mobile
    }
    private Platforms mCurrentPlatform;

    public List<ObjectToReposition> ObjectsToReposition = new List<ObjectToReposition>();

    void Awake()
    {
        mCurrentPlatform = Platforms.Mobile;

		    foreach (ObjectToReposition objToReposition in ObjectsToReposition)
        {
            // Each platform may appear once per entry; Dictionary.Add throws on a repeat, which
            // stops the rest of Awake.
            Dictionary<Platforms, RectTransform> rectTransformDict = new Dictionary<Platforms, RectTransform>();
            foreach (PlatformTransform platformTransform in objToReposition.PlatformTransforms)
            {
                rectTransformDict.Add(platformTransform.Platform, platformTransform.RectTransform);
            }

            if (rectTransformDict.ContainsKey(mCurrentPlatform))
            {
                objToReposition.OriginalRectTransform.anchoredPosition = rectTransformDict[mCurrentPlatform].anchoredPosition;
                objToReposition.OriginalRectTransform.sizeDelta = rectTransformDict[mCurrentPlatform].sizeDelta;
                objToReposition.OriginalRectTransform.eulerAngles = rectTransformDict[mCurrentPlatform].eulerAngles;
            }
        }
    }

    [System.Serializable]
    public struct ObjectToReposition
    {
        public RectTransform OriginalRectTransform;
        public List<PlatformTransform> PlatformTransforms;
    }

    [System.Serializable]
    public struct PlatformTransform
    {
        public Platforms Platform;
        public RectTransform RectTransform;
    }
}
