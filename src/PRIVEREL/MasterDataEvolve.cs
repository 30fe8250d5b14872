/*
 * Keeps two alchemy tables in memory: success rate and price by rarity, and candidate items by
 * category and rarity with a pick rate for each.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviVio;

namespace PRIVEREL
{
	//--------------------------------------
	/// 錬金の成功率テーブルデータ
	//--------------------------------------
	public class EvolveRateTableData
	{
		// アイテムのレアリティ
		public int rarity;

		// 値段
		public int price;

		// 錬金成功率
		public float successRate;
	}
	//*****************************************************
	// 錬金アイテムテーブルデータ
	//*****************************************************
	public class EvolveItemTableData
	{
		// アイテムのタイプ
		public ItemType itemType;

		// 錬金アイテムタイプ
		public EvolveItemCategory itemCategory;
		
		// アイテムのレアリティ
		public int rarity;

		// アイテムのid
		public int itemId;

		// アイテムの当選率
		public float rate;
	}


	//*****************************************************
	// 錬金データテーブル
	//*****************************************************
	public class MasterDataEvolve : CalviVio.Singleton<MasterDataEvolve>
	{
		// 錬金の成功率テーブル
		private List<EvolveRateTableData> _rateTable = new List<EvolveRateTableData>();
		
		//錬金アイテムテーブル
		private List<EvolveItemTableData> _itemTable = new List<EvolveItemTableData>();

		/// <summary>
		/// Both tables are read from one workbook in a single pass.
		/// </summary>
		public MasterDataEvolve()
		{
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataEvolve");
			string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataEvolve",true);
			_rateTable = ExcelJsonLoader.LoadFromJson<List<EvolveRateTableData>>(json, "rateTable");
			_itemTable = ExcelJsonLoader.LoadFromJson<List<EvolveItemTableData>>(json, "itemTable");
		}

		/// <summary>
		/// Returns every candidate for the category and rarity as a new list, which is empty when
		/// none match; per-item rates are returned as stored and are not normalized.
		/// </summary>
		public List<EvolveItemTableData> GetEvolveItemTableData(EvolveItemCategory itemCategory, int rarity)
		{
			return _itemTable.FindAll(x => x.itemCategory == itemCategory && x.rarity == rarity);
		}

		/// <summary>
		/// One row is expected per rarity; the first match wins, and a rarity with no row returns
		/// null.
		/// </summary>
		public EvolveRateTableData GetEvolveRateTableData(int rarity)
		{
			return _rateTable.Find(x => x.rarity == rarity);
		}
    }
}
