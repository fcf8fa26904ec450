// Stand-in for Unity's engine API (namespace UnityEngine): only the members that src/ and the player
// call. It is not Unity. It keeps objects, components and their messages, coroutines and frames the
// way the engine runs them, so that the scripts in src/ run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool mDestroyed;

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			// This is plain reference equality, so a destroyed object's Equals(null) is false
			// here, unlike Unity, where Equals treats a destroyed object as null just as == does.
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones the original's whole hierarchy under the parent. References to objects inside it,
		/// and Button listeners bound to components inside it, point at the clones.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			var copies = new List<KeyValuePair<Component, Component>>();
			var clone = CloneTree(source, map, copies);
			foreach (var pair in copies)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.SetParent(parent);
			clone.SetActive(source.activeSelf);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> copies)
		{
			var clone = new GameObject(source.name);
			clone.mActiveSelf = false;
			map[source] = clone;
			foreach (var component in source.mComponents)
			{
				var copy = component.GetType() == typeof(Transform) ? clone.transform : clone.Attach(component.GetType());
				map[component] = copy;
				copies.Add(new KeyValuePair<Component, Component>(component, copy));
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				var child = source.transform.GetChild(i).gameObject;
				var childClone = CloneTree(child, map, copies);
				childClone.transform.SetParent(clone.transform);
				childClone.mActiveSelf = child.mActiveSelf;
			}
			return clone;
		}

		/// <summary>
		/// Copies the fields that Unity serializes: public ones and those marked SerializeField.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
					{
						var value = field.GetValue(from);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped))
						{
							value = mapped;
						}
						else if (value is Events.UnityEvent)
						{
							value = ((Events.UnityEvent)value).CloneFor(map);
						}
						field.SetValue(to, value);
					}
				}
			}
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.mPendingDestroys.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				while (gameObject.transform.childCount > 0)
				{
					DestroyImmediate(gameObject.transform.GetChild(0).gameObject);
				}
				foreach (var component in gameObject.mComponents.ToArray())
				{
					DestroyImmediate(component);
				}
			}
			var behaviour = obj as MonoBehaviour;
			if (behaviour != null)
			{
				if (behaviour.mAwoken)
				{
					Host.Send(behaviour, "OnDestroy");
				}
				Host.mBehaviours.Remove(behaviour);
			}
			obj.mDestroyed = true;
			if (!ReferenceEquals(gameObject, null))
			{
				// Detached after it is marked destroyed, so no Awake reaches it at the root.
				gameObject.transform.SetParent(null);
			}
		}
	}

	public class GameObject : Object
	{
		internal bool mActiveSelf = true;
		internal readonly List<Component> mComponents = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf != value)
			{
				mActiveSelf = value;
				// Only Awake is sent on activation. Unlike Unity, no OnEnable or OnDisable reaches
				// any behaviour, here or when a component is added.
				Host.Awaken(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.mType) == null)
				{
					AddComponent(required.mType);
				}
			}
			var component = Attach(type);
			Host.Awaken(this);
			return component;
		}

		/// <summary>
		/// Adds a component with no message; a RectTransform takes the place of the plain Transform.
		/// </summary>
		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.mGameObject = this;
			if (component is Transform && transform != null)
			{
				((Transform)component).TakePlaceOf(transform);
				mComponents[0] = component;
				transform = (Transform)component;
			}
			else
			{
				mComponents.Add(component);
			}
			if (component is MonoBehaviour)
			{
				Host.mBehaviours.Add((MonoBehaviour)component);
			}
			return component;
		}

		Component GetComponent(Type type)
		{
			return mComponents.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return mComponents.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return mParent; }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public void SetParent(Transform newParent)
		{
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = newParent;
			if (newParent != null)
			{
				newParent.mChildren.Add(this);
			}
			Host.Awaken(gameObject);
		}

		internal void TakePlaceOf(Transform old)
		{
			mParent = old.mParent;
			if (mParent != null)
			{
				mParent.mChildren[mParent.mChildren.IndexOf(old)] = this;
			}
			foreach (var child in old.mChildren)
			{
				child.mParent = this;
				mChildren.Add(child);
			}
			eulerAngles = old.eulerAngles;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;

		/// <summary>
		/// Runs the routine to its first yield at once; the frames run the rest.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Nothing is returned, where Unity returns a Coroutine. On an inactive object the
			// routine is dropped without a message, while Unity logs an error.
			Host.Step(this, routine);
		}
	}

	public class Canvas : Behaviour
	{
		/// <summary>
		/// No layout is computed here, so there is nothing to update.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// Loads a file:// address at once; a coroutine that yields it resumes on the next frame.
	/// </summary>
	public class WWW
	{
		public string text;

		public WWW(string url)
		{
			var path = new Uri(url).LocalPath;
			text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
		}
	}

	/// <summary>
	/// The host's part: messages, coroutines and frames. The player calls RunFrame.
	/// </summary>
	public static class Host
	{
		internal static readonly List<MonoBehaviour> mBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> mPendingDestroys = new List<Object>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> mNextFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> mEndOfFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static DateTime mLastFrame = DateTime.Now;

		public static void RunFrame()
		{
			var now = DateTime.Now;
			// This is the time between RunFrame calls, which includes the wait for a typed
			// command. No maximum is applied, unlike Unity, which caps deltaTime at
			// Time.maximumDeltaTime.
			Time.deltaTime = (float)(now - mLastFrame).TotalSeconds;
			mLastFrame = now;
			foreach (var behaviour in mBehaviours.ToArray())
			{
				if (behaviour != null && behaviour.mAwoken && !behaviour.mStarted && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.mStarted = true;
					Send(behaviour, "Start");
				}
			}
			foreach (var behaviour in mBehaviours.ToArray())
			{
				if (behaviour != null && behaviour.mStarted && behaviour.gameObject.activeInHierarchy)
				{
					Send(behaviour, "Update");
				}
			}
			ResumeAll(ref mNextFrame);
			ResumeAll(ref mEndOfFrame);
			foreach (var obj in mPendingDestroys.ToArray())
			{
				Object.DestroyImmediate(obj);
			}
			mPendingDestroys.Clear();
		}

		static void ResumeAll(ref List<KeyValuePair<MonoBehaviour, IEnumerator>> waiting)
		{
			var resuming = waiting;
			waiting = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
			foreach (var pair in resuming)
			{
				Step(pair.Key, pair.Value);
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				return;
			}
			try
			{
				// Any yielded value other than WaitForEndOfFrame, a nested routine included, only
				// resumes on the next frame. Unity would run a nested routine to its end first.
				if (routine.MoveNext())
				{
					(routine.Current is WaitForEndOfFrame ? mEndOfFrame : mNextFrame).Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		/// <summary>
		/// Sends Awake once to each behaviour that is now active in the hierarchy, in component
		/// order, parents before children.
		/// </summary>
		internal static void Awaken(GameObject gameObject)
		{
			if (gameObject == null)
			{
				return;
			}
			foreach (var component in gameObject.mComponents.ToArray())
			{
				var behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.mAwoken && gameObject.activeInHierarchy)
				{
					behaviour.mAwoken = true;
					Send(behaviour, "Awake");
				}
			}
			for (int i = 0; i < gameObject.transform.childCount && gameObject.activeInHierarchy; i++)
			{
				Awaken(gameObject.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Calls a message found by reflection, private or not; an exception is logged, as Unity does.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message)
		{
			for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					try
					{
						method.Invoke(behaviour, null);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return;
				}
			}
		}
	}

	public static class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>
		/// A folder under the user's config folder, or the one that PERSISTENT_DATA_PATH names.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "daily-suggestion");
			}
		}

		/// <summary>
		/// There is no browser here, so the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening URL: " + url);
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
	}

	public static class Screen
	{
		static ScreenOrientation mOrientation = ScreenOrientation.Portrait;

		/// <summary>
		/// Setting a new orientation sends OnRectTransformDimensionsChange to active behaviours.
		/// </summary>
		public static ScreenOrientation orientation
		{
			get { return mOrientation; }
			set
			{
				// The message goes at once to every awoken, active behaviour, whether or not its
				// size changed. In Unity it reaches only components whose RectTransform dimensions
				// change.
				if (mOrientation != value)
				{
					mOrientation = value;
					foreach (var behaviour in Host.mBehaviours.ToArray())
					{
						if (behaviour != null && behaviour.mAwoken && behaviour.gameObject.activeInHierarchy)
						{
							Host.Send(behaviour, "OnRectTransformDimensionsChange");
						}
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		static readonly System.Random mRandom = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			// System.Random.Next throws when minInclusive is greater than maxExclusive, unlike
			// Unity's Random.Range, which does not throw.
			return mRandom.Next(minInclusive, maxExclusive);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type mType;

		public RequireComponent(Type type)
		{
			mType = type;
		}
	}
}
