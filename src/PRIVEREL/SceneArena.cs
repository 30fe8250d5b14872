/*
 * Arena scene that loads common sprites during loading, prepares the arena data and fills the
 * reward panel for the selected contest. It then updates job skill status and reward counts, and
 * sets the arena tutorial text while the save flag is unset. StartScene only starts the arena BGM,
 * and the home button requests the Home scene.
 */
using System.Collections;
using System.Collections.Generic;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
    public class SceneArena : SceneBase
    {
        [SerializeField]
        private RemunerationPanel           _remunerationPanel;
        [SerializeField]
        private RemunerationItemPanel       _RemunerationItemPanel;

        void Start()
        {
        }

        public override IEnumerator LoadResourcesRoutine()
        {
            // The rest of setup waits until the common sprite bundle has finished loading.
            yield return StartCoroutine(SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBundleCommonSprite());

            _RemunerationItemPanel.LoadDataList();

            //ほぼランキング本来の動作
            SingletonMonoBehaviour<ArenaMain>.Instance.InitDataCreate();
            // This must run before the panel update, which reads _WinoutNum as its starting rank.
            Singleton<masterDataArenaInfo>.Instance.LoadWInOutNum();           //入れ替えランクを取得
            SingletonMonoBehaviour<ArenaMain>.Instance.HighContestDispSelect();
            // The contest to display comes from _ArenaSelectContest, which is read after
            // HighContestDispSelect has run.
            _remunerationPanel.ArenaRemunerationUpdate(Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest);        //報酬一覧の更新

            //職業熟練度更新
            Singleton<JobSkillStatus>.Instance.jobStatusUpdate();

            //報酬数取得
            SingletonMonoBehaviour<ArenaParticipationWindow>.Instance.GetItemRemuniration();

            Debug.Log("SceneCharacter.LoadResourcesRoutine");

            //チュートリアル実行
            if (Singleton<GameDataManager>.Instance.GameData.TutrialArena == false)
            {
                ArenaTutorialPanel tutorialPanel = SingletonMonoBehaviour<ArenaTutorialPanel>.Instance;
                tutorialPanel.setTutrialText(new List<string>()
                {
                   Singleton<MasterDataText>.Instance.GetLocalizedText(MasterDataText.TextType.UiText_1079,
                   (LanguageColumnId)Singleton<LanguageManager>.Instance.Current) 
                });

                // Setting this flag stops the tutorial text from being set again on later loads.
                Singleton<GameDataManager>.Instance.GameData.TutrialArena = true;
            }

            yield return 0;
        }

        public override IEnumerator StartScene()
        {
            SoundManager.PlayBgm(BgmId.Arena, false);
            // StartScene finishes at once, with the BGM already started.
            yield break;
        }

        //ホームに戻る
        public void ReturnHomeinArena()
        {
            SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Home);
        }
    }
}
