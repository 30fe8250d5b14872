// Stand-in for the Unity engine (UnityEngine): coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		bool m_AllowSceneActivation = true;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public bool allowSceneActivation
		{
			get { return m_AllowSceneActivation; }
			set { m_AllowSceneActivation = value; }
		}

		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			m_IsDone = true;
			Action<AsyncOperation> c = completed;
			if (c != null)
			{
				try
				{
					c(this);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}

	// Reads a local file (path or file:// URL) at construction.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		byte[] m_Bytes;
		string m_Error;

		public WWW(string url)
		{
			try
			{
				string path = url;
				if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					path = Uri.UnescapeDataString(path.Substring(7));
					if (path.Length > 2 && path[0] == '/' && path[2] == ':')
					{
						path = path.Substring(1);
					}
				}
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				m_Bytes = new byte[0];
				m_Error = e.Message;
			}
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		// Null when the read succeeded, else what went wrong.
		public string error
		{
			get { return m_Error; }
		}

		public string text
		{
			get { return TextAsset.Decode(m_Bytes); }
		}

		public override bool keepWaiting
		{
			get { return false; }
		}

		public void Dispose()
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			None,
			NextFrame,
			Seconds,
			EndOfFrame,
			Async,
			Custom,
			Routine,
		}

		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal bool m_Running;
		internal Wait m_Wait;
		internal int m_YieldFrame;
		internal double m_ResumeTime;
		internal object m_WaitOn;
		internal List<Coroutine> m_Waiters;

		internal Coroutine()
		{
		}

		internal void Stop()
		{
			if (m_Done)
			{
				return;
			}
			m_Done = true;
			m_Stack.Clear();
			Coroutines.s_All.Remove(this);
			ReleaseWaiters();
		}

		void ReleaseWaiters()
		{
			if (m_Waiters == null)
			{
				return;
			}
			List<Coroutine> waiters = m_Waiters;
			m_Waiters = null;
			foreach (Coroutine w in waiters)
			{
				if (!w.m_Done && w.m_WaitOn == this)
				{
					w.m_Wait = Wait.None;
					w.m_WaitOn = null;
					w.Advance();
				}
			}
		}

		// Runs the routine until its next yield that has to wait.
		internal void Advance()
		{
			if (m_Done || m_Running)
			{
				return;
			}
			m_Running = true;
			try
			{
				while (!m_Done)
				{
					if (m_Owner.m_Destroyed || !m_Owner.m_GameObject.activeInHierarchy)
					{
						m_Running = false;
						Stop();
						return;
					}
					IEnumerator top = m_Stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						m_Running = false;
						Stop();
						return;
					}
					if (m_Done)
					{
						return;
					}
					if (!moved)
					{
						m_Stack.Pop();
						if (m_Stack.Count == 0)
						{
							m_Running = false;
							Stop();
							return;
						}
						continue;
					}
					object y = top.Current;
					if (y is IEnumerator nested)
					{
						m_Stack.Push(nested);
						continue;
					}
					SetWait(y);
					if (m_Wait != Wait.None)
					{
						return;
					}
				}
			}
			finally
			{
				m_Running = false;
			}
		}

		void SetWait(object y)
		{
			m_YieldFrame = Time.frameCount;
			m_WaitOn = y;
			switch (y)
			{
				case WaitForSeconds w:
					m_Wait = Wait.Seconds;
					m_ResumeTime = EngineRuntime.s_Time + w.m_Seconds;
					break;
				case WaitForEndOfFrame _:
					m_Wait = Wait.EndOfFrame;
					break;
				case AsyncOperation _:
					m_Wait = Wait.Async;
					break;
				case Coroutine c:
					if (c.m_Done || c == this)
					{
						m_Wait = Wait.NextFrame;
					}
					else
					{
						m_Wait = Wait.Routine;
						if (c.m_Waiters == null)
						{
							c.m_Waiters = new List<Coroutine>();
						}
						c.m_Waiters.Add(this);
					}
					break;
				default:
					m_Wait = Wait.NextFrame;
					break;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (m_Wait == Wait.EndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || Time.frameCount <= m_YieldFrame)
			{
				return false;
			}
			switch (m_Wait)
			{
				case Wait.NextFrame:
					return true;
				case Wait.Seconds:
					return EngineRuntime.s_Time >= m_ResumeTime - 1e-6;
				case Wait.Async:
					return ((AsyncOperation)m_WaitOn).isDone;
				default:
					return false;
			}
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Stack.Push(routine);
			s_All.Add(c);
			c.Advance();
			return c;
		}

		public static void StopMatching(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Owner == owner && !c.m_Done && match(c))
				{
					c.Stop();
				}
			}
		}

		public static void StopAllOf(MonoBehaviour owner)
		{
			StopMatching(owner, c => true);
		}

		public static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (!c.m_Done && c.Ready(endOfFrame))
				{
					c.m_Wait = Coroutine.Wait.None;
					c.m_WaitOn = null;
					c.Advance();
				}
			}
		}
	}
}
