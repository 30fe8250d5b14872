// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners are either persistent (wired like the editor does; copied by Instantiate, re-pointed to the
	// copied objects) or runtime (not copied, as in Unity). Persistent ones run first.
	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Persistent = new List<Delegate>();
		internal List<Delegate> m_Runtime = new List<Delegate>();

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
				// A persistent call to a method without parameters drops the event's argument, as Unity's does.
				if (d is UnityAction action)
				{
					action();
				}
				else
				{
					d.DynamicInvoke(args);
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
			m_Runtime.Add(call);
		}

		public void Invoke()
		{
			InvokeAll(new object[0]);
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0)
		{
			InvokeAll(new object[] { arg0 });
		}

		public void AddListener(UnityAction<T0> call)
		{
			m_Runtime.Add(call);
		}
	}
}
