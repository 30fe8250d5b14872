/*
 * Loads the achievement table from the "Achivement" sheet in the constructor and hands out the
 * whole list.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// Plain record filled by JSON field names, so the field names must match the sheet's column
	/// keys exactly.
	/// </summary>
	public class AchivementData
	{
		public int AchiveID;
		public string AchiveKind;
		public int AchiveKindnum;
		public int AchiveRank;
		public int AchiveLast;
		public int AchiveContentTextIndex;
		public string AchiveContent;
		public int AchivementConditions;
		public int AchiveEmploy;
		public int AchiveNum;
	};

    public class MasterDataAchivement : CalviVio.Singleton<MasterDataAchivement>
    {
		// 実績のリスト
		private List<AchivementData> _achivementData = new List<AchivementData>();

		public MasterDataAchivement()
		{
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataAchivement");
			string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataAchivement",true);
			// If the sheet is missing, the loader returns null and the getter hands out null
			// instead of an empty list.
			_achivementData = ExcelJsonLoader.LoadFromJson<List<AchivementData>>(json, "Achivement");
		}

		/// <summary>
		/// 実績データリストの取得
		/// </summary>
		/// <returns>実績リスト</returns>
		public List<AchivementData> GetAchivementData()
		{
			return _achivementData;
		}
		
	}
}
