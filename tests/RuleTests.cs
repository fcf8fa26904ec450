/*
 * Checks the rules that the app's jobs rest on, some of them without a scene: the Timer's two
 * kinds of target, loading an unreadable or inconsistent saved state, ListImporter's plain-text
 * import, and UIUtility's dropdown fill. This class builds no scene in a constructor, so tests
 * that need the app write their files into DataPath and then call Start themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the daily timer, loading the saved state, and the list helpers.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void TimerTargetsATimeOfDayTomorrowOrHoursFromNow()
	{
		var timer = new Timer { TargetTimeType = Timer.TargetTimeTypes.TimeOfDayTomorrow, TimeOfDayTomorrowHours = 7.5f };
		// A timer that was never started counts as up.
		Assert.True(timer.IsUp());
		timer.Start();
		// TimeOfDayTomorrow aims at midnight tomorrow plus the hours: 7.5 gives 07:30 tomorrow.
		Assert.Equal(DateTime.Today.AddDays(1).AddHours(7.5), timer.TargetTime);
		Assert.False(timer.IsUp());

		timer = new Timer { TargetTimeType = Timer.TargetTimeTypes.TimeFromNow, HoursFromNow = 2f };
		timer.Start();
		// The range allows up to a minute of slack, because Start read the clock before this
		// assertion does.
		Assert.InRange(timer.TargetTime, DateTime.Now.AddHours(2).AddMinutes(-1), DateTime.Now.AddHours(2));
		timer.TargetTime = DateTime.Now.AddSeconds(-1);
		Assert.True(timer.IsUp());
	}

	[Fact]
	public void AnUnreadableSaveStartsAfreshWithTheOriginals()
	{
		// An unreadable state.dat must not stop the start: the eight originals and the welcome
		// appear as on a first launch.
		File.WriteAllText(DataPath + "/state.dat", "not a save");
		Start();
		Assert.Equal(8, ThingTexts.Count);
		Assert.True(Shown("WelcomeContent"));
		Assert.Contains(TaskText, ThingTexts);
	}

	[Fact]
	public void ASavedCurrentThingMissingFromTheListPicksOneFromTheList()
	{
		// A fresh Guid matches no saved entry, so the app must choose from the saved list, and no
		// InfoBox opens.
		var state = new SaveLoadManager.AppState
		{
			Things = new List<Thing> { new Thing("Saved one", false, false, true), new Thing("Saved two", false, false, true) },
			CurrentThingGuid = Guid.NewGuid(),
			TargetTime = DateTime.Now.AddHours(5),
		};
		SaveLoadUtility.SaveDataToBlob(state, DataPath + "/state.dat");
		Start();
		Assert.Equal(new[] { "Saved one", "Saved two" }, ThingTexts);
		Assert.Contains(TaskText, ThingTexts);
		Assert.False(Shown("InfoBox"));
	}

	[Fact]
	public void ImportStringListGivesTheLinesInOrder_NullForAnEmptyOrMissingPath()
	{
		var path = Path.Combine(DataPath, "list.txt");
		File.WriteAllLines(path, new[] { "First", "Second" });
		// Each line becomes one entry, in order; an empty path and a missing file both give null.
		Assert.Equal(new[] { "First", "Second" }, ListImporter.ImportStringList(path));
		Assert.Null(ListImporter.ImportStringList(string.Empty));
		Assert.Null(ListImporter.ImportStringList(path + ".missing"));
	}

	[Fact]
	public void FillDropdownWithEnumReplacesTheOptionsWithTheNamesInOrder()
	{
		var dropdown = new UnityEngine.GameObject("Dropdown").AddComponent<Dropdown>();
		dropdown.options.Add(new Dropdown.OptionData("Old"));
		// The Old option must be gone, replaced by the enum's names in the order Main, Manage.
		UIUtility.FillDropdownWithEnum(dropdown, typeof(ModeManager.Modes));
		Assert.Equal(new[] { "Main", "Manage" }, dropdown.options.Select(o => o.text));
	}

	[Fact]
	public void ImportedStringListReplacesTheListAndRefillsTheRows()
	{
		Start();
		var path = Path.Combine(DataPath, "list.txt");
		File.WriteAllLines(path, new[] { "Plain one", "Plain two" });
		ThingManager.Instance.SetThingList(ListImporter.ImportStringList(path));
		Assert.Equal(new[] { "Plain one", "Plain two" }, ThingTexts);
		Assert.Equal(new[] { "Plain one", "Plain two" }, RowTexts);
		// Entries read from plain text repeat and are neither done nor accepted.
		Assert.True(ThingManager.Instance.Things.All(t => t.Repeat && !t.Done && !t.Accepted));
	}
}
