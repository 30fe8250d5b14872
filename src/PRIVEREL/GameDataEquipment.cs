/*
 * Static helpers over the shared game data from GameDataManager. They read and change which items
 * sit in the weapon/consumable slots, the armor slot and the accessory slots. They wrap stored
 * items in user data objects, decide evolve eligibility from master data, level up pets, and build
 * price, level and rarity strings. Each method fetches GameDataManager.Instance.GameData afresh,
 * so a change made by one method is seen by the next. The slot changers and PowerUpPet save after
 * a change; the Add methods do not. IsEquipment is shared by the slot index lookup and both
 * evolve-source checks, so equipped items are rejected as evolve material.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;


namespace PRIVEREL
{
	public class GameDataEquipment
	{
		/// <summary>
		/// Returns the 1-based slot number of an equipped weapon, consumable or armor, or -1 when
		/// the item is missing or not equipped. An equipped accessory passes IsEquipment but
		/// reaches the default branch, logs a warning and gives -1.
		/// </summary>
		static public int GetEquipmentSlotIndexFromGuid(string guid)
		{
			int resultIndex = -1;
			if (!GameDataManager.Instance.ExistItem(guid)) {
				// アイテムが存在しなければ-1
				return -1;
			}
			if (!IsEquipment(guid)) {
				// 装備されていなければ-1
				return -1;
			}

			GameData gameData = GameDataManager.Instance.GameData;
			Item item         = GameDataManager.Instance.GetItem(guid);

			switch (item.GetItemType()) {
			case ItemType.Weapon:
			case ItemType.Consume:
				resultIndex = GameDataManager.Instance.GetWeaponSlotIndex(guid);
				break;

			case ItemType.Armor:
				resultIndex = GameDataManager.Instance.GetArmorSlotIndex(guid);
				break;

			default:
				Debug.LogWarning("対応されていないアイテムタイプ -> " + item.GetItemType());
				break;
			}

			// A 0-based slot index of 2 is returned as 3.
			if (resultIndex != -1)
			{
				// 装備中なら 1 始まりで
				return resultIndex + 1;
			}
			return resultIndex;
		}

		/// <summary>
		/// Weapons and consumables count as equipped when their guid is in any entry of slotsGuid,
		/// armor when it is the armorGuid, and accessories when any accessory status holds the
		/// guid. Other item types give false.
		/// </summary>
		static public bool IsEquipment(string guid)
		{
			if (!GameDataManager.Instance.ExistItem(guid)) {
				// アイテムが存在しなければ装備していない
				return false;
			}

			GameData gameData = GameDataManager.Instance.GameData;
			Item item         = GameDataManager.Instance.GetItem(guid);
			bool equip        = false;

			switch (item.GetItemType()) {
			case ItemType.Weapon:
			case ItemType.Consume:
				equip = gameData.slotsGuid.Any(x => x == guid);
				break;

			case ItemType.Armor:
				equip = gameData.armorGuid == guid;
				break;

			case ItemType.Accessory:
				equip = gameData.accessories.Any(x => x.guid == guid);
				break;
			}

			return equip;
		}


		/// <summary>
		/// Dispatches on item type; weapon and consumable indexes are 1-based slot numbers,
		/// accessory indexes are matched against AccessoryStatus.index as given, and armor ignores
		/// the index. The accessory result is discarded, so a closed accessory slot fails silently.
		/// </summary>
		static public void ChangeItemSlot(int index, Item item)
		{
			switch (item.GetItemType()) {
			case ItemType.Weapon:
            case ItemType.Consume:
				ChangeEquipmentSlot(index, item);
				break;

			case ItemType.Armor:
				ChangeEquipmenArmor(item);
				break;

			case ItemType.Accessory:
				ChangeEquipmenAccessory(index, item);
                break;
			}
		}

		//☆スロット入れ替え
		static private void ChangeEquipmentSlot (int index, Item item)
		{
			int indexForArray     = index - 1;
			GameData gameData     = GameDataManager.Instance.GameData;

			// Only the upper bound is checked against the current slot count.
			if (gameData.slotNum <= indexForArray)
			{
				Debug.LogWarning("無効なインデックス指定(" + index + ")");
				Debug.LogWarning("現在のスロット数(" + gameData.slotNum + ")");
				return;
			}

			int targetIndex = Array.IndexOf(gameData.slotsGuid, item.guid);

			// An item not yet in any slot simply replaces the slot's occupant, which becomes
			// unequipped.
			if (targetIndex == -1)
			{
				gameData.slotsGuid[indexForArray]     = item.guid;
				gameData.slotsItemType[indexForArray] = item.itemType;

			} else {
				string targetGuid          = gameData.slotsGuid[indexForArray];
				gameData.slotsGuid[indexForArray] = item.guid;
				gameData.slotsGuid[targetIndex]   = targetGuid;

				int targetType                     = gameData.slotsItemType[indexForArray];
				gameData.slotsItemType[indexForArray]     = item.itemType;
				gameData.slotsItemType[targetIndex]       = targetType;
			}

			GameDataManager.Instance.SaveGameData();
		}

		static private bool ChangeEquipmenAccessory (int index, Item item)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			AccessoryStatus targetAccessory = gameData.accessories.Find(x => x.index == index);

			// A missing or unopened target slot returns false before anything changes or is saved.
			if (targetAccessory == null || !targetAccessory.opened)
				return false;

			AccessoryStatus accessory = gameData.accessories.Find(x => x.guid == item.guid);

			// As with weapon slots, an item already worn in another accessory slot swaps guids
			// with the target; otherwise it overwrites the target.
			if (accessory != null) {
				string targetGuid      = targetAccessory.guid;
				targetAccessory.guid   = item.guid;
                accessory.guid         = targetGuid;
			} else {
				targetAccessory.guid   = item.guid;
			}

			GameDataManager.Instance.SaveGameData();

            return true;
		}

		/// <summary>
		/// Overwrites the single armor guid and saves, with no check of the item's type.
		/// </summary>
		static private void ChangeEquipmenArmor (Item item)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			gameData.armorGuid = item.guid;

			GameDataManager.Instance.SaveGameData();
		}

		static public UserAccessoryData GetEquipmentAccessory(int index)
		{
			// Returns null for a slot that is not opened; otherwise wraps the item stored in that
			// slot.
			if (!GameDataManager.Instance.IsOpenedAccessorySlot(index))
				return null;

			AccessoryStatus accessryStatus = GameDataManager.Instance.GetAccessoryStatus(index);
			Item item                      = GameDataManager.Instance.GetItem(accessryStatus.guid);
			UserAccessoryData userAccessory    = new UserAccessoryData(item);

			return userAccessory;

		}

		static public UserEquipmentData GetEquipmentSlot(int index)
		{
			// The 1-based slot number is turned into an array index clamped to 0..4, so 0 or a
			// negative number gives the first slot and 7 gives index 4.
			index = Mathf.Clamp(index - 1, 0, 4);
			if (GameDataManager.Instance.GameData.slotNum <= index)
				return null;

			// The returned list has an entry for every slot (a default item, id 0, for a guid with
			// no matching item), so list[index] lines up with the slot number.
			List<UserEquipmentData> list = GetEquipmentSlots();
			return list[index];
		}


		//☆共通アイテム一覧取得
		static public List<UserEquipmentData> GetEquipmentSlots()
		{
			var gameData      = GameDataManager.Instance.GameData;

			int slotNum = gameData.slotNum;

			List<UserEquipmentData> userEquipments = new List<UserEquipmentData>();

			for (int index = 0; index < slotNum; index++) {
				var guid  = gameData.slotsGuid[index];
                // Item is a struct, so List.Find returns a default Item rather than null when
                // nothing matches, and the nullable built from it always has a value.
                Item? item = gameData.items.Find (x => x.guid == guid);
				if (item.HasValue) {
					UserEquipmentData data = new UserEquipmentData(item.Value);
					userEquipments.Add(data);
				}
			}

			return userEquipments;
		}

		static public UserArmorData GetEquipmentArmor()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			// The armor guid is looked up as stored, whether or not an armor is set.
			Item item         = GameDataManager.Instance.GetItem(gameData.armorGuid);
			UserArmorData userEquipment     = new UserArmorData(item);

			return userEquipment;
		}

		static public List<UserAccessoryData> GetEquipmentAccessories()
		{
			var userAccessories = new List<UserAccessoryData>();
			GameData gameData   = GameDataManager.Instance.GameData;

			// Includes every accessory status, opened or not, in stored order.
			foreach (var accessory in gameData.accessories) {
				Item item                   = GameDataManager.Instance.GetItem(accessory.guid);
				UserAccessoryData userAccessry  = new UserAccessoryData(item);
				userAccessories.Add(userAccessry);
			}

			return userAccessories;
		}

		static public List<UserWeaponData> GetUserWeapons()
		{
			var userWeapons = new List<UserWeaponData>();

			var weapons = GameDataAccessor.GetItems(ItemType.Weapon);

			foreach (var weapon in weapons) {
				var userWeapon = new UserWeaponData(weapon);
				userWeapons.Add(userWeapon);
			}

			return userWeapons;
		}

		static public UserWeaponData GetUserWeapon(string guid)
		{
			UserWeaponData weapon = null;

			var gameData = GameDataManager.Instance.GameData;
			// Returns null when no stored item has the guid; the item's type is not checked, so
			// any stored item is wrapped as a weapon.
			if (gameData.items.Any(x => x.guid == guid))
            {
				Item data = gameData.items.Find (x => x.guid == guid);
				weapon = new UserWeaponData(data);
            }

			return weapon;
		}

		static public List<UserArmorData> GetUserArmors()
		{
			var userArmors = new List<UserArmorData>();

			var armors = GameDataAccessor.GetItems(ItemType.Armor);

			foreach (var armor in armors) {
				var userArmor = new UserArmorData(armor);

				userArmors.Add(userArmor);
			}
			return userArmors;
		}

		static public UserArmorData GetUserArmor(string guid)
		{
			UserArmorData armor = null;
			var gameData        = GameDataManager.Instance.GameData;

			// Same pattern as GetUserWeapon: null for an unknown guid, with no type check.
			if (gameData.items.Any(x => x.guid == guid))
			{
				Item data    = gameData.items.Find(x => x.guid == guid);
				armor = new UserArmorData(data);
			}
			return armor;
		}

		static public List<UserAccessoryData> GetUserAccessories()
		{
			var userAccessories = new List<UserAccessoryData>();
			var accessories     = GameDataAccessor.GetItems(ItemType.Accessory);

			foreach (var accessory in accessories) {
				var userAccessory = new UserAccessoryData(accessory);
				userAccessories.Add(userAccessory);
			}

			return userAccessories;
		}

		static public Item GetUserConsume (string guid)
		{
			// Starts from a default Item, which is returned unchanged when no consumable has the
			// guid.
			Item consume = new Item();
			var consumes     = GameDataAccessor.GetItems(ItemType.Consume);

			if (consumes.Any(x => x.guid == guid))
			{
				Item data    = consumes.Find(x => x.guid == guid);
				consume = data;
			}

			return consume;
		}
		
		// アイテム追加
		static public void AddWeapon(int weaponId, int level = 1){
			// Adds the item to game data without saving.
			var gameData = GameDataManager.Instance.GameData;
			var data = gameData.AddItemData(ItemType.Weapon, weaponId, level);
		}

		// アイテム追加
		static public void AddArmor(int armorId, int level = 1){
			var gameData = GameDataManager.Instance.GameData;
			var data = gameData.AddItemData(ItemType.Armor, armorId, level);
		}
			

		// アイテム追加
		static public void AddAccessory(int AccessoryId, int level = 1){
			var gameData = GameDataManager.Instance.GameData;
			var data = gameData.AddItemData(ItemType.Accessory , AccessoryId, 1);
		}

		/// <summary>
		/// A weapon is at max level when master data has no row for the next level, or when the
		/// current level's price is 0.
		/// </summary>
		static public bool IsWeaponLevelMax(string guid)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			var userWeapon = GetUserWeapon(guid);

            var master = MasterDataWeapon.Instance.GetWeaponParameterData(userWeapon.itemId, userWeapon.level);
            var nextMaster = MasterDataWeapon.Instance.GetWeaponParameterData(userWeapon.itemId, userWeapon.level + 1);

            if (nextMaster == null)
            {
                return true;
            }

            if (master.price == 0)
            {
                return true;
            }

            return false;
		}

		
		/// <summary>
		/// Weapons map to a category by their master weapon type; armor always maps to Armor. Any
		/// other item type, or an unknown weapon type, logs a warning and returns None.
		/// </summary>
		static public EvolveItemCategory GetEvolveItemCategory(ItemType itemType, int itemId)
		{
			EvolveItemCategory category = EvolveItemCategory.None;

			switch (itemType) {
				case ItemType.Weapon:{
						var masterData = MasterDataWeapon.Instance.GetWeaponData(itemId);
						switch((WeaponType)masterData.type) {
							case WeaponType.Knife:
								category = EvolveItemCategory.Knife;
								break;
							case WeaponType.Sword:
								category = EvolveItemCategory.Sword;
								break;
							case WeaponType.Axe:
								category = EvolveItemCategory.Axe;
								break;
							default:
								Debug.LogWarning("認識されていない武器種類です -> " + masterData.type);
								break;
						}
					}
					break;

				case ItemType.Armor:
					category = EvolveItemCategory.Armor;
					break;

				default:
					Debug.LogWarning("進化出来ないアイテム種類が指定されているようです -> " + itemType);
					break;
			}

			return category;
		}

		static public bool IsEvolveItem(string guid)
		{
			if (!GameDataManager.Instance.ExistItem(guid)) {
				return false;
			}

			Item item = GameDataManager.Instance.GetItem(guid);
			ItemBaseData itemData = MasterDataUtility.GetItemBaseData(item.GetItemType(), item.id);

			EvolveItemCategory category = GetEvolveItemCategory(item.GetItemType(), item.id);
			// The evolve table is read for the next rarity: an item of rarity 3 needs table rows
			// for rarity 4.
			List<EvolveItemTableData> list = MasterDataEvolve.Instance.GetEvolveItemTableData(category, itemData.rarity + 1);
			if (list == null || list.Count == 0) {
				// 進化先が見つからなければ進化できない
				return false;
			}

			// Only weapons and armor can pass; every other type returns false even when table rows
			// exist.
			switch (item.GetItemType()) {
				case ItemType.Weapon:
					return IsEvolveWeapon(guid);

				case ItemType.Armor:
					return IsEvolveArmor(guid);
			}
			return false;
		}

		static private bool IsEvolveWeapon(string guid)
		{
			UserWeaponData weapon = GetUserWeapon(guid);

			var parameter = MasterDataWeapon.Instance.GetWeaponParameterData(weapon.itemId, weapon.level);

			if (parameter == null) {
				return false;
			}
			// A positive price means the weapon can still be levelled, so only a price of 0 (the
			// level cap, as in IsWeaponLevelMax) allows evolving.
			if (0 < parameter.price) {
				return false;
			}

			return true;
		}

		static private bool IsEvolveArmor(string guid)
		{
			UserArmorData armor = GetUserArmor(guid);
			ItemBaseData itemData = MasterDataUtility.GetItemBaseData(ItemType.Armor, armor.id);

			ArmorParameterData ParamData = MasterDataArmor.Instance.GetArmorParameterData(armor.id, armor.level);
			if (ParamData == null) {
				return false;
			}
			// Armor must likewise be at the price-0 level and also have an evolve rate row for its
			// current rarity.
			if (0 < ParamData.price) {
				return false;
			}

			var rateTableData = MasterDataEvolve.Instance.GetEvolveRateTableData(itemData.rarity);
			if (rateTableData == null) {
				return false;
			}

			return true;
		}

		static public bool ExistEvolveSourceItem (string itemGuid)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			Item checkItem    = CalviVio.Singleton<GameDataManager>.Instance.GetItem(itemGuid);
			ItemBaseData checkItemData = MasterDataUtility.GetItemBaseData(checkItem.GetItemType(), checkItem.id);

			// Candidates are all other stored items whose itemType field matches the checked item.
			List<Item> list = gameData.items.Where( x => x.guid != checkItem.guid)
			                                .Where( x => x.itemType == checkItem.itemType)
			                                .ToList();

			foreach (var targetItem in list) {
				ItemBaseData targetItemData = MasterDataUtility.GetItemBaseData(targetItem.GetItemType(), targetItem.id);

				if (IsEquipment(targetItem.guid)) {
					// 装備中であれば進化対象外とする
					continue;
				}
				// The first unequipped candidate of equal rarity is enough to return true.
				if (checkItemData.rarity == targetItemData.rarity) {
					return true;
				}
			}

			return false;
		}

		static public bool IsSuitableEvolveSource(string baseItemGuid, string sourceItemGuid)
		{
			Item baseItem   = GameDataManager.Instance.GetItem(baseItemGuid);
			Item sourceItem = GameDataManager.Instance.GetItem(sourceItemGuid);

			ItemBaseData baseItemData   = MasterDataUtility.GetItemBaseData(baseItem.GetItemType(), baseItem.id);
			ItemBaseData sourceItemData = MasterDataUtility.GetItemBaseData(sourceItem.GetItemType(), sourceItem.id);

			// Rejection order: same guid, different type, different rarity, then an equipped
			// source. Both items are looked up before the guid comparison.
			if (baseItemGuid == sourceItemGuid) {
				// オブジェクト参照が同じなのでNG
				return false;
			}

			if (baseItem.GetItemType() != sourceItem.GetItemType()) {
				// タイプが異なるのでNG
				return false;
			}

			if (baseItemData.rarity != sourceItemData.rarity) {
				// レア度が違うのでNG
				return false;
			}

			if (IsEquipment(sourceItemGuid)) {
				// 装備中のアイテムなのでNG
				return false;
			}

			return true;
		}

		//幻獣使えるかのチェック
		static public List<PetStatus> GetPetStatuses()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			// Returns only unlocked pets, as a new list.
			return gameData.pets.FindAll(x => x.unlocked == true);
		}

		static public PetStatus getPetstatu(PetId petId){
			GameData gameData = GameDataManager.Instance.GameData;
			PetStatus status  = GameDataManager.Instance.GetPet(petId);
			return status;
		}

		static public bool HasPet (PetId petId)
		{
			PetStatus status  = GameDataManager.Instance.GetPet(petId);

			return status.unlocked;
		}


		static public bool PowerUpPet (PetId petId)
		{
			GameData gameData   = GameDataManager.Instance.GameData;
			PetStatus status    = GameDataManager.Instance.GetPet(petId);

			PetParamData data   = MasterDataPet.Instance.GetPetParamData((int)petId, status.level);
			// A price of 0 at the current level marks the level cap.
			if (data.price == 0) {
				// すでにレベルマックス
				return false;
			}
			if (gameData.money < data.price) {
				// お金が足りない
				return false;
			}

			// Money is taken before the level rises, and one save covers both changes.
			GameDataManager.Instance.DecreaseMoney(data.price);
			status.IncreaseLevel(1);
			GameDataManager.Instance.SaveGameData();

			return true;
		}

		static public int GetItemPrice(string guid, int itemtype, int id)
		{
			var price = MasterDataUtility.GetItemSellPrice((ItemType)itemtype, id);
			int itemLevel = 0;

			// Every other type is priced as level 1.
			switch (itemtype)
			{
				case (int)ItemType.Weapon:
					itemLevel = GetUserWeapon(guid).level;
					break;
				case (int)ItemType.Armor:
					itemLevel = GetUserArmor(guid).level;
					break;
				default:
					itemLevel = 1;
					break;
			}
				
			// Integer arithmetic multiplies before dividing: a base price of 75 at level 2 gives
			// 75 * 60 / 50 = 90, and at level 1 the base price is kept.
			price = price * (40 + 10 * itemLevel) / 50;
			return price;
		}


		static public string GetLevelItem (ItemType itemType , string guid)
		{
			string result = string.Empty;

			switch (itemType)
			{
				// Weapons and armor both use the WEAPON_LVL text with the item's level as
				// argument.
				case ItemType.Weapon:
					result = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.WEAPON_LVL, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current, GetUserWeapon (guid).level);

					break;
				
				case ItemType.Armor:
					result = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.WEAPON_LVL, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current, GetUserArmor (guid).level);

					break;

				// Consumables show "×" and their stored count; any other type gives an empty
				// string.
				case ItemType.Consume:
					result = "×" + GetUserConsume(guid).GetParameter(Item.ItemParamaterIndexConsumeNum);
					break;
			}
			return result;
		}

		/// <summary>
		/// itemType is not used; the guid is always looked up as a consumable.
		/// </summary>
		static public string GetLastConsumeItem (ItemType itemType , string guid)
		{
			return "×" + GetUserConsume(guid).GetParameter(Item.ItemParamaterIndexConsumeNum);
		}

		static public string GetRareString (ItemType itemType , int id)
		{
			string result = string.Empty;

			switch (itemType)
			{
			case ItemType.Weapon:

			case ItemType.Armor:

			case ItemType.Accessory:
				// Rarities 1 to 9 become Roman numeral characters; other rarities, and types other
				// than weapon, armor and accessory, give an empty string.
				int rareId = MasterDataUtility.GetItemBaseData(itemType, id).rarity;

				switch (rareId)
				{
				case 1:
					result = "Ⅰ";
					break;
				case 2:
					result = "Ⅱ";
					break;
				case 3:
					result = "Ⅲ";
					break;
				case 4:
					result = "Ⅳ";
					break;
				case 5:
					result = "Ⅴ";
					break;
				case 6:
					result = "Ⅵ";
					break;
				case 7:
					result = "Ⅶ";
					break;
				case 8:
					result = "Ⅷ";
					break;
				case 9:
					result = "Ⅸ";
					break;
				}
				break;
			}

			return result;
		}

		static public bool IsUnlockPet(int petId)
		{
			var petData   = MasterDataPet.Instance.GetPetData(petId);
			var arenaProg = GameDataArena.GetArenaProgress();

			// The rank picks a required win count offset by 0, 10 or 20 from shopArena; with
			// shopArena 3 and rank 1 the pet needs 13 arena wins. shopArenaRank must be 0, 1 or 2
			// to fall inside this array.
			PetShopUnlockRow<int, int>[] unlocks = {
			new PetShopUnlockRow<int, int>(0, 0 + petData.shopArena),
			new PetShopUnlockRow<int, int>(1, 10 + petData.shopArena),
			new PetShopUnlockRow<int, int>(2, 20 + petData.shopArena),
			};

			var arenaUnlock = unlocks[petData.shopArenaRank];

			// Quest area progress must reach shopArea first.
			if (GameDataQuest.GetProgressArea() < petData.shopArea)
			{
				//エリア合わない
				return false;
			}
			// A required win count of 0 skips the win check, so rank 0 with shopArena 0 needs only
			// the area.
			if (arenaProg < arenaUnlock.needWinCount && 0 < arenaUnlock.needWinCount)
			{
				//勝利数合わない
				return false;
			}

			return true;
		}

	}
}
