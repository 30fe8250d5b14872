/*
 * Wraps the reward-video utility found in the scene as a singleton that survives scene loads.
 * AwakeSingleton locates the utility and hands it this GameObject. PlayAd starts playback, and
 * MovieRewardCallback takes an ArrayList of status, name and time, logs it, and forces portrait
 * orientation after the not-prepared, failed and closed outcomes. It then passes the status to the
 * handler set through callbackPlayAd. In the Unity editor PlayAd skips the utility and feeds a
 * FinishedPlaying result straight into that callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VelreTor
{
    //=================================================
    // 動画リワード
    //=================================================
    public class AdfuriMovieRewardManager : CalviVio.SingletonMonoBehaviour<AdfuriMovieRewardManager>
    {
        [SerializeField]
        private AdfurikunMovieRewardUtility _utility;

        /// <summary>
        /// Starts as an empty lambda so MovieRewardCallback can invoke it before any caller has set
        /// a handler.
        /// </summary>
        private Action<AdfurikunMovieRewardUtility.ADF_MovieStatus> _callbackPlayAd = (AdfurikunMovieRewardUtility.ADF_MovieStatus status) => { };

        /// <summary>
        /// 動画広告のコールバック設定
        /// </summary>
        public Action<AdfurikunMovieRewardUtility.ADF_MovieStatus> callbackPlayAd
        {
            // Write-only, and each assignment replaces the previous handler rather than adding to
            // it; it must not be null, since MovieRewardCallback invokes it unconditionally.
            set { _callbackPlayAd = value; }
        }

        /// <summary>
        /// インスタンス生成時に呼ばれる
        /// </summary>
        public void AwakeSingleton()
        {
            Debug.Log("AdfurikunManager AwakeSingleton");
            // Keeps this object across scene loads, so the GameObject handed to the utility below
            // stays alive.
            DontDestroyOnLoad(this.gameObject);

            // Overrides any value set in the Inspector; if the scene has no utility this returns
            // null and the next line throws.
            _utility = FindObjectOfType<AdfurikunMovieRewardUtility>();
            _utility.setMovieRewardSrcObject(this.gameObject);
        }

        public void PlayInterstitialAd()
        {
        }

        public void PlayAd()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                Debug.LogWarning("UnityEditor上では動画広告は再生されません。ひとまずFinishedPlayingを返します。");
                // Builds the three-slot layout MovieRewardCallback reads: status at index 0, then
                // name and time, both empty here.
                ArrayList vars = new ArrayList();
                vars.Add(AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying);
                vars.Add(string.Empty);
                vars.Add(string.Empty);
                MovieRewardCallback(vars);
            }
            else
            {
                _utility.playMovieReward();
            }
        }

        private void MovieRewardCallback(ArrayList vars)
        {
            // Slot 0 is unboxed to int before the cast, so the sender may pass either a boxed int
            // or the boxed enum.
            AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)vars[0];
            object name = vars[1];
            object time = vars[2];

			// Statuses not listed here skip logging but are still forwarded below.
			switch (status)
			{
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
					Debug.Log("準備が未完了");
					// 動画リワード再生画面は表示後に横縦表示が切り替わり、レイアウトが崩れる、画面が途中で消えるという症状が発生したため、縦表示で固定する
					Screen.orientation = ScreenOrientation.Portrait;
					break;
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
					Debug.Log("" + name + ":準備完了");
					break;
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
					Debug.Log("" + name + ":再生開始(" + time + ")");
					break;
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
					Debug.Log("" + name + ":再生完了");
                    break;
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
					Debug.Log("" + name + ":再生失敗");
					// 動画リワード再生画面は表示後に横縦表示が切り替わり、レイアウトが崩れる、画面が途中で消えるという症状が発生したため、縦表示で固定する
					Screen.orientation = ScreenOrientation.Portrait;
					break;
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
					Debug.Log("" + name + ":動画を閉じた");
					// 動画リワード再生画面は表示後に横縦表示が切り替わり、レイアウトが崩れる、画面が途中で消えるという症状が発生したため、縦表示で固定する
					Screen.orientation = ScreenOrientation.Portrait;
					break;
			}
            // Runs for every status, including preparation events, so handlers must check the
            // status rather than assume playback finished.
            _callbackPlayAd(status);
        }
    }
}
