// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): the hierarchy, fake null for destroyed objects, and the lifecycle messages
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) called by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get => m_Name; set => m_Name = value ?? ""; }

		static bool IsNull(Object o) => o is null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Unity prints the full type name here, as in "Player (UnityEngine.GameObject)", while
		/// this stub prints only the short name.
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj)) return;
			if (t > 0f) EngineHost.Schedule(Time.time + t, () => Destroy(obj));
			else EngineHost.s_PendingDestroy.Add(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This stub marks the root of whatever object it is given, while Unity keeps only root
			// objects and warns for others.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T copy = Instantiate(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			go.transform.SetParent(parent, false);
			return copy;
		}
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null || source.m_PrefabSource == null)
				throw new ArgumentException("The stand-in instantiates prefab assets only: " + original);
			GameObject copy = PrefabLoader.Build(source.m_PrefabSource, source.m_Bundle, false);
			copy.name = source.name + "(Clone)";
			EngineHost.Activate(copy);
			if (original is Component c) return copy.GetComponent(c.GetType());
			return copy;
		}


	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		internal Newtonsoft.Json.Linq.JObject m_PrefabSource;
		internal AssetBundle m_Bundle;
		RectTransform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every object gets a RectTransform here, not Unity's plain Transform, so
			// GetComponent<RectTransform>() never gives null.
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene) EngineHost.s_Roots.Add(this);
			else m_IsAsset = true;
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return !m_Transform.root.gameObject.m_IsAsset && !m_Destroyed;
			}
		}
		/// <summary>
		/// Any string is accepted here, while Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			EngineHost.RefreshActivation(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			SerializedDefaults.Apply(c);
			m_Components.Add(c);
			EngineHost.RefreshActivation(this);
			return c;
		}
		internal Component AddComponentQuiet(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform)) return m_Transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();
		public T GetComponentInChildren<T>()
		{
			var own = GetComponent(typeof(T));
			if (own != null) return (T)(object)own;
			// Inactive children are searched too, unlike Unity's GetComponentInChildren without
			// includeInactive, which skips inactive objects.
			foreach (Transform child in m_Transform)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Receivers are called even on an inactive object, while Unity does not send messages
			// to inactive objects.
			bool found = false;
			foreach (var c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				var m = FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				found = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		internal static MethodInfo FindMethod(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Finds an active object by name, or by a path of names from a root.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in EngineHost.AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				string path = EngineHost.PathOf(go);
				if (name.Contains("/") ? path == name.TrimStart('/') || path.EndsWith("/" + name) : go.name == name) return go;
			}
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool m_Awoken, m_Started, m_Active;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (m_GameObject != null) EngineHost.RefreshActivation(m_GameObject); }
		}
		public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Stopped = true; }
		public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, routine);
		public void Invoke(string methodName, float time) => EngineHost.Schedule(Time.time + time, () =>
		{
			// A name with no matching method ends in a NullReferenceException here, where Unity
			// logs that the method couldn't be called.
			if (this) GameObject.FindMethod(GetType(), methodName).Invoke(this, null);
		}, this, methodName);
		public void CancelInvoke() => EngineHost.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => EngineHost.CancelInvokes(this, methodName);
		public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition, m_LocalEuler, m_LocalScale = Vector3.one;

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Vector3 position
		{
			// Positions here only add up the parents' offsets and ignore parent rotation and
			// scale, which Unity applies.
			get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
			set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
		}
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { get => m_LocalEuler; set => m_LocalEuler = value; }
		public Vector3 eulerAngles
		{
			// Rotations are combined by adding Euler angles, which gives the same result as
			// Unity's quaternion product only for turns about one shared axis.
			get => m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler;
			set => m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles;
		}
		public Quaternion localRotation { get => Quaternion.Euler(m_LocalEuler); set => m_LocalEuler = value.euler; }
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.euler; }

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];
		public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
		/// <summary>
		/// A root gives 0 here, while Unity gives its index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);

		public void Rotate(Vector3 eulers) => m_LocalEuler += eulers;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position, worldEuler = eulerAngles;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else EngineHost.s_Roots.Remove(m_GameObject);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else if (!m_GameObject.m_IsAsset) EngineHost.s_Roots.Add(m_GameObject);
			if (worldPositionStays) { position = world; eulerAngles = worldEuler; }
			EngineHost.RefreshActivation(m_GameObject);
		}
		public void SetAsLastSibling()
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Add(this);
		}



		/// <summary>Finds a child by name or by a path of names, inactive ones included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => !c.m_Destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	/// <summary>A UI transform: anchoredPosition is localPosition's x and y; sizeDelta is the rectangle's size.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Camera, rotation and scale are ignored here and true is always returned, while Unity
			// returns false when the point misses the rectangle's plane.
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = screenPoint;
			return true;
		}
	}
}
