/*
 * Persists the app in two ways: XML import and export of the Thing list, and a blob save of
 * AppState (the list, the current Thing's Guid and the reset target time). LoadState and SaveState
 * build the file path from the persistent data path plus SaveDataPath, so SetPersistentDataPath
 * must run first; ThingManager does this in its Awake. The first instance becomes the static
 * Instance, and any later one destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveLoadManager : MonoBehaviour
{
	[Serializable]
	public struct AppState
	{
		public List<Thing> Things;
		public Guid CurrentThingGuid;
		public DateTime TargetTime;
	}

	[SerializeField]
	[HideInInspector]
	private string mSaveDataPath;
	/// <summary>
	/// File name appended to the persistent data path; it is serialized but hidden in the
	/// Inspector, and SaveState writes nothing while it is empty.
	/// </summary>
	public string SaveDataPath { get { return mSaveDataPath; } set { mSaveDataPath = value; } }
	private string mPersistentDataPath;

	public static SaveLoadManager Instance;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void SetPersistentDataPath()
	{
		mPersistentDataPath = Application.persistentDataPath;
	}

	#region Export
	public void ExportThingList(string path)
	{
		ExportThingList(ThingManager.Instance.Things, path);
	}

	public void ExportThingList(List<Thing> things, string path)
	{
		SaveLoadUtility.SaveDataToXml(things, path);
	}
	#endregion

	#region Import
	public bool ImportThingList(string path)
	{
		var list = SaveLoadUtility.LoadDataFromXml<List<Thing>>(path) as List<Thing>;
		if (list != null)
		{
			// GuidString is ignored by XML serialization, so after loading it is rebuilt from each
			// Guid.
			SetGuidStrings(list);
			ThingManager.Instance.SetThingList(list);
			return true;
		}

		// Returns false and leaves the current list untouched when the file does not deserialize
		// to a List<Thing>.
		return false;
	}

	private void SetGuidStrings(List<Thing> thingList)
	{
		foreach (var thing in thingList)
		{
			thing.GuidString = thing.Guid.ToString();
		}
	}
	#endregion

	#region Load / Save State
	public void LoadState()
	{
		var appState = new AppState();
		var currentThingGuid = Guid.Empty;
		
		var stateSuccessfullyLoaded = false;

		// A null result means no usable save, so first use is flagged and the original list is
		// loaded instead.
		var loadedState = SaveLoadUtility.LoadDataFromBlob<AppState>(mPersistentDataPath + mSaveDataPath);
		if (loadedState != null)
		{
			appState = (AppState)loadedState;
			stateSuccessfullyLoaded = true;

			if (appState.Things != null)
			{
				ThingManager.Instance.SetThingList(appState.Things);
			}

			currentThingGuid = appState.CurrentThingGuid;

			ThingManager.Instance.SetTargetTime(appState.TargetTime);
		}
		else
		{
			Debug.Log("Save file not found or not valid.");
			ThingManager.Instance.SetFirstUse(true);
		}

		if (!stateSuccessfullyLoaded)
		{
			ThingManager.Instance.FillListWithOriginalThings();
		}

		// Guid.Empty means no current Thing was saved or no save loaded; either way a random Thing
		// is selected.
		if (currentThingGuid != Guid.Empty)
		{
			var currentThing = ThingManager.Instance.GetThingWithGuid(currentThingGuid);
			if (currentThing != null)
			{
				// It's important to *not* start the daily timer here (only when explicitly selecting a thing) so that we never reset the timer of a loaded thing.
				ThingManager.Instance.SelectThing(currentThing, false);
			}
			else
			{
				Debug.LogError("Current thing is not present in thing list. Selecting random.");
				ThingManager.Instance.SelectRandomThing();
			}
		}
		else
		{
			ThingManager.Instance.SelectRandomThing();
		}
	}

	public void SaveState(Thing currentThing, List<Thing> things, DateTime targetTime)
	{
		if (mSaveDataPath.Length > 0)
		{
			var state = new AppState();
			state.Things = things;

			// Guid.Empty records that there was no current Thing, and LoadState reads it as a
			// request to pick at random.
			state.CurrentThingGuid = Guid.Empty;
			if (currentThing != null)
			{
				state.CurrentThingGuid = currentThing.Guid;
			}

			state.TargetTime = targetTime;

			// The directory is created before writing so the very first save has a folder to go
			// into.
			SaveLoadUtility.CreateDirectory(mPersistentDataPath);
			SaveLoadUtility.SaveDataToBlob(state, mPersistentDataPath + mSaveDataPath);
		}
	}
	#endregion
}
