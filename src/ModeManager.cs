/*
 * Switches between two screens by activating one root object and deactivating the other, and
 * records the chosen mode in CurrentMode.
 */
using UnityEngine;

public class ModeManager : MonoBehaviour
{
	public enum Modes
	{
		Main,
		Manage
	}

	public Modes CurrentMode;
	public GameObject MainModeObjects;
	public GameObject ManageModeObjects;

	private void SwitchModes(Modes mode)
	{
		CurrentMode = mode;
		switch (CurrentMode)
		{
			case Modes.Main:
			// Any value other than Manage falls back to the main screen.
			default:
				MainModeObjects.SetActive(true);
				ManageModeObjects.SetActive(false);
				break;
			case Modes.Manage:
				MainModeObjects.SetActive(false);
				ManageModeObjects.SetActive(true);
				break;
		}
	}

	public void OnManageModeButtonPressed()
	{
		SwitchModes(Modes.Manage);
	}

	public void OnMainModeButtonPressed()
	{
		SwitchModes(Modes.Main);
	}
}
