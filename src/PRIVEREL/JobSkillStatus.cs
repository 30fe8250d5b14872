/*
 * Works out job-skill bonuses as percentages and applies them to stats, weapons, rewards and pets.
 * jobSkillSumStatus builds one total per job from master data. selectJobSkillSumStatus then
 * combines the chosen job's total with the totals of every other job at level 9 into UseJobStatus,
 * which every apply method reads. Only characterJobSkillUp and TretureChanceSkillUp recompute
 * first, through jobStatusUpdate, so the other apply methods use whatever was last computed.
 * _getSelectJobSkillUp also overwrites that shared state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL{
    public class JobSkillStatus : Singleton<JobSkillStatus>
    {
       /// <summary>
       /// One bonus total per Job, indexed by enum value; jobSkillSumStatus replaces the whole
       /// array.
       /// </summary>
       JobParameterSkillUp[] jobSkillUpList = new JobParameterSkillUp[(int)Job.Max];

       /// <summary>
       /// Holds the last master row read inside jobSkillSumStatus.
       /// </summary>
       JobSkillData jobskillStatus;

       /// <summary>
       /// The combined bonuses that every apply method reads; it keeps its last value until
       /// jobStatusUpdate or _getSelectJobSkillUp sets it again.
       /// </summary>
       JobParameterSkillUp UseJobStatus;

//------------------------------mainCalc-------------------------------

        /// ステータス計算
        public JobParameterData characterJobSkillUp(JobParameterData chara){
            jobStatusUpdate();
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Each stat is scaled by (100 + its own bonus + allParameterUp) / 100 and truncated,
            // so maxHp 200 with hitpointUp 10 and allParameterUp 5 gives 200 * 115 / 100 = 230.
            chara.maxHp   = (int) ( chara.maxHp * ( 100d  +  JobParameter.hitpointUp    + JobParameter.allParameterUp ) / 100d );
            chara.maxBp   = (int) ( chara.maxBp * ( 100d  +  JobParameter.battlepointUp + JobParameter.allParameterUp ) / 100d );
            chara.atk     = (int) ( chara.atk   * ( 100d  +  JobParameter.strengthUp    + JobParameter.allParameterUp ) / 100d );
            chara.def     = (int) ( chara.def   * ( 100d  +  JobParameter.defenceUp     + JobParameter.allParameterUp ) / 100d );
            chara.spd     = (int) ( chara.spd   * ( 100d  +  JobParameter.agilityUp     + JobParameter.allParameterUp ) / 100d );
            return chara;
        }

        /// ウエポンステータス計算
        public WeaponStatusParam weaponJobSkillUp(string tag,WeaponStatusParam statusParam){
            // Only the tag "Player" gets the weapon bonus; any other tag returns statusParam
            // unchanged.
            if(throwWeaponPlayer(tag) == false){
                return statusParam;
            }//プレイヤー以外の場合はそのまま値を返す

            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // The int type field is matched against WeaponType values. Attack 45 with
            // swordDamageUp 20 becomes 45 * 1.2 = 54, and types other than knife, sword and axe
            // keep their attack.
            switch(statusParam.type){
                case (int)WeaponType.Knife:
                    statusParam.attack = (int)( statusParam.attack * ((100 + JobParameter.knifeDamageUp) / 100d ));
                    break;
                case (int)WeaponType.Sword:
                     statusParam.attack = (int)( statusParam.attack * ((100 + JobParameter.swordDamageUp) / 100d ));
                    break;
                case (int)WeaponType.Axe:
                     statusParam.attack = (int)( statusParam.attack * ((100 + JobParameter.axeDamageUp) / 100d ));
                break;
            }
             return statusParam;
        }

        /// プレイヤーが使用しているのかを判断するメソッド
        public bool throwWeaponPlayer(string tag)
        {
            if (tag == "Player")
            {
                return true;
            }
            return false;
        }

        /// skillによるHP回復量計算
        public float healHitpointPerBattle(float hitpoint){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // This yields the amount healed as a share of hitpoint, not a boosted total. 300 at
            // healHitpoinPerBattle 10 gives 30, a bonus of 0 gives 0, and the result is truncated
            // to a whole number.
            hitpoint = (int)((double)hitpoint * (double)(JobParameter.healHitpoinPerBattle) / 100.0);
            return hitpoint;
        }

        /// skillによるBP回復量計算(BPしかないので上のメソッドのパクリ)
        public float healBattlepointPerBattle(float Battlepoint){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Same share-of-value rule as the HP heal, using the BP heal bonus.
            Battlepoint = (int)((double)Battlepoint * (double)(JobParameter.healBattlepointPerBattle) / 100.0);
            return Battlepoint;
        }
        
        /// skillによるコイン獲得量計算
        public int coinGetSkillUp(int coin){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Coin 55 with coinUp 10 gives 55 * 110 / 100 = 60.5, truncated to 60.
            coin = (int) ( (double) coin * (double) ( 100  +  JobParameter.coinUp ) / 100 );
            return coin;
        }

        /// skillによる経験値獲得量計算
        public int expGetSkillUp(int exp){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Same percentage rule with experienceUp; the fraction is dropped.
            exp = (int) ( (double) exp * (double) ( 100  +  JobParameter.experienceUp ) / 100 );
            return exp;
        }

        /// skillによる武器習熟度計算
        public float SkillprobUPSkillUp(float SkillProb){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // The bonus is added, not multiplied, and truncated to an int before adding; 12.5 with
            // weaponSkillUp 3 gives 15.5.
            SkillProb = SkillProb + (int) JobParameter.weaponSkillUp;
            return SkillProb;
        }

//-----------------------------------p-e-t-s-k-i-l-l-------------------------------------

        /// ペットステータス計算(ペットスキル込)
       public PetStatusParameter petStatusSkillUp(PetStatusParameter petStatus){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Strength and both heal amounts scale with petDamageUp, while skillProb scales with
            // petSkillUp.
            petStatus.strength        = (int) ( (double) petStatus.strength        * (double) ( 100  +  JobParameter.petDamageUp ) / 100 );
            petStatus.healHitPoint    = (int) ( (double) petStatus.healHitPoint    * (double) ( 100  +  JobParameter.petDamageUp ) / 100 );
            petStatus.healBattlePoint = (int) ( (double) petStatus.healBattlePoint * (double) ( 100  +  JobParameter.petDamageUp ) / 100 );
            petStatus.skillProb       = (int) ( (double) petStatus.skillProb       * (double) ( 100  +  JobParameter.petSkillUp   ) / 100 );
            return petStatus;
        }

       /// petatk
       public int petDamageSkillUp(int petAtk){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            // Same percentage rule as the pet strength above, applied to a single attack value.
            petAtk = (int) ( (double) petAtk * (double) ( 100  +  JobParameter.petDamageUp ) / 100 );
            return petAtk;
        }

       /// petskill
       public int petSkillProbSkillUp(int petSkillProb){
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            petSkillProb = (int) ( (double) petSkillProb * (double) ( 100  +  JobParameter.petSkillUp ) / 100 );
            return petSkillProb;
        }
        /// tretureChance
        public int TretureChanceSkillUp(int TretureChance){
            // Recomputes before reading, so treasure chance always reflects the current job and
            // levels.
            jobStatusUpdate();
            JobParameterSkillUp JobParameter = UseJobStatusUp();
            TretureChance = (int) ( (double) TretureChance * (double) ( 100  +  JobParameter.tresureChanceUp ) / 100 );
            return TretureChance;
        }
       public JobParameterSkillUp UseJobStatusUp(){
        return  UseJobStatus;
       }

//-------------------------

        /// 新しく習得したJobSkillを代入
        public void jobStatusUpdate(){
            // The per-job totals must be rebuilt first, because selectJobSkillSumStatus reads
            // jobSkillUpList.
            jobSkillSumStatus();
            selectJobSkillSumStatus(GameDataJob.GetCurrentJob());
        }

        /// <summary>
        /// Combines from the existing per-job totals without rebuilding them. It also replaces
        /// UseJobStatus, so later apply calls use this job's bonuses until the next recompute.
        /// </summary>
        public JobParameterSkillUp _getSelectJobSkillUp(Job jobtype){
            selectJobSkillSumStatus(jobtype);
            return  UseJobStatus;
        }

       /// 6つの職業のJobSkillの内習得したもの全てを取得してJobSkillステータスを計算
        public void jobSkillSumStatus(){
            // A fresh array discards earlier totals, so repeated calls do not add up.
            jobSkillUpList = new JobParameterSkillUp[(int)Job.Max];
            for(int currentJob = 0; currentJob < (int)Job.Max ; currentJob++ ){
                jobSkillUpList[currentJob].JobId = (Job)currentJob;
                // Only the row for the job's current level matches, so a job's total is that
                // single master row, not a sum of lower levels. For example, level 4 reads only
                // row (job + 1, 4), and level 0 adds nothing.
                for(int currentJobLv = 1; currentJobLv <= 9 ; currentJobLv++ ){
                    if(GameDataJob.GetJobSkillLevel((Job)currentJob) == currentJobLv){
                        // Master data job ids are the enum value plus one.
                        jobskillStatus = MasterDataJobParameter.Instance.GetJobSkillData( currentJob + 1, currentJobLv );
                        jobSkillUpList[currentJob] = jobSkillAdd(jobSkillUpList[currentJob],jobskillStatus);
                    }
                }
            }
        }

     /// キャラクターが選択しているJobSkillを全て代入
        public void selectJobSkillSumStatus(Job jobtype){
            // Starts from a default value so earlier selections do not carry over, then adds the
            // chosen job's total.
            UseJobStatus = new JobParameterSkillUp();
            UseJobStatus = jobSkillAddAnotherJob(UseJobStatus,jobSkillUpList[(int)jobtype]);
            AnotherSelectJobSkillStatus(jobtype);
        }

     /// JobSkillのステータスを計算
        JobParameterSkillUp jobSkillAdd(JobParameterSkillUp SkillSum,JobSkillData Data){
            SkillSum.allParameterUp          =  SkillSum.allParameterUp          +  Data.allParameterUp;
            SkillSum.hitpointUp              =  SkillSum.hitpointUp              +  Data.hitpointUp;
            SkillSum.battlepointUp           =  SkillSum.battlepointUp           +  Data.battlepointUp;
            SkillSum.strengthUp              =  SkillSum.strengthUp              +  Data.strengthUp;
            SkillSum.defenceUp               =  SkillSum.defenceUp               +  Data.defenceUp;
            SkillSum.agilityUp               =  SkillSum.agilityUp               +  Data.agilityUp;
            SkillSum.coinUp                  =  SkillSum.coinUp                  +  Data.coinUp;
            SkillSum.experienceUp            =  SkillSum.experienceUp            +  Data.experienceUp;
            SkillSum.healHitpoinPerBattle    =  SkillSum.healHitpoinPerBattle    +  Data.healHitpoinPerBattle;
            SkillSum.healBattlepointPerBattle=  SkillSum.healBattlepointPerBattle+  Data.healBattlepointPerBattle;
            SkillSum.knifeDamageUp           =  SkillSum.knifeDamageUp           +  Data.knifeDamageUp;
            SkillSum.swordDamageUp           =  SkillSum.swordDamageUp           +  Data.swordDamageUp;
            SkillSum.axeDamageUp             =  SkillSum.axeDamageUp             +  Data.axeDamageUp;
            SkillSum.weaponSkillUp           =  SkillSum.weaponSkillUp           +  Data.weaponSkillUp;
            SkillSum.petDamageUp             =  SkillSum.petDamageUp             +  Data.petDamageUp;
            SkillSum.petSkillUp              =  SkillSum.petSkillUp              +  Data.petSkillUp;
            SkillSum.tresureChanceUp         =  SkillSum.tresureChanceUp         +  Data.tresureChanceUp;
            return SkillSum;
        }

         /// 選択しているJobSkillのステータスを計算
        void AnotherSelectJobSkillStatus(Job jobtype){
            for(int i = 0; i < (int)Job.Max; i++){
                // The chosen job counts at any level, while other jobs count only at level 9, and
                // the chosen one is skipped here so it is not added twice. With current job 0 at
                // level 3, job 2 at level 9 and job 4 at level 8, the result is job 0's total plus
                // job 2's total.
                if(i != (int)jobtype && GameDataJob.GetJobSkillLevel((Job)i) == 9 ){
                    UseJobStatus = jobSkillAddAnotherJob(UseJobStatus, jobSkillUpList[i]);
                }
            }
        }

        /// <summary>
        /// Same field-by-field sum as jobSkillAdd, but between two job totals.
        /// </summary>
        private JobParameterSkillUp jobSkillAddAnotherJob(JobParameterSkillUp SkillSum,JobParameterSkillUp Data){
            SkillSum.allParameterUp          =  SkillSum.allParameterUp          +  Data.allParameterUp;
            SkillSum.hitpointUp              =  SkillSum.hitpointUp              +  Data.hitpointUp;
            SkillSum.battlepointUp           =  SkillSum.battlepointUp           +  Data.battlepointUp;
            SkillSum.strengthUp              =  SkillSum.strengthUp              +  Data.strengthUp;
            SkillSum.defenceUp               =  SkillSum.defenceUp               +  Data.defenceUp;
            SkillSum.agilityUp               =  SkillSum.agilityUp               +  Data.agilityUp;
            SkillSum.coinUp                  =  SkillSum.coinUp                  +  Data.coinUp;
            SkillSum.experienceUp            =  SkillSum.experienceUp            +  Data.experienceUp;
            SkillSum.healHitpoinPerBattle    =  SkillSum.healHitpoinPerBattle    +  Data.healHitpoinPerBattle;
            SkillSum.healBattlepointPerBattle=  SkillSum.healBattlepointPerBattle+  Data.healBattlepointPerBattle;
            SkillSum.knifeDamageUp           =  SkillSum.knifeDamageUp           +  Data.knifeDamageUp;
            SkillSum.swordDamageUp           =  SkillSum.swordDamageUp           +  Data.swordDamageUp;
            SkillSum.axeDamageUp             =  SkillSum.axeDamageUp             +  Data.axeDamageUp;
            SkillSum.weaponSkillUp           =  SkillSum.weaponSkillUp           +  Data.weaponSkillUp;
            SkillSum.petDamageUp             =  SkillSum.petDamageUp             +  Data.petDamageUp;
            SkillSum.petSkillUp              =  SkillSum.petSkillUp              +  Data.petSkillUp;
            SkillSum.tresureChanceUp         =  SkillSum.tresureChanceUp         +  Data.tresureChanceUp;
           return SkillSum;
        }

        /// masterdata情報をゲットする用のメソッド
        public JobSkillData GetjobSkill(Job jobId, int joblv){
            // Applies the same plus-one job id shift as the other master data reads.
            JobSkillData data = MasterDataJobParameter.Instance.GetJobSkillData((int) jobId + 1, joblv);
            return data;
        }
    }
}
