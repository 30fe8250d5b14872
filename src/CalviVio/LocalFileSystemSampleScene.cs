/*
 * Sample scene with one button that saves the text hogehoge, unencrypted, as database/test.txt in
 * persistent data.
 */
using UnityEngine;

namespace CalviVio
{
	public class LocalFileSystemSampleScene : MonoBehaviour
	{
		// Use this for initialization
		public void Start ()
		{
		}

		private void OnGUI () 
		{
			if (UnityGUIUtility.DrawButton("save file test"))
			{
				LocalFileSystem.SaveToPersistentDataPath("database/test.txt", "hogehoge", false);
			}
		}
	}
}
