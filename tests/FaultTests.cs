using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Faults once seen on the main screen's paths.
/// </summary>
public class FaultTests : SceneTest
{
	public FaultTests()
	{
		Start();
		Press("Close");
	}

	[Fact]
	public void ClearingTheListHidesAcceptedObjectsAndStopsTheOutlineCycle()
	{
		// Clear deletes from the end, so the first suggestion, accepted, is current when the list empties.
		while (TaskText != ThingTexts[0])
		{
			Press("Pass");
		}
		Press("Accept");
		Press("Manage");
		Press("Clear");
		Press("Confirm");
		Press("Back");
		Thread.Sleep(20);
		Host.RunFrame();
		Assert.Equal("List of things is empty.", TaskText);
		Assert.False(Shown("Done") || Shown("Cancel"));
		Assert.Equal(new Color(0f, 0f, 0f, 1f), Find<Outline>("Task").effectColor);
	}

	[Fact]
	public void EditingTheAcceptedSuggestionKeepsTheOutlineColourToRestore()
	{
		Press("Accept");
		Thread.Sleep(20);
		Host.RunFrame();
		var task = TaskText;
		Press("Manage");
		Press("Edit", ThingTexts.IndexOf(task));
		ConsoleScreen.Type("Edited");
		Press("EditDone");
		Press("Back");
		Press("Done");
		Assert.Equal(new Color(0f, 0f, 0f, 1f), Find<Outline>("Task").effectColor);
	}
}
