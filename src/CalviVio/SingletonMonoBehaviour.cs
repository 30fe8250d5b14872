using System;
using System.Reflection;
using UnityEngine;

namespace CalviVio
{
	/// <summary>
	/// One live component of T at a time. Instance finds it in the loaded scenes, or makes a new
	/// GameObject for it; the first Awake keeps it and calls the subclass's AwakeSingleton by name.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so it is looked up again.
				if (_instance == null)
				{
					_instance = (T)FindObjectOfType(typeof(T));
					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		protected void Awake()
		{
			if (_instance != null && _instance != this)
			{
				// A second copy is dropped; the one already awake stays.
				Destroy(this);
				return;
			}
			_instance = this as T;

			// AwakeSingleton is declared with any access and never overrides, so it is found by name.
			for (Type type = GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod("AwakeSingleton", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, null);
					break;
				}
			}
		}
	}
}
