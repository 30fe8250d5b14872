/*
 * Holds the data for one shelf slot and derives its ItemKindType from the item type and, for
 * weapons, from the weapon master data. The parameterless constructor keeps the field defaults,
 * and the full constructor copies its arguments and leaves interactable true.
 */
using UnityEngine;
using PRIVEREL;
using CalviVio;

namespace PRIVEREL
{
	public class ShopShelfData
	{
		public ItemKindType itemKind = ItemKindType.None;
		public ShopContentType shopContentType = ShopContentType.None;
		public bool interactable = true;
		public ItemType itemType = ItemType.None;
		public int itemId = 0;
		public int Rarity = 0;
		public int Price = 0;
		public long Time = 0;
		public int level = 0;
		public string itemGuid = string.Empty;

		public ShopShelfData()
		{
		}
		/// <summary>
		/// itemKind is computed here, which reads weapon master data whenever the type is Weapon.
		/// </summary>
		public ShopShelfData(ShopContentType contentType,ItemType type,int id,string guid, int Rar = 0,int price = 0 , int itemlevel = 0,long GetTime = 0)
		{
			shopContentType = contentType;
			itemType = type;
			itemId = id;
			itemGuid = guid;
			Rarity = Rar;
			Price = price;
			itemKind = SetKindType(type,id);
			Time = GetTime;
			level = itemlevel;
		}
		/// <summary>
		/// Knife, Sword and Axe weapon types map to the matching kind, and any other weapon type
		/// gives None. Armor, Accessory and Consume map to their own kind. Pet and any unlisted
		/// type give None.
		/// </summary>
		private ItemKindType SetKindType(ItemType type, int id)
		{
			var kindType = ItemKindType.None;
			switch (type)
			{
				case ItemType.Weapon:
					var data = CalviVio.Singleton<MasterDataWeapon>.Instance.GetWeaponData(id);
					switch (data.type)
					{
						case (int)WeaponType.Knife:
							kindType = ItemKindType.Knife;
							break;
						case (int)WeaponType.Sword:
							kindType = ItemKindType.Sword;
							break;
						case (int)WeaponType.Axe:
							kindType = ItemKindType.Axe;
							break;
					}

					break;
				case ItemType.Armor:

					kindType = ItemKindType.Armor;
					break;
				case ItemType.Accessory:
					kindType = ItemKindType.Accessory;
					break;
				case ItemType.Consume:
					kindType = ItemKindType.Consume;
					break;
				case ItemType.Pet:
					kindType = ItemKindType.None;
					break;

			}
			return kindType;
		}
	}
}
