/*
 * When the attached button is clicked, opens a native file picker using the configured title,
 * directory, extension and multiselect flag. It then turns the first chosen path into a file URI
 * and loads that file's contents into the output text through a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileText : MonoBehaviour, IPointerDownHandler
{
	public bool Multiselect;
	public Text output;

	public string Title = string.Empty;
	public string FileName = string.Empty;
	public string Directory = string.Empty;
	public string Extension = string.Empty;

	private IEnumerator OutputRoutine(string url)
	{
		var loader = new WWW(url);
		yield return loader;
		output.text = loader.text;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
	}

	private void Start()
	{
		var button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		var paths = SFB.StandaloneFileBrowser.OpenFilePanel(Title, Directory, Extension, Multiselect);
		// Nothing happens when no path comes back, and only the first of several paths is read.
		if (paths.Length > 0)
		{
			StartCoroutine(OutputRoutine(new System.Uri(paths[0]).AbsoluteUri));
		}
	}
}
