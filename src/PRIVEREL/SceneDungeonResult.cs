/*
 * Drives the result scene after a dungeon clear. Awake marks the quest cleared, updates unlocks
 * and achievements, and applies rewards once through DungeonRewardSystem. LoadResourcesRoutine
 * loads art and fills the result panel with experience, coin and medal ranges and reward icons
 * from DungeonLog. Start wires the panels so OK opens the reward-chance panel, where the ad button
 * can multiply coins and skip leads to the exit routine. Exiting may first ask for a review, then
 * either plays the ending once for one clear or returns to the quest screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace PRIVEREL
{
    /// <summary>
    /// ダンジョンクリア後の結果表示シーン
    /// </summary>
    public class SceneDungeonResult : SceneBase
    {
        /// <summary>
        /// These initializers read DungeonSetting when the component is created; Awake reads the
        /// same values again.
        /// </summary>
        int _clearAreaId = DungeonSetting.Instance.areaId;
        int _clearDungeonId = DungeonSetting.Instance.dungeonId;
        Difficulty _clearDifficulty = DungeonSetting.Instance.difficulty;
        bool _firstTimeClear = false;
        bool _receivedReward = false;

        /// <summary>
        /// 初期化.ダンジョンエンカウント情報からクエストをクリアしたことにする.
        /// </summary>
        void Awake()
        {
            SoundManager.StopBgm();

            _clearAreaId = DungeonSetting.Instance.areaId;
            _clearDungeonId = DungeonSetting.Instance.dungeonId;
            _clearDifficulty = DungeonSetting.Instance.difficulty;

            // The status is read before SetQuestProgress below marks the quest cleared; in the
            // reverse order _firstTimeClear would never be set.
            var questStatus = GameDataQuest.GetQuestStatus(_clearAreaId, _clearDungeonId, _clearDifficulty);
            if (questStatus != QuestStatus.Cleared)
            {
                _firstTimeClear = true;
            }

            // クエスト全クリアしたか確認する
            GameDataQuest.SetQuestProgress(_clearAreaId, _clearDungeonId, _clearDifficulty, QuestStatus.Cleared);
            GameDataQuest.CheckOpenKeyQuestint(_clearAreaId, _clearDungeonId);

            // アチーブメント のクリアボーナス確認
            GameDataAchivement.AchivementStageClearNumAdd(_clearDifficulty);

            // ジョブの解放リストを確認
            GameDataJob.UpdateUnlockStatus(_clearAreaId, _clearDungeonId, _clearDifficulty);

            // ダンジョンのドロップによるプレーヤーの更新と反映
            DungeonRewardSystem.Apply();
        }

        /// <summary>
        /// 結果画面の表示中の入力時の処理を登録
        /// </summary>
        void Start()
        {
            Debug.Log(" ---- SceneDungeonResult.Start");
            // 結果パネルを表示する
            PanelManager.Instance.ChangeRequest("DungeonResultMainPanel");

            // OKボタンを押した時に報酬チャンスをだす
            CalviVio.SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.onTapOK = () =>
            {
                // OK only switches to the chance panel; no reward is granted here.
                SoundManager.PlaySe(SeId.SE01_Decide);
                PanelManager.Instance.ChangeRequest("DungeonResultChancePanel");
            };

            // 報酬チャンスから、各ボタン押下時の時の処理

            // 動画視聴時
            CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.onTapAdvertiseButton = OnTapAdvertiseButton;

            // スキップ時
            CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.onTapSkip = () =>
            {
                SoundManager.PlaySe(SeId.SE01_Decide);
                // Skip leaves through the exit routine without any bonus.
                StartCoroutine(OnExiSceneRoutine());
            };
        }

        /// <summary>
        /// ボタンタップで動画視聴へ
        /// </summary>
        void OnTapAdvertiseButton()
        {
            // Buttons are hidden first so a second tap cannot start another ad, and the callback
            // is registered before PlayAd so the resulting status reaches CallbackPlayAd.
            CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.SetActiveAdvertiseButtons(false);
            CalviVio.SingletonMonoBehaviour<VelreTor.AdfuriMovieRewardManager>.Instance.callbackPlayAd = CallbackPlayAd;
            CalviVio.SingletonMonoBehaviour<VelreTor.AdfuriMovieRewardManager>.Instance.PlayAd();
        }

        /// <summary>
        /// 動画視聴のコールバック
        /// </summary>
        /// <param name="status">Status.</param>
        public void CallbackPlayAd(AdfurikunMovieRewardUtility.ADF_MovieStatus status)
        {
            // Statuses other than the three handled ones show no dialog.
            switch (status)
            {
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
                    {
                        // An unready or failed ad shows an OK dialog with its own message and
                        // grants nothing.
                        string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.RewardMovieUnready);
                        StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
                    }
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                    {
                        string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.RewardMovieFailedPlay);
                        StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
                    }
                    break;
                case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                    {
                        // coinBase comes from the log and is shown with the bonus added: rate 3
                        // with 200 coins adds 400, so the panel shows 600. ApplyViewAdvertiseBonus
                        // also saves the game.
                        int rewardUpRate = DungeonLog.Instance.rewardUpRate;
                        int coinBase = DungeonLog.Instance.GetRewardCoinCount();
                        int addCoin = DungeonRewardSystem.ApplyViewAdvertiseBonus(rewardUpRate);
                        string bonusLog = string.Format("<color=orange>動画視聴ボーナス！（x{0}） {1} + {2} = {3}</color>", rewardUpRate, coinBase, addCoin, coinBase + addCoin);
                        Debug.Log(bonusLog);

                        // Marks the bonus as received, which keeps the ad buttons hidden in any
                        // later callback.
                        _receivedReward = true;
                        CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.SetRewardCoin(coinBase + addCoin);

                        string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.DungeonResultAdViewCompleted, rewardUpRate);
                        StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
                    }
                    break;
            }
            // Only a failure or an unready ad brings the buttons back for a retry; while an ad plays
            // and after a full viewing they stay hidden.
            if (status == AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared || status == AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying)
            {
                CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.SetActiveAdvertiseButtons(!_receivedReward);
            }
        }

        /// <summary>
        /// 最後のダンジョンのクリアエンディング表示判定
        /// </summary>
        /// <returns><c>true</c>, if show ending was ised, <c>false</c> otherwise.</returns>
        public bool IsShowEnding()
        {
            var gamedata = GameDataManager.Instance.GameData;

            // The ending plays only while showEnding is false and the cleared pair is area 6,
            // dungeon 5; OnExiSceneRoutine sets the flag so it plays once.
            if (gamedata.showEnding == false)
            {
                //(最後のダンジョン)クリアしたらエンディングを表示
                if (_clearAreaId == 6 && _clearDungeonId == 5)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 終了シーンへの遷移ルーチン
        /// </summary>
        public IEnumerator OnExiSceneRoutine()
        {
            // レビューリクエスト
            if (DungeonRewardSystem.IsShowRequestReview(_clearAreaId, _clearDungeonId))
            {
                // The review dialogs finish before any scene change starts.
                yield return StartCoroutine(ShowApplicationReviewRoutine());
            }
            // エンディングを表示
            if (IsShowEnding())
            {
                // The flag is set before the scene change so a later clear does not show the
                // ending again; SceneId.Home is passed along with the epilogue name.
                CalviVio.Singleton<GameDataManager>.Instance.GameData.showEnding = true;
                SceneAdventure.ChangeAdventureScene("epilogue", SceneId.Home);
            }
            // クエスト画面へ戻る
            else {
                CalviVio.SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Quest);
            }
            // yield return 0 only ends the routine after one more frame.
            yield return 0;
        }

        /// <summary>
        /// アプリケーションレビューリクエストの表示ルーチン
        /// </summary>
        public IEnumerator ShowApplicationReviewRoutine()
        {
            {
                string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.ReviewRequestHaveFun, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current);
                // The routine does not rely on OpenRoutine's end as the dialog closing; the loop
                // below polls isActiveDialog every 0.1 s until it reads false, then isOK is read.
                yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.YesNo, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
            }
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                if (CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.isActiveDialog == false)
                {
                    break;
                }
            }
            {
                // The first answer picks the follow-up text; the second dialog's isOK decides
                // whether the store page opens.
                TextId textId = CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.isOK ? TextId.ReviewRequestYes : TextId.ReviewRequestNo;
                string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(textId, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current);
                yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.YesNo, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
            }
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                if (CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.isActiveDialog == false)
                {
                    break;
                }
            }
            // Only a yes on the second dialog opens the store page.
            if (CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.isOK)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.example.clasharms");
            }
            // The review is marked shown whatever the answers, so IsShowRequestReview returns
            // false from then on.
            DungeonRewardSystem.SetShowRequestReview();
        }

        /// <summary>
        /// リソース読み込みルーチン
        /// </summary>
        /// <returns>The resources routine.</returns>
        public override IEnumerator LoadResourcesRoutine()
        {
            // Yields one frame before loading starts.
            yield return 0;

            // 非クエストイラストのバンドルをロード
            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBundleCommonSprite());

            // 背景をロード
            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<DungeonResultBackgroundPanel>.Instance.LoadBackgroundRoutine(_clearAreaId));

            // パラメータ情報を作成
            int totalPlayerExperienceFrom = DungeonLog.Instance.startPlayerExperience;
            // Experience ranges run from the values at dungeon start to those values plus this
            // run's gains, giving the panel its from and to values.
            int totalPlayerExperienceTo = totalPlayerExperienceFrom + DungeonLog.Instance.GetPlayerExperienceCount();

            int totalJobExperienceFrom = DungeonLog.Instance.startJobExperience;
            int totalJobExperienceTo = totalJobExperienceFrom + DungeonLog.Instance.GetJobExperienceCount();

            // Coins and medals are passed with 0 as their starting value; the coin total also sets
            // the chance panel's base.
            int coinCountTo = DungeonLog.Instance.GetRewardCoinCount();
            int medalCountTo = DungeonLog.Instance.GetRewardMedalCount();

            // 結果画面に反映
            CalviVio.SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.SetParameter(
                _clearAreaId, _clearDungeonId, _clearDifficulty,
                totalPlayerExperienceFrom, totalPlayerExperienceTo,
                totalJobExperienceFrom, totalJobExperienceTo,
                0, coinCountTo,
                0, medalCountTo
            );

            // 報酬をだすチャンス
            CalviVio.SingletonMonoBehaviour<DungeonResultChancePanel>.Instance.Setup(coinCountTo);

            // ストーリーイベント中でも報酬はダンジョンからでます
            foreach (var item in DungeonLog.Instance.dropItems)
            {
                // Icons follow the same order as CreateRewardItems: picked-up chests first, then
                // battles.
                if (item.isPickup == false) continue;
                CalviVio.SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.AddRewardItemIcon(item);
            }

            foreach (var item in DungeonLog.Instance.battleLogs)
            {
                // Only isEncount is checked here; each drop is passed as rolled, whatever its
                // type.
                if (item.isEncount == false) continue;
                CalviVio.SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.AddRewardItemIcon(item.drop);
            }

            // 表示更新ルーチン開始
            StartCoroutine(CalviVio.SingletonMonoBehaviour<DungeonResultMainPanel>.Instance.AnimationRoutine());
        }

        public void Update()
        {
        }
    }
}
