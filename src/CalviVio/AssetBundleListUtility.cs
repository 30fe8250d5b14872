/*
 * Loads the asset bundle catalogue by reading a Resources text asset named assetlist and parsing
 * its text as JSON into an AssetBundleList. It can also write every bundle's key, name, CRC, hash
 * and asset files to the Unity log.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace CalviVio
{
	public class AssetBundleListUtility
	{
		public static readonly string ResourcesDirectory = "Assets/CalviVio/ResourceManager/Resources";

		public static AssetBundleList Load ()
		{
			Debug.Log("AssetBundleList Load");

			// Resources.Load returns null when no assetlist asset exists, and the as cast yields
			// null for an asset that is not text; either way reading textAsset.text below throws.
			TextAsset textAsset = Resources.Load("assetlist") as TextAsset;
			// Json.NET fills the public fields whose names match the JSON keys.
			AssetBundleList assetList = JsonConvert.DeserializeObject<AssetBundleList>(textAsset.text);

			return assetList;
		}

		public static void Save (string filename, string buffer)
		{
		}

		public static void PrintDebug (AssetBundleList assetBundleList)
		{

			// The dictionary key and assetBundleName are logged separately, so a key that differs
			// from the setting's own name is visible in the output.
			foreach(KeyValuePair<string, AssetBundleSetting> pair in assetBundleList.assetBundleSettings)
			{
				Debug.Log("pair key : " + pair.Key);

				AssetBundleSetting aseetBundleSetting = pair.Value;
				Debug.Log("aseetBundleSetting.assetBundleName : " + aseetBundleSetting.assetBundleName);
				Debug.Log("aseetBundleSetting.crc : " + aseetBundleSetting.crc);
				Debug.Log("aseetBundleSetting.hash : " + aseetBundleSetting.hash);
				foreach(var assetFileSetting in aseetBundleSetting.assetFiles)
				{
					Debug.Log("assetFileSetting.assetFileName : " + assetFileSetting.assetFileName);
					Debug.Log("assetFileSetting.resourcePath : " + assetFileSetting.resourcePath);
				}
			}
		}
	}
}
