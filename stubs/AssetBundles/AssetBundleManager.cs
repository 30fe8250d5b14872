// Stand-in for the AssetBundleManager library (namespace AssetBundles): serves assets by bundle and
// asset name from the host's table, and a blank placeholder of the asked type for any other name.
// Scene bundles load the scene of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		public abstract bool IsDone();
	}

	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		private readonly UnityEngine.Object[] _assets;

		public AssetBundleLoadAssetOperation(UnityEngine.Object[] assets)
		{
			_assets = assets;
		}

		/// <summary>
		/// Always done in this stub; in the library a load stays pending until its bundle has been
		/// downloaded.
		/// </summary>
		public override bool IsDone()
		{
			return true;
		}

		public T GetAsset<T>() where T : UnityEngine.Object
		{
			return _assets.Length > 0 ? _assets[0] as T : null;
		}

		public UnityEngine.Object[] GetAssets()
		{
			return _assets;
		}
	}

	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		private readonly AsyncOperation _operation;

		public AssetBundleLoadLevelOperation(AsyncOperation operation)
		{
			_operation = operation;
		}

		public override bool IsDone()
		{
			return _operation == null || _operation.isDone;
		}
	}

	public static class AssetBundleManager
	{
		/// <summary>
		/// The host's table: (bundle, asset) → the asset, or null for a blank placeholder.
		/// </summary>
		public static Func<string, string, UnityEngine.Object> AssetTable;

		/// <summary>
		/// The host's table of multi-sprite sheets: (bundle, asset) → the sub assets, or null.
		/// </summary>
		public static Func<string, string, UnityEngine.Object[]> SubAssetTable;

		private static readonly Dictionary<string, Dictionary<string, UnityEngine.Object>> _loadedBundles = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();

		public static string[] ActiveVariants { get; set; } = new string[0];

		public static string SourceAssetBundleDirectory { get; private set; }

		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
			SourceAssetBundleDirectory = relativePath;
		}

		public static AssetBundleLoadOperation Initialize()
		{
			// Only clears the cache and returns a finished operation, unlike the library, which
			// loads the bundle manifest here.
			_loadedBundles.Clear();
			return new AssetBundleLoadAssetOperation(new UnityEngine.Object[0]);
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			return new AssetBundleLoadAssetOperation(new[] { LoadAsset(assetBundleName, assetName, type) });
		}

		public static AssetBundleLoadAssetOperation LoadAssetWithSubAssetsAsync(string assetBundleName, string assetName, Type type)
		{
			UnityEngine.Object[] assets = SubAssetTable != null ? SubAssetTable(assetBundleName, assetName) : null;
			return new AssetBundleLoadAssetOperation(assets ?? new UnityEngine.Object[0]);
		}

		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			return new AssetBundleLoadLevelOperation(SceneManager.LoadSceneAsync(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single));
		}

		public static void UnloadAssetBundle(string assetBundleName, bool isUnloadForceRefCount = false)
		{
			_loadedBundles.Remove(assetBundleName);
		}

		/// <summary>
		/// An asset loads once per bundle load: the same object until the bundle is unloaded.
		/// </summary>
		private static UnityEngine.Object LoadAsset(string assetBundleName, string assetName, Type type)
		{
			Dictionary<string, UnityEngine.Object> bundle;
			if (!_loadedBundles.TryGetValue(assetBundleName, out bundle))
			{
				bundle = new Dictionary<string, UnityEngine.Object>();
				_loadedBundles.Add(assetBundleName, bundle);
			}
			string key = assetName + ":" + type.Name;
			UnityEngine.Object asset;
			if (!bundle.TryGetValue(key, out asset))
			{
				asset = AssetTable != null ? AssetTable(assetBundleName, assetName) : null;
				if (asset == null)
				{
					asset = CreatePlaceholder(assetName, type);
				}
				bundle.Add(key, asset);
			}
			return asset;
		}

		private static UnityEngine.Object CreatePlaceholder(string name, Type type)
		{
			UnityEngine.Object asset;
			if (type == typeof(GameObject))
			{
				return EngineRuntime.CreatePrefab(name);
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				asset = ScriptableObject.CreateInstance(type);
			}
			else if (type == typeof(Texture2D))
			{
				asset = new Texture2D(1024, 1024);
			}
			else
			{
				asset = (UnityEngine.Object)Activator.CreateInstance(type);
			}
			asset.name = name;
			return asset;
		}
	}

	public class Utility
	{
		public static string GetPlatformName()
		{
			// Gives the raw platform name, e.g. "IPhonePlayer", where the library maps platforms
			// to folder names such as "iOS".
			return Application.platform.ToString();
		}
	}
}
