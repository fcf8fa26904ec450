/*
 * Moves UI elements to orientation-specific layouts when OrientationTracker reports a change,
 * copying anchored position, size and rotation from a per-orientation RectTransform onto the live
 * one. After each pass it raises a static finished event, so other components such as InfoBox can
 * reread geometry that was just moved.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrientationRectTransformSwapper : MonoBehaviour
{

public List<ObjectToReposition> ObjectsToReposition = new List<ObjectToReposition>();

  public delegate void OrientationRectTransformSwapFinishedEvent();
	public static event OrientationRectTransformSwapFinishedEvent OnOrientationRectTransformSwapFinished;

	void Awake ()
	{
	  OrientationTracker.OnOrientationChanged += SwitchOrientation;
	}

	void SwitchOrientation(OrientationTracker.Orientations newOrientation)
  {
    foreach (ObjectToReposition objToReposition in ObjectsToReposition)
    {
      // The lookup is rebuilt on every change. Each orientation may appear once per entry, since
      // Dictionary.Add throws on a repeat and would abort the remaining entries and the finished
      // event.
      Dictionary<OrientationTracker.Orientations, RectTransform> rectTransformDict = new Dictionary<OrientationTracker.Orientations, RectTransform>();
      foreach (OrientationTransform orientationTransform in objToReposition.OrientationTransforms)
      {
        rectTransformDict.Add(orientationTransform.Orientation, orientationTransform.RectTransform);
      }

      // Entries without a layout for the new orientation are left where they are.
      if (rectTransformDict.ContainsKey(newOrientation))
      {
        objToReposition.OriginalRectTransform.anchoredPosition = rectTransformDict[newOrientation].anchoredPosition;
        objToReposition.OriginalRectTransform.sizeDelta = rectTransformDict[newOrientation].sizeDelta;
        objToReposition.OriginalRectTransform.eulerAngles = rectTransformDict[newOrientation].eulerAngles;
      }
    }

    if (OnOrientationRectTransformSwapFinished != null)
    {
      OnOrientationRectTransformSwapFinished();
    }
  }

	void OnDestroy()
	{
		OrientationTracker.OnOrientationChanged -= SwitchOrientation;
	}

  [System.Serializable]
	public struct ObjectToReposition
	{
    public RectTransform OriginalRectTransform;
    public List<OrientationTransform> OrientationTransforms;
	}

	[System.Serializable]
	public struct OrientationTransform
	{
		public OrientationTracker.Orientations Orientation;
		public RectTransform RectTransform;
	}
}
