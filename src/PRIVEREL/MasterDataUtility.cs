/*
 * Helper methods over the item master data, reading price, sell price and display data from a
 * separate master singleton for each item type. The guid overload of GetItemBaseData resolves the
 * owned item and passes its type and id to the other overload. That overload switches on ItemType,
 * copies price and rarity, and resolves name and description text indices through MasterDataText
 * in the current language. GetItemPrice repeats the same switch for price alone, and
 * GetItemSellPrice halves that price.
 */
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// Plain container filled by GetItemBaseData. For an item type the switch does not handle, the
	/// strings stay null and the numbers stay zero.
	/// </summary>
	public class ItemBaseData
	{
		public int itemPrice ;
		public string itemName;
		public string itemDescription ;
		public int rarity ;
	}
	/// <summary>
	/// アイテムマスタデータに対して、
	/// 便利メソッド集を提供する
	/// </summary>
	public class MasterDataUtility
	{
	

		/// <summary>
		/// 売却価格取得
		/// </summary>
		public static int GetItemSellPrice( ItemType itemType , int itemId )
		{
			var price = GetItemPrice( itemType , itemId ) ;
			// Integer division truncates, so a price of 75 sells for 37. Medal and unhandled types
			// give 0.
			price /= 2 ;
			return price ;
		}

		/// <summary>
		/// アイテムの基本データを取得
		/// GUIDを元に、多言語対応のアイテム名を含むデータを返す
		/// </summary>
		/// <returns>The item base data.</returns>
		/// <param name="guid">GUID</param>
		public static ItemBaseData GetItemBaseData( string guid  )
		{
			// The result depends only on the stored item's type and id.
			var item = GameDataManager.Instance.GetItem( guid );
			return GetItemBaseData( item.GetItemType() , item.id );
		}

		/// <summary>
		/// アイテムの基本データを取得
		/// 多言語対応のアイテム名を含むデータを返す
		/// </summary>
		/// <returns>The item base data.</returns>
		/// <param name="itemType">Item type.</param>
		/// <param name="itemId">Item identifier.</param>
		public static ItemBaseData GetItemBaseData( ItemType itemType , int itemId )
		{
			ItemBaseData ret = new ItemBaseData();
			// The language is read once per call, so name and description come from the same
			// column.
			var language = ( LanguageColumnId )( LanguageManager.Instance.Current );
			switch ( itemType ) {
			case ItemType.Weapon: {
					var data = MasterDataWeapon.Instance.GetWeaponData( itemId );
					ret.itemPrice = data.price ;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( data.nameTextIndex , language );
					// Weapons and armor get an empty description. Accessories, consumables and
					// pets get a localized one.
					ret.itemDescription = string.Empty;
					ret.rarity = data.rarity ;
					break;
				}
			case ItemType.Armor: {
					var data = MasterDataArmor.Instance.GetArmorData( itemId );
					ret.itemPrice = data.price ;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( data.nameTextIndex , language );
					ret.itemDescription = string.Empty;
					ret.rarity = data.rarity ;
					break;
				}
			case ItemType.Accessory: {
					var data = MasterDataAccessory.Instance.GetAccessoryData( itemId );
					ret.itemPrice = data.price ;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( data.nameTextIndex , language );
					ret.itemDescription = MasterDataText.Instance.GetLocalizedText( data.descriptionTextIndex , language );
					ret.rarity = data.rarity ;
					break;
				}
			case ItemType.Consume: {
					var data = MasterDataItem.Instance.GetItemData( itemId );
					ret.itemPrice = data.price ;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( data.nameTextIndex , language );
					ret.itemDescription = MasterDataText.Instance.GetLocalizedText( data.descriptionTextIndex , language );
					ret.rarity = data.rarity ;
					break;
				}
			case ItemType.Pet: {
					var data = MasterDataPet.Instance.GetPetData( itemId );
					ret.itemPrice = data.price ;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( data.nameTextIndex , language );
					ret.itemDescription = MasterDataText.Instance.GetLocalizedText( data.descriptionTextIndex , language );
					// Pet rarity is always 0 here; the pet master record is not consulted.
					ret.rarity = 0;
					break;
				}
			// Medals have no master record. Price and rarity are zero, and the name is a fixed
			// message text.
			case ItemType.Medal: {
					ret.itemPrice = 0;
					ret.rarity = 0;
					ret.itemName = MasterDataText.Instance.GetLocalizedText( (int)TextId.messageReceivedMedal , language );
					ret.itemDescription = string.Empty;
					break;
				}
			}
			// An ItemType matched by no case returns the object with null strings and zero values.
			return ret ;
		}


		/// <summary>
		/// アイテムの価値を取得
		/// </summary>
		/// <returns>The item price.</returns>
		/// <param name="itemType">Item type.</param>
		/// <param name="itemId">Item identifier.</param>
		public static int GetItemPrice( ItemType itemType , int itemId  )
		{
			// Medal and any unmatched type keep this 0.
			var price = 0;
			switch ( itemType ) {
			case ItemType.Weapon: {
					var data = MasterDataWeapon.Instance.GetWeaponData( itemId );
					price = data.price;
					break;
				}
			case ItemType.Armor: {
					var data = MasterDataArmor.Instance.GetArmorData( itemId );
					price = data.price;
					break;
				}
			case ItemType.Accessory: {
					var data = MasterDataAccessory.Instance.GetAccessoryData( itemId );
					price = data.price;
					break;
				}
			case ItemType.Consume: {
					var data = MasterDataItem.Instance.GetItemData( itemId );
					price = data.price;
					break;
				}
			case ItemType.Pet: {
					var data = MasterDataPet.Instance.GetPetData( itemId );
					price = data.price;
					break;
				}
			}
			return price;
		}

	}
}
