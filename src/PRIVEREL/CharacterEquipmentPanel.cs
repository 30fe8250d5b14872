/*
 * Shows one item category as a scrolling grid of tappable tiles, built from a small pool of tiles
 * that is re-bound as the user scrolls. Load picks a sort mode for the category, fetches and sorts
 * the items, sizes the scroll content to the full list and instantiates up to 30 tile clones from
 * the template. Update watches the scroll offset and moves at most one row per frame: the row that
 * left the view goes to the other edge and is bound to the matching items. The sort mode is
 * remembered per category in a static array, and tapping a tile opens the detail panel with the
 * slot being edited.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using System;
using Meryl;
using LientUtilities;
using UniLinq;

namespace PRIVEREL
{
	public class CharacterEquipmentPanel : SingletonMonoBehaviour<CharacterEquipmentPanel> {
		[SerializeField]
		CharacterEquipmentContent _templateContent;
		List<CharacterEquipmentContent> _contents = new List<CharacterEquipmentContent> ();
		Action<CharacterEquipmentContent> _onTapContent = content => {};

		/// <summary>
		/// Slot being edited, handed on to the detail panel when a tile is tapped.
		/// </summary>
		int _editIndex = 0;

		/// <summary>
		/// Load's item type as an int; it selects the sort lists and indexes sortSwitch.
		/// </summary>
		int _itemIndex = 0;

		[SerializeField]
		Image _titleImage;
		[SerializeField]
		List<CharacterEquipmentTitleItem> _titleItems = new List<CharacterEquipmentTitleItem> ();
		[SerializeField]
		CharacterEquipmentDetailPanel _itemDetailPanel = new CharacterEquipmentDetailPanel();

		Action _onTapBack = () => {};
		public delegate List<Item> SortFunc(List<Item> SortItem);
		SortFunc ItemSort;
		[SerializeField]
		Text InventoryText;
		/// <summary>
		/// Capacity shown after the slash in InventoryText; it is doubled for weapons, whose list
		/// also holds consumables.
		/// </summary>
		int itemInventoryMax;
		[SerializeField]
		ScrollRect EquipmentScroll;
		//表示させるリスト
		List<Item> items;
		List<SortType> sortOrder;
		/// <summary>
		/// Sort mode per item type, static so it survives between Loads and panel instances; with
		/// four entries, an item type's int value must be below 4.
		/// </summary>
		static sortSetType[] sortSwitch = new sortSetType[4];
		[SerializeField]
		Text _sortText =null;


		[SerializeField]
		RectTransform ContentSize = null;
		/// <summary>
		/// Pixel pitch of one tile: column width and row height.
		/// </summary>
		int ItemSizeX = 102;
		int ItemSizeY = 296;
		/// <summary>
		/// Line is the number of columns per row and UnderLine the number of pooled rows, so
		/// MaxItemDisp is 30 tiles.
		/// </summary>
		int Line = 5;
		int UnderLine = 6;
		int MaxItemDisp;
		/// <summary>
		/// Rows needed for the whole list; DispPage is the list row shown by the first pooled row.
		/// </summary>
		int Contentitemlines;
		int DispPage;




		public Action<CharacterEquipmentContent> onTapContent {
			set {
				_onTapContent = value;
			}
		}
		public int editIndex {
			get {
				return _editIndex;
			}
		}

		public int ItemIndex {
			get {
				return _itemIndex;
			}
		}

		public Action onTapBack {
			set {
				_onTapBack = value;
			}
		}

		public void AwakeSingleton()
		{
			// Must run before Load: while MaxItemDisp is still 0, Load's loop breaks at once and
			// no tile is built.
			MaxItemDisp = UnderLine * Line;
			_itemDetailPanel.gameObject.SetActive (false);
		}

		public void Load(ItemType itemType, int index)
		{
			// Scrolls back to the top, since the pool below is rebuilt for page 0.
			ContentSize.localPosition = new Vector3 (0,0,0);
			_editIndex = index;
			_itemIndex = (int)itemType;
			itemInventoryMax = GameDataPlayer.inventoryMax;
			// Runs before the items are fetched so that sortOrder is non-null for the sort further
			// down.
			CreateSetSort();
			CharacterEquipmentTitleItem titleItem = _titleItems.Find(x => x.itemType == itemType);
			// Without a matching title entry the previous sprite stays.
			if (titleItem != null) {
				_titleImage.sprite = titleItem.titleSprite;
			}

			// DestroyImmediate removes the old tiles at once, so they are gone before the new ones
			// are laid out.
			foreach (var content in _contents) {
				DestroyImmediate (content.gameObject);
			}
			_contents.Clear ();
			items = GameDataAccessor.GetItems (itemType);
			// The weapon view also lists consumables, and the capacity is counted twice to cover
			// both lists.
			if (itemType == ItemType.Weapon)
			{
				List<Item> elseItems = GameDataAccessor.GetItems(ItemType.Consume);
				foreach (var elseItem in elseItems) {
					items.Add(elseItem);
				}
				itemInventoryMax += GameDataPlayer.inventoryMax;
			}

			// Rows are the count divided by 5, rounded up, with a minimum of 1. For example, 12
			// items give 11/5+1 = 3 rows, making the content 888 px tall and 510 px wide; 0 items
			// give -1/5+1 = 1 row.
			Contentitemlines = Mathf.Clamp ((items.Count - 1) / Line + 1 , 1, 500);
			ContentSize.sizeDelta = new Vector3 (ItemSizeX * Line, ItemSizeY * Contentitemlines, 0);

			// With DispPage at 0 the skip branch never fires, so this builds tiles for items 0 to
			// 29 in sorted order.
			DispPage = 0;
			int contentPos = 0;
			items = ItemSortFunc (items, sortOrder);
			foreach (var item in items) {
				if(DispPage * Line > contentPos)
				{
					contentPos++;
					continue;
				}
				if (contentPos >= DispPage * Line + MaxItemDisp)
				{
					break;
				}
				CharacterEquipmentContent content = Instantiate(_templateContent);
				content.gameObject.SetActive (true);
				// Tile n sits at column n % 5 and row n / 5, so item 7 lands at (102*2+48,
				// -296*1-144) = (252, -440).
				Vector2 position = new Vector2 (ItemSizeX * (contentPos % Line)+ 48, -ItemSizeY * (contentPos / Line) - 144);
				content.transform.SetParent(_templateContent.transform.parent, false);
				content.transform.localPosition = position;
				content.Setup(items[contentPos]);
				_contents.Add(content);
				contentPos ++;
			}
			// Pushes each clone to the end of its parent's children in pool order, after the
			// template and any other siblings.
			foreach(var item in _contents)
			{
				item.transform.SetAsLastSibling();
			}
			InventoryText.text = items.Count+"/"+itemInventoryMax;
			// The template only serves as a source for clones; each clone was activated on its
			// own, so hiding the template now leaves them visible.
			_templateContent.gameObject.SetActive (false);
		}
		public void Update()
		{
			Vector3 contentPosition = ContentSize.localPosition;
			// Going down the list, an offset above (DispPage+2)*296 advances one page; on page 0
			// that is anything above 592. After the advance, the way back needs an offset below
			// (DispPage+1)*296, which is the same boundary, so at most one step happens per frame.
			if (contentPosition.y > ItemSizeY * (DispPage+2)) 
			{
				pageSet (1);
				DispUpSet (DispPage);
			} 
			
			if (DispPage > 0)
			{
				if(ContentSize.localPosition.y < ItemSizeY * (DispPage+1))
				{
					pageSet (-1);
					DispDownSet (DispPage);
				}
				
			}
		}

		void pageSet(int i)
		{
			DispPage += i;
		}

		/// <summary>
		/// Refills the bottom pooled row after a step down the list. With DispPage now 1, it binds
		/// items 30..34 to slots 30%30..34%30 = 0..4, the tiles that showed row 0, and moves them
		/// to row 6. It works from DispPage, not the parameter. If the list ends first, the
		/// remaining slots keep their place and item.
		/// </summary>
		void DispUpSet(int page)
		{
			
			int ctnumber = 0;
			foreach (var item in items) {
				if(((DispPage + UnderLine -1) * Line ) > ctnumber)
				{
					ctnumber++;
					continue;
				}
				if (ctnumber >= ((DispPage + UnderLine -1) * Line ) + (Line))
				{
					break;
				}
				Vector2 position = new Vector2(ItemSizeX * (ctnumber%Line)+ 48, -ItemSizeY * (DispPage + UnderLine -1)-144 );
				_contents[ctnumber % MaxItemDisp].transform.localPosition = position;
				_contents[ctnumber % MaxItemDisp].Setup (item);
				ctnumber++;
			}
		}

		/// <summary>
		/// Reverse of DispUpSet: refills list row DispPage from the slots that held row DispPage+6,
		/// so back on page 0, items 0..4 return to slots 0..4.
		/// </summary>
		void DispDownSet(int page)
		{
			int ctnumber = 0;
			foreach (var item in items) {
				if(((DispPage ) * Line ) > ctnumber)
				{
					ctnumber++;
					continue;
				}
				if (ctnumber >= ((DispPage ) * Line ) + (Line))
				{
					break;
				}
				Vector2 position = new Vector2(ItemSizeX * (ctnumber%Line)+ 48, -ItemSizeY * DispPage-144 );
				_contents[ctnumber % MaxItemDisp].transform.localPosition = position;
				_contents[ctnumber % MaxItemDisp].Setup (item);
				ctnumber++;
			}
		}

		/// <summary>
		/// Rebinds every visible slot after a re-sort without moving any tile; slot index n % 30
		/// matches the positions set while scrolling.
		/// </summary>
		void DispUpdate()
		{
			int ctnumber = 0;
			foreach (var item in items) {
				if((DispPage * Line) > ctnumber)
				{
					ctnumber++;
					continue;
				}
				if (ctnumber >= (DispPage * Line) + MaxItemDisp)
				{
					break;
				}
				_contents[ctnumber % MaxItemDisp].Setup (item);
				ctnumber++;
			}
		}




		public void OnTapContent(CharacterEquipmentContent content)
		{
			SoundManager.PlaySe (SeId.SE01_Decide);
			_itemDetailPanel.gameObject.SetActive (true);
			_itemDetailPanel.SetUp (content, _editIndex);
		}

		/// <summary>
		/// The callback runs before the cancel sound and before the detail panel is hidden.
		/// </summary>
		public void OnTapBackButton()
		{
			_onTapBack ();
			SoundManager.PlaySe (SeId.SE02_Cancel);
				_itemDetailPanel.gameObject.SetActive (false);
		}

		/// <summary>
		/// Advances this item type's mode, wrapping MAX back to Rarity, and skips any mode that
		/// leaves sortOrder null for the type; for Accessory, KindSort and LevelSort both give
		/// null. It then re-sorts the current list and refreshes the visible tiles. The loop ends
		/// only when some mode yields a list.
		/// </summary>
		public void OnTapSwitchSort()
		{
			SoundManager.PlaySe (SeId.SE01_Decide);

			while(true)
			{
				sortSwitch[_itemIndex] += 1;
				if(sortSwitch[_itemIndex] == sortSetType.MAX)
				{
					sortSwitch[_itemIndex] = sortSetType.Rarity;
				}
				SetSortList();
				if(sortOrder != null)
				{
					items = ItemSortFunc(items, sortOrder);
					DispUpdate ();
					break;
				}
				continue;
			}
		}
		/// <summary>
		/// Unlike OnTapSwitchSort, this tries the stored mode first, so a supported remembered mode
		/// is kept and only an unsupported one is advanced.
		/// </summary>
		public void CreateSetSort()
		{
			while(true)
			{
				SetSortList();
				if(sortOrder != null)
				{
					break;
				}
				sortSwitch[_itemIndex] += 1;
				if(sortSwitch[_itemIndex] == sortSetType.MAX)
				{
					sortSwitch[_itemIndex] = sortSetType.Rarity;
				}
				
			}
		}
		
		/// <summary>
		/// Sets the button label and sortOrder for the current mode; None and unknown modes leave
		/// sortOrder null, which both callers treat as a mode to skip.
		/// </summary>
		void SetSortList()
		{
			switch (sortSwitch [_itemIndex])
			{
			case sortSetType.Rarity:
				_sortText.text = 
					MasterDataText.Instance.GetLocalizedText (TextId.SORTUI_RARITY_BUTTON_TEXT, (LanguageColumnId)LanguageManager.Instance.Current);
				RaritySort();
				break;
			case sortSetType.Kind:
				_sortText.text = 
					MasterDataText.Instance.GetLocalizedText (TextId.SORTUI_KIND_BUTTON_TEXT, (LanguageColumnId)LanguageManager.Instance.Current);
				KindSort();
				break;
			case sortSetType.GetTime:
				_sortText.text = 
					MasterDataText.Instance.GetLocalizedText (TextId.SORTUI_HOTIME_BUTTON_TEXT, (LanguageColumnId)LanguageManager.Instance.Current);
				GetTimeSort();
				break;
			case sortSetType.Level:
				_sortText.text = 
					MasterDataText.Instance.GetLocalizedText (TextId.SORTUI_LEVEL_BUTTON_TEXT, (LanguageColumnId)LanguageManager.Instance.Current);
				LevelSort();
				break;
			case sortSetType.None:
				sortOrder = null;
				break;
			default:
				sortOrder = null;
				break;
			}
		}

		/// <summary>
		/// ItemSortFunc applies each list below in order, so the last entry is the primary key;
		/// item types without a case get null.
		/// </summary>
		void RaritySort()
		{
			switch (_itemIndex) 
			{
			case (int)ItemType.Weapon:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.Level,
					SortType.Kind,
					SortType.RarityHi
				};
				break;
			case (int)ItemType.Armor:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.Level,
					SortType.RarityHi
				};
				break;
			case (int)ItemType.Accessory:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.RarityHi
				};
				break;
			default :
				sortOrder = null;
				break;


			}
		}

		void LevelSort()
		{
			switch (_itemIndex) 
			{
			case (int)ItemType.Weapon:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.RarityHi,
					SortType.Kind,
					SortType.Level
				};
				break;
			case (int)ItemType.Armor:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.RarityHi,
					SortType.Level
				};
				break;
			default :
				sortOrder = null;
				break;
				
				
			}
		}

		void GetTimeSort()
		{
			switch (_itemIndex) 
			{
			case (int)ItemType.Weapon:
			case (int)ItemType.Armor:
			case (int)ItemType.Accessory:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.GetTime
				};
				break;
				
			default :
				sortOrder = null;
				break;
				
				
			}
		}

		void KindSort()
		{
			switch (_itemIndex) 
			{
			case (int)ItemType.Weapon:
				this.sortOrder = new List<SortType>() {
					SortType.Key,
					SortType.Level,
					SortType.RarityHi,
					SortType.Kind
				};
				break;
			default :
				sortOrder = null;
				break;
				
				
			}
		}

		/// <summary>
		/// Re-sorts the whole list once per key in Check, each pass producing a new list. Because
		/// OrderBy keeps equal elements in their prior order, the last key sets the main order and
		/// earlier keys break ties. For example, Weapon rarity mode sorts by rarity descending,
		/// then kind, then level descending, then id. Keys without a case are ignored.
		/// </summary>
		List<Item> ItemSortFunc(List<Item> SortList ,List<SortType> Check)
		{
			foreach( var item in Check)
			{
				switch(item)
				{
				case SortType.RarityHi:
					SortList = SortList.OrderByDescending(x => GetItemRarity(x)).ToList<Item>();
					break;
					
				case SortType.RarityLow:
					SortList = SortList.OrderBy(x => GetItemRarity(x)).ToList<Item>();
					break;
					
				case SortType.GetTime:
					SortList = SortList.OrderByDescending(x => x.getTime).ToList<Item>();
					break;
					
				case SortType.Level:
					SortList = SortList.OrderByDescending(x => GetItemLevel(x)).ToList<Item>();
					break;
				case SortType.Key:
					SortList = SortList.OrderBy(x => x.id).ToList<Item>();
					break;
				case SortType.Kind:
					SortList = SortList.OrderBy(x => GetKindType(x)).ToList<Item>();
					break;
				}
			}
			
			return SortList;
		}

		/// <summary>
		/// Rarity comes from the master data for the item's type; types without a case, such as
		/// Pet, count as 0.
		/// </summary>
		public int GetItemRarity(Item item)
		{
			int GetRarity = 0;
			switch ((ItemType)item.itemType)
			{
			case ItemType.Weapon:
				GetRarity = MasterDataWeapon.Instance.GetWeaponData (item.id).rarity;
				break;
			case ItemType.Armor:
				GetRarity = MasterDataArmor.Instance.GetArmorData (item.id).rarity;
				break;
			case ItemType.Accessory:
				GetRarity = MasterDataAccessory.Instance.GetAccessoryData(item.id).rarity;
				break;
			case ItemType.Consume:
				GetRarity = MasterDataItem.Instance.GetItemData(item.id).rarity;
				break;
			}
			return GetRarity;
			
		}
		
		/// <summary>
		/// Sort key for Kind mode; weapon types other than Knife, Sword and Axe stay None.
		/// </summary>
		int GetKindType(Item item)
		{
			ItemKindType GetKind = ItemKindType.None;
			ItemType itemType = (ItemType)item.itemType;
			int itemId = item.id;
			switch (itemType) 
			{
			case ItemType.Weapon:
				WeaponData weapondata = MasterDataWeapon.Instance.GetWeaponData(itemId);
				switch (weapondata.type)
				{
				case (int)WeaponType.Knife:
					GetKind = ItemKindType.Knife;
					break;
				case (int)WeaponType.Sword:
					GetKind = ItemKindType.Sword;
					break;
				case (int)WeaponType.Axe:
					GetKind = ItemKindType.Axe;
					break;
				}
				break;
			case ItemType.Armor:
				GetKind = ItemKindType.Armor;
				break;
			case ItemType.Accessory:
				GetKind = ItemKindType.Accessory;
				break;
			case ItemType.Consume:
				GetKind = ItemKindType.Consume;
				break;
			case ItemType.Pet:
				GetKind = ItemKindType.None;
				break;
			}
			return (int)GetKind;
		}

		/// <summary>
		/// Level of the owned instance, looked up by guid. Other types count as 0, so in the weapon
		/// list, level-descending order puts consumables after every weapon with a level above 0.
		/// </summary>
		public int GetItemLevel(Item item)
		{
			int GetLevel = 0;
			
			switch ((ItemType)item.itemType)
			{
			case ItemType.Weapon:
				GetLevel = GameDataEquipment.GetUserWeapon(item.guid).level;
				break;
			case ItemType.Armor:
				GetLevel = GameDataEquipment.GetUserArmor(item.guid).level;
				break;
			}
			return GetLevel;
		}

		
	}
}
