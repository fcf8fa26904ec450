// The host's part: shows the active screen as text and presses buttons as Unity's event system does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class ConsoleScreen
{
	/// <summary>
	/// Prints each active Text, InputField, Image and Button, and returns the buttons by number.
	/// </summary>
	public static List<Button> Show(GameObject root, TextWriter writer)
	{
		var buttons = new List<Button>();
		writer.WriteLine("==== " + Screen.orientation + " ====");
		Show(root.transform, buttons, writer);
		return buttons;
	}

	static void Show(Transform transform, List<Button> buttons, TextWriter writer)
	{
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		foreach (var component in transform.gameObject.GetComponents<Component>())
		{
			if (component is Text)
			{
				var outline = component.GetComponent<Outline>();
				writer.WriteLine(((Text)component).text + (outline == null ? string.Empty : "   (outline " + outline.effectColor + ")"));
			}
			else if (component is InputField)
			{
				writer.WriteLine("> " + ((InputField)component).text + "_");
			}
			else if (component is Image)
			{
				var sprite = ((Image)component).sprite;
				var rect = component.GetComponent<RectTransform>();
				writer.WriteLine("<" + (sprite == null ? "no image" : sprite.name) + " " + rect.sizeDelta.x + "x" + rect.sizeDelta.y + " at " + rect.anchoredPosition.x + "," + rect.anchoredPosition.y + ">");
			}
			else if (component is Button)
			{
				writer.WriteLine("[" + buttons.Count + "] " + component.gameObject.name);
				buttons.Add((Button)component);
			}
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			Show(transform.GetChild(i), buttons, writer);
		}
	}

	/// <summary>
	/// Puts the text into the selected InputField, if there is one.
	/// </summary>
	public static void Type(string text)
	{
		var selected = EventSystem.current.currentSelectedGameObject;
		if (selected != null)
		{
			selected.GetComponent<InputField>().text = text;
		}
	}

	/// <summary>
	/// OnPointerDown of the object's handlers, then onClick; an exception is logged, as Unity does.
	/// </summary>
	public static void Press(Button button)
	{
		try
		{
			foreach (var handler in button.gameObject.GetComponents<IPointerDownHandler>())
			{
				handler.OnPointerDown(new PointerEventData(EventSystem.current));
			}
			button.onClick.Invoke();
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}
}
