/*
 * Wraps the interstitial-ad utility found in the scene as a singleton. OpenInterstitialAd shows an
 * ad with a percentage chance and CancelInterstitialAd cancels it. The AdfurikunInters* methods
 * take an index and only log. In the Unity editor both public calls only log a warning and never
 * touch the utility.
 */
using System;
using UnityEngine;

namespace VelreTor
{
    //=================================================
    // 通常の動画広告
    //=================================================
    public class AdfurikunAdManager : CalviVio.SingletonMonoBehaviour<AdfurikunAdManager>
    {
        [SerializeField]
        private AdfurikunAdUtility _utility;

        private Action<AdfurikunMovieRewardUtility.ADF_MovieStatus> _callbackPlayAd = (AdfurikunMovieRewardUtility.ADF_MovieStatus status) => { };

        /// <summary>
        /// 動画広告のコールバック設定
        /// </summary>
        public Action<AdfurikunMovieRewardUtility.ADF_MovieStatus> callbackPlayAd
        {
            set { _callbackPlayAd = value; }
        }

        /// <summary>
        /// インスタンス生成時に呼ばれる
        /// </summary>
        public void AwakeSingleton()
        {
            Debug.Log("<color=#00ffff>AdfurikunAdManager AwakeSingleton</color>");
            // Overrides any Inspector value; if the scene has no utility this is null, and the
            // non-editor branches below would throw.
            _utility = FindObjectOfType<AdfurikunAdUtility>();
        }

        /// <summary>
        /// frequency is a percentage: any value of 100 or more always passes, and zero or below
        /// never does. For example, frequency 30 shows the ad when rand is 0 through 29.
        /// </summary>
        public void OpenInterstitialAd(int frequency = 100)
        {
            // rand is 0 to 99. With the check below, frequency 100 always shows, 50 shows for 50
            // of 100 values, and 0 never shows.
            int rand = UnityEngine.Random.Range(0, 100);
            Debug.Log(String.Format("<color=#00ffff>AdfurikunAdManager OpenInterstitialAd ({0}%) rand={1}</color>", frequency, rand));

            // The random roll and the log above happen even in the editor, so the chance can be
            // checked there without showing an ad.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                Debug.LogWarning("UnityEditor上では広告は表示されません");
            }
            else if (0 < frequency &&
                rand < frequency)
            {
                Debug.Log(String.Format("open interstitial advertise"));

                _utility.showIntersAd(this.gameObject, 0);
            }
        }

        public void CancelInterstitialAd()
        {
            Debug.Log("<color=#00ffff>AdfurikunAdManager CancelInterstitialAd</color>");

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                Debug.LogWarning("UnityEditor上で広告プラグインの操作はできません");
            }
            else
            {
                _utility.cancelIntersAd();
            }
        }

		/// <summary>
		/// These public handlers receive an int index that none of them use; they log only.
		/// </summary>
		public void AdfurikunIntersAdCustomClose(int index)
		{
			Debug.Log ("<color=#00ffff>AdfurikunIntersAdCustomClose</color>");
		}

        public void AdfurikunIntersAdClose(int index)
        {
            Debug.LogWarning("AdfurikunIntersAdClose ");
        }

        public void AdfurikunIntersAdNotDisplayed(int index)
        {
            Debug.Log("AdfurikunIntersAdNotDisplayed ");
        }
    }
}
