/*
 * Keeps assets in two string-keyed tables until UnloadAllResources clears both. Register replaces
 * any earlier entry under the same key, and Get returns null for a key that is absent. A null key
 * throws in either call, as Dictionary does. Object here is UnityEngine.Object, since System is
 * not imported.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// Assets kept by bundle name between the dungeon and its battles, until UnloadAllResources.
	/// A key registered again is overwritten.
	/// </summary>
	public class TemporaryResourceManager : Singleton<TemporaryResourceManager>
	{
		private Dictionary<string, ScriptableObject> _scriptableObjects = new Dictionary<string, ScriptableObject>();
		private Dictionary<string, Object> _objects = new Dictionary<string, Object>();

		public void RegisterScriptableObject(string assetBundleName, ScriptableObject scriptableObject)
		{
			_scriptableObjects[assetBundleName] = scriptableObject;
		}

		public ScriptableObject GetScriptableObject(string assetBundleName)
		{
			ScriptableObject scriptableObject;
			_scriptableObjects.TryGetValue(assetBundleName, out scriptableObject);
			return scriptableObject;
		}

		public void RegisterObject(string key, Object obj)
		{
			_objects[key] = obj;
		}

		public Object GetObject(string key)
		{
			Object obj;
			_objects.TryGetValue(key, out obj);
			return obj;
		}

		public void UnloadAllResources()
		{
			// Only drops the references; the assets themselves are left untouched.
			_scriptableObjects.Clear();
			_objects.Clear();
		}
	}
}
