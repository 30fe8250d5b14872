/*
 * Test scene for interstitial ads. OnGUI draws ten labels reading blank, then a button reading
 * open ad that asks AdfurikunAdManager to show an interstitial ad, and a button reading cancel ad
 * that cancels it.
 */
using UnityEngine;

namespace VelreTor
{
	public class ScevelreTorAdTest : MonoBehaviour 
	{
		public void Start ()
		{
			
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

			if (CalviVio.UnityGUIUtility.DrawButton ("広告開く", CalviVio.UnityGUIUtility.FontSize, 0f, 0.1f))
			{
				// The value 100 is passed to the ad manager as given.
				AdfurikunAdManager.Instance.OpenInterstitialAd(100);
			}
			// Both buttons are tested in the same OnGUI pass, independently of each other.
			if (CalviVio.UnityGUIUtility.DrawButton ("広告キャンセル", CalviVio.UnityGUIUtility.FontSize, 0f, 0.1f))
			{
				AdfurikunAdManager.Instance.CancelInterstitialAd();
			}
		}
	}
}
