/*
 * Drives the quest-selection scene, which steps through three panels: areas, then the dungeons in
 * the tapped area, then the difficulties for the tapped dungeon. LoadResourcesRoutine loads
 * banners and the area panel, then wires each panel's tap and back callbacks. A tap fills the next
 * panel and switches to it, a back returns one level, and the area panel's back leaves for the
 * Home scene. Until the tutorial is finished, each step also points the tutorial panel at entry 1
 * or the Normal difficulty. A difficulty tap calls OnTapStartQuestButton, which spends AP through
 * QuestSystem, fills the dungeon singletons and changes scene. On failure it instead opens a
 * dialog that may lead to a reward movie.
 */
using System.Collections;
using UnityEngine;
using PRIVEREL;
using CalviVio;
using NeAnimationUtility;

namespace PRIVEREL {

public class SceneQuest : SceneBase
{

    public override IEnumerator LoadResourcesRoutine()
    {

        // Captured once here; the lambdas below read tutorialFinished from this same object at tap
        // time, not at load time.
        var gamedata = Singleton<GameDataManager>.Instance.GameData;
        SoundManager.PlayBgm(BgmId.Home);

        // クエストバナーロード.
        yield return 0;
        // Banners are loaded before the area panel is switched to and loaded.
        yield return StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadQuestBannersRoutine());

        // ---------------------------------
        // Area.
        // ---------------------------------
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("QuestAreaPanel");
        yield return StartCoroutine(SingletonMonoBehaviour<QuestAreaPanel>.Instance.LoadRoutine());
        SingletonMonoBehaviour<QuestAreaPanel>.Instance.onTapContent = areaId =>
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            Debug.Log("tap area : " + areaId);
            // The dungeon list is filled for the tapped area before the panel switch, so the panel
            // appears with that area's dungeons.
            SingletonMonoBehaviour<QuestDungeonPanel>.Instance.LoadDungeons(areaId);
            SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("QuestDungeonPanel");

            if (gamedata.tutorialFinished != true)
            {
                // チュートリアル云々
                QuestDungeonContent content = SingletonMonoBehaviour<QuestDungeonPanel>.Instance.GetQuestDungeonContent(1);
                GameObject uiContainer = SingletonMonoBehaviour<QuestDungeonPanel>.Instance.dungeonAreaView;
                SingletonMonoBehaviour<TutorialPanel>.Instance.SetTutorialItem(uiContainer, 0f, 0f);
                SingletonMonoBehaviour<TutorialPanel>.Instance.SetFollowContent(content.gameObject, 0f, 0f);
                
            }
        };

        SingletonMonoBehaviour<QuestAreaPanel>.Instance.onTapBack = () =>
        {
            // Back from the area list leaves the quest scene for Home with a black fade, rather
            // than changing panels.
            SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Home, FadeId.Black);
        };

        yield return 0;

        if (gamedata.tutorialFinished != true)
        {
            // チュートリアル云々
            QuestAreaContent content = SingletonMonoBehaviour<QuestAreaPanel>.Instance.GetQuestAreaContent(1);
            GameObject uiContainer = SingletonMonoBehaviour<QuestAreaPanel>.Instance.questAreaView;
            SingletonMonoBehaviour<TutorialPanel>.Instance.SetTutorialItem(uiContainer, 0f, 0f);
            SingletonMonoBehaviour<TutorialPanel>.Instance.SetFollowContent(content.gameObject, 0f, 0f);

        }

        // ---------------------------------
        // Dungeon.
        // ---------------------------------
        SingletonMonoBehaviour<QuestDungeonPanel>.Instance.onTapContent = (areaId, dungeonId) =>
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            Debug.Log("tap dungeon:" + areaId + ", dungeonId:" + dungeonId);

            SingletonMonoBehaviour<QuestDifficultyPanel>.Instance.Setup(areaId, dungeonId);
            SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("QuestDifficultyPanel");

            if (gamedata.tutorialFinished != true)
            {
                // チュートリアル云々
                QuestDifficultyContent content = SingletonMonoBehaviour<QuestDifficultyPanel>.Instance.GetQuestDifficultyContent(Difficulty.Normal);
                // Here only the Normal entry becomes the tutorial item, with offset 32 on the
                // second axis and no follow target.
                SingletonMonoBehaviour<TutorialPanel>.Instance.SetTutorialItem(content.gameObject, 0f, 32f);
            }
        };

        SingletonMonoBehaviour<QuestDungeonPanel>.Instance.onTapBack = () =>
        {
            SoundManager.PlaySe(SeId.SE02_Cancel);
            SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("QuestAreaPanel");
        };



        // Difficulty taps report area, dungeon and difficulty, which StartQuest needs to look up
        // the AP cost.
        SingletonMonoBehaviour<QuestDifficultyPanel>.Instance.onTapContent = OnTapStartQuestButton;

        SingletonMonoBehaviour<QuestDifficultyPanel>.Instance.onTapBack = () =>
        {
            SoundManager.PlaySe(SeId.SE02_Cancel);
            SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("QuestDungeonPanel");
        };

        yield return 0;
    }

    /// <summary>
    /// クエスト開始ボタンをタップした.
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="dungeonId"></param>
    private void OnTapStartQuestButton(int areaId, int dungeonId, Difficulty difficulty)
    {
        Debug.Log("tap difficulty : " + difficulty);

        // StartQuest already deducts AP when it succeeds, so everything after this check runs only
        // with the AP paid.
        var result = QuestSystem.StartQuest(areaId, dungeonId, difficulty);
        if (!result.isSuccess) {
            FailedStartQuest(result);
            return;
        }
        // クエスト開始.
        {
            DungeonData dungeonData = Singleton<MasterDataDungeon>.Instance.GetDungeonData(areaId, dungeonId);

            Singleton<DungeonSetting>.Instance.jobId = GameDataJob.GetCurrentJob();
            Singleton<DungeonSetting>.Instance.areaId = areaId;
            Singleton<DungeonSetting>.Instance.dungeonId = dungeonId;
            Singleton<DungeonSetting>.Instance.difficulty = difficulty;
            Singleton<DungeonSetting>.Instance.fieldmapId = dungeonData.fieldmapId;
            // Enum.Parse requires each BGM name in the dungeon data to match a BgmId member name
            // exactly; otherwise it throws ArgumentException.
            Singleton<DungeonSetting>.Instance.fieldBgmId = (BgmId)System.Enum.Parse(typeof(BgmId), dungeonData.fieldBgmName);
            Singleton<DungeonSetting>.Instance.battleBgmId = (BgmId)System.Enum.Parse(typeof(BgmId), dungeonData.battleBgmName);
            Singleton<DungeonSetting>.Instance.bossBgmId = (BgmId)System.Enum.Parse(typeof(BgmId), dungeonData.bossBgmName);
            Singleton<DungeonSetting>.Instance.dungeonStartEvnetId = dungeonData.dungeonStartEventId;
            Singleton<DungeonSetting>.Instance.dungeonEndEvnetId = dungeonData.dungeonEndEventId;
            Singleton<DungeonSetting>.Instance.bossStartEventId = dungeonData.bossStartEventId;
            Singleton<DungeonSetting>.Instance.bossEndEventId = dungeonData.bossEndEventId;

            DungeonRewardSystem.Reset();

            // 初期経験値.
            JobStatus jobStatus = GameDataJob.GetCurrentJobStatus();
            // Starting experience is written after Reset, so the recorded values are the player
            // and job totals at the moment the quest starts.
            Singleton<DungeonLog>.Instance.initialized = false;
            Singleton<DungeonLog>.Instance.Reset();
            Singleton<DungeonLog>.Instance.startPlayerExperience = Singleton<GameDataManager>.Instance.GameData.experience;
            Singleton<DungeonLog>.Instance.startJobExperience = jobStatus.jobExperience;

            SoundManager.StopBgm(2.0f);
			Job  playerjob  = GameDataJob.GetCurrentJob();

			// プレイヤーステータス
			PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();
			// Parameters are built in order: first the job's base values for the player's level,
			// then the selected job's status boost, then accessory bonuses. The accessory step
			// therefore receives the already boosted values.
			JobParameterData jobParameterData = Singleton <MasterDataJobParameter>.Instance.GetParameterData (playerjob, playerLevelData.level);
			jobParameterData = GameDataStatus.GetSellectJobStatusUp(jobParameterData);
			jobParameterData = Singleton<AccesaryStatus>.Instance.PlayerAccessoryStatusUp(jobParameterData);
			// HP and BP start full, with current values equal to the final maximums.
			Singleton<DungeonPlayerStatus>.Instance.currentHp = jobParameterData.maxHp;
			Singleton<DungeonPlayerStatus>.Instance.maxHp = jobParameterData.maxHp;
			Singleton<DungeonPlayerStatus>.Instance.currentBp = jobParameterData.maxBp;
			Singleton<DungeonPlayerStatus>.Instance.maxBp = jobParameterData.maxBp;
			Singleton<DungeonPlayerStatus>.Instance.level = playerLevelData.level;
			Singleton <DungeonPlayerStatus>.Instance.job = playerjob;
			Singleton<DungeonPlayerStatus>.Instance.battleAuto = false;
			Singleton<DungeonPlayerStatus>.Instance.battleFast = false;

				SoundManager.PlaySe(SeId.SE01_Decide);

            GameDataQuest.SetQuestProgress(areaId, dungeonId, difficulty, QuestStatus.Played, false);

            // シーン切り替え.
            if (string.IsNullOrEmpty(dungeonData.dungeonStartEventId))
            {
                SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Dungeon, FadeId.Black);
            }
            else
            {
                SceneAdventure.ChangeAdventureScene(dungeonData.dungeonStartEventId, SceneId.Dungeon, FadeId.Black);
            }
        }
    }

    private void FailedStartQuest(QuestSystem.StartQuestResult result) {
		SoundManager.PlaySe(SeId.SE03_Beep);
        // Only RunningOutOfActionPoint offers a Yes/No recovery; StartQuest returns it when the
        // cost fits within max AP and the movie cooldown has passed. Every other failure shows its
        // message with an OK button.
        if (result.code == QuestSystem.ResultCodeStartQuest.RunningOutOfActionPoint) {
            StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(result.message, DialogPanel.Type.YesNo, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel, OnActionPointRecoveryDialogClose));
        }
        else
        {
            StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
        }
    }


    /// <summary>
    /// APを回復: 動画広告を表示させる.
    /// </summary>
    private void OnActionPointRecoveryDialogClose(bool isOK)
    {
        if (isOK)
        {
            // The status callback is assigned before PlayAd, so statuses reported for this play
            // reach CallbackPlayAd.
            SingletonMonoBehaviour<VelreTor.AdfuriMovieRewardManager>.Instance.callbackPlayAd = CallbackPlayAd;
            SingletonMonoBehaviour<VelreTor.AdfuriMovieRewardManager>.Instance.PlayAd();
        }
    }

    private void CallbackPlayAd(AdfurikunMovieRewardUtility.ADF_MovieStatus status)
    {
        // BGM fades out when the movie starts, and Home BGM resumes on close or finish; statuses
        // not listed here are ignored.
        switch (status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
                {
                    string message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.RewardMovieUnready);
                    StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
                    break;
                }
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                {
                    SoundManager.StopBgm(2.0f);
                    break;
                }
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
                {
                    SoundManager.PlayBgm(BgmId.Home);
                    break;
                }
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                {
                    // Only a finished movie grants the reward. WatchMovieRewardProcess recovers AP
                    // and sets the next allowed view three hours ahead, so StartQuest offers no
                    // further recovery until then.
                    QuestSystem.WatchMovieRewardProcess();
                    string message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.QuestActionPointRecover);
                    StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));
                    SoundManager.PlayBgm(BgmId.Home);
                    break;
                }
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                {
                    string message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.RewardMovieFailedPlay);
                    StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel));

                    break;
                }
        }
    }
}

}
