/*
 * Owns the Thing list and the current Thing, reached through the static Instance. On Awake it
 * restores the original list's Guids and loads saved state, which fills Things and selects a
 * current Thing. Start subscribes to ThingListChanged so that every list change saves state.
 * Selecting, completing or accepting a Thing saves and refreshes the main screen. Update watches
 * DailyResetTimer; when it is up, OnNewDay either resets the current Thing and picks another, or
 * deletes it if it is done and not repeating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThingManager : MonoBehaviour
{
	public static ThingManager Instance = null;
	
	public MainModeScreen MainModeScreen;
	public ManageModeScreen ManageModeScreen;
	/// <summary>
	/// Template list; FillListWithOriginalThings copies these entries with new Guids instead of
	/// using them directly.
	/// </summary>
	public List<Thing> OriginalThings = new List<Thing>();
	public Timer DailyResetTimer = new Timer();
	public List<Thing> Things = new List<Thing>();
	public string ThingListChangedEvent = "ThingListChanged";
	private Thing mCurrentThing;
	private bool mFirstUse;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			// LoadState reads a file under the persistent path, so that path is set first.
			SaveLoadManager.Instance.SetPersistentDataPath();
			LoadOriginalThingListGuids();
			SaveLoadManager.Instance.LoadState();
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	void LoadOriginalThingListGuids()
	{
		for (int i = 0; i < OriginalThings.Count; i++)
		{
			// Entries configured with only a GuidString get their Guid parsed from it; the Guid
			// constructor throws if the string is not a valid Guid.
			if (OriginalThings[i].Guid == Guid.Empty)
			{
				OriginalThings[i].Guid = new Guid(OriginalThings[i].GuidString);
			}
		}
	}

	private void Start()
	{
		EventManager.StartListening(ThingListChangedEvent, OnThingListChanged);

		// LoadState set mFirstUse during Awake when no save loaded, so the welcome box shows once
		// per such launch.
		if (mFirstUse)
		{
			InfoBox.Instance.Show(InfoBox.ContentSets.Welcome);
			mFirstUse = false;
		}
	}

	private void Update()
	{
		// Needs a current Thing, so while the list is empty the timer never starts a new day.
		if (mCurrentThing != null && DailyResetTimer.IsUp())
		{
			OnNewDay();
		}
	}

	private void OnDestroy()
	{
		EventManager.StopListening(ThingListChangedEvent, OnThingListChanged);
	}

	public void SelectRandomThing()
	{
		if (Things.Count > 0)
		{
			var thingIndex = 0;
			Thing thing;
			// Redraws until a Thing other than the current one comes up; with a single Thing, that
			// Thing is accepted. Example: with Count 3 and the current Thing at index 1, every
			// roll of 1 repeats the loop.
			do
			{
				// The integer Random.Range excludes the maximum, so the index runs from 0 to
				// Count-1.
				thingIndex = UnityEngine.Random.Range(0, Things.Count);

				thing = Things[thingIndex];

			} while (thing == mCurrentThing && Things.Count > 1);

			// An explicit selection restarts the daily timer.
			SelectThing(thing, true);
		}
		else
		{
			// With an empty list the current Thing is cleared, the state is saved and the screen
			// shows no Thing.
			mCurrentThing = null;

			SaveLoadManager.Instance.SaveState(mCurrentThing, Things, DailyResetTimer.TargetTime);
			MainModeScreen.SetCurrentThingUI(mCurrentThing);
		}
	}

	public void SelectThing(Thing thing, bool startTimer)
	{
		mCurrentThing = thing;
		if (startTimer)
		{
			DailyResetTimer.Start();
		}

		SaveLoadManager.Instance.SaveState(mCurrentThing, Things, DailyResetTimer.TargetTime);
		MainModeScreen.SetCurrentThingUI(mCurrentThing);
	}

	public void DeleteCurrentThing()
	{
		DeleteThing(mCurrentThing);
	}

	public void DeleteThing(Thing thing)
	{
		Things.Remove(thing);
		// The event saves the shorter list; if the deleted Thing was current, a replacement is
		// picked, which saves again.
		EventManager.TriggerEvent("ThingListChanged");
		ManageModeScreen.RemoveThingFromList(thing);

		if (mCurrentThing == thing)
		{
			SelectRandomThing();
		}
	}

	public void OnNewDay()
	{
		// Example: Repeat false and Done true removes the Thing. Repeat true, or Done false,
		// clears both flags, keeps the Thing and picks another.
		if (mCurrentThing.Repeat || !mCurrentThing.Done)
		{
			mCurrentThing.Done = false;
			mCurrentThing.Accepted = false;

			SelectRandomThing();
		}
		else
		{
			DeleteThing(mCurrentThing);
		}
	}

	private void RefillThingListUI()
	{
		if (ManageModeScreen != null)
		{
			ManageModeScreen.RefillThingList();
		}
	}

	/// <summary>
	/// Builds new repeating Things from plain text, each with its own Guid. It saves directly, and
	/// outside play mode it skips the event and the UI refresh.
	/// </summary>
	public void SetThingList(List<string> stringList)
	{
		Things.Clear();
		for (var i = 0; i < stringList.Count; i++)
		{
			Things.Add(new Thing(stringList[i], false, false, true));
		}

		OnThingListChanged();

		if (Application.isPlaying)
		{
			EventManager.TriggerEvent("ThingListChanged");
			RefillThingListUI();
		}
	}

	public void SetThingList(List<Thing> thingList)
	{
		// Adopts the passed list instance as is rather than copying it.
		Things = thingList;

		EventManager.TriggerEvent("ThingListChanged");
		RefillThingListUI();
	}

	public void SetThingText(Thing thing, string newText)
	{
		thing.Text = newText;

		EventManager.TriggerEvent("ThingListChanged");

		if (thing == mCurrentThing)
		{
			MainModeScreen.SetCurrentThingUI(mCurrentThing);
		}
	}
	
	public void SetThingToRepeat(Thing thing, bool repeat)
	{
		thing.Repeat = repeat;

		EventManager.TriggerEvent("ThingListChanged");
	}

	private void OnThingListChanged()
	{
		SaveLoadManager.Instance.SaveState(mCurrentThing, Things, DailyResetTimer.TargetTime);
	}

	public Thing GetThingWithGuid(Guid guid)
	{
		for (int i = 0; i < Things.Count; i++)
		{
			if (Things[i].Guid == guid)
			{
				return Things[i];
			}
		}

		return null;
	}

	#region Reset list
	public void FillListWithOriginalThings()
	{
		var things = new List<Thing>();
		for (int i = 0; i < OriginalThings.Count; i++)
		{
			things.Add(new Thing(OriginalThings[i]));
		}

		SetThingList(things);
	}

	public void ClearThingList()
	{
		// Iterates backwards because DeleteThing removes from Things. Each deletion also drops
		// that Thing's row, and deleting the current Thing reselects, so the current Thing is null
		// once the list is empty.
		for (int i = Things.Count - 1; i >= 0; i--)
		{
			DeleteThing(Things[i]);
		}
	}
	#endregion

	public void SetCurrentThingIfNull()
	{
		if (mCurrentThing == null)
		{
			SelectRandomThing();
		}
	}

	/// <summary>
	/// Only appends; the caller fires ThingListChanged and updates the UI.
	/// </summary>
	public void AddToThingList(Thing thing)
	{
		Things.Add(thing);
	}

	public void SetCurrentThingDone(bool done)
	{
		mCurrentThing.Done = done;
		MainModeScreen.SetCurrentThingUI(mCurrentThing);

		SaveLoadManager.Instance.SaveState(mCurrentThing, Things, DailyResetTimer.TargetTime);
	}

	public void SetCurrentThingAccepted(bool accepted)
	{
		mCurrentThing.Accepted = accepted;
		MainModeScreen.SetCurrentThingUI(mCurrentThing);

		SaveLoadManager.Instance.SaveState(mCurrentThing, Things, DailyResetTimer.TargetTime);
	}

	public void SetFirstUse(bool firstUse)
	{
		mFirstUse = firstUse;
	}

	public void SetTargetTime(DateTime targetTime)
	{
		// LoadState calls this so a loaded Thing keeps its remaining time instead of restarting
		// the timer.
		DailyResetTimer.TargetTime = targetTime;
	}
}
