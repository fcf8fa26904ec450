/*
 * Runs the list-management screen: it mirrors ThingManager's list into a UIList and handles the
 * clear, export, import, add and reset buttons. Clear, import and reset each show the shared
 * ConfirmationBox and subscribe a pair of handlers to its confirmed and cancelled events.
 * Whichever answer fires unsubscribes both handlers, so a later dialog cannot re-trigger an
 * earlier action. Import keeps the chosen path in a field between the file picker and the
 * confirmation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManageModeScreen : MonoBehaviour
{
	public UIList UIList;
	public ScrollRect ThingListScrollRect;

	/// <summary>
	/// Set by the import picker and read only after the user confirms; only element 0 is used.
	/// </summary>
	private string[] mImportPaths;

	private void Awake()
	{
		// Falls back to a UIList on the same GameObject when none is assigned in the Inspector.
		if (UIList == null)
		{
			UIList = GetComponent<UIList>();
		}
	}

	private void Start()
	{
		FillThingList();
	}

	private void FillThingList()
	{
		// Upcasts each Thing to Data because Fill takes Data items; ConvertAll builds a new list
		// but holds the same Thing instances.
		UIList.Fill(ThingManager.Instance.Things.ConvertAll<Data>((Thing x) =>
		{
			return x;
		}));
	}

	public void RefillThingList()
	{
		FillThingList();
	}

	public void AddToThingList(Thing thing)
	{
		// The row created for the thing is flagged for its initial edit, so cancelling that first
		// edit deletes the new Thing.
		var newItem = (ThingListItem)UIList.Add(thing);
		newItem.SetInitialEdit();
	}

	public void RemoveThingFromList(Thing thing)
	{
		UIList.Delete(thing);
	}
	
	#region Clear List
	public void OnClearListPressed()
	{
		ConfirmationBox.Instance.Show("Are you sure you want to empty the list? You'll lose all changes if you haven't exported your modified list.");
		
		// Subscribing after Show routes either answer to OnClearConfirmed or OnClearCancelled, and
		// both of those remove the two handlers.
		StartListeningToClearConfirmationBox();
	}
	
	private void OnClearConfirmed()
	{
		StopListeningToClearConfirmationBox();
		
		// Deletion goes through ThingManager, which removes each Thing and its row in turn.
		ThingManager.Instance.ClearThingList();
	}

	private void OnClearCancelled()
	{
		StopListeningToClearConfirmationBox();
	}

	private void StartListeningToClearConfirmationBox()
	{
		EventManager.StartListening(ConfirmationBox.Instance.CancelledEvent, OnClearCancelled);
		EventManager.StartListening(ConfirmationBox.Instance.ConfirmedEvent, OnClearConfirmed);
	}
	
	private void StopListeningToClearConfirmationBox()
	{
		EventManager.StopListening(ConfirmationBox.Instance.CancelledEvent, OnClearCancelled);
		EventManager.StopListening(ConfirmationBox.Instance.ConfirmedEvent, OnClearConfirmed);
	}
	#endregion
	
	#region Export List
	public void OnExportListPressed()
	{
		var path = SFB.StandaloneFileBrowser.SaveFilePanel("Export List to File", String.Empty, "MyLittleThings", "xml");
		if (path.Length > 0)
		{
			// Writes ThingManager's current list as XML to the chosen path.
			SaveLoadManager.Instance.ExportThingList(path);
		}
	}
	#endregion

	#region Import List
	public void OnImportListPressed()
	{
		mImportPaths = SFB.StandaloneFileBrowser.OpenFilePanel("Import List from File", String.Empty, "xml", false);
		if (mImportPaths.Length > 0)
		{
			ConfirmationBox.Instance.Show("Are you sure you want to import a list? You'll lose all changes if you haven't exported your modified list.");
		
			StartListeningToImportConfirmationBox();
		}
	}
	
	private void OnImportConfirmed()
	{
		StopListeningToImportConfirmationBox();
		
		// The list is replaced only when the file deserializes into one; a random Thing is then
		// selected from whichever list is current.
		SaveLoadManager.Instance.ImportThingList(mImportPaths[0]);
		ThingManager.Instance.SelectRandomThing();
	}

	private void OnImportCancelled()
	{
		StopListeningToImportConfirmationBox();
	}

	private void StartListeningToImportConfirmationBox()
	{
		EventManager.StartListening(ConfirmationBox.Instance.CancelledEvent, OnImportCancelled);
		EventManager.StartListening(ConfirmationBox.Instance.ConfirmedEvent, OnImportConfirmed);
	}
	
	private void StopListeningToImportConfirmationBox()
	{
		EventManager.StopListening(ConfirmationBox.Instance.CancelledEvent, OnImportCancelled);
		EventManager.StopListening(ConfirmationBox.Instance.ConfirmedEvent, OnImportConfirmed);
	}
	#endregion

	#region Add item
	public void OnAddPressed()
	{
		// Empty text, not accepted, not done, repeating; this constructor also gives the Thing a
		// fresh Guid.
		Thing thing = new Thing(String.Empty, false, false, true);
		ThingManager.Instance.AddToThingList(thing);
		// ThingManager listens for this event and saves state, so the new entry is persisted.
		EventManager.TriggerEvent("ThingListChanged");
		
		AddToThingList(thing);
		ScrollToBottomOfThingList();
		
		// When the list was empty before, there was no current Thing; with this entry as the only
		// item, it becomes the current one.
		ThingManager.Instance.SetCurrentThingIfNull();
	}

	private void ScrollToBottomOfThingList()
	{
		// Forces a layout pass so the ScrollRect accounts for the new row before jumping; a
		// vertical position of 0 is the bottom.
		Canvas.ForceUpdateCanvases();
		ThingListScrollRect.verticalNormalizedPosition = 0.0f;
	}
	#endregion

	#region Reset List
	public void OnResetListPressed()
	{
		ConfirmationBox.Instance.Show("Are you sure you want to reset to the original list? You'll lose all changes if you haven't exported your modified list.");
		StartListeningToResetConfirmationBox();
	}

	private void OnResetConfirmed()
	{
		StopListeningToResetConfirmationBox();

		// The list becomes fresh copies of the original Things, each with a new Guid, and one of
		// them is picked at random.
		ThingManager.Instance.FillListWithOriginalThings();
		ThingManager.Instance.SelectRandomThing();
	}

	private void OnResetCancelled()
	{
		StopListeningToResetConfirmationBox();
	}

	private void StartListeningToResetConfirmationBox()
	{
		EventManager.StartListening(ConfirmationBox.Instance.CancelledEvent, OnResetCancelled);
		EventManager.StartListening(ConfirmationBox.Instance.ConfirmedEvent, OnResetConfirmed);
	}
	
	private void StopListeningToResetConfirmationBox()
	{
		EventManager.StopListening(ConfirmationBox.Instance.CancelledEvent, OnResetCancelled);
		EventManager.StopListening(ConfirmationBox.Instance.ConfirmedEvent, OnResetConfirmed);
	}
	#endregion
}
