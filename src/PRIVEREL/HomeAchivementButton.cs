/*
 * Shows on the home screen how many achievements can be cleared now. For each master achievement
 * whose clear flag is not set, it fills one shared AchivementEmploy with that achievement's ID,
 * conditions and rank, runs the judge, and counts each pass. The count text and the clear panel
 * are shown only when the count is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// ホームアチーブメントボタンクラス
	/// </summary>
	public class HomeAchivementButton : MonoBehaviour
	{
		/// <summary>
		/// アチーブメント数表示テキスト
		/// </summary>
		[SerializeField]
		private Text HomeAchivemenetText;
		[SerializeField]
		private GameObject HomeAchivementClearPanel;

		public void Awake()
		{
			HomeAchivementButtonUpdate();
		}

		public void HomeAchivementButtonUpdate()
		{
			int achivementNum = 0;
			System.Collections.Generic.List<AchivementData> achivementdata = Singleton<MasterDataAchivement>.Instance.GetAchivementData();

			AchivementEmploy achivementEmploy = new AchivementEmploy();

			foreach(AchivementData achivement in achivementdata)
			{
				// Clear flags are indexed by AchiveID - 1, so an ID of 1 maps to the first flag.
				if(!GameDataAchivement._getAchivementClear()[achivement.AchiveID-1])
				{
					achivementEmploy.AchivementID = achivement.AchiveID;
					achivementEmploy.AchivementConditions = achivement.AchivementConditions;
					achivementEmploy.AchivementRank = achivement.AchiveRank;

					achivementEmploy.JudgeSetUp(achivementEmploy,achivement.AchiveKindnum);

					if(achivementEmploy.AchivementClearJudge())
					{
						achivementNum++;
					}
				}
			}

			HomeAchivemenetText.text = achivementNum.ToString();
			SetAchivementPanelDisp(true);
			if(achivementNum == 0)
			{
				SetAchivementPanelDisp(false);
			}
		}

		private void SetAchivementPanelDisp(bool flag)
		{
			HomeAchivemenetText.gameObject.SetActive(flag);
			HomeAchivementClearPanel.gameObject.SetActive(flag);
		}
	}
}
