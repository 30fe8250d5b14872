/*
 * Builds the achievement list screen. It reads every master achievement, keeps those that
 * AchivementDisp allows, clones the template row for each one, fills the row and calls setup, then
 * sorts the rows and moves them under the template's parent. Each row gets AchivementUpdate as its
 * callback, so claiming a reward destroys and rebuilds the whole list from the saved flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PRIVEREL
{
    public class AchivementEmployList : MonoBehaviour
    {
        [SerializeField]
        GameObject EmployList;
        [SerializeField]
        AchivementEmploy DummyContent;

        public List<AchivementEmploy> achivementEmploylist = new List<AchivementEmploy>();

        System.Action SetButtonAction;

        public void Start ()
        {
                 
        }


        public void initAchivementData()
        {
            //Listデータから取得
            List<AchivementData> achivements = MasterDataAchivement.Instance.GetAchivementData();

            //クリアチェックもされたものを作る
            SetButtonAction = AchivementUpdate;

            foreach (AchivementData item in achivements)
            {
                //まだ未達成なもの
                if (AchivementDisp(item))
                {

                    // A clone of the template keeps the template's active state, and the template
                    // is inactive after the first build, so the SetActive(true) below is needed on
                    // every rebuild.
                    AchivementEmploy achivement = GameObject.Instantiate(DummyContent);

                    achivement.AchivementID = item.AchiveID;
                    achivement.AchivementContent.text = MasterDataText.Instance.GetLocalizedText(item.AchiveContentTextIndex, (LanguageColumnId)LanguageManager.Instance.Current);
                    achivement.AchivementConditions = item.AchivementConditions;
                    achivement.AchivementRank = item.AchiveRank;

                    //報酬データのセット
                    //0 money 1 medal
                    achivement.AchivementItem = item.AchiveEmploy;
                    achivement.AchivementNum = item.AchiveNum;
                    // setup runs after the reward and judging fields are assigned, because it
                    // reads them.
                    achivement.setup(achivement, item.AchiveKindnum, SetButtonAction);
  
                    achivement.gameObject.SetActive(true);

                    achivementEmploylist.Add(achivement);
                }
            }

            #region sort


            //一旦idでしたに
            achivementEmploylist = achivementEmploylist.OrderBy(x => x.AchivementID).ToList();

            //上にもあげてorderby
            achivementEmploylist = achivementEmploylist.OrderByDescending(x => x.AchivementSortDisp).ToList();

            #endregion

            Debug.Log("Set Parent");
            foreach (AchivementEmploy temp in achivementEmploylist)
            {
                //親の変更と表示
                temp.transform.SetParent(DummyContent.gameObject.transform.parent, false);
                temp.gameObject.SetActive(true);
            }

            DummyContent.gameObject.SetActive(false);
        }


        public void AchivementUpdate()
        {
            DeleteAchivementList();
            initAchivementData();
        }

        public void DeleteAchivementList()
        {
            if(achivementEmploylist != null)
            {
                achivementEmploylist.ForEach(x => {
                    // DestroyImmediate removes the rows at once, so the rebuild that follows in
                    // the same call starts from an empty parent.
                    GameObject.DestroyImmediate(x.gameObject);
                    x = null;
                });
               
                //参照を削除
                achivementEmploylist.Clear();
            }
        }

        /// <summary>
        /// Decides whether a tier is listed. An unclaimed tier shows when its rank is 1 or when the
        /// tier with the previous ID is claimed. Job-based kinds show exactly when the job is
        /// opened, and any claimed tier always shows.
        /// </summary>
        bool AchivementDisp(AchivementData item)
        {
            bool returnFlag = false;

            //そのアチーブメントが未だに取れていないか
            if (!GameDataAchivement._getAchivementClear()[item.AchiveID - 1])
            {
                //いけるフラグ
                returnFlag = true;
            }

            //次に取る可能性のあるものだけ格納
            if (item.AchiveRank > 1 && !GameDataAchivement._getAchivementClear()[item.AchiveID - 2])
            {
                returnFlag = false;
            }

            //キャラゲット系とレベルアップ系は特別処理　キャラレベルアップ系はアンロック後
            if (item.AchiveKindnum == (int)AchiveKind.CharaLv || item.AchiveKindnum == (int)AchiveKind.Character)
            {
                GameData currentdata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
                JobStatus jobStatus = currentdata.jobs.Find(x => (int)x.jobId == item.AchiveRank - 1);

                // This replaces every earlier decision, so an unclaimed job tier shows whenever
                // its job is opened, whatever the state of the previous tier.
                returnFlag = (jobStatus == null) ? false : jobStatus.opened;
            }


            //達成したものは一番上にもっていく下位で
            if (GameDataAchivement._getAchivementClear()[item.AchiveID - 1])
            {
                returnFlag = true;
            }

            return returnFlag;
        }
    }
}
