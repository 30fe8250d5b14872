// Stand-in for the Unity engine (UnityEngine): Object, fake null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		internal int m_InstanceId = s_NextId++;
		internal bool m_Destroyed;
		internal string m_Name = "";

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value ?? ""; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other is Object o)
			{
				return this == o;
			}
			return other == null && m_Destroyed;
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// ---- Instantiate ----

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone.Instantiate(original, null);
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineRuntime.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineRuntime.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component c)
			{
				go = c.gameObject;
			}
			if (IsNull(go))
			{
				return;
			}
			EngineRuntime.MoveToDontDestroyOnLoad(go.transform.root.gameObject);
		}

		// ---- Find ----

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineRuntime.FindLive(type))
			{
				return o;
			}
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(EngineRuntime.FindLive(type)).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineRuntime.FindLive(typeof(T)))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}
	}

	// Copies objects the way Unity's Instantiate does: serialized fields only, references into the
	// copied tree re-pointed to the copies.
	internal static class Clone
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		public static Object Instantiate(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcComp != null)
			{
				srcGo = srcComp.gameObject;
			}
			if (srcGo == null)
			{
				return CloneAsset(original);
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<KeyValuePair<Component, Component>> comps = new List<KeyValuePair<Component, Component>>();
			EngineRuntime.BeginBuild();
			GameObject copy;
			try
			{
				copy = CopyTree(srcGo, null, map, comps);
				copy.m_Name = srcGo.m_Name + "(Clone)";
				foreach (KeyValuePair<Component, Component> pair in comps)
				{
					CopyFields(pair.Key, pair.Value, map);
					pair.Value.CopyEngineState(pair.Key);
				}
				Transform t = copy.transform;
				if (parent != null)
				{
					t.SetParent(parent, false);
				}
			}
			finally
			{
				EngineRuntime.EndBuild();
			}
			if (srcComp != null)
			{
				return (Object)map[srcComp];
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> comps)
		{
			GameObject go = new GameObject(src.m_Name, src.transform is RectTransform);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			map[src] = go;
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			if (parent != null)
			{
				dt.SetParentRaw(parent);
			}
			dt.CopyFrom(st);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component nc = go.AddComponentInternal(c.GetType());
				if (c is Behaviour sb)
				{
					((Behaviour)nc).m_Enabled = sb.m_Enabled;
				}
				map[c] = nc;
				comps.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children.ToArray())
			{
				CopyTree(child.gameObject, dt, map, comps);
			}
			return go;
		}

		static Object CloneAsset(Object original)
		{
			Object copy;
			try
			{
				copy = (Object)Activator.CreateInstance(original.GetType(), true);
			}
			catch (MissingMethodException)
			{
				copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			map[original] = copy;
			CopyFields(original, copy, map);
			copy.m_Name = original.m_Name + "(Clone)";
			return copy;
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out FieldInfo[] result))
				{
					return result;
				}
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						{
							continue;
						}
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						{
							continue;
						}
						if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						{
							continue;
						}
						if (!IsSerializableType(f.FieldType))
						{
							continue;
						}
						list.Add(f);
					}
				}
				result = list.ToArray();
				s_Fields[type] = result;
				return result;
			}
		}

		// Types Unity's serializer keeps: primitives, enums, strings, Unity structs, Object references,
		// [Serializable] user classes/structs, one-dimensional arrays and List<T> of those.
		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface)
			{
				return false;
			}
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && IsSerializableType(e);
			}
			if (IsList(t))
			{
				Type e = t.GetGenericArguments()[0];
				return !e.IsArray && !IsList(e) && IsSerializableType(e);
			}
			if (t.Assembly == typeof(object).Assembly)
			{
				return false;
			}
			if (t.IsAbstract && !typeof(Events.UnityEventBase).IsAssignableFrom(t))
			{
				return false;
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
			{
				return null;
			}
			if (value is Object o)
			{
				if (map.TryGetValue(o, out Object mapped))
				{
					return mapped;
				}
				return o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine"))
			{
				return value;
			}
			if (value is Events.UnityEventBase ev)
			{
				return ev.CloneFor(map);
			}
			if (depth > 10)
			{
				return value;
			}
			if (value is Array arr)
			{
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				}
				return na;
			}
			if (IsList(t))
			{
				IList src = (IList)value;
				IList nl = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object item in src)
				{
					nl.Add(CopyValue(item, map, depth + 1));
				}
				return nl;
			}
			if (t.Assembly == typeof(object).Assembly || !IsSerializableType(t))
			{
				return value;
			}
			object copy;
			if (t.IsValueType)
			{
				copy = value;
				object boxed = copy;
				foreach (FieldInfo f in SerializedFields(t))
				{
					f.SetValue(boxed, CopyValue(f.GetValue(value), map, depth + 1));
				}
				return boxed;
			}
			try
			{
				copy = Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			}
			foreach (FieldInfo f in SerializedFields(t))
			{
				f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
			}
			return copy;
		}
	}

	internal sealed class ReferenceComparer : IEqualityComparer<object>, IEqualityComparer<Object>
	{
		public static readonly ReferenceComparer Instance = new ReferenceComparer();

		public new bool Equals(object a, object b)
		{
			return ReferenceEquals(a, b);
		}

		public int GetHashCode(object o)
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
		}

		public bool Equals(Object a, Object b)
		{
			return ReferenceEquals(a, b);
		}

		public int GetHashCode(Object o)
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
		}
	}
}
