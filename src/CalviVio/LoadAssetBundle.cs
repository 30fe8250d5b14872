/*
 * A MonoBehaviour base with virtual hooks for loading and unloading assets; the base load routine
 * yields once and never calls onComplete.
 */
using System;
using System.Collections;
using UnityEngine;

namespace CalviVio
{
	public class LoadAssetBundle : MonoBehaviour 
	{
		public virtual IEnumerator LoadAssetRoutine<T> (string assetBundleName, string assetName, Action<UnityEngine.Object> onComplete) where T : UnityEngine.Object
		{
			yield return 0;
		}

		public virtual void UnloadAllAssets()
		{

		}
	}
}
