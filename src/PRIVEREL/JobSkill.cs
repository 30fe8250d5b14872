/*
 * One skill row. The name is read from master data at job id plus one and slot plus one, and the
 * star shows only while the job level is above the slot. At level 3, slots 0 to 2 show stars and
 * slot 3 does not.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PRIVEREL
{
    public class JobSkill : MonoBehaviour
    {
        [SerializeField]
        private GameObject StarIcon;

        public Text JobSkillName;

        public void SetUp(Job jobType, int JobLv ,int JobSkillLv){
           this.JobSkillName.text = SetUpSkillName(jobType,JobLv,JobSkillLv);
           // The star is cleared first, so a row reused after a job change does not keep an old
           // star.
           StarIcon.SetActive(false);
           
           //jobskillLv未満の場合
           if(JobLv > JobSkillLv){
               StarIcon.SetActive(true);
           }
        }

        public  string  SetUpSkillName(Job jobType, int JobLv , int JobSkillLv){
            var SkillName = string.Empty;
             // Both ids are shifted by one: slot 0 of enum job 0 reads master row (1, 1).
             int SkillTestTextIndex = MasterDataJobParameter.Instance.GetJobSkillData((int)jobType + 1, JobSkillLv +1).SkillNameIndex;
            SkillName = MasterDataText.Instance.GetLocalizedText( (TextId)SkillTestTextIndex, LanguageManager.Instance.Current);
            return (MasterDataText.Instance.GetLocalizedText( (TextId)SkillTestTextIndex, LanguageManager.Instance.Current));
        }
    }
}
