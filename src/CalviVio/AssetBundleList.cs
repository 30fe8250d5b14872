/*
 * Holds the asset bundle catalogue as plain data. Each AssetBundleSetting carries a bundle's hash,
 * CRC, name and the asset files it contains, and AssetBundleList indexes those settings by bundle
 * name.
 */
using System;
using System.Collections.Generic;

namespace CalviVio
{
	public class AssetFileSetting
	{
		public string assetFileName = String.Empty;
		public string resourcePath = String.Empty;
	}

	public class AssetBundleSetting
	{
		public UnityEngine.Hash128 hash;
		public UInt32 crc;

		public string assetBundleName = String.Empty;
		public List<AssetFileSetting> assetFiles = new List<AssetFileSetting>();
	}

	public class AssetBundleList 
	{
		public Dictionary<string, AssetBundleSetting> assetBundleSettings = new Dictionary<string, AssetBundleSetting>();	// Key : assetBundleName

		public bool ExistAssetBundle(string assetBundleName)
		{
			return assetBundleSettings.ContainsKey(assetBundleName);
		}

		/// <summary>
		/// Returns null rather than throwing when the name is not a key, so callers must check the
		/// result.
		/// </summary>
		public AssetBundleSetting GetAssetBundleSetting(string assetBundleName)
		{
			if(assetBundleSettings.ContainsKey(assetBundleName))
			{
				return assetBundleSettings[assetBundleName];
			}

			return null;
		}
	}
}
