// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	// Listeners are either persistent (wired like the editor does; copied by Instantiate, re-pointed to the
	// copied objects) or runtime (AddListener; not copied, as in Unity). Persistent ones run first.
	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Persistent = new List<Delegate>();
		internal List<Delegate> m_Runtime = new List<Delegate>();

		protected void AddCall(Delegate d, bool persistent)
		{
			if (d != null)
			{
				(persistent ? m_Persistent : m_Runtime).Add(d);
			}
		}

		protected void RemoveCall(Delegate d)
		{
			int i = m_Runtime.LastIndexOf(d);
			if (i >= 0)
			{
				m_Runtime.RemoveAt(i);
			}
		}

		public void RemoveAllListeners()
		{
			m_Runtime.Clear();
		}

		public int GetPersistentEventCount()
		{
			return m_Persistent.Count;
		}

		// Non-Unity: number of listeners (runtime and persistent), for hosts and tests.
		public int ListenerCount
		{
			get { return m_Runtime.Count + m_Persistent.Count; }
		}

		protected void InvokeAll(object[] args)
		{
			foreach (Delegate d in m_Persistent.ToArray())
			{
				if (!(d.Target is Object o) || o)
				{
					Call(d, args);
				}
			}
			foreach (Delegate d in m_Runtime.ToArray())
			{
				Call(d, args);
			}
		}

		static void Call(Delegate d, object[] args)
		{
			try
			{
				switch (args.Length)
				{
					case 0:
						((UnityAction)d)();
						break;
					default:
						d.DynamicInvoke(args);
						break;
				}
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate d in m_Persistent)
			{
				Delegate nd = d;
				if (d.Target is Object target && map.TryGetValue(target, out Object mapped))
				{
					nd = Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
				}
				copy.m_Persistent.Add(nd);
			}
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddCall(call, false);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveCall(call);
		}

		// Non-Unity: a listener as wired in a scene or prefab (copied by Instantiate).
		public void AddPersistentListener(UnityAction call)
		{
			AddCall(call, true);
		}

		public void Invoke()
		{
			InvokeAll(new object[0]);
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddCall(call, false);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveCall(call);
		}

		public void AddPersistentListener(UnityAction<T0> call)
		{
			AddCall(call, true);
		}

		public void Invoke(T0 arg0)
		{
			InvokeAll(new object[] { arg0 });
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call)
		{
			AddCall(call, false);
		}

		public void RemoveListener(UnityAction<T0, T1> call)
		{
			RemoveCall(call);
		}

		public void AddPersistentListener(UnityAction<T0, T1> call)
		{
			AddCall(call, true);
		}

		public void Invoke(T0 arg0, T1 arg1)
		{
			InvokeAll(new object[] { arg0, arg1 });
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call)
		{
			AddCall(call, false);
		}

		public void RemoveListener(UnityAction<T0, T1, T2> call)
		{
			RemoveCall(call);
		}

		public void AddPersistentListener(UnityAction<T0, T1, T2> call)
		{
			AddCall(call, true);
		}

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			InvokeAll(new object[] { arg0, arg1, arg2 });
		}
	}
}
