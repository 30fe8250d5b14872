/*
 * True only on the Windows or macOS editor platform; every other platform gives false.
 */
using UnityEngine;

namespace CalviVio
{
	public class ApplicationUtility
	{
		public static bool IsUnityEditor()
		{
			return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
		}
	}
}
