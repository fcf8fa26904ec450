/*
 * Attached to a button; holds a multiselect flag and a default import file name and extension, and
 * its pointer-down handler has an empty body.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class WebGLImportButton : MonoBehaviour, IPointerDownHandler
{
	public bool Multiselect;
	public string FileName = "MyLittleThings";
	public string Extension = "xml";

	public void OnPointerDown(PointerEventData eventData)
	{
	}
}
