/*
 * Classifies the screen as landscape or portrait and broadcasts a static event when that changes.
 * Awake raises the starting orientation, so subscribers added later miss it. After that, Unity's
 * dimension-change callback re-checks Screen.orientation and raises the event only on a real
 * switch.
 */
using UnityEngine;

public class OrientationTracker : MonoBehaviour
{
		public delegate void OrientationChangedEvent(Orientations orientation);
		public static event OrientationChangedEvent OnOrientationChanged;

    public enum Orientations
    {
        Landscape,
        Portrait
    }
    private Orientations mCurrentOrientation;

    void Awake ()
    {
        // Screen orientations other than these four raise nothing here, leaving
        // mCurrentOrientation at its default, Landscape.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            SwitchOrientation(Orientations.Landscape);
        }
        else if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            SwitchOrientation(Orientations.Portrait);
        }
    }

    void Update ()
    {

    }

    protected void OnRectTransformDimensionsChange()
    {
        // Comparing with the stored orientation keeps repeated resizes within one orientation from
        // firing again.
        if (mCurrentOrientation == Orientations.Portrait)
        {
            if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                SwitchOrientation(Orientations.Landscape);
            }
        }
        else if (mCurrentOrientation == Orientations.Landscape)
        {
            if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
              SwitchOrientation(Orientations.Portrait);
            }
        }
    }

    void SwitchOrientation(Orientations newOrientation)
    {
      mCurrentOrientation = newOrientation;
      if (OnOrientationChanged != null)
      {
        OnOrientationChanged(newOrientation);
      }
    }
}
