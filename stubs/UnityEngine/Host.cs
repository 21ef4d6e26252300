// Stand-in for the Unity engine: the frame loop, messages, coroutines, scenes and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static bool Echo;
		public static readonly List<string> Log = new List<string>(), Errors = new List<string>();
		public static string LastOpenedUrl;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Graphic> s_Fades = new List<Graphic>();
		internal static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, double at)> s_Destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> s_PendingWake = new List<Component>();
		static int s_BuildDepth = 0, s_PendingScene = -1;
		static long s_Phase;
		internal static Scene s_ActiveScene;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public double at;
			public int frame;
		}

		// ---------- host API ----------

		public static void RegisterScene(string name, Action build) => s_Scenes.Add((name, build));
		public static void RegisterResource(string path, Object asset) => s_Resources[path] = asset;
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			var template = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true, null);
			template.m_Builder = build;
			s_Resources[path] = template;
		}

		public static IDisposable Building()
		{
			s_BuildDepth++;
			return new Scope();
		}

		class Scope : IDisposable
		{
			bool m_Closed;
			public void Dispose()
			{
				if (m_Closed) return;
				m_Closed = true;
				if (--s_BuildDepth > 0) return;
				List<Component> list = s_PendingWake;
				s_PendingWake = new List<Component>();
				foreach (Component c in list) Wake(c);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (Object o in s_Resources.Values) if (o is GameObject) o.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_Fades.Clear(); s_Scenes.Clear(); s_Resources.Clear();
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_PendingWake.Clear();
			Log.Clear(); Errors.Clear(); Social.Reported.Clear();
			LastOpenedUrl = null;
			s_BuildDepth = 0;
			s_PendingScene = -1;
			s_ActiveScene = default(Scene);
			Time.Reset();
			Random.InitState(0);
			Screen.width = 1920; Screen.height = 1080;
			EventSystem.current = null;
		}

		public static void Step()
		{
			Time.Advance();
			bool found = true;
			while (found)
			{
				found = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Destroyed || !b.m_Live || b.m_Started) continue;
					b.m_Started = found = true;
					Send(b, "Start", null);
				}
			}
			SendAll("FixedUpdate");
			RunCoroutines(1);
			SendAll("Update");
			RunCoroutines(2);
			RunInvokes();
			RunFades();
			SendAll("LateUpdate");
			RunCoroutines(3);
			double now = Time.s_Time;
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.at <= now + 1e-6) { s_Destroys.Remove(d); DestroyNow(d.obj); }
			}
			if (s_PendingScene >= 0) DoLoadScene();
		}

		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds * 60 - 1e-4));
			for (int i = 0; i < frames; i++) Step();
		}

		public static GameObject FindAny(string nameOrPath)
		{
			string[] parts = nameOrPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (GameObject go in ActiveObjects())
			{
				if (go.name != parts[0]) continue;
				Transform t = FindPath(go.transform, parts, 1);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		static Transform FindPath(Transform t, string[] parts, int i)
		{
			if (i == parts.Length) return t;
			foreach (Transform c in t.m_Children.ToArray())
			{
				if (c.name != parts[i] || !c.gameObject.activeInHierarchy) continue;
				Transform r = FindPath(c, parts, i + 1);
				if (r != null) return r;
			}
			return null;
		}

		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			var data = new PointerEventData(EventSystem.current) { pointerPress = go, position = go.transform.position };
			bool any = Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			any |= Deliver<IPointerUpHandler>(go, h => h.OnPointerUp(data));
			any |= Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(data));
			Button b = go.GetComponent<Button>();
			if (b != null && b.enabled && b.IsInteractable())
			{
				any = true;
				Guard(() => b.onClick.Invoke());
			}
			Toggle tg = go.GetComponent<Toggle>();
			if (tg != null && tg.enabled && tg.IsInteractable())
			{
				any = true;
				Guard(() => tg.isOn = !tg.isOn);
			}
			return any;
		}

		static bool Deliver<T>(GameObject go, Action<T> send)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is T h) || c.m_Destroyed || (c is Behaviour be && !be.isActiveAndEnabled)) continue;
				any = true;
				Guard(() => send(h));
			}
			return any;
		}

		public static string Show(GameObject root = null)
		{
			var sb = new StringBuilder();
			if (root != null) ShowLine(sb, root, 0);
			else foreach (GameObject go in Roots()) ShowLine(sb, go, 0);
			return sb.ToString();
		}

		static void ShowLine(StringBuilder sb, GameObject go, int depth)
		{
			if (!go.activeInHierarchy) return;
			sb.Append(' ', depth * 2).Append(go.name).Append("  pos=").Append(go.transform.position);
			CanvasGroup cg = go.GetComponent<CanvasGroup>();
			if (cg != null) sb.Append("  alpha=").Append(cg.alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(" interactable=").Append(cg.interactable);
			Text text = go.GetComponent<Text>();
			if (text != null) sb.Append("  text=\"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) sb.Append("  slider=").Append(Mathf.F2(slider.value));
			Image image = go.GetComponent<Image>();
			if (image != null) sb.Append("  fill=").Append(Mathf.F2(image.fillAmount));
			Button button = go.GetComponent<Button>();
			if (button != null) sb.Append("  button=").Append(button.IsInteractable());
			sb.Append('\n');
			foreach (Transform c in go.transform.m_Children.ToArray()) ShowLine(sb, c.gameObject, depth + 1);
		}

		// ---------- objects ----------

		internal static IEnumerable<GameObject> Roots() => s_Objects.Where(g => !g.m_Destroyed && g.transform.parent == null).ToList();

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in Roots()) Walk(r, list);
			return list;
		}

		static void Walk(GameObject go, List<GameObject> list)
		{
			if (!go.activeInHierarchy) return;
			list.Add(go);
			foreach (Transform c in go.transform.m_Children) Walk(c.gameObject, list);
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in ActiveObjects())
			{
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
				}
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform)) ReplaceTransform(go);
				return go.transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
			if (s_BuildDepth > 0) s_PendingWake.Add(c);
			else Wake(c);
			return c;
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.transform;
			var rt = new RectTransform();
			rt.Attach(go);
			rt.CopyFrom(old);
			rt.m_Parent = old.m_Parent;
			if (rt.m_Parent != null) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_Children = old.m_Children;
			foreach (Transform c in rt.m_Children) c.m_Parent = rt;
			go.m_Components[0] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
		}

		internal static Object Instantiate(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return original.CloneObject();
			using (Building())
			{
				GameObject result;
				var map = new Dictionary<Object, Object>();
				if (srcGo.m_Template)
				{
					result = srcGo.m_Builder();
					result.name = srcGo.name + "(Clone)";
				}
				else
				{
					result = CloneTree(srcGo, map);
					result.name = srcGo.name + "(Clone)";
					foreach (var pair in map)
					{
						if (pair.Key is Component from && (!(from is Transform) || from is RectTransform)) CopyFields(from, (Component)pair.Value, map);
					}
					result.transform.position = srcGo.transform.position;
					result.transform.rotation = srcGo.transform.rotation;
				}
				if (parent != null) result.transform.SetParent(parent, false);
				if (original is GameObject) return result;
				return map.TryGetValue(original, out Object o) ? o : result.GetComponent(original.GetType());
			}
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.transform.CopyFrom(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components.ToArray())
			{
				if (!(c is Transform) && !c.m_Destroyed) map[c] = AddComponent(go, c.GetType());
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
			{
				GameObject copy = CloneTree(child.gameObject, map);
				copy.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(copy.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).m_Enabled = fb.m_Enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object m)) v = m;
					f.SetValue(to, v);
				}
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj != null) s_Destroys.Add((obj, Time.s_Time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				var objs = new List<GameObject>();
				Subtree(go, objs);
				foreach (GameObject g in objs) foreach (Component c in g.m_Components.ToArray()) Disable(c);
				foreach (GameObject g in objs) foreach (Component c in g.m_Components.ToArray()) if (c.m_Awoken && c is MonoBehaviour b) Send(b, "OnDestroy", null);
				foreach (GameObject g in objs)
				{
					foreach (Component c in g.m_Components) Kill(c);
					g.m_Destroyed = true;
				}
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
					return;
				}
				Disable(comp);
				if (comp.m_Awoken && comp is MonoBehaviour b) Send(b, "OnDestroy", null);
				Kill(comp);
				comp.m_GameObject.m_Components.Remove(comp);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.m_Children) Subtree(c.gameObject, list);
		}

		static void Kill(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour b)
			{
				StopCoroutines(b, null);
				s_Behaviours.Remove(b);
			}
		}

		// ---------- lifecycle ----------

		internal static void Wake(Component c)
		{
			if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (c is MonoBehaviour b) Send(b, "Awake", null);
				if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
			}
			if (c.m_Live || (c is Behaviour be && !be.m_Enabled)) return;
			c.m_Live = true;
			if (c is MonoBehaviour mb) Send(mb, "OnEnable", null);
		}

		static void Disable(Component c)
		{
			if (!c.m_Live) return;
			c.m_Live = false;
			if (c is MonoBehaviour b) Send(b, "OnDisable", null);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Destroyed || b.m_GameObject == null) return;
			if (!b.m_Enabled) Disable(b);
			else if (b.m_Awoken || s_BuildDepth == 0) Wake(b);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now)
			{
				foreach (GameObject g in ActiveSnapshot(go))
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						if (s_BuildDepth > 0) s_PendingWake.Add(c);
						else Wake(c);
					}
				}
				return;
			}
			var list = new List<GameObject>();
			SubtreeActiveSelf(go, list);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					Disable(c);
					if (c is MonoBehaviour b) StopCoroutines(b, null);
				}
			}
		}

		static List<GameObject> ActiveSnapshot(GameObject go)
		{
			var list = new List<GameObject>();
			Walk(go, list);
			return list;
		}

		static void SubtreeActiveSelf(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.m_Children) if (c.gameObject.m_ActiveSelf) SubtreeActiveSelf(c.gameObject, list);
		}

		// ---------- messages ----------

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (s_Methods.TryGetValue((type, name + withArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				if (ms.Length == 0) continue;
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms[0];
				break;
			}
			s_Methods[(type, name + withArg)] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg != null);
			if (m == null) return false;
			object r = null;
			Guard(() =>
			{
				ParameterInfo[] ps = m.GetParameters();
				object a = ps.Length == 0 ? null : arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
				r = m.Invoke(b, ps.Length == 0 ? null : new[] { a });
			});
			if (r is IEnumerator e) StartCoroutine(b, e);
			return true;
		}

		static void SendAll(string name)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_Live && b.m_Started) Send(b, name, null);
			}
		}

		internal static void SendMessage(GameObject go, string name, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour b && !b.m_Destroyed) Send(b, name, arg);
			}
		}

		internal static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogException(e);
			}
		}

		// ---------- coroutines and invokes ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Owner == (object)owner && (routine == null || c.m_Root == routine)) c.m_Done = true;
			}
		}

		static void Resume(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
				IEnumerator e = c.m_Stack.Peek();
				bool more = false;
				Guard(() => more = e.MoveNext());
				if (c.m_Done) return;
				if (!more) { c.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { c.m_Stack.Push(inner); continue; }
				if (y is Coroutine co && co.m_Done) continue;
				c.m_Wait = y;
				c.m_Frame = Time.frameCount;
				c.m_Stamp = s_Phase;
				if (y is WaitForSeconds w) c.m_Until = Time.s_Time + w.m_Seconds;
				return;
			}
		}

		// phase 1: after FixedUpdate, 2: after Update, 3: end of frame.
		static void RunCoroutines(int phase)
		{
			long stamp = ++s_Phase;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Stamp >= stamp) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
				object w = c.m_Wait;
				bool ready;
				if (w is WaitForFixedUpdate) ready = phase == 1;
				else if (w is WaitForEndOfFrame) ready = phase == 3;
				else if (phase != 2) ready = false;
				else if (w is Coroutine co) ready = co.m_Done;
				else if (w is WaitForSeconds) ready = c.m_Frame < Time.frameCount && Time.s_Time >= c.m_Until - 1e-6;
				else ready = c.m_Frame < Time.frameCount;
				if (ready) Resume(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void AddInvoke(MonoBehaviour b, string name, float time) => s_Invokes.Add(new InvokeEntry { target = b, name = name, at = Time.s_Time + time, frame = Time.frameCount });

		internal static void CancelInvoke(MonoBehaviour b, string name) => s_Invokes.RemoveAll(i => i.target == (object)b && (name == null || i.name == name));
		internal static bool IsInvoking(MonoBehaviour b, string name) => s_Invokes.Any(i => i.target == (object)b && i.name == name);

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.ToArray())
			{
				if (i.target.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (i.frame >= Time.frameCount || Time.s_Time < i.at - 1e-6) continue;
				s_Invokes.Remove(i);
				if (!Send(i.target, i.name, null)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}

		static void RunFades()
		{
			foreach (Graphic g in s_Fades.ToArray()) g.StepFade();
		}

		// ---------- scenes ----------

		internal static void RequestScene(int index) => s_PendingScene = index;

		static void DoLoadScene()
		{
			int index = s_PendingScene;
			s_PendingScene = -1;
			foreach (GameObject go in Roots())
			{
				if (!go.m_DontDestroy) DestroyNow(go);
			}
			Time.s_Level = 0;
			s_ActiveScene = new Scene(s_Scenes[index].name, index);
			using (Building())
			{
				Guard(s_Scenes[index].build);
			}
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_Live) Send(b, "OnLevelWasLoaded", index);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_Frame;
		internal long m_Stamp;
		internal double m_Until;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A yielded IEnumerator runs nested: these wait as long as keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_Seconds;
		double m_End = -1;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_End < 0) m_End = Time.s_Unscaled + m_Seconds;
				return Time.s_Unscaled < m_End - 1e-6;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public static class Time
	{
		const double Frame = 1.0 / 60.0;
		internal static double s_Time, s_Unscaled, s_Level;
		static float s_Scale = 1;

		public static float deltaTime => (float)Frame * s_Scale;
		public static float unscaledDeltaTime => (float)Frame;
		public static float fixedDeltaTime { get; set; } = (float)Frame;
		public static float time => (float)s_Time;
		public static float unscaledTime => (float)s_Unscaled;
		public static float timeSinceLevelLoad => (float)s_Level;
		public static float timeScale { get => s_Scale; set => s_Scale = Math.Max(0, value); }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			s_Unscaled += Frame;
			s_Time += Frame * s_Scale;
			s_Level += Frame * s_Scale;
		}

		internal static void Reset()
		{
			s_Time = s_Unscaled = s_Level = 0;
			s_Scale = 1;
			frameCount = 0;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; }
		public int buildIndex { get; }
		public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
		public bool IsValid() => name != null;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => EngineHost.s_ActiveScene;

		public static void LoadScene(string sceneName)
		{
			int i = EngineHost.s_Scenes.FindIndex(s => s.name == sceneName);
			if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
			else EngineHost.RequestScene(i);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.s_Scenes.Count) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
			else EngineHost.RequestScene(sceneBuildIndex);
		}
	}
}
