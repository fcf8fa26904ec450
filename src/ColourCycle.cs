/*
 * Animates an Outline's effect colour by sweeping one RGB channel at a time between 0 and 1 while
 * running. Each frame, Update calls SetCurrentValue to advance the value and then
 * ApplyCurrentValue to write it into the working colour and the Outline. Go captures the starting
 * colour, and Stop restores the colour captured by the first Go.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColourCycle : MonoBehaviour
{
  public Outline Outline;

  /// <summary>
  /// Channel units per second, so at 1 a sweep from 0 to 1 takes about one second and at 2 about
  /// half a second.
  /// </summary>
  public float Speed = 1.0f;
  public bool GoOnStart = true;

  private enum ColourValues
  {
    R,
    G,
    B
  }

  private Color mOriginalColour;
  private Color mCurrentColor;
  private ColourValues mCurrentlyModifyingColourValue;
  private float mCurrentValue;
  private bool mIncreasing = true;
  private bool mRunning;

  void Start ()
  {
    if (GoOnStart)
    {
      Go();
    }
  }

  void Update ()
  {
    if (mRunning)
    {
      SetCurrentValue();
      ApplyCurrentValue();
    }
  }

  private void SetCurrentValue()
  {
    // Reaching either bound clamps the value, moves to the next channel and reverses the
    // direction. That gives six sweeps before the pattern repeats: R up, G down, B up, R down, G
    // up, B down.
    if (mIncreasing)
    {
      mCurrentValue += Time.deltaTime * Speed;
      if (mCurrentValue > 1.0f)
      {
        mCurrentValue = 1.0f;
        NextColourValue();
      }
    }
    else
    {
      mCurrentValue -= Time.deltaTime * Speed;
      if (mCurrentValue < 0.0f)
      {
        mCurrentValue = 0.0f;
        NextColourValue();
      }
    }
  }

  private void ApplyCurrentValue()
  {
    switch (mCurrentlyModifyingColourValue)
    {
      case ColourValues.R:
      default:
        mCurrentColor.r = mCurrentValue;
        break;
      case ColourValues.G:
        mCurrentColor.g = mCurrentValue;
        break;
      case ColourValues.B:
        mCurrentColor.b = mCurrentValue;
        break;
    }
    Outline.effectColor = mCurrentColor;
  }

  private void NextColourValue()
  {
    switch (mCurrentlyModifyingColourValue)
    {
      case ColourValues.R:
      default:
        mCurrentlyModifyingColourValue = ColourValues.G;
        break;
      case ColourValues.G:
        mCurrentlyModifyingColourValue = ColourValues.B;
        break;
      case ColourValues.B:
        mCurrentlyModifyingColourValue = ColourValues.R;
        break;
    }

    mIncreasing = !mIncreasing;
  }

  /// <summary>
  /// Captures the colour to restore in Stop; while running, Go keeps the colour captured first.
  /// </summary>
  public void Go()
  {
    if (!mRunning)
    {
      mOriginalColour = Outline.effectColor;
    }
    mCurrentColor = Outline.effectColor;
    mRunning = true;
  }

  public void Stop()
  {
    if (mRunning)
    {
      Outline.effectColor = mOriginalColour;
      mRunning = false;
    }
  }
}
