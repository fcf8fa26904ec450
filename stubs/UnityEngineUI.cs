// Stand-in for Unity's UI, event and input API (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): only the members that src/ and the player call. It is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			mListeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			mListeners.RemoveAll(listener => listener == call);
		}

		/// <summary>
		/// Calls the listeners held when Invoke began, so a listener may remove itself and others.
		/// </summary>
		public void Invoke()
		{
			foreach (var listener in mListeners.ToArray())
			{
				listener();
			}
		}

		/// <summary>
		/// A copy for a clone: listeners bound to objects of the cloned hierarchy are bound to their
		/// clones.
		/// </summary>
		internal UnityEvent CloneFor(Dictionary<Object, Object> map)
		{
			var clone = new UnityEvent();
			foreach (var listener in mListeners)
			{
				Object target;
				var bound = listener.Target is Object && map.TryGetValue((Object)listener.Target, out target)
					? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, listener.Method)
					: listener;
				clone.AddListener(bound);
			}
			return clone;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	/// <summary>
	/// Holds the selected object: the InputField that typing goes to.
	/// </summary>
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
		public int caretPosition;

		public void Select()
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public void MoveTextEnd(bool shift)
		{
			caretPosition = text.Length;
		}
	}

	public class Dropdown : MonoBehaviour
	{
		public List<OptionData> options = new List<OptionData>();

		public void ClearOptions()
		{
			options.Clear();
		}

		public void AddOptions(List<OptionData> newOptions)
		{
			options.AddRange(newOptions);
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}
	}
}
