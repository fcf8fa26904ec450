/*
 * Handles the shared info and instructions buttons by opening the InfoBox singleton with a content
 * set, where the instructions follow the ModeManager's current mode.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{
  public ModeManager ModeManager;

	public void OnInfoButtonPressed()
  {
    InfoBox.Instance.Show(InfoBox.ContentSets.General);
  }

  public void OnInstructionsButtonPressed()
  {
    InfoBox.ContentSets infoBoxContent = InfoBox.ContentSets.MainModeInstructions;
    // Manage mode shows its own instructions, and any other mode falls back to the main ones.
    switch (ModeManager.CurrentMode)
    {
      case ModeManager.Modes.Main:
      default:
      infoBoxContent = InfoBox.ContentSets.MainModeInstructions;
      break;
      case ModeManager.Modes.Manage:
      infoBoxContent = InfoBox.ContentSets.ManageModeInstructions;
      break;
    }
    InfoBox.Instance.Show(infoBoxContent);
  }
}
