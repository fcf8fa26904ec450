/*
 * Attached to a button; holds a default export file name and extension, and its pointer-down
 * handler has an empty body.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class WebGLExportButton : MonoBehaviour, IPointerDownHandler
{
	public string FileName = "MyLittleThings";
	public string Extension = "xml";

	public void OnPointerDown(PointerEventData eventData)
	{
	}
}
