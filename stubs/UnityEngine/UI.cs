// Stand-in for the Unity engine: UnityEvents, the UI widgets and the pointer event interfaces.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction call) => m_Calls.Remove(call);

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);

		// Nothing is drawn here, so a fade has nothing to show.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public class Image : Graphic
	{
		float m_Fill = 1;
		public Sprite sprite { get; set; }
		public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;

		// False when this or any CanvasGroup on the object or above it is not interactable.
		public bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
			{
				foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
				{
					if (!g.interactable) return false;
				}
			}
			return interactable;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	// The value stays within 0..maxValue.
	public class Slider : Selectable
	{
		/// <summary>
		/// The minimum is fixed at 0 here; Unity's Slider has a settable minValue.
		/// </summary>
		float m_Max = 1, m_Value;

		public float maxValue
		{
			get => m_Max;
			set
			{
				m_Max = value;
				this.value = m_Value;
			}
		}

		public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, 0, m_Max); }
	}

	public class Canvas : Behaviour
	{
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	public class PointerEventData { }
}
