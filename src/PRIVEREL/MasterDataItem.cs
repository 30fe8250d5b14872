using UnityEngine;
using System.Collections.Generic;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// 道具データ・マスター。
	/// </summary>
	public struct ItemData
	{
		/// <summary>
		/// 道具ID。
		/// </summary>
		public int itemId;
		
		/// <summary>
		/// 名前テキストインデックス。
		/// </summary>
		public int nameTextIndex;
		
		/// <summary>
		/// 解説テキストインデックス。
		/// </summary>
		public int descriptionTextIndex;

		/// <summary>
		/// レアリティ。
		/// </summary>
		public int rarity;
		
		/// <summary>
		/// 販売値段。
		/// </summary>
		public int price;
		
		/// <summary>
		/// 現在の所有数。
		/// </summary>
		public int amount;
		
		/// <summary>
		/// HP回復量。
		/// </summary>
		public int healHitpoint;
		
		/// <summary>
		/// BP回復量。
		/// </summary>
		public int healBattlepoint;
		
		/// <summary>
		/// 状態異常回復毒。
		/// </summary>
		public string healBadStatus;
		
		/// <summary>
		/// ショップエリア。
		/// </summary>
		public int shopArea;
		
		
		/// <summary>
		/// healBadStatus holds marker characters, so one item can cure several states; this checks
		/// for the poison marker.
		/// </summary>
		public bool EnableHealPoison()
		{
			// Throws NullReferenceException if the cell was absent and healBadStatus is null.
			return healBadStatus.Contains("毒");
		}
		
		public bool EnableHealParalysis()
		{
			// Checks for the paralysis marker.
			return healBadStatus.Contains("麻");
		}
		
		public bool EnableHealSealSkill()
		{
			// Checks for the skill-seal marker.
			return healBadStatus.Contains("封");
		}
	}

	/// <summary>
	/// 道具・マスター管理クラス。
	/// </summary>
	public class MasterDataItem : CalviVio.Singleton<MasterDataItem>
	{
		/// <summary>
		/// ItemData is a struct, so lookups return copies and changes to them do not reach the
		/// table.
		/// </summary>
		private List<ItemData> items = new List<ItemData>();

		public MasterDataItem()
		{
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataItem");
			string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataItem",true);
			// Null if the "items" sheet is missing.
			items = ExcelJsonLoader.LoadFromJson<List<ItemData>>(json, "items");
		}

		/// <summary>
		/// 道具データ参照。
		/// </summary>
		/// <param name="id">道具種別の識別子。</param>
		/// <returns>道具データ。見つからなければ、既定値を返す。</returns>
		public ItemData GetItemData(int id)
		{
			// On a miss Find returns default(ItemData): itemId 0 and null strings, not null.
			return items.Find(x => x.itemId == id);
		}
		
		/// <summary>
		/// 全道具データ・リスト参照。
		/// </summary>
		/// <returns></returns>
		public List<ItemData> GetItemDataList()
		{
			return items;
		}
	
	}
}
