/*
 * Thin static pass-throughs to Unity's PlayerPrefs integer get and set and its save.
 */
using UnityEngine;

namespace CalviVio
{
	public class PlayerPrefsUtility
	{
		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
