/*
 * Fills every skill row with the current job and its level. A row's position in the list is its
 * skill slot. _initJobSkillSet runs from AwakeSingleton and again from CharacterSelectJob after a
 * job change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
namespace PRIVEREL
{
    public class JobSKLlistPanel : CalviVio.SingletonMonoBehaviour<JobSKLlistPanel>
    {
        [SerializeField]
        private List<JobSkill> _Skillist = new List<JobSkill>();

        // Use this for initialization
        public void AwakeSingleton()
        {
            GameDataStatus.GetJobParamSkillUp();
            _initJobSkillSet();
        }

        // Update is called once per frame
        public void Update()
        {
        }


        public void _initJobSkillSet(){
            //含んでいるところの全リセットして放り込む
            Job JobId = GameDataJob.GetCurrentJob(); //今いる職業情報取得
            int nowJobLevel = GameDataJob.GetJobSkillLevel(JobId); //今の職業Lv
            for(int i = 0; i < _Skillist.Count ; i++){
                // The row index doubles as the skill slot, so row i lights its star when the job
                // level exceeds i.
                _Skillist[i].SetUp(JobId,nowJobLevel,i);
            }
        }
    }
}
