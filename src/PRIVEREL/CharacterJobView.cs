/*
 * Writes the current job's level and its JP progress into two text fields. setup runs on Start and
 * runs again from CharacterSelectJob whenever a new job is chosen, so the texts follow the current
 * job.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using JALTETOEngine;
using JALTETODevTools;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// DataSetロード（API？）-> ほぼRoutine終了 -> Start(判定など) -> DataSetロードされたら -> 再構築(グラフィック・テキストを含む) -> ゲーム遊べる！
    /// <summary>
    public class CharacterJobView : SingletonMonoBehaviour<CharacterJobView>
    {
        private int _jobId;
        public int jobId { get { return _jobId; } }

        [SerializeField]
        private Text _jobLvText;
        [SerializeField]
        private Text _jobPointText;
 
        // Use this for initialization
        public void Start()
        {
            setup();
        }

        /// <summary>
        /// JobLvとJobPit情報取得
        /// <summary>
        public void setup()
        {
            // The Job enum value is kept as an int and passed on to master data lookups.
            _jobId = (int)(GameDataJob.GetCurrentJob()); //今いる職業情報取得
            int nowJobLevel = GameDataJob.GetJobSkillLevel((Job)_jobId); //今の職業Lv
            int currentJobSkillLevel = GameDataJob.GetCurrentJobSkillLevel();

            _jobLvText.text = MasterDataText.Instance.GetLocalizedText(TextId.CHARA_JOB_NAME_LV, LanguageManager.Instance.Current, nowJobLevel);

            // Level 9 is treated as the top level, so no next-level JP figure is shown.
            if(nowJobLevel  == 9){
                   _jobPointText.text = string.Empty;
            }else{
                   // Master data job ids are one above the enum value (enum 0 reads id 1), which
                   // is why _jobId is incremented here.
                   JobSkillData JobLvData = MasterDataJobParameter.Instance.GetJobSkillData(_jobId+1, nowJobLevel);
                   // The target is needExperience plus experience of the current level row; for
                   // example 30 and 70 with 45 JP gained shows "(JP 45/100)".
                   _jobPointText.text = "(JP " + GameDataJob.GetJobExperience() + "/" + (JobLvData.needExperience +JobLvData.experience) + ")";
            }

        }
    }
}
