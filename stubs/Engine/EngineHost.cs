// The engine stand-in's own host surface (not Unity's): the scene's roots, the frame loop on a virtual clock,
// coroutines, Invoke, deferred Destroy, taps and drags through the EventSystems handler interfaces, application
// pause, network reachability, and a printout of the screen. Only the example and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal bool m_Stopped, m_Done;
		internal int m_YieldFrame;
	}

	public static class EngineHost
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		class Scheduled { public float time; public Action action; public MonoBehaviour owner; public string method; }
		static readonly List<Scheduled> s_Scheduled = new List<Scheduled>();
		internal static GameObject s_PointerTarget;
		internal static readonly List<string> s_GuiLabels = new List<string>();

		/// <summary>Starts a fresh scene: every object but DontDestroyOnLoad ones goes, the clock, tweens,
		/// screen, network and input start anew, and the data folder is the one given (or PERSISTENT_DATA_PATH).</summary>
		public static void Reset(string dataPath = null)
		{
			foreach (var go in s_Roots.ToList()) if (!go.m_DontDestroy) DestroyNow(go, false);
			s_Coroutines.RemoveAll(c => !c.m_Owner);
			s_Scheduled.RemoveAll(s => s.owner == null || !s.owner);
			s_PendingDestroy.Clear();
			Time.Reset();
			DG.Tweening.DOTween.HostReset();
			Random.s_Random = new System.Random(0);
			Screen.width = 640; Screen.height = 1136;
			Application.internetReachability = NetworkReachability.NotReachable;
			Application.systemLanguage = SystemLanguage.English;
			Application.SetDataPath(dataPath);
			Input.mousePosition = Vector3.zero;
			EventSystem.current = new EventSystem();
			s_PointerTarget = null;
		}

		/// <summary>Runs n frames of 1/Application.targetFrameRate seconds.</summary>
		public static void Frame(int n = 1)
		{
			for (int i = 0; i < n; i++) RunFrame();
		}

		/// <summary>Runs frames until the given real seconds have passed.</summary>
		public static void Seconds(float seconds) => Frame(Math.Max(1, (int)Math.Ceiling(seconds * Time.FrameRate - 1e-4)));

		static void RunFrame()
		{
			Time.Advance();
			var behaviours = AllSceneObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours)
				if (b.m_Active && !b.m_Started && b) { b.m_Started = true; Call(b, "Start"); }
			foreach (var b in behaviours)
				if (b.m_Active && b.m_Started && b) Call(b, "Update");
			foreach (var s in s_Scheduled.Where(s => s.time <= Time.time).ToList())
			{
				s_Scheduled.Remove(s);
				s.action();
			}
			foreach (var c in s_Coroutines.ToList()) if (!c.m_Done) Step(c, false);
			s_Coroutines.RemoveAll(c => c.m_Done);
			DG.Tweening.DOTween.HostUpdate(Time.deltaTime, Time.unscaledDeltaTime);
			foreach (var b in behaviours)
				if (b.m_Active && b.m_Started && b) Call(b, "LateUpdate");
			s_GuiLabels.Clear();
			foreach (var b in behaviours)
				if (b.m_Active && b) Call(b, "OnGUI");
			Input.s_ButtonDown = false;
			Input.s_ButtonUp = false;
			FlushDestroy();
		}

		internal static void FlushDestroy()
		{
			while (s_PendingDestroy.Count > 0)
			{
				var list = s_PendingDestroy.ToList();
				s_PendingDestroy.Clear();
				foreach (var o in list) if (o) DestroyNow(o);
			}
		}

		internal static void Call(Component c, string method, params object[] args)
		{
			var m = GameObject.FindMethod(c.GetType(), method);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		public static IEnumerable<GameObject> AllSceneObjects()
		{
			foreach (var root in s_Roots.ToList())
				foreach (var go in Walk(root.transform)) yield return go;
		}
		static IEnumerable<GameObject> Walk(Transform t)
		{
			yield return t.gameObject;
			foreach (var child in t.m_Children.ToList())
				foreach (var go in Walk(child)) yield return go;
		}

		/// <summary>Brings a subtree's lifecycle up to date with its activity: Awake once on first activity,
		/// OnEnable and OnDisable on each change.</summary>
		internal static void RefreshActivation(GameObject go)
		{
			if (go.m_IsAsset || go.transform.root.gameObject.m_IsAsset) return;
			foreach (var g in Walk(go.transform).ToList())
			{
				bool active = g.activeInHierarchy;
				foreach (var b in g.m_Components.OfType<Behaviour>().ToList())
				{
					if (b.m_Destroyed) continue;
					if (active && !b.m_Awoken) { b.m_Awoken = true; if (b is MonoBehaviour) Call(b, "Awake"); }
					bool now = active && b.enabled && !b.m_Destroyed && b.m_GameObject == g;
					if (now == b.m_Active) continue;
					b.m_Active = now;
					if (b is MonoBehaviour) Call(b, now ? "OnEnable" : "OnDisable");
					if (!active) s_Coroutines.Where(c => c.m_Owner == b).ToList().ForEach(c => c.m_Done = true);
				}
			}
		}
		internal static void Activate(GameObject go) => RefreshActivation(go);

		internal static void DestroyNow(Object o, bool messages = true)
		{
			if (o is GameObject go)
			{
				foreach (var g in Walk(go.transform).Reverse().ToList())
				{
					foreach (var c in g.m_Components.ToList()) DestroyComponent(c, messages);
					g.m_Destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				s_Roots.Remove(go);
			}
			else if (o is Component c)
			{
				DestroyComponent(c, messages);
				c.m_GameObject.m_Components.Remove(c);
			}
			else o.m_Destroyed = true;
		}
		static void DestroyComponent(Component c, bool messages)
		{
			if (c.m_Destroyed) return;
			if (c is Behaviour b && b.m_Active)
			{
				b.m_Active = false;
				if (messages && b is MonoBehaviour) Call(b, "OnDisable");
			}
			if (messages && c is MonoBehaviour && (c as Behaviour).m_Awoken) Call(c, "OnDestroy");
			c.m_Destroyed = true;
			s_Coroutines.Where(x => x.m_Owner == c).ToList().ForEach(x => x.m_Done = true);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c, true);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in s_Coroutines.Where(c => c.m_Owner == owner && (routine == null || c.m_Root == routine)))
				c.m_Done = true;
		}

		static bool Waiting(Coroutine c)
		{
			switch (c.m_Wait)
			{
				case WaitForSeconds w: return Time.time < w.m_Until;
				case Coroutine other: return !other.m_Done && !other.m_Stopped;
				case AsyncOperation op: return !op.isDone;
				case CustomYieldInstruction y: return y.keepWaiting;
				default: return Time.frameCount <= c.m_YieldFrame;
			}
		}

		static void Step(Coroutine c, bool first)
		{
			if (c.m_Stopped || !c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; return; }
			if (!first && Waiting(c)) return;
			while (true)
			{
				var top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.m_Done = true; return; }
				if (c.m_Stopped || c.m_Done) { c.m_Done = true; return; }
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				if (y is WaitForSeconds w) w.m_Until = Time.time + w.m_Seconds;
				c.m_Wait = y;
				c.m_YieldFrame = Time.frameCount;
				return;
			}
		}

		// ---- Invoke and timed calls ----
		internal static void Schedule(float time, Action action, MonoBehaviour owner = null, string method = null)
			=> s_Scheduled.Add(new Scheduled { time = time, action = action, owner = owner, method = method });
		internal static void CancelInvokes(MonoBehaviour owner, string method)
			=> s_Scheduled.RemoveAll(s => s.owner == owner && (method == null || s.method == method));
		internal static bool IsInvoking(MonoBehaviour owner, string method)
			=> s_Scheduled.Any(s => s.owner == owner && s.method == method);

		// ---- the player's side ----
		/// <summary>The names from the root down; with numbered, the second and later of same-named siblings
		/// are told apart as Name[2], Name[3], ... (as the screen printout shows them).</summary>
		public static string PathOf(GameObject go, bool numbered = false)
		{
			var names = new List<string>();
			for (var t = go.transform; t != null; t = t.m_Parent)
			{
				int n = t.m_Parent == null ? 1 : t.m_Parent.m_Children.Take(t.GetSiblingIndex() + 1).Count(c => c.name == t.name);
				names.Insert(0, numbered && n > 1 ? t.name + "[" + n + "]" : t.name);
			}
			return string.Join("/", names);
		}

		/// <summary>The topmost active object whose hierarchy path ends with the given path.</summary>
		public static GameObject FindActive(string path) => Find(path, false);

		/// <summary>For a tap: the topmost match that a ray can hit, else the topmost match. A path names what
		/// the screen printout shows: a name alone is the first of its same-named siblings, Name[2] the second.</summary>
		static GameObject Find(string path, bool hittable)
		{
			path = path.Trim('/');
			GameObject best = null, bestHit = null;
			foreach (var go in AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				var numbered = PathOf(go, true).Replace("(Clone)", "");
				if (numbered != path && !numbered.EndsWith("/" + path)) continue;
				best = go;
				if (RaycastTarget(go)) bestHit = go;
			}
			return hittable && bestHit != null ? bestHit : best;
		}

		static bool RaycastTarget(GameObject go)
		{
			var g = go.GetComponent<Graphic>();
			return g != null && g.enabled && g.raycastTarget && ScaledSize(go) != Vector2.zero;
		}

		/// <summary>The rect's size times the scales of it and its parents; zero when any of them is scaled to nothing.</summary>
		static Vector2 ScaledSize(GameObject go)
		{
			var size = ((RectTransform)go.transform).sizeDelta;
			for (var t = go.transform; t != null; t = t.m_Parent)
				size = new Vector2(size.x * t.localScale.x, size.y * t.localScale.y);
			return size.x == 0f || size.y == 0f ? Vector2.zero : size;
		}

		static bool Within(Transform t, Transform parent)
		{
			for (; t != null; t = t.m_Parent) if (t == parent) return true;
			return false;
		}

		static string Refusal(GameObject go, string path)
		{
			if (go == null) return "no active object at " + path;
			var g = go.GetComponent<Graphic>();
			if (g != null && !g.enabled) return path + ": its graphic is disabled";
			if (g != null && !g.raycastTarget) return path + ": its graphic is not a raycast target";
			if (g != null && ScaledSize(go) == Vector2.zero) return path + ": it is scaled to nothing";
			// a raycast target drawn later (not the object or its children) that spans the whole screen takes the tap
			bool after = false;
			foreach (var o in AllSceneObjects())
			{
				if (o == go) { after = true; continue; }
				if (!after || !o.activeInHierarchy || Within(o.transform, go.transform) || !RaycastTarget(o)) continue;
				var size = ScaledSize(o);
				if (size.x >= Screen.width && size.y >= Screen.height) return path + ": covered by " + PathOf(o, true);
			}
			return null;
		}

		static void Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : class
		{
			for (var t = go.transform; t != null; t = t.m_Parent)
			{
				var handlers = t.gameObject.m_Components.OfType<T>().Where(h => h is Behaviour b && b.isActiveAndEnabled).ToList();
				if (handlers.Count == 0) continue;
				// as Unity's event system: a handler's exception is logged and the tap goes on
				foreach (var h in handlers)
				{
					try { call(h, data); }
					catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
				}
				return;
			}
		}

		/// <summary>Taps an object: pointer down, up and click through its handlers; false with a line saying why when refused.</summary>
		public static bool Tap(string path)
		{
			var go = Find(path, true);
			var why = Refusal(go, path);
			if (why != null) { Console.WriteLine("tap refused: " + why); return false; }
			Press(go);
			var data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pressPosition = Input.mousePosition, pointerPress = go };
			Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
			Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d));
			Send<IPointerClickHandler>(go, data, (h, d) => h.OnPointerClick(d));
			Input.s_ButtonUp = true;
			Frame();
			s_PointerTarget = null;
			return true;
		}

		static void Press(GameObject go)
		{
			s_PointerTarget = go;
			Input.mousePosition = go.transform.position;
			Input.s_ButtonDown = true;
			Input.s_ButtonHeld = false;
		}

		/// <summary>Drags an object by a screen offset in steps: down, begin drag, drag steps, end drag, up.</summary>
		public static bool Drag(string path, float dx, float dy, int steps = 10)
		{
			var go = Find(path, true);
			var why = Refusal(go, path);
			if (why != null) { Console.WriteLine("drag refused: " + why); return false; }
			Press(go);
			Vector2 start = Input.mousePosition;
			var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start, pointerPress = go, pointerDrag = go };
			Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
			Send<IBeginDragHandler>(go, data, (h, d) => h.OnBeginDrag(d));
			Frame();
			Input.s_ButtonHeld = true;
			for (int i = 1; i <= steps; i++)
			{
				var pos = start + new Vector2(dx, dy) * ((float)i / steps);
				data.delta = pos - data.position;
				data.position = pos;
				Input.mousePosition = pos;
				Send<IDragHandler>(go, data, (h, d) => h.OnDrag(d));
				Frame();
			}
			Send<IEndDragHandler>(go, data, (h, d) => h.OnEndDrag(d));
			Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d));
			Input.s_ButtonHeld = false;
			Input.s_ButtonUp = true;
			Frame();
			s_PointerTarget = null;
			return true;
		}

		public static void PauseApp() => SendToAll("OnApplicationPause", true);
		public static void ResumeApp() => SendToAll("OnApplicationPause", false);
		static void SendToAll(string method, object arg)
		{
			foreach (var b in AllSceneObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList())
				if (b.m_Active) Call(b, method, arg);
		}

		public static void SetReachability(NetworkReachability reachability) => Application.internetReachability = reachability;

		/// <summary>Each visible object's path with its sprite, alpha and text, then the OnGUI labels.</summary>
		public static string PrintScreen()
		{
			var sb = new StringBuilder();
			foreach (var go in AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				var g = go.GetComponent<Graphic>();
				if (g == null || !g.enabled || g.color.a <= 0f || ScaledSize(go) == Vector2.zero || g is Text t && string.IsNullOrEmpty(t.text)) continue;
				sb.Append(PathOf(go, true));
				if (g is Image img) sb.Append("  [").Append(img.sprite != null ? img.sprite.name : "-").Append("]");
				if (g.color.a < 1f) sb.AppendFormat("  alpha {0:0.##}", g.color.a);
				if (g is Text txt && !string.IsNullOrEmpty(txt.text)) sb.Append("  \"").Append(txt.text.Replace("\n", "\\n")).Append('"');
				sb.AppendLine();
			}
			foreach (var l in s_GuiLabels) sb.Append("GUI: ").AppendLine(l);
			return sb.ToString();
		}
	}
}
