/*
 * Writes the current local time, formatted as year/month/day hour:minute in the invariant culture,
 * into ApplicationInfo.txt under a Resources folder. At run time it reads the text back as the
 * TextAsset named ApplicationInfo.
 */
using System;
using System.IO;
using UnityEngine;

namespace CalviVio
{
	public class BuildDateGenerator
	{
		public static readonly string ResourcesDirectoryPath = "Assets/CalviVio/BuildDateGenerator/Resources/";

		public static void GenerateBuildDataFile()
		{
			Debug.Log("BuildDateGenerator.GenerateBuildDataFile");

			string path = Path.Combine(ResourcesDirectoryPath, "ApplicationInfo.txt");
			string buildDate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			Debug.Log("build date : " + buildDate);

			// CreateDirectory does nothing when the folder already exists, and it ensures the
			// write succeeds on a first run.
			Directory.CreateDirectory(ResourcesDirectoryPath);
			File.WriteAllText(path, buildDate);
		}

		public static string GetBuildDateText()
		{
			// In the editor, a fixed marker string is returned and the file is not read.
			if (ApplicationUtility.IsUnityEditor())
			{
				return "UnityEditor";
			}
			
			TextAsset textAsset = Resources.Load<TextAsset>("ApplicationInfo");
			if (textAsset == null)
			{
				return "get build date was failed";
			}
			else
			{
				return textAsset.text;
			}     
		}
	}
} // namespace
