// Stand-in for the Unity engine (UnityEngine.EventSystems): handler interfaces, event data, EventSystem, ExecuteEvents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public interface IDeselectHandler : IEventSystemHandler
	{
		void OnDeselect(BaseEventData eventData);
	}

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
		/// <summary>
		/// The event system argument is dropped here, whereas Unity's BaseEventData keeps it to
		/// serve its currentInputModule and selectedObject members.
		/// </summary>
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	/// <summary>
	/// Only the hit object is carried; Unity's RaycastResult also holds distance, world position,
	/// normal and the raycaster that produced the hit.
	/// </summary>
	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData : BaseEventData
	{
		/// <summary>
		/// Only the left button is defined here; Unity's InputButton also has Right and Middle.
		/// </summary>
		public enum InputButton
		{
			Left = 0,
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public RaycastResult pointerCurrentRaycast { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public InputButton button { get; set; }
	}

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	public class EventSystem : UIBehaviour
	{
		internal static EventSystem s_Current;
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		GameObject m_CurrentSelected;
		bool m_SelectionGuard;

		internal static void ResetStatics()
		{
			s_Current = null;
			s_Systems.Clear();
		}

		public static EventSystem current
		{
			get { return s_Current != null ? s_Current : null; }
			set { s_Current = value; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected != null ? m_CurrentSelected : null; }
		}

		internal override void OnEngineEnable()
		{
			s_Systems.Remove(this);
			s_Systems.Add(this);
			if (s_Current == null)
			{
				s_Current = this;
			}
		}

		internal override void OnEngineDisable()
		{
			s_Systems.Remove(this);
			if (s_Current == this)
			{
				s_Current = null;
				foreach (EventSystem e in s_Systems)
				{
					if (e != null)
					{
						s_Current = e;
						break;
					}
				}
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected)
				{
					return;
				}
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			finally
			{
				m_SelectionGuard = false;
			}
		}
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<ISelectHandler> selectHandler = (h, e) => h.OnSelect(e);
		public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, e) => h.OnDeselect(e);

		// Calls the handler on every active and enabled component of the object that implements T.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy)
			{
				return false;
			}
			List<T> handlers = new List<T>();
			foreach (Component c in target.GetComponents<Component>())
			{
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
				{
					handlers.Add(h);
				}
			}
			foreach (T h in handlers)
			{
				try
				{
					functor(h, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}
	}
}
