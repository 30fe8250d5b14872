/*
 * Plain data records kept per map chip. One kind holds a battle entry: a position, an encounter
 * flag, a monster and its drop. The other holds an item drop: a position, whether it was picked up
 * and what it contains, and it turns its drop type into an inventory item type.
 */
using UnityEngine;

namespace PRIVEREL {
	/// <summary>
	/// バトルログ.
	/// </summary>
	public class DungeonBattleLog {

		public DungeonChipId chipId;
		public int chipX;
		public int chipY;
		public bool isEncount;
		public DungeonMonsterData monster = new DungeonMonsterData();

		public DungeonDropData drop = new DungeonDropData();
	}

	public class DungeonItemDropLog {
		public int chipX;
		public int chipY;
		public bool isPickup;
		public DungeonDropItemType dropItemType = DungeonDropItemType.None;
		/// <summary>
		/// -1 means no rare-drop index. Common chests also set it explicitly.
		/// </summary>
		public int dropItemIndex = -1;
		public bool rareDropItem = true; /// 基本的にレア
		public DungeonDropData dungeonDropData = new DungeonDropData();
		
		/// <summary>
		/// Coin and any drop type not listed both give ItemType.None, so a None result can mean
		/// money as well as an unknown kind.
		/// </summary>
		public ItemType GetItemType() {
			switch (dropItemType) {
			case DungeonDropItemType.Accessory:
				return ItemType.Accessory;
			case DungeonDropItemType.Armor:
				return ItemType.Armor;
			case DungeonDropItemType.Coin:
				return ItemType.None;
			case DungeonDropItemType.Weapon:
				return ItemType.Weapon;
			case DungeonDropItemType.Consume:
				return ItemType.Consume;
			case DungeonDropItemType.Medal:
				return ItemType.Medal;
			}
			return ItemType.None;
		}
	}
}
