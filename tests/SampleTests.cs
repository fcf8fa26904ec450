/*
 * Builds the sample scene instead of the app and checks its two parts: OpenFile copies a chosen
 * file's text into Output, and IconPreview fills Icons with one Image child for each sprite.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The sample scene: the file-text button and the icon preview.
/// </summary>
public class SampleTests : SceneTest
{
	public SampleTests()
	{
		Start(true);
	}

	[Fact]
	public void OpenFileShowsTheFileText_ACancelledPanelLeavesTheOutput()
	{
		var path = Path.Combine(DataPath, "note.txt");
		File.WriteAllText(path, "Hello from a file");
		// An empty panel answer cancels and leaves Output's first text.
		Press("OpenFile", 0, string.Empty);
		Assert.Equal("No file opened yet.", Find<Text>("Output").text);
		Press("OpenFile", 0, path);
		Assert.Equal("Hello from a file", Find<Text>("Output").text);
	}

	[Fact]
	public void IconPreviewMakesOneChildImagePerSpriteInOrder()
	{
		var icons = Find<Transform>("Icons");
		Assert.Equal(3, icons.childCount);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal("icon" + i, icons.GetChild(i).gameObject.name);
			// Each child, named icon0 to icon2, must hold the same sprite instance as icons at its
			// index.
			Assert.Same(icons.GetComponent<IconPreview>().icons[i], icons.GetChild(i).GetComponent<Image>().sprite);
		}
	}
}
