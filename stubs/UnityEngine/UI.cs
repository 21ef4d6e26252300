// Stand-in for the Unity engine: UnityEvents, the UI widgets and the pointer event interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) call();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		float m_Alpha = 1, m_From, m_To, m_Duration, m_Elapsed;
		bool m_Unscaled;

		public Color color { get; set; } = Color.white;

		// The rendered alpha (the canvas renderer's), which CrossFadeAlpha moves.
		public float GetAlpha() => m_Alpha;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			EngineHost.s_Fades.Remove(this);
			if (duration <= 0)
			{
				m_Alpha = alpha;
				return;
			}
			m_From = m_Alpha;
			m_To = alpha;
			m_Duration = duration;
			m_Elapsed = 0;
			m_Unscaled = ignoreTimeScale;
			EngineHost.s_Fades.Add(this);
		}

		internal void StepFade()
		{
			m_Elapsed += m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			m_Alpha = Mathf.Lerp(m_From, m_To, m_Elapsed / m_Duration);
			if (m_Elapsed >= m_Duration - 1e-5f || m_Destroyed) EngineHost.s_Fades.Remove(this);
		}
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		float m_Fill = 1;
		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;

		public bool IsInteractable()
		{
			if (!interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
				{
					if (!g.interactable) return false;
					stop |= g.ignoreParentGroups;
				}
				if (stop) break;
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool m_IsOn;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float m_Min, m_Max = 1, m_Value;
		bool m_Whole;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get => m_Min; set { m_Min = value; Set(m_Value); } }
		public float maxValue { get => m_Max; set { m_Max = value; Set(m_Value); } }
		public bool wholeNumbers { get => m_Whole; set { m_Whole = value; Set(m_Value); } }
		public float value { get => m_Value; set => Set(value); }

		void Set(float v)
		{
			v = Mathf.Clamp(v, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max));
			if (m_Whole) v = Mathf.Round(v);
			if (v == m_Value) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class Canvas : Behaviour
	{
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		void OnEnable() { current = this; }
	}
}
