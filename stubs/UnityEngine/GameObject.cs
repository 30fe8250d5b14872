// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal SceneData m_Scene;

		public GameObject() : this("New Game Object", false)
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool rect)
		{
			m_Name = name ?? "";
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineRuntime.RegisterGameObject(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return !m_Destroyed;
			}
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted and null becomes "Untagged", unlike Unity, which reports an
			// error for a tag that is not defined in the project's tag list.
			set { m_Tag = value ?? "Untagged"; }
		}

		internal SceneData RootScene
		{
			get { return m_Transform.root.m_GameObject.m_Scene; }
		}

		// Live: in a scene (not a prefab asset) and not destroyed; only live objects get messages.
		internal bool IsLive
		{
			get
			{
				if (m_Destroyed)
				{
					return false;
				}
				SceneData s = RootScene;
				return s != null && !s.isAsset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			EngineRuntime.RefreshTree(this, !value);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed)
			{
				throw new MissingReferenceException("The GameObject has been destroyed.");
			}
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (req != null && GetComponent(req) == null && !req.IsAbstract)
					{
						AddComponent(req);
					}
				}
			}
			Component c = AddComponentInternal(componentType);
			if (c is Behaviour b && !b.m_Pending)
			{
				b.RefreshState();
			}
			return c;
		}

		internal Component AddComponentInternal(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
				{
					RectTransform rt = new RectTransform();
					rt.m_GameObject = this;
					rt.ReplaceFrom(m_Transform);
					m_Components[0] = rt;
					m_Transform = rt;
					EngineRuntime.RegisterComponent(rt);
				}
				return m_Transform;
			}
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				throw new ArgumentException("AddComponent: cannot add " + componentType.Name);
			}
			Component c = (Component)EngineRuntime.CreateComponentInstance(componentType, this);
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineRuntime.RegisterComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			CollectComponents(typeof(T), list, false, true);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectComponents(type, list, true, includeInactive, true);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectComponents(typeof(T), list, true, includeInactive);
			return list.ToArray();
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInParent(typeof(T), includeInactive);
		}

		public Component GetComponentInParent(Type type, bool includeInactive = false)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				Component c = go.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		internal void CollectComponents<T>(Type type, List<T> list, bool children, bool includeInactive, bool firstOnly = false)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					list.Add((T)(object)c);
					if (firstOnly)
					{
						return;
					}
				}
			}
			if (!children)
			{
				return;
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.m_GameObject.CollectComponents(type, list, true, includeInactive, firstOnly);
				if (firstOnly && list.Count > 0)
				{
					return;
				}
			}
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Only this three-argument form exists in this stub; Unity also offers SendMessage
			// overloads without a value or without options.
			bool received = Messages.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---- statics ----

		public static GameObject Find(string name)
		{
			// Names are compared whole, so a name containing '/' is never walked as a hierarchy
			// path the way Unity's GameObject.Find walks one.
			foreach (Object o in EngineRuntime.FindLive(typeof(GameObject)))
			{
				GameObject go = (GameObject)o;
				if (go.m_Name == name)
				{
					return go;
				}
			}
			return null;
		}

	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject?.m_Transform; }
		}

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : m_Name; }
			set
			{
				if (m_GameObject != null)
				{
					m_GameObject.name = value;
				}
			}
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		// Engine-side state that Unity would serialize but that is kept outside serialized fields here.
		internal virtual void CopyEngineState(Component source)
		{
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>(false);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_EnabledState;
		internal bool m_Pending;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				RefreshState();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_EnabledState && !m_Destroyed; }
		}

		// Brings Awake/OnEnable/OnDisable up to date with the object's active state and enabled flag.
		internal void RefreshState()
		{
			if (m_Destroyed || m_Pending || m_GameObject == null || !m_GameObject.IsLive)
			{
				return;
			}
			bool active = m_GameObject.activeInHierarchy;
			if (active && !m_Awoken)
			{
				m_Awoken = true;
				Messages.Call(this, "Awake");
				if (m_Destroyed || m_GameObject.m_Destroyed)
				{
					return;
				}
				active = m_GameObject.activeInHierarchy;
			}
			bool want = active && m_Enabled && m_Awoken;
			if (want == m_EnabledState)
			{
				return;
			}
			m_EnabledState = want;
			if (want)
			{
				OnEngineEnable();
				if (!m_Started)
				{
					EngineRuntime.AddUnstarted(this);
				}
				Messages.Call(this, "OnEnable");
			}
			else
			{
				OnEngineDisable();
				Messages.Call(this, "OnDisable");
			}
		}

		internal virtual void OnEngineEnable()
		{
		}

		internal virtual void OnEngineDisable()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Only the IEnumerator overload exists here; Unity can also start a coroutine by method
		/// name.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAllOf(this);
		}
	}

	// Finds and calls message methods by reflection: any access, most-derived declaration first.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		// argCount: 0 = method without parameters, 1 = with one parameter (falls back to none).
		public static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out MethodInfo cached))
				{
					return cached;
				}
				MethodInfo found = null;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition)
						{
							continue;
						}
						int n = m.GetParameters().Length;
						if (n == argCount || (argCount == 1 && n == 0 && found == null))
						{
							found = m;
							if (n == argCount)
							{
								break;
							}
						}
					}
				}
				s_Cache[key] = found;
				return found;
			}
		}

		public static bool Has(Behaviour b, string name)
		{
			return b is MonoBehaviour && Find(b.GetType(), name, 0) != null;
		}

		// Calls a message without arguments; exceptions are logged. Start's IEnumerator runs as a coroutine.
		public static void Call(Behaviour b, string name)
		{
			if (!(b is MonoBehaviour mb))
			{
				return;
			}
			MethodInfo m = Find(b.GetType(), name, 0);
			if (m == null)
			{
				return;
			}
			object result = Invoke(mb, m, null);
			if (result is IEnumerator e && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.StartCoroutine(e);
			}
		}

		public static void CallOn(object target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			if (m != null)
			{
				Invoke(target, m, null);
			}
		}

		public static void Call(Behaviour b, string name, object arg)
		{
			if (!(b is MonoBehaviour mb))
			{
				return;
			}
			MethodInfo m = Find(b.GetType(), name, 1);
			if (m == null)
			{
				return;
			}
			Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// SendMessage: every MonoBehaviour of the object that has the method (enabled or not).
		public static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour mb))
				{
					continue;
				}
				MethodInfo m = Find(c.GetType(), name, 1);
				if (m == null)
				{
					continue;
				}
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
				{
					continue;
				}
				object arg = ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value;
				received = true;
				Invoke(mb, m, ps.Length == 0 ? null : new[] { arg });
			}
			return received;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}
}
