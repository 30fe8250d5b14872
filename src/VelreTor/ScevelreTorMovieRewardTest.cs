/*
 * Test scene for rewarded movie ads. Start registers MovieRewardCallback with
 * AdfuriMovieRewardManager, and OnGUI draws ten labels reading blank with a button beneath them
 * that asks the manager to play an ad. The callback logs a Japanese message for each movie status
 * it receives.
 */
using UnityEngine;

namespace VelreTor
{
	public class ScevelreTorMovieRewardTest : MonoBehaviour 
	{
		public void Start ()
		{
			// Start runs before the first OnGUI call, so the callback is in place before the play
			// button can be pressed.
			AdfuriMovieRewardManager.Instance.callbackPlayAd = MovieRewardCallback;
		}

		private void MovieRewardCallback (AdfurikunMovieRewardUtility.ADF_MovieStatus status)
		{
			// The logs read not prepared, prepared, playback started, playback finished, playback
			// failed and movie closed; a status outside these six cases logs nothing.
			switch (status) 
			{
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
				Debug.Log("準備が未完了");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
				Debug.Log("準備完了");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
				Debug.Log("再生開始");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
				Debug.Log("再生完了");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
				Debug.Log("再生失敗");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
				Debug.Log("動画を閉じた");
				break;
			}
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

			if (CalviVio.UnityGUIUtility.DrawButton ("どうがさいせいてすと", CalviVio.UnityGUIUtility.FontSize, 0f, 0.1f))
			{
				// The button label reads movie playback test in hiragana.
				AdfuriMovieRewardManager.Instance.PlayAd();
			}
		}
	}
}
