/*
 * Runs the home scene: loading wires the HomeMainPanel buttons to scene changes and the
 * reward-video flow, and starting plays the home BGM and requests an interstitial ad. The reward
 * video goes through a Yes/No confirm, a status callback that stops or restarts the BGM and
 * reports failures, and on completion a dialog that grants money and saves the game when
 * confirmed.
 */
using UnityEngine;
using System.Collections;
using CalviVio;
using VelreTor;

namespace PRIVEREL
{
	public class SceneHome : SceneBase
	{
		HomeAdvertise homeAdvertise;
		GameObject homeAdvertiseObject;

		private void Start()
		{
			Debug.Log(" ---- SceneHome.Start");

		}

		public override IEnumerator LoadResourcesRoutine()
		{
			Debug.Log("SceneAppBoot.LoadResourcesRoutine");
			GameData gamedata = Singleton<GameDataManager>.Instance.GameData;
			AdfuriMovieRewardManager admr = SingletonMonoBehaviour<AdfuriMovieRewardManager>.Instance;
			// Each panel button is routed to one handler below; only the advertise button opens a
			// dialog instead of changing scene.
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapQuestButton = OnTapQuest;
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapCharacterButton = OnTapCharacter;
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapShopButton = OnTapShop;
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapArenaButton = OnTapArena;
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapAdvertiseButton = OnTapAdvertise;
			SingletonMonoBehaviour<HomeMainPanel>.Instance.onTapAchievementButton = OnTapAchievement;
			// Until the tutorial is finished, the tutorial panel points at the quest icon with
			// offsets 0 and 64.
			if (!gamedata.tutorialFinished)
			{
				SingletonMonoBehaviour<TutorialPanel>.Instance.SetTutorialItem(SingletonMonoBehaviour<HomeMainPanel>.Instance.questIcon, 0f, 64f);
			}
			yield return 0;
		}

		public override IEnumerator StartScene()
		{
			SoundManager.PlayBgm(BgmId.Home, false);
			// Requests the interstitial ad each time the scene starts, right after the BGM begins.
			SingletonMonoBehaviour<AdfurikunAdManager>.Instance.OpenInterstitialAd(13);
			yield break;
		}

		public void OnTapQuest()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Quest, FadeId.Black);
		}

		public void OnTapCharacter()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Character, FadeId.Black);
		}

		public void OnTapShop()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Shop, FadeId.Black);
		}

		public void OnTapArena()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Arena, FadeId.Black);
		}

		public void OnTapAchievement()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Achivement, FadeId.Black);
		}

		public void OnTapAdvertise()
		{
			StartCoroutine
			(
				SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
				(
					Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.HomeDialogAdvertiseConfirm)
					, DialogPanel.Type.YesNo
					, DialogPanel.Size.Normal
					, onClose: isOK =>
					{
						if (isOK)
						{
							SoundManager.PlaySe(SeId.SE01_Decide);
							// The status callback is assigned before PlayAd so it is in place for
							// the status reports from this play.
							SingletonMonoBehaviour<AdfuriMovieRewardManager>.Instance.callbackPlayAd = CallbackPlayAd;
							SingletonMonoBehaviour<AdfuriMovieRewardManager>.Instance.PlayAd();
						}
					}
				)
			);
		}

		/// <summary>
		/// Handles each status reported for the reward video; statuses not listed pass through with
		/// no effect.
		/// </summary>
		public void CallbackPlayAd(AdfurikunMovieRewardUtility.ADF_MovieStatus status)
		{
			string message;
			switch(status)
			{
				// 未準備
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
					message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.RewardMovieUnready );
					StartCoroutine
					(
						SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
						(
							message
							, DialogPanel.Type.OK
							, DialogPanel.Size.Normal
							, null
							, SeId.SE01_Decide, SeId.SE02_Cancel, null
						)
					);
				break;

				// 再生開始
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
					// The BGM is stopped while the video plays; every other listed status except
					// NotPrepared restarts the home BGM.
					SoundManager.StopBgm(2f);
				break;

				// 再生失敗
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
					message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.RewardMovieFailedPlay );
					StartCoroutine
					(
						SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
						(
							message
							, DialogPanel.Type.OK
							, DialogPanel.Size.Normal
							, null
							, SeId.SE01_Decide, SeId.SE02_Cancel, null
						)
					);
					SoundManager.PlayBgm(BgmId.Home, false);
				break;

				// 広告終了(再生していない)
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
					SoundManager.PlayBgm(BgmId.Home, false);
				break;

				// 再生終了(再生完了)
				case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
					// Only a completed video leads to the reward; a closed or failed one does not.
					StartCoroutine(advertiseWatch());
					SoundManager.PlayBgm(BgmId.Home, false);
				break;

			}
		}

		//  最後まで視聴して報酬をゲット
		IEnumerator advertiseWatch()
		{
			// The amount is read once before the dialog, so the amount shown in the message is the
			// same one credited.
			int money = SingletonMonoBehaviour<HomeMainPanel>.Instance.homeAdvertise.returnGetMoneyAdvertise();
			// Money is added and save slots 1 and 2 are written only when the dialog reports OK;
			// WatchVideo runs on the panel's advertise component.
			System.Action<bool> callback = isOK => {
				if( isOK )
				{
					SoundManager.PlaySe(SeId.SE01_Decide);
					StartCoroutine(SingletonMonoBehaviour<HomeMainPanel>.Instance.homeAdvertise.WatchVideo());
					Singleton<GameDataManager>.Instance.IncreaceMoney(money);
					Singleton<GameDataManager>.Instance.SaveGameDataNo(1);
					Singleton<GameDataManager>.Instance.SaveGameDataNo(2);
				}
			};
			string message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.HomeAdViewCompleted, money.ToString() );
			yield return StartCoroutine
			(
				SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
				(
					message
					, DialogPanel.Type.OK
					, DialogPanel.Size.Normal
					, null
					, SeId.SE01_Decide, SeId.SE02_Cancel, callback
				)
			);
			yield return 0;
		}
	}
}
