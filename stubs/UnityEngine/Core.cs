// Stand-in for the Unity engine: Object, GameObject, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;

		public virtual string name { get; set; } = "";
		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => base.GetHashCode();
		public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;

		static bool IsNull(Object o) => o is null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj, float t = 0f) => EngineHost.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			Transform t = (obj as GameObject ?? ((Component)obj).gameObject).transform;
			while (t.m_Parent != null) t = t.m_Parent;
			t.gameObject.m_DontDestroy = true;
		}

		/// <summary>
		/// Unity clones any object, but here anything other than a prefab made with
		/// EngineHost.RegisterPrefab throws an ArgumentException.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent = null) => EngineHost.Instantiate(original, parent);
		public static T FindObjectOfType<T>() where T : Object => EngineHost.FindObjects<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.FindObjects<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly Transform m_Transform;
		internal bool m_ActiveSelf = true, m_DontDestroy;
		internal Func<GameObject> m_Builder;

		// A RectTransform in the list makes the transform a RectTransform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Transform.m_Awoken = true;
			m_Components.Add(m_Transform);
			EngineHost.s_Objects.Add(this);
			foreach (Type t in components.Where(t => t != typeof(RectTransform))) EngineHost.AddComponent(this, t);
		}

		public Transform transform => m_Transform;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity rejects a tag that is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)EngineHost.AddComponent(this, typeof(T));
		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
		/// <summary>
		/// A message that no script handles is dropped silently here. Unity's SendMessage requires
		/// a receiver by default and logs an error when none is found.
		/// </summary>
		public void SendMessage(string methodName, object value = null) => EngineHost.SendMessage(this, methodName, value);
		public static GameObject Find(string name) => EngineHost.FindAny(name);
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken, m_Live;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
		public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
		public void Invoke(string methodName, float time) => EngineHost.s_Invokes.Add((this, methodName, Time.s_Time + time, Time.s_Frame));
		public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Quaternion m_LocalRotation = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 position
		{
			// Parent scale is left out both ways here. Unity also scales localPosition by the
			// parents' scale when converting to and from world position.
			get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
			set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];

		// Direct children (inactive ones too); a path "A/B" goes down one level per name.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) t = t?.m_Children.FirstOrDefault(c => c.name == part);
			return t;
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (parent == m_Parent) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			m_Parent?.m_Children.Remove(this);
			m_Parent = parent;
			m_Parent?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			EngineHost.ActiveChanged(gameObject, was);
		}

		public void SetAsLastSibling()
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Add(this);
		}
	}

	// rect is derived from offsetMin/offsetMax and pivot (anchors are not laid out here).
	public sealed class RectTransform : Transform
	{
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Rect rect
		{
			get
			{
				Vector2 size = offsetMax - offsetMin;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
