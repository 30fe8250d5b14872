// Stand-in for the Unity engine (UnityEngine): renderers, Animator, 2D colliders, Canvas, CanvasGroup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

	}

	public struct AnimatorStateInfo
	{
		internal float m_NormalizedTime;

		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}
	}

	// Plays named states with a length from StateLengths / DefaultStateLengths (else 0.5 s); at the end of
	// a state its events (StateEvents) are sent by name to the GameObject.
	public class Animator : Behaviour
	{
		public static Dictionary<string, float> DefaultStateLengths = new Dictionary<string, float>();
		public const float FallbackStateLength = 0.5f;

		public Dictionary<string, float> StateLengths = new Dictionary<string, float>();
		public Dictionary<string, List<string>> StateEvents = new Dictionary<string, List<string>>();

		[SerializeField] float m_Speed = 1f;
		string m_State;
		float m_Elapsed;
		bool m_EventsFired;

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		internal override void CopyEngineState(Component source)
		{
			Animator a = (Animator)source;
			StateLengths = a.StateLengths != null ? new Dictionary<string, float>(a.StateLengths) : null;
			StateEvents = new Dictionary<string, List<string>>();
			if (a.StateEvents != null)
			{
				foreach (KeyValuePair<string, List<string>> p in a.StateEvents)
				{
					StateEvents[p.Key] = p.Value != null ? new List<string>(p.Value) : null;
				}
			}
		}

		internal override void OnEngineDisable()
		{
			m_State = null;
			m_Elapsed = 0f;
			m_EventsFired = false;
		}

		public float GetStateLength(string state)
		{
			if (state == null)
			{
				return 0f;
			}
			if (StateLengths != null && StateLengths.TryGetValue(state, out float len))
			{
				return len;
			}
			if (DefaultStateLengths != null && DefaultStateLengths.TryGetValue(state, out len))
			{
				return len;
			}
			return FallbackStateLength;
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, float.NegativeInfinity);
		}

		// normalizedTime -Infinity: keep playing if already in this state, else start from the beginning.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (stateName == m_State)
				{
					return;
				}
				normalizedTime = 0f;
			}
			Enter(stateName, normalizedTime);
		}

		void Enter(string state, float normalizedTime)
		{
			m_State = state;
			m_Elapsed = normalizedTime * GetStateLength(state);
			m_EventsFired = false;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float len = GetStateLength(m_State);
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_NormalizedTime = m_State == null ? 0f : len > 0f ? m_Elapsed / len : 1f;
			return info;
		}

		internal static void AdvanceAll(List<Animator> animators)
		{
			foreach (Animator a in animators)
			{
				if (!a.m_Destroyed && a.m_EnabledState)
				{
					a.Advance(Time.deltaTime * a.m_Speed);
				}
			}
		}

		void Advance(float dt)
		{
			if (m_State == null)
			{
				return;
			}
			m_Elapsed += dt;
			if (m_EventsFired || m_Elapsed < GetStateLength(m_State) - 1e-5f)
			{
				return;
			}
			m_EventsFired = true;
			if (StateEvents != null && StateEvents.TryGetValue(m_State, out List<string> events) && events != null)
			{
				string state = m_State;
				foreach (string method in events.ToArray())
				{
					if (m_Destroyed || !gameObject.activeInHierarchy || m_State != state)
					{
						break;
					}
					gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector2 m_Offset;

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public Bounds bounds
		{
			get
			{
				Vector3 center = transform.position + new Vector3(m_Offset.x, m_Offset.y, 0f);
				return new Bounds(center, Extent());
			}
		}

		internal virtual Vector3 Extent()
		{
			return Vector3.zero;
		}

	}

	// A box of size (in its object's scale) around the object's position plus offset.
	public sealed class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector3 Extent()
		{
			Vector3 scale = transform.lossyScale;
			return new Vector3(Mathf.Abs(m_Size.x * scale.x), Mathf.Abs(m_Size.y * scale.y), 0f);
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_IgnoreParentGroups;
		public float alpha = 1f;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool ignoreParentGroups
		{
			get { return m_IgnoreParentGroups; }
			set { m_IgnoreParentGroups = value; }
		}
	}
}
