using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThingListItem : UIListItem
{
	public Text Text;
	public InputField InputField;
	public GameObject ViewModeObjects;
	public GameObject EditModeObjects;
	public GameObject RepeatOnObject;
	public GameObject RepeatOffObject;
	
	private Thing mThing;
	private bool initialEdit;

	/// <summary>
	/// A row whose label is empty when it wakes opens straight into edit mode.
	/// </summary>
	public void Awake()
	{
		if (Text.text == string.Empty)
		{
			EnterEditMode();
		}
	}

	public void SetInitialEdit()
	{
		initialEdit = true;
	}

	public override void SetData(Data data)
	{
		mThing = (Thing) data;
		Text.text = mThing.Text;
		SetRepeatToggleVisual();
	}

	#region Edit
	public void EnterEditMode()
	{
		InputField.text = Text.text;

		ViewModeObjects.SetActive(false);
		EditModeObjects.SetActive(true);

		InputField.Select();
		// The caret move waits until the end of the frame, so it runs after the field has been
		// selected.
		StartCoroutine(MoveCaretToEnd());
	}

	IEnumerator MoveCaretToEnd()
	{
		yield return new WaitForEndOfFrame();
		InputField.MoveTextEnd(false);
	}

	public void ExitEditMode(bool editSuccessful)
	{
		if (editSuccessful)
		{
			// The model is updated first; that raises the list-changed event and refreshes the
			// main screen if this thing is current.
			ThingManager.Instance.SetThingText(mThing, InputField.text);
			Text.text = InputField.text;
		}

		//The initial edit flag is used as a mechanism to delete a thing when the user cancels the edit on it. If the user deletes the initial
		//placeholder text, the thing ends up empty. The intended behavior is that cancelling leaves the old text intact. The initial
		//edit flag enables deleting the thing if and only if it is a newly added thing and empty is not a desirable state.
		if (initialEdit && !editSuccessful)
		{
			DeleteSelf();
		}
		else
		{
			ViewModeObjects.SetActive(true);
			EditModeObjects.SetActive(false);
		}

		// Cleared on every exit, so cancelling any later edit keeps the thing.
		initialEdit = false;
	}

	public void OnEditPressed()
	{
		EnterEditMode();
	}

	public void OnEditDonePressed()
	{
		ExitEditMode(true);
	}

	public void OnEditCancelPressed()
	{
		ExitEditMode(false);
	}
	#endregion

	#region Repeat
	public void OnRepeatTogglePressed()
	{
		ThingManager.Instance.SetThingToRepeat(mThing, !mThing.Repeat);
		SetRepeatToggleVisual();
	}

	void SetRepeatToggleVisual()
	{
		RepeatOffObject.SetActive(!mThing.Repeat);
		RepeatOnObject.SetActive(mThing.Repeat);
	}
	#endregion

	#region Delete
	/// <summary>
	/// Only asks for confirmation here. The base delete runs inside DeleteSelf after confirmation,
	/// or after a cancelled first edit.
	/// </summary>
	public override void OnDeletePressed()
	{
		ConfirmationBox.Instance.Show("Are you sure you want to delete this suggestion?");

		StartListeningToConfirmationBox();
	}

	public void OnDeleteConfirmed()
	{
		StopListeningToConfirmationBox();

		DeleteSelf();
	}

	void DeleteSelf()
	{
		base.OnDeletePressed();

		ThingManager.Instance.DeleteThing(mThing);
		// Immediate destroy removes the row at once, not at the end of the frame. Nothing may
		// touch this component afterwards.
		DestroyImmediate(gameObject);
	}
	
	public void OnDeleteCancelled()
	{
		StopListeningToConfirmationBox();
	}

	private void StartListeningToConfirmationBox()
	{
		EventManager.StartListening(ConfirmationBox.Instance.CancelledEvent, OnDeleteCancelled);
		EventManager.StartListening(ConfirmationBox.Instance.ConfirmedEvent, OnDeleteConfirmed);
	}
	
	private void StopListeningToConfirmationBox()
	{
		EventManager.StopListening(ConfirmationBox.Instance.CancelledEvent, OnDeleteCancelled);
		EventManager.StopListening(ConfirmationBox.Instance.ConfirmedEvent, OnDeleteConfirmed);
	}
	#endregion
}
