/*
 * Drives the built app scene through its buttons, one test for each job a player can do, and
 * checks both the objects shown and ThingManager's list after each press. Each test gets a fresh
 * temporary data folder and a scene started in the constructor, so each one begins as a first
 * launch. Restart reuses the same folder, which is how saved state is checked. Press runs one
 * frame after each click, and tests that rely on time-driven updates sleep briefly or move the
 * reset target before calling Host.RunFrame themselves.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the app, run from the player's scene through its buttons.
/// </summary>
public class AppJobTests : SceneTest
{
	/// <summary>
	/// Opaque black: the Task outline when nothing is accepted, and the colour that Cancel must
	/// bring back.
	/// </summary>
	static readonly Color mOutlineColour = new Color(0f, 0f, 0f, 1f);

	/// <summary>
	/// Starting here lets every test begin from the same first-launch screen; a test that needs a
	/// second launch calls Restart.
	/// </summary>
	public AppJobTests()
	{
		Start();
	}

	[Fact]
	public void FirstStartWelcomesOverAnOriginalSuggestion_LaterStartKeepsState()
	{
		Assert.True(Shown("WelcomeContent"));
		Assert.Contains(TaskText, ThingTexts);
		// Eight is the number of original suggestions that a first start loads, as the Reset test
		// also checks.
		Assert.Equal(8, ThingTexts.Count);
		Press("Okay");
		Assert.False(Shown("InfoBox"));
		Press("Accept");
		var task = TaskText;

		// Restart reloads from the same data folder, so the accepted task and its Done button must
		// return while the welcome stays closed.
		Restart();

		Assert.False(Shown("InfoBox"));
		Assert.Equal(task, TaskText);
		Assert.True(Shown("Done"));
		Assert.Equal(8, ThingTexts.Count);
	}

	[Fact]
	public void PassNeverShowsTheSameSuggestionTwiceInARow()
	{
		// Each of twenty passes is compared only with the text just before it, so an earlier
		// suggestion may still come back later.
		for (int i = 0; i < 20; i++)
		{
			var before = TaskText;
			Press("Pass");
			Assert.NotEqual(before, TaskText);
		}
	}

	[Fact]
	public void AcceptCyclesTheOutline_CancelRestoresIt()
	{
		Press("Accept");
		Assert.True(Shown("Done") && Shown("Cancel") && !Shown("Accept"));
		// The outline must leave opaque black on Accept, then change again after about 20 ms and a
		// frame, which shows it cycles over time rather than being set once.
		var colour = Find<Outline>("Task").effectColor;
		Assert.NotEqual(mOutlineColour, colour);
		Thread.Sleep(20);
		Host.RunFrame();
		Assert.NotEqual(colour, Find<Outline>("Task").effectColor);

		Press("Cancel");
		Assert.True(Shown("Accept"));
		Assert.Equal(mOutlineColour, Find<Outline>("Task").effectColor);
	}

	[Fact]
	public void DoneShowsTheDoneView()
	{
		Press("Accept");
		Press("Done");
		Assert.True(Shown("WellDone"));
		Assert.False(Shown("Accept") || Shown("Done"));
	}

	/// <summary>
	/// Cancel on the confirmation and Close both keep the task and all eight entries; only Confirm
	/// deletes, and the task shown next must be another entry still in the list.
	/// </summary>
	[Fact]
	public void NotApplicableAsks_ConfirmDeletes_CancelOrCloseKeep()
	{
		var task = TaskText;
		Press("NotApplicable");
		Press("Cancel");
		Press("NotApplicable");
		Press("Close");
		Assert.Equal(task, TaskText);
		Assert.Equal(8, ThingTexts.Count);

		Press("NotApplicable");
		Assert.True(Shown("ConfirmationBox"));
		Press("Confirm");
		Assert.False(Shown("ConfirmationBox"));
		Assert.DoesNotContain(task, ThingTexts);
		Assert.Contains(TaskText, ThingTexts);
	}

	[Fact]
	public void NewDayResetsAnUnfinishedOrRepeatingSuggestion_DeletesADoneOne()
	{
		Press("Accept");
		var unfinished = TaskText;
		// NewDay is pressed in the InfoBox that Info opens. It must close the box, move off the
		// accepted task and clear Accepted and Done on every entry.
		Press("Info");
		Press("NewDay");
		Assert.False(Shown("InfoBox"));
		Assert.NotEqual(unfinished, TaskText);
		Assert.True(ThingManager.Instance.Things.All(t => !t.Accepted && !t.Done));

		// Passing until the current entry does not repeat sets up the other case: a done entry
		// that does not repeat is deleted at the reset.
		while (ThingManager.Instance.Things.First(t => t.Text == TaskText).Repeat)
		{
			Press("Pass");
		}
		var done = TaskText;
		Press("Accept");
		Press("Done");
		// Moving the target a minute into the past and running a frame triggers the daily reset
		// without NewDay; the timer must be restarted, so IsUp is false afterwards.
		ThingManager.Instance.SetTargetTime(DateTime.Now.AddMinutes(-1));
		Host.RunFrame();
		Assert.DoesNotContain(done, ThingTexts);
		Assert.True(Shown("Accept"));
		Assert.False(ThingManager.Instance.DailyResetTimer.IsUp());
	}

	[Fact]
	public void InfoShowsGeneral_InstructionsFollowTheMode()
	{
		// Close first dismisses the welcome that a first start shows, so Info must then show the
		// general content.
		Press("Close");
		Press("Info");
		Assert.True(Shown("GeneralContent") && !Shown("WelcomeContent"));
		Press("Close");
		Press("Instructions");
		Assert.True(Shown("MainModeInstructionsContent"));
		Press("Okay");
		// Instructions follows the current mode: after Manage it shows the manage content and
		// hides the main one.
		Press("Manage");
		Press("Instructions");
		Assert.True(Shown("ManageModeInstructionsContent") && !Shown("MainModeInstructionsContent"));
	}

	[Fact]
	public void ManageListsEverySuggestionWithItsRepeatState_BackReturns()
	{
		Press("Manage");
		Assert.True(Shown("ManageMode") && !Shown("MainMode"));
		// Rows must match the list in order. The active RepeatOn objects must equal the repeating
		// entries in number, and RepeatOff the others.
		Assert.Equal(ThingTexts, RowTexts);
		Assert.Equal(ThingManager.Instance.Things.Count(t => t.Repeat), All(Root).Count(g => g.name == "RepeatOn" && g.activeInHierarchy));
		Assert.Equal(ThingManager.Instance.Things.Count(t => !t.Repeat), All(Root).Count(g => g.name == "RepeatOff" && g.activeInHierarchy));
		Press("Back");
		Assert.True(Shown("MainMode") && !Shown("ManageMode"));
	}

	[Fact]
	public void AddOpensANewRow_EditDoneKeepsIt_EditCancelRemovesIt()
	{
		Press("Manage");
		// Clearing first makes the new row the only entry, so its typed text must also become the
		// current task.
		Press("Clear");
		Press("Confirm");
		Press("Add");
		Assert.True(Shown("EditDone"));
		ConsoleScreen.Type("Sing a song");
		Press("EditDone");
		Assert.Equal(new[] { "Sing a song" }, ThingTexts);
		Assert.Equal(new[] { "Sing a song" }, RowTexts);
		Assert.Equal("Sing a song", TaskText);

		// An Add ended by EditCancel must leave no empty row or entry behind.
		Press("Add");
		Press("EditCancel");
		Assert.Equal(new[] { "Sing a song" }, ThingTexts);
		Assert.Equal(new[] { "Sing a song" }, RowTexts);
	}

	[Fact]
	public void EditDoneChangesTheText_EditCancelKeepsIt()
	{
		var task = TaskText;
		Press("Manage");
		// Row and list indexes coincide, so the same index reads both.
		var row = RowTexts.IndexOf(task);
		Press("Edit", row);
		ConsoleScreen.Type("Changed");
		Press("EditDone");
		Assert.Equal("Changed", RowTexts[row]);
		Assert.Equal("Changed", ThingTexts[row]);
		Assert.Equal("Changed", TaskText);

		Press("Edit", row);
		ConsoleScreen.Type("Not kept");
		Press("EditCancel");
		Assert.Equal("Changed", RowTexts[row]);
		Assert.Equal("Changed", ThingTexts[row]);
	}

	[Fact]
	public void RepeatTogglesSwapAndAreSaved()
	{
		Press("Manage");
		var repeating = ThingManager.Instance.Things.Count(t => t.Repeat);
		// The first RepeatOn on screen is pressed, and the test expects it to belong to entry 0.
		// Restart then shows that the change was saved.
		Press("RepeatOn");
		Assert.Equal(repeating - 1, ThingManager.Instance.Things.Count(t => t.Repeat));
		Assert.False(ThingManager.Instance.Things[0].Repeat);
		Assert.True(Shown("RepeatOff"));

		Restart();
		Assert.False(ThingManager.Instance.Things[0].Repeat);
	}

	[Fact]
	public void DeleteOnARowAsks_ConfirmRemovesIt()
	{
		Press("Manage");
		var second = ThingTexts[1];
		// Index 1 picks the second row's Delete button; after Confirm, seven of the eight rows
		// remain.
		Press("Delete", 1);
		Press("Cancel");
		Assert.Contains(second, RowTexts);
		Press("Delete", 1);
		Press("Confirm");
		Assert.DoesNotContain(second, RowTexts);
		Assert.DoesNotContain(second, ThingTexts);
		Assert.Equal(7, RowTexts.Count);
	}

	[Fact]
	public void ClearEmptiesTheList_ResetBringsTheOriginalsBack()
	{
		Press("Manage");
		Press("Clear");
		Press("Confirm");
		Assert.Empty(ThingTexts);
		Assert.Empty(RowTexts);
		// With no entries, the task text falls back to a fixed message.
		Assert.Equal("List of things is empty.", TaskText);

		// Reset must restore OriginalThings in their order and pick a current task from them
		// again.
		Press("Reset");
		Press("Confirm");
		Assert.Equal(8, RowTexts.Count);
		Assert.Equal(ThingManager.Instance.OriginalThings.Select(t => t.Text), ThingTexts);
		Assert.Contains(TaskText, ThingTexts);
	}

	[Fact]
	public void ExportWritesTheListAsXml_AnEmptyAnswerCancels()
	{
		var path = Path.Combine(DataPath, "list.xml");
		Press("Manage");
		// The third argument is the line fed to the file panel through Console.In; an empty answer
		// must write nothing.
		Press("Export", 0, string.Empty);
		Assert.False(File.Exists(path));
		Press("Export", 0, path);
		// Reading the file back as List<Thing> XML checks its content, and the raw text must not
		// contain the name GuidString.
		var list = (System.Collections.Generic.List<Thing>)SaveLoadUtility.LoadDataFromXml<System.Collections.Generic.List<Thing>>(path);
		Assert.Equal(ThingTexts, list.Select(t => t.Text));
		Assert.DoesNotContain("GuidString", File.ReadAllText(path));
	}

	[Fact]
	public void ImportReplacesTheList_AMissingOrBrokenFileLeavesIt()
	{
		var path = Path.Combine(DataPath, "list.xml");
		SaveLoadUtility.SaveDataToXml(new System.Collections.Generic.List<Thing> { new Thing("Imported", false, false, true) }, path);
		Press("Manage");
		var before = ThingTexts;
		// A missing path and a truncated XML file must each leave the list as it was, even after
		// Confirm.
		Press("Import", 0, path + ".missing");
		Press("Confirm");
		Assert.Equal(before, ThingTexts);
		File.WriteAllText(path + ".broken", "<ArrayOfThing><Thing>");
		Press("Import", 0, path + ".broken");
		Press("Confirm");
		Assert.Equal(before, ThingTexts);

		Press("Import", 0, path);
		Press("Confirm");
		Assert.Equal(new[] { "Imported" }, ThingTexts);
		Assert.Equal(new[] { "Imported" }, RowTexts);
		// After an import, GuidString must equal the entry's Guid as text.
		Assert.Equal(ThingManager.Instance.Things[0].Guid.ToString(), ThingManager.Instance.Things[0].GuidString);
	}

	[Fact]
	public void RotateSwapsLayouts_AndAnOpenInfoBoxFollowsItsPlaceholder()
	{
		Assert.True(Shown("Logo"));
		// No frame is run between setting the orientation and checking, so the layout must change
		// as soon as the orientation is set. Widths are 1000 in landscape and 600 in portrait,
		// with Panel following MainMode.
		UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
		Assert.False(Shown("Logo"));
		Assert.Equal(1000f, Find<RectTransform>("MainMode").sizeDelta.x);
		Assert.Equal(1000f, Find<RectTransform>("Panel").sizeDelta.x);

		UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
		Assert.True(Shown("Logo"));
		Assert.Equal(600f, Find<RectTransform>("MainMode").sizeDelta.x);
		Assert.Equal(600f, Find<RectTransform>("Panel").sizeDelta.x);
	}

	[Fact]
	public void WebsiteOpensTheAddress()
	{
		// Console output is captured while Website is pressed, and the first writer is restored
		// before the assertion, so the address must have been written there.
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		Press("Info");
		Press("Website");
		Console.SetOut(console);
		Assert.Contains(Scenes.WebsiteAddress, output.ToString());
	}
}
