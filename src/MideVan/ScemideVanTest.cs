/*
 * Test scene for the AppC item store. OnGUI draws ten labels reading blank, then a button reading
 * open store that opens the item store view. FinishedSetupAppC logs whether AppC setup succeeded.
 */
using UnityEngine;
using MideVan;
using CalviVio;

namespace MideVan {
	public class ScemideVanTest : MonoBehaviour
	{
		public void Start ()
		{
		}

		public void FinishedSetupAppC (bool succeeded)
		{
			// Prints Succeed! when the flag is true and Failure... otherwise.
			Debug.Log("AppC Initialize " + (succeeded ? "Succeed!" : "Failure..."));
		}

		private void OnGUI()
		{
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);
			CalviVio.UnityGUIUtility.DrawLabel("ブランク", CalviVio.UnityGUIUtility.FontSize, 0f, 0f);

			if (CalviVio.UnityGUIUtility.DrawButton ("ストア開く", CalviVio.UnityGUIUtility.FontSize, 0f, 0.1f))
			{
				OpenStore();
			}
		}

		/// <summary>
		/// Calls AppC directly, with no editor platform check, unlike ItemStoreManager.OpenStore,
		/// which stops in the editor.
		/// </summary>
		public void OpenStore ()
		{
			string encryptKey = AppC.GetInquiryKey();
			AppC.ItemStore.OpenItemStoreView();
		}
	}
}
