using System.Collections.Generic;
using UnityEngine;

namespace CalviVio
{
	/// <summary>
	/// Keyed pool of game objects kept under a parent: Pool fills a key with inactive copies of a
	/// prefab, Pop hands one out active (a new copy when the key is empty), Push takes it back.
	/// </summary>
	public class ObjectPool
	{
		private readonly GameObject _parent;
		private readonly Dictionary<int, GameObject> _prefabs = new Dictionary<int, GameObject>();
		private readonly Dictionary<int, Stack<GameObject>> _free = new Dictionary<int, Stack<GameObject>>();
		private readonly Dictionary<GameObject, int> _keys = new Dictionary<GameObject, int>();

		public ObjectPool(GameObject parent)
		{
			_parent = parent;
		}

		public bool IsRegistered(int key)
		{
			return _prefabs.ContainsKey(key);
		}

		public void Pool(int key, GameObject prefab, int num)
		{
			_prefabs[key] = prefab;
			if (!_free.ContainsKey(key))
			{
				_free[key] = new Stack<GameObject>();
			}
			for (int i = 0; i < num; i++)
			{
				Push(Create(key));
			}
		}

		public GameObject Pop(int key)
		{
			Stack<GameObject> free;
			GameObject obj = _free.TryGetValue(key, out free) && 0 < free.Count ? free.Pop() : Create(key);
			obj.SetActive(true);
			return obj;
		}

		public void Push(GameObject obj)
		{
			obj.SetActive(false);
			obj.transform.SetParent(_parent.transform, false);
			_free[_keys[obj]].Push(obj);
		}

		private GameObject Create(int key)
		{
			GameObject obj = Object.Instantiate(_prefabs[key]);
			obj.transform.SetParent(_parent.transform, false);
			_keys[obj] = key;
			return obj;
		}
	}
}
