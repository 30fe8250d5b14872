/*
 * Records where each arena contest's stages begin in the master arena list and keeps the shared
 * progress in masterDataArenaInfo consistent with it. InitDataCreate must run before the start
 * numbers are read. The other methods then compare the overall win count (_WinoutNum) with a
 * contest's start position. They use that to clamp clear counts, advance progress and pick the
 * highest contest that is both reached and released.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
    public class ArenaMain : SingletonMonoBehaviour<ArenaMain>
    {
        [SerializeField]
        private Toggle DummyToggle;
        ContestDummyToggle DummyToggleComp;
        public List<Toggle> ContestList = new List<Toggle>();
        /// <summary>
        /// One-based position in the master arena list of each contest's first stage, indexed by
        /// rank id.
        /// </summary>
        public int[] _ContestStartStageNum = new int[3];
        public int GetStartStageNum(int contestNum) { return _ContestStartStageNum[contestNum]; }
        /// <summary>
        /// Uses the contest chosen when entering battle, not the one currently selected in the UI.
        /// </summary>
        public int GetStartStageNum() { return _ContestStartStageNum[Singleton<masterDataArenaInfo>.Instance._ArenaSelectGoContest]; }
        public void Start()
        {

        }

        public void InitDataCreate()
        {
            // Walks the list in order with a 1-based counter. For example, rank ids 0,0,0,1,1 give
            // start numbers 1 and 4. _ContestStageNum ends on the ArenaID of the last entry of
            // each rank.
            int nowRankID = -1;
            int count = 0;
            List<ArenaData> list = Singleton<MasterDataArena>.Instance.GetArenaDataList();
            foreach (var item in list)
            {
                count++;
                if (item.ArenaRankID == nowRankID)
                {
                    Singleton<masterDataArenaInfo>.Instance._ContestStageNum[item.ArenaRankID] = item.ArenaID;
                    continue;
                }
                else
                {
                    nowRankID = item.ArenaRankID;
                    _ContestStartStageNum[item.ArenaRankID] = count;
                    Singleton<masterDataArenaInfo>.Instance._ContestStageNum[item.ArenaRankID] = item.ArenaID;
                }
                
            }
        }
        public int returnArenaStartNum()
        {
            return _ContestStartStageNum[Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest];
        }
        public void _setStageClear()
        {
            // Keeps the clear count within 0 to the stage count before anything compares it with
            // the win count.
            Singleton<masterDataArenaInfo>.Instance._StageClearNum = Mathf.Clamp(Singleton<masterDataArenaInfo>.Instance._StageClearNum, 0, Singleton<masterDataArenaInfo>.Instance.GetStageNum());
        }
        public void _SetWinoutNum()
        {
            // This only raises _WinoutNum. With start 4 and 2 stages cleared it becomes 5, the
            // count of list entries up to the last cleared stage.
            if (Singleton<masterDataArenaInfo>.Instance._WinoutNum < (_ContestStartStageNum[Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest]
                + Singleton<masterDataArenaInfo>.Instance._StageClearNum - 1))
            {
                Singleton<masterDataArenaInfo>.Instance._WinoutNum = _ContestStartStageNum[Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest] + Singleton<masterDataArenaInfo>.Instance._StageClearNum - 1;
            }
        }
        public void HighContestDispSelect()
        {
            // Later contests overwrite earlier ones, so the highest index that is both reached and
            // released ends up selected. If none qualifies, the selection is unchanged.
            for (int contestnum = 0; contestnum < 3; contestnum++)
            {
                if (Singleton<masterDataArenaInfo>.Instance._WinoutNum >= GetStartStageNum(contestnum) - 1)
                {
                    if (GameDataArena.GetArenaRelease(contestnum))
                    {
                        Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest = contestnum;
                    }
                }
            }
        }
    }
}
