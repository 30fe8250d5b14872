/*
 * Runs the arena entry window: it hands out rewards for stages newly cleared in the last arena
 * run, closes the reward panel and starts a battle for the selected contest. Progress lives in
 * masterDataArenaInfo and is read through ArenaMain, so ArenaMain.InitDataCreate is called first
 * whenever rewards are checked. _StageClearNum is zeroed once it has been used. The contest chosen
 * here is copied to _ArenaSelectGoContest, so the reward check after the battle is measured
 * against the contest actually fought.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
    public class ArenaParticipationWindow : SingletonMonoBehaviour<ArenaParticipationWindow>
    {
        [SerializeField]
        private GameObject RemunerationPanelGB;
        [SerializeField]
        private GameObject NonTouchActPanel;
        [SerializeField]
        private GameObject NonTouchArena;
        [SerializeField]
        private RemunerationPanel _remunerationPanel;
        [SerializeField]
        private RemunerationItemPanel _remunerationItemuPanel;
        void Start()
        {
        }
        public void GetItemRemuniration()
        {
            NonTouchArena.gameObject.SetActive(false);
            RemunerationPanelDispSet(false);
            SingletonMonoBehaviour<ArenaMain>.Instance.InitDataCreate();
            // Rewards are due only when the last cleared position (start + clears - 1) lies beyond
            // the recorded win count. For example, start 4 with 2 clears and a win count of 3
            // gives 5 > 3.
            if (SingletonMonoBehaviour<ArenaMain>.Instance.GetStartStageNum() + Singleton<masterDataArenaInfo>.Instance._StageClearNum - 1
                   > Singleton<masterDataArenaInfo>.Instance._WinoutNum)
            {
                // The coroutine reaches its end without yielding a value, so it completes within
                // this call.
                StartCoroutine(ReportGetItem());
            }
            else
            {
                Singleton<masterDataArenaInfo>.Instance._StageClearNum = 0;
            }

        }
        public IEnumerator ReportGetItem()
        {
            RemunerationPanelDispSet(true);
            // This must run before _StageClearNum is zeroed, because the reward range and the new
            // win count are computed from it.
            _remunerationItemuPanel.GetItemIndicate();
            Singleton<masterDataArenaInfo>.Instance._StageClearNum = 0;
            Singleton<masterDataArenaInfo>.Instance.SaveWinOutNum();
            yield break;
        }
        /// <summary>
        /// The reward panel and its input blocker are shown or hidden together.
        /// </summary>
        void RemunerationPanelDispSet(bool flag)
        {
            RemunerationPanelGB.gameObject.SetActive(flag);
            NonTouchActPanel.gameObject.SetActive(flag);
        }
        public void OnTapParticipationButton()
        {
            Singleton<masterDataArenaInfo>.Instance._StageClearNum = 0;
            Singleton<masterDataArenaInfo>.Instance._ArenaSelectGoContest = Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest;
            StartCoroutine(OnTapParticipation());
        }

        public IEnumerator OnTapParticipation()
        {
            // If either the inventory or the weapon check fails, the tap does nothing beyond the
            // reset and the contest copy already made.
            if (SingletonMonoBehaviour<CharaCheck>.Instance.checkInventory(SceneId.Arena))
            {
                if (SingletonMonoBehaviour<CharaCheck>.Instance.checkNoneWeapon())
                {
                    // Blocks further taps during the one-second wait before the scene change.
                    NonTouchArena.gameObject.SetActive(true);
                    SoundManager.PlaySe(SeId.SE01_Decide);
                    yield return new WaitForSeconds(1f);
                    var job = GameDataJob.GetCurrentJob();
                    var playerLevelData = GameDataPlayer.GetPlayerLevelData();
                    // Battle stats start from the job's base parameters at the player's level,
                    // then status and accessory bonuses are applied in turn.
                    var jobParamData = Singleton<MasterDataJobParameter>.Instance.GetParameterData(job, playerLevelData.level);
                    jobParamData = GameDataStatus.GetSellectJobStatusUp(jobParamData);
                    jobParamData = Singleton<AccesaryStatus>.Instance.PlayerAccessoryStatusUp(jobParamData);
                    // The player enters the arena at full HP and BP, with auto and fast battle
                    // turned off.
                    Singleton<DungeonPlayerStatus>.Instance.currentHp = jobParamData.maxHp;
                    Singleton<DungeonPlayerStatus>.Instance.maxHp = jobParamData.maxHp;
                    Singleton<DungeonPlayerStatus>.Instance.currentBp = jobParamData.maxBp;
                    Singleton<DungeonPlayerStatus>.Instance.maxBp = jobParamData.maxBp;
                    Singleton<DungeonPlayerStatus>.Instance.level = playerLevelData.level;
                    Singleton<DungeonPlayerStatus>.Instance.job = job;
                    Singleton<DungeonPlayerStatus>.Instance.battleAuto = false;
                    Singleton<DungeonPlayerStatus>.Instance.battleFast = false;
                    // The battle scene receives the arena tag and the rank data list of the
                    // selected contest.
                    SingletonMonoBehaviour<SceneChanger>.Instance.SetArgs(new object[] { "Arena", Singleton<MasterDataArena>.Instance.GetArenaRankDataList(Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest) });
                    SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Battle, subSceneId: SubSceneId.BattleArena);
                    yield break;
                }
            }
            yield break;
        }
        public void OnTapParticipationDeleteButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            Singleton<masterDataArenaInfo>.Instance._StageClearNum = 0;
            _remunerationItemuPanel.GetItemDeleteUpdate();
            RemunerationPanelDispSet(false);
            // Reselecting first matters: the reward list below is rebuilt for whichever contest
            // HighContestDispSelect chose.
            SingletonMonoBehaviour<ArenaMain>.Instance.HighContestDispSelect();
            _remunerationPanel.DeleteList();
            _remunerationPanel.ArenaRemunerationUpdate(Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest);
        }
    }
}
