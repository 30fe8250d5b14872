/// <summary>
/// 端末に保存するデータのユーティリティです.
/// </summary>

using System;
using System.Collections.Generic;
using UnityEngine;


namespace CalviVio
{
	/// <summary>
	/// 保存用データの変換を行うクラス.
	/// </summary>
	public class PrefsUtility
	{
		public PrefsUtility() {}

		static public int ConvertBoolToInt(bool value)
		{
			// Stored as 1 for true and 0 for false.
			return value == true ? 1 : 0;
		}
		
		static public bool ConvertIntToBool(int value)
		{
			// Any non-zero value reads as true.
			return value == 0 ? false : true;
		}

		static public string ConvertStringArrayToSplitString(string[] array)
		{
			string splitString = string.Empty;
			
			if(array.Length >0)
			{
				for(int i = 0; i < array.Length; i ++)
				{
					// Every element gets a trailing '|', so {"a","b"} becomes "a|b|"; elements
					// containing '|' will not round-trip.
					splitString = splitString + array[i] + "|";
				}
			}
			return splitString;
		}
		
		static public string[] ConvertSplitStringToStringArray(string splitString)
		{
			List<string> list = new List<string>();
			
			if(!string.IsNullOrEmpty(splitString))
			{
				// Every element ends with '|', so the piece after the last '|' is no element:
				// "a|b|" gives two entries.
				string[] splitStrings = splitString.Split('|');
				for(int i=0;i<splitStrings.Length - 1;i++)
				{
					list.Add(splitStrings[i]);
				}
			}
			
			// Null or empty input gives an empty array.
			return list.ToArray();
		}
		
	}
}
