using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the player's scene with the data folder in a temporary directory, presses buttons as the
/// player does, and tears the scene down after each test.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string DataPath = Directory.CreateTempSubdirectory().FullName;
	protected GameObject Root;

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
	}

	protected void Start(bool sample = false)
	{
		Root = sample ? Scenes.BuildSample() : Scenes.BuildApp();
		Root.SetActive(true);
		Host.RunFrame();
	}

	protected void Restart()
	{
		UnityEngine.Object.DestroyImmediate(Root);
		Start();
	}

	public void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(Root);
		Directory.Delete(DataPath, true);
	}

	/// <summary>
	/// Presses the index-th button of that name on the screen, answering a file panel with the
	/// given line, then runs a frame.
	/// </summary>
	protected void Press(string name, int index = 0, string panelAnswer = null)
	{
		if (panelAnswer != null)
		{
			Console.SetIn(new StringReader(panelAnswer + "\n"));
		}
		var buttons = ConsoleScreen.Show(Root, TextWriter.Null).Where(b => b.gameObject.name == name).ToList();
		Assert.True(buttons.Count > index, "no button " + name + " on the screen");
		ConsoleScreen.Press(buttons[index]);
		Host.RunFrame();
	}

	protected string ScreenText()
	{
		var writer = new StringWriter();
		ConsoleScreen.Show(Root, writer);
		return writer.ToString();
	}

	protected bool Shown(string name)
	{
		return All(Root).Any(g => g.name == name && g.activeInHierarchy);
	}

	protected T Find<T>(string name)
	{
		return All(Root).First(g => g.name == name).GetComponent<T>();
	}

	protected string TaskText
	{
		get { return Find<Text>("Task").text; }
	}

	protected List<string> ThingTexts
	{
		get { return ThingManager.Instance.Things.Select(t => t.Text).ToList(); }
	}

	/// <summary>
	/// The manage list's rows, as their labels show them.
	/// </summary>
	protected List<string> RowTexts
	{
		get { return All(Find<Transform>("Content").gameObject).Skip(1).Where(g => g.name == "Row(Clone)").Select(g => g.GetComponent<ThingListItem>().Text.text).ToList(); }
	}

	protected static IEnumerable<GameObject> All(GameObject gameObject)
	{
		yield return gameObject;
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			foreach (var child in All(gameObject.transform.GetChild(i).gameObject))
			{
				yield return child;
			}
		}
	}
}
