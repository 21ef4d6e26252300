// Stand-in for the Unity engine: the frame loop, messages, coroutines, scenes and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static bool Echo;
		public static readonly List<string> Log = new List<string>(), Errors = new List<string>();
		public static string LastOpenedUrl;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		internal static readonly List<(MonoBehaviour target, string name, double at, int frame)> s_Invokes = new List<(MonoBehaviour, string, double, int)>();
		internal static int s_PendingScene = -1;
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double at)> s_Destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly List<Component> s_PendingWake = new List<Component>();
		static int s_BuildDepth;

		// ---------- host API ----------

		public static void RegisterScene(string name, Action build) => s_Scenes.Add((name, build));
		public static void RegisterResource(string path, Object asset) => s_Resources[path] = asset;

		// The template is in no scene: Find and FindObjectOfType do not see it.
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			var template = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_Builder = build, m_ActiveSelf = false };
			s_Objects.Remove(template);
			s_Resources[path] = template;
		}

		// Awake and OnEnable of what is built inside wait until the outermost scope ends.
		public static IDisposable Building()
		{
			s_BuildDepth++;
			return new Scope();
		}

		class Scope : IDisposable
		{
			public void Dispose()
			{
				if (--s_BuildDepth > 0) return;
				Component[] list = s_PendingWake.ToArray();
				s_PendingWake.Clear();
				foreach (Component c in list) Wake(c);
			}
		}

		// As quitting would: OnDisable and OnDestroy to every live behaviour (so scripts drop their static
		// subscriptions; what they throw is logged), then everything is cleared, logs too.
		public static void Reset()
		{
			s_BuildDepth = 0;
			s_PendingWake.Clear();
			foreach (GameObject go in Roots()) DestroyNow(go);
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (Object o in s_Resources.Values) if (o is GameObject) o.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_Scenes.Clear(); s_Resources.Clear();
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
			Log.Clear(); Errors.Clear();
			LastOpenedUrl = null;
			s_PendingScene = -1;
			Time.s_Time = Time.s_Level = 0;
			Time.s_Frame = 0;
			Time.timeScale = 1;
			Random.s_Rng = new System.Random(0);
			Screen.width = 1920;
			Screen.height = 1080;
		}

		public static void Step()
		{
			Time.s_Frame++;
			Time.s_Time += Time.Frame * Time.timeScale;
			Time.s_Level += Time.Frame * Time.timeScale;
			for (bool found = true; found;)
			{
				found = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (!b.m_Live || b.m_Started) continue;
					b.m_Started = found = true;
					Send(b, "Start");
				}
			}
			// FixedUpdate runs exactly once a frame here, before Update. Unity runs it zero or
			// more times a frame, as its fixed timestep requires.
			SendAll("FixedUpdate");
			SendAll("Update");
			RunCoroutines(false);
			foreach (var i in s_Invokes.ToArray())
			{
				if (i.frame >= Time.s_Frame || Time.s_Time < i.at - 1e-6) continue;
				s_Invokes.Remove(i);
				if (!Send(i.target, i.name)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
			}
			SendAll("LateUpdate");
			RunCoroutines(true);
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.at > Time.s_Time + 1e-6) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (s_PendingScene >= 0) LoadScene();
		}

		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.Frame - 1e-4));
			for (int i = 0; i < frames; i++) Step();
		}

		// The first active object with that name, or the end of the path "A/B".
		public static GameObject FindAny(string nameOrPath)
		{
			string[] parts = nameOrPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
			return parts.Length == 0 ? null : ActiveObjects().FirstOrDefault(go => PathEndsAt(go.transform, parts));
		}

		static bool PathEndsAt(Transform t, string[] parts)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.m_Parent)
			{
				if (t == null || t.name != parts[i]) return false;
			}
			return true;
		}

		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			var data = new PointerEventData();
			bool any = Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			any |= Deliver<IPointerUpHandler>(go, h => h.OnPointerUp(data));
			any |= Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(data));
			Button b = go.GetComponent<Button>();
			if (b == null || !b.enabled || !b.IsInteractable()) return any;
			Guard(b.onClick.Invoke);
			return true;
		}

		static bool Deliver<T>(GameObject go, Action<T> send)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is T h) || c.m_Destroyed || c is Behaviour b && !(b.enabled && go.activeInHierarchy)) continue;
				any = true;
				Guard(() => send(h));
			}
			return any;
		}

		public static string Show(GameObject root = null)
		{
			var sb = new StringBuilder();
			foreach (GameObject go in root != null ? new List<GameObject> { root } : Roots()) ShowLine(sb, go, 0);
			return sb.ToString();
		}

		static void ShowLine(StringBuilder sb, GameObject go, int depth)
		{
			if (!go.activeInHierarchy) return;
			sb.Append(' ', depth * 2).Append(go.name).Append("  pos=").Append(go.transform.position);
			if (go.GetComponent<CanvasGroup>() is CanvasGroup g) sb.Append("  alpha=").Append(g.alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(" interactable=").Append(g.interactable);
			if (go.GetComponent<Text>() is Text t) sb.Append("  text=\"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"');
			if (go.GetComponent<Slider>() is Slider s) sb.Append("  slider=").Append(Mathf.F2(s.value));
			if (go.GetComponent<Image>() is Image i) sb.Append("  fill=").Append(Mathf.F2(i.fillAmount));
			if (go.GetComponent<Button>() is Button b) sb.Append("  button=").Append(b.IsInteractable());
			sb.Append('\n');
			foreach (Transform c in go.transform.m_Children.ToArray()) ShowLine(sb, c.gameObject, depth + 1);
		}

		// ---------- objects ----------

		static List<GameObject> Roots() => s_Objects.Where(g => g.transform.m_Parent == null).ToList();

		// Depth-first over the roots in creation order, children in sibling order.
		static List<GameObject> ActiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject root in Roots()) Walk(root, list, true);
			return list;
		}

		static void Walk(GameObject go, List<GameObject> list, bool activeOnly)
		{
			if (activeOnly && !go.activeInHierarchy) return;
			list.Add(go);
			foreach (Transform c in go.transform.m_Children) Walk(c.gameObject, list, activeOnly);
		}

		internal static IEnumerable<T> FindObjects<T>() => ActiveObjects().SelectMany(g => g.m_Components).OfType<T>();

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!go.m_Components.Any(req.m_Type.IsInstanceOfType)) AddComponent(go, req.m_Type);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour b) s_Behaviours.Add(b);
			WakeOrDefer(c);
			return c;
		}

		// Only a registered prefab can be instantiated: its builder makes the copy.
		internal static Object Instantiate(Object original, Transform parent)
		{
			if (!(original is GameObject template) || template.m_Builder == null) throw new ArgumentException("Only a registered prefab can be instantiated.");
			using (Building())
			{
				GameObject result = template.m_Builder();
				result.name = template.name + "(Clone)";
				if (parent != null) result.transform.SetParent(parent, false);
				return result;
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj != null) s_Destroys.Add((obj, Time.s_Time + t));
		}

		// A component alone, or a GameObject with its children: OnDisable, then OnDestroy, then gone.
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			// A Transform is removed here like any other component, while Unity refuses to destroy
			// a Transform and logs an error instead.
			if (obj is Component comp)
			{
				Destroy(new[] { comp });
				comp.gameObject.m_Components.Remove(comp);
			}
			else if (obj is GameObject go)
			{
				var objs = new List<GameObject>();
				Walk(go, objs, false);
				Destroy(objs.SelectMany(g => g.m_Components).ToArray());
				foreach (GameObject g in objs) g.m_Destroyed = true;
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else obj.m_Destroyed = true;
		}

		static void Destroy(Component[] components)
		{
			foreach (Component c in components) Disable(c);
			foreach (Component c in components)
			{
				if (c.m_Awoken && c is MonoBehaviour b) Send(b, "OnDestroy");
			}
			foreach (Component c in components)
			{
				c.m_Destroyed = true;
				if (!(c is MonoBehaviour b)) continue;
				StopCoroutines(b);
				CancelInvoke(b, null);
				s_Behaviours.Remove(b);
			}
		}

		// ---------- lifecycle ----------

		static void WakeOrDefer(Component c)
		{
			if (s_BuildDepth > 0) s_PendingWake.Add(c);
			else Wake(c);
		}

		// Awake once, then OnEnable, only on an active object (and OnEnable only when enabled).
		static void Wake(Component c)
		{
			if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (c is MonoBehaviour b) Send(b, "Awake");
				if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
			}
			if (c.m_Live || c is Behaviour be && !be.enabled) return;
			c.m_Live = true;
			if (c is MonoBehaviour mb) Send(mb, "OnEnable");
		}

		static void Disable(Component c)
		{
			if (!c.m_Live) return;
			c.m_Live = false;
			if (c is MonoBehaviour b) Send(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Destroyed) return;
			if (!b.enabled) Disable(b);
			else if (b.m_Awoken || s_BuildDepth == 0) Wake(b);
		}

		// Becoming active wakes the subtree; becoming inactive disables it and stops its coroutines.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.activeInHierarchy == was) return;
			var list = new List<GameObject>();
			Walk(go, list, !was);
			foreach (Component c in list.SelectMany(g => g.m_Components).ToArray())
			{
				if (!was)
				{
					WakeOrDefer(c);
					continue;
				}
				Disable(c);
				if (c is MonoBehaviour b) StopCoroutines(b);
			}
		}

		// ---------- messages ----------

		// The first class from the most derived that declares the method; one with the argument preferred.
		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (s_Methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
			}
			return s_Methods[(type, name, withArg)] = found;
		}

		static bool Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg != null);
			if (m == null) return false;
			Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
			return true;
		}

		static void SendAll(string name)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Live && b.m_Started) Send(b, name);
			}
		}

		internal static void SendMessage(GameObject go, string name, object arg)
		{
			foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.m_Destroyed) Send(b, name, arg);
			}
		}

		// A script's exception is logged and the frame goes on; false when it threw.
		internal static bool Guard(Action a)
		{
			try
			{
				a();
				return true;
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogException(e);
				return false;
			}
		}

		// ---------- coroutines and invokes ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == (object)owner)) c.m_Done = true;
		}

		internal static void CancelInvoke(MonoBehaviour b, string name) => s_Invokes.RemoveAll(i => i.target == (object)b && (name == null || i.name == name));

		// Runs the coroutine up to its next wait; a yielded IEnumerator runs nested.
		static void Resume(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator e = c.m_Stack.Peek();
				bool more = false;
				if (!Guard(() => more = e.MoveNext())) c.m_Done = true;
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					c.m_Done = c.m_Stack.Count == 0;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator inner) c.m_Stack.Push(inner);
				else if (!(y is Coroutine co && co.m_Done))
				{
					c.m_Wait = y;
					c.m_Frame = Time.s_Frame;
					if (y is WaitForSeconds w) c.m_Until = Time.s_Time + w.m_Seconds;
					return;
				}
			}
		}

		// After Update: null (next frame), WaitForSeconds (scaled) and Coroutine waits; at the end of the frame: WaitForEndOfFrame.
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				object w = c.m_Wait;
				bool ready;
				if (endOfFrame || w is WaitForEndOfFrame) ready = endOfFrame && w is WaitForEndOfFrame;
				else if (w is Coroutine co) ready = co.m_Done;
				else ready = c.m_Frame < Time.s_Frame && (!(w is WaitForSeconds) || Time.s_Time >= c.m_Until - 1e-6);
				if (ready && !c.m_Done) Resume(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---------- scenes ----------

		// At the end of the frame: all but the DontDestroyOnLoad roots go, the scene is built, then OnLevelWasLoaded.
		static void LoadScene()
		{
			int index = s_PendingScene;
			s_PendingScene = -1;
			foreach (GameObject go in Roots())
			{
				if (!go.m_DontDestroy) DestroyNow(go);
			}
			Time.s_Level = 0;
			using (Building()) Guard(s_Scenes[index].build);
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Live) Send(b, "OnLevelWasLoaded", index);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_Frame;
		internal double m_Until;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Fixed frame of 1/60 s; the scaled clocks follow timeScale.
	public static class Time
	{
		internal const double Frame = 1.0 / 60.0;
		internal static double s_Time, s_Level;
		internal static int s_Frame;

		public static float deltaTime => (float)Frame * timeScale;
		public static float unscaledDeltaTime => (float)Frame;
		public static float timeSinceLevelLoad => (float)s_Level;
		public static float timeScale { get; set; } = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			int i = EngineHost.s_Scenes.FindIndex(s => s.name == sceneName);
			if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
			else EngineHost.s_PendingScene = i;
		}
	}
}
