/*
 * A single selectable job entry. Start builds the select action, which does the following in
 * order: writes the job into game data as currentJob, clears every pick marker through
 * CharacterJobSelectList, and refreshes the job view, the skill list and the top panel parameters.
 * The action then marks this entry. A tap runs that action only when the entry's release-stage
 * area is open, and then updates the character view.
 */
using System;
using UnityEngine;
using JALTETOEngine;
using JALTETODevTools;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// DataSetロード（API？）-> ほぼRoutine終了 -> Start(判定など) -> DataSetロードされたら -> 再構築(グラフィック・テキストを含む) -> ゲーム遊べる！
    /// <summary>
    public class CharacterSelectJob : MonoBehaviour
    {
        public Job _jobType;
        private UnityEngine.UI.Image _imgaeJob;

        [SerializeField]
        public GameObject _jobPick;

        public GameObject releasePanel;

        public  bool releaseJob;

        [SerializeField]
        public  int releaseStage;

        /// <summary>
        /// Stays a no-op until Start replaces it, so a tap before Start only plays the sound.
        /// </summary>
        private System.Action _ontapSelectJob = () => { };

        [SerializeField]
        private CaracterJob _SelectJobPanel;

        public void Start(){
            _ontapSelectJob = () =>
            {
                //現在の職業情報を習得したい職業に変更
                var gameData = GameDataManager.Instance.GameData;
                // currentJob must be set first, because every refresh below reads the current job
                // from game data.
                gameData.currentJob = _jobType;

                //  picDeleteして自分をアクティブに変更
                CharacterJobSelectList.Instance.charaPickDelete();

                 //職業情報更新
               CharacterJobView.Instance.setup();

                //スキル情報更新
                JobSKLlistPanel.Instance._initJobSkillSet();

                //パラメータ更新
                CharacterTopPanel.Instance.UpdateParameterView();

                // Done last because charaPickDelete above also hid this entry's own marker.
                _jobPick.gameObject.SetActive(true);

            };
        }


        private System.Action _OntapSelectJob { set { _ontapSelectJob = value; } }

        public void OnTapSelectJob()
        {
            // While the area is still closed the tap does nothing, not even the sound.
            if(GameDataQuest.IsOpenArea(releaseStage)){
                SoundManager.PlaySe(SeId.SE01_Decide);
                _ontapSelectJob.Invoke();
                CharacterView.Instance.UpdateUI();
            }
        }

         public void DispSelectJobPanel()
        {
           // The Job enum value selects which skeleton asset the resource manager returns.
           _SelectJobPanel.InitSpineGraphic(ResidentResourceManager.Instance.GetJobSkeletonDataAsset((int)_jobType));
        }
   }
}
