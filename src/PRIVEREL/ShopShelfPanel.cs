/*
 * Builds and shows one shop shelf at a time: Load(ShopShelfType) fills the unpaged list of
 * ShopShelfData, either from master data gated by quest progress or from the player's own items.
 * It then sorts that list by the sort mode remembered for that shelf type and pages it into
 * ShelfContentItemMax reusable content slots. Tapping a slot opens the matching item detail view,
 * and the action button runs the detail, the caller's callback and a save, in that order. The
 * openShelfType, sortOrder, list and _pageIndex fields are shared state, so Load must run before
 * paging, sorting or tapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// Scene singleton; Load reaches its own instance through
	/// SingletonMonoBehaviour&lt;ShopShelfPanel&gt;.Instance rather than through this.
	/// </summary>
	public class ShopShelfPanel : SingletonMonoBehaviour<ShopShelfPanel>
	{
		// セールス欄ダミーコンテント
		[SerializeField]
		private ShopShelfContent _dummyContent;
		/// <summary>
		/// Set by OnTapContent and compared by reference in UpdateFocusContent; Load destroys and
		/// recreates every slot, so an old reference then matches no slot.
		/// </summary>
		private ShopShelfContent _focusContent;

		// 説明文
		[SerializeField]
		private Text _tutorialText;
		// ウィンドウイメージ
		[SerializeField]
		private Image _windowImage;
		// 左矢印
		[SerializeField]
		private GameObject _arrowLeftObject;
		// 右矢印
		[SerializeField]
		private GameObject _arrowRightObject;
		// 空のアイテム情報ビュー
		[SerializeField]
		private GameObject _emptyItemDetail;
		// メダル数
		[SerializeField]
		private Text _medalAmountText;
		//ソートボタンテキスト
		[SerializeField]
		private Text ShopButton;
		//ソートボタン
		[SerializeField]
		private Button ShopSortButton;
		//直近でどのショップ欄が開かれたか
		private ShopShelfType openShelfType;

		//作成・強化・進化で選択中のアイテム
		private string _SelectItemGuid;
		/// <summary>
		/// Cleared by OnTapBack when the window closes.
		/// </summary>
		public string SelectItemGuid
		{
			get { return _SelectItemGuid; }
			set { _SelectItemGuid = value; }
		}

		// ウィンドウを閉じるときのコールバック
		private Action _onTapBack = () => {};
		/// <summary>
		/// Write-only; the default empty lambda lets OnTapBack invoke it without a null check when
		/// no caller has assigned one.
		/// </summary>
		public Action onTapBack
		{
			set { _onTapBack = value; }
		}

		// アイテム情報ビューを開くコールバック
		private Action<ShopShelfItemDetail> _onTapAction = detail => {};
		/// <summary>
		/// Invoked by OnTapActionButton after the detail view's own action and before the save.
		/// </summary>
		public Action<ShopShelfItemDetail> onTapAction
		{
			set { _onTapAction = value; }
		}

		// 並び替え用 Func
		public delegate List<ShopShelfData> SortFunc(List<ShopShelfData> SortItem, List<SortType> sortType);
		
		// セールス中の武器＆防具リスト
		private List<ShopShelfContent> _contents = new List<ShopShelfContent>();

		// シェルフページ
		[SerializeField]
		private List<ShopShelfParts> _shopParts = new List<ShopShelfParts>();

		// 各アイテム情報ビュー
		[SerializeField]
		private List<ShopShelfItemDetail> _shopShelfItemDetails = new List<ShopShelfItemDetail>();

		/// <summary>
		/// One-based page number; every change goes through CheckPageIndex so it stays within
		/// 1..GetMaxPage().
		/// </summary>
		private int _pageIndex = 1;

		//ボタンを押すたびのソート
		private List<SortType> sortOrder = new List<SortType>();
		//各ショップソート固定化
		private sortSetType[] ShopItemSort =new sortSetType[(int)ShopShelfType.MAX];

		/// <summary>
		/// Full, unpaged and sorted shelf data; replaced by each Load(ShopShelfType) and reordered
		/// by the sort methods, while _contents only ever holds one page of it.
		/// </summary>
		List<ShopShelfData> list = new List<ShopShelfData>();
		/// <summary>
		/// Both the page size and the number of slot objects Load() instantiates.
		/// </summary>
		int ShelfContentItemMax = 8;

		public void AwakeSingleton()
		{
		}

		// 毎フレーム
		public void Update()
		{
			// The medal text is rebuilt every frame, so medal changes from exchanges show without
			// an explicit refresh.
			UpdateMedalAmount();
		}

		// メダル数
		public void UpdateMedalAmount()
		{
			string formatText = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(
				TextId.ShopBarterShopMedalCount
			);
			// The localized text is used as a format string with the medal count as its single
			// argument.
			_medalAmountText.text = string.Format(formatText, GameDataPlayer.GetMedalCount());
		}

		// アイテム ID から指定したコンテント情報を返す
		public ShopShelfContent GetShopShelfContent(string guid)
		{
			// Searches only the current slots, so items on other pages return null.
			return _contents.Find(x => x.itemGuid == guid);
		}

		// セールスボードの一番上に表示しているアイテム ID からコンテントを返す
		public ShopShelfContent GetShopShelfContentFromItemId(int itemId)
		{
			return _contents.Find(x => x.itemId == itemId);
		}

		/// <summary>
		/// Unlike ChangePage, this activates a slice of _contents instead of calling
		/// ShopShelfItemDisp, and it refreshes the focus flags afterwards.
		/// </summary>
		public void SetPage(int pageNo)
		{
			_pageIndex = CheckPageIndex(pageNo);

			var PageMax = ShelfContentItemMax;
			var PageNo = _pageIndex - 1;

			_contents
				.ForEach(x => x.gameObject.SetActive(false));

			// Example: with a clamped page of 1, Skip(0).Take(8) selects the first eight slots.
			var contents = _contents
					.Skip(PageNo * PageMax)
					.Take(PageMax)
					.ToList()
					;

			contents
				.ForEach(x => x.gameObject.SetActive(true));

			// 左右矢印
			_arrowLeftObject.SetActive(_pageIndex != 1);
			// With a single page both arrows are hidden, because page 1 is also the last page.
			_arrowRightObject.SetActive(_pageIndex != GetMaxPage());
			
			UpdateFocusContent();
		}

		// シェルフのスワイプ
		public void OnSwipeShelf(SwipeGestureData gesture)
		{
			// Swiping left moves forward one page, and swiping right moves back.
			if (gesture.swipeDirection == InputDirection.Left) {
				ChangePage(1);
			}
			else if (gesture.swipeDirection == InputDirection.Right) {
				ChangePage(-1);
			}
		}

		public void ChangePage(int value)
		{
			// The page is clamped, not wrapped: ChangePage(1) on the last page keeps the same
			// page.
			_pageIndex = CheckPageIndex(_pageIndex + value);
			ShopShelfItemDisp();

			// 左右矢印
			_arrowLeftObject.SetActive(_pageIndex != 1);
			_arrowRightObject.SetActive(_pageIndex != GetMaxPage());
		}

		/// <summary>
		/// Derives the page count from list, not from _contents. Examples: 0 items give count -1,
		/// raised to 0, so 1 page; 8 items give 7/8+1 = 1; 9 items give 8/8+1 = 2. The result is
		/// never below 1.
		/// </summary>
		public int GetMaxPage()
		{
			int count = list.Count -1;

			// 0 未満だった場合「0」にする
			if(count < 0)
			{
				count = 0;
			}

			return count / ShelfContentItemMax + 1;
		}
		
		public int CheckPageIndex(int pageNo)
		{
			int maxPage = GetMaxPage();
			// Example: with 2 pages, 0 becomes 1 and 5 becomes 2.
			return Mathf.Clamp(pageNo, 1, maxPage);
		}

		/// <summary>
		/// Resets to the first page before loading. A plain Load keeps the current page number, or the
		/// last page when the new list has fewer pages.
		/// </summary>
		public void LoadBef(ShopShelfType shlefType)
		{
			_pageIndex = 1;
			Load(shlefType);
		}

		// セールスビュー
		public void Load(ShopShelfType shlefType)
		{
			// Catalog shelves only list entries whose shopArea the player's progress area has
			// reached.
			var buyAreaId = GameDataQuest.GetProgressArea();
			var gameData = Singleton<GameDataManager>.Instance.GameData;
			list = new List<ShopShelfData>();

			//Shopを開けるとき最も近くに開いたShopに合わせて並び替え
			openShelfType = shlefType;
			// Leaves sortOrder non-null, which Load() needs when it passes sortOrder to Sort.
			SingletonMonoBehaviour<ShopShelfPanel>.Instance.shopOpenSortButton();
			ShopSortButton.gameObject.SetActive(true);

			// The pet shelf hides the sort button because its order is always fixed to the item
			// ID.
			if (shlefType == ShopShelfType.Pet)
			{
				ShopSortButton.gameObject.SetActive(false);
			}

			// シェルフパーツ
			var parts = _shopParts.Find(x => x.shopShelfType == shlefType);
			// When no ShopShelfParts matches, the window sprite and tutorial text keep whatever
			// the previous shelf set.
			if (parts != null)
			{
				_windowImage.sprite = parts.windowSprite;
			}

			switch (shlefType)
			{
				// 武器
				case ShopShelfType.Weapon:
					var masterWeapons = Singleton<MasterDataWeapon>.Instance.GetWeaponDataList();
					foreach (var item in masterWeapons)
					{
						// ショップに表示する
						if (item.shopArea == 0 || buyAreaId < item.shopArea)
						{
							// A shopArea of 0 excludes the entry. Otherwise, for example, shopArea
							// 3 is skipped at progress area 2 and shown from area 3 on.
							continue;
						}

						// Catalog entries have no guid, and their level and acquisition time are
						// 0, so Level and GetTime keys do not reorder them.
						var data = new ShopShelfData(
								ShopContentType.Weapon,
								ItemType.Weapon,
								item.index,
								string.Empty,
								item.rarity,
								item.price,
								0, 0);
								list.Add(data);
					}
					break;

				// 防具
				case ShopShelfType.ArmorAccessory:
					// アーマー
					var masterArmors = Singleton<MasterDataArmor>.Instance.GetArmorDataList();
					foreach (var item in masterArmors)
					{
						// ショップに表示する
						if (item.shopArea == 0 || buyAreaId < item.shopArea)
						{
							continue;
						}

						var data = new ShopShelfData(
						ShopContentType.Armor,
						ItemType.Armor,
						item.armorId,
						string.Empty,
						item.rarity,
						item.price,
						0, 0);
						list.Add(data);

					}

					// アクセサリー
					var masterAccessorys = Singleton<MasterDataAccessory>.Instance.GetAccessoryDataList();
					foreach (var item in masterAccessorys)
					{
						// ショップに表示する
						if (item.shopArea == 0 || buyAreaId < item.shopArea)
						{
							continue;
						}

						var data = new ShopShelfData(
						ShopContentType.Accessory,
						ItemType.Accessory,
						item.accessoryId,
						string.Empty,
						item.rarity,
						item.price,
						0, 0);
						list.Add(data);
					}
					break;

				// アイテム
				case ShopShelfType.Item:
					var masterItem = Singleton<MasterDataItem>.Instance.GetItemDataList();
					foreach (var item in masterItem)
					{
						// ショップに表示する
						if (item.shopArea == 0 || buyAreaId < item.shopArea)
						{
							continue;
						}

						var data = new ShopShelfData(
						ShopContentType.Item,
						ItemType.Consume,      
						item.itemId,
						string.Empty,
						item.rarity,
						item.price,
						0, 0);
						list.Add(data);
					}
					break;
				// 鍛冶屋
				case ShopShelfType.Blacksmith:
					// Lists owned weapons and armor only; the level comes from the item's
					// weapon-level parameter and the time from getTime ticks for the GetTime sort.
					var blacksmithItems = gameData.items.Where(x=>x.itemType == (int)ItemType.Weapon || x.itemType == (int)ItemType.Armor).ToList();
					foreach (var item in blacksmithItems)
					{
						// The evolve check runs first, so an evolvable weapon opens the evolve
						// view rather than the weapon view.
						var data = new ShopShelfData(
						ShopContentType.None,
						(ItemType)item.itemType,
						item.id,
						item.guid,
						MasterDataUtility.GetItemBaseData((ItemType)item.itemType, item.id).rarity,
						0,
						item.GetParameter(Item.ItemParamaterIndexWeaponLevel),
						item.getTime.Ticks);

						// 進化できるアイテムか判定
						if (GameDataEquipment.IsEvolveItem(data.itemGuid))
						{
							data.shopContentType = ShopContentType.BlacksmithEvolve;
						}

						// 武器か防具かで開く画面が異なる
						else if (data.itemType == ItemType.Weapon)
						{
							data.shopContentType = ShopContentType.BlacksmithWeapon;
						}

						else
						{
							data.shopContentType = ShopContentType.BlacksmithArmor;
						}

						list.Add(data);
					}
					break;
				//進化タイプを装備で選択する場合のリスト
				case ShopShelfType.EvloveSourceSelect:
					// Reads the static ShopShelfItemDetailBlacksmithEvolve.baseItemGuid, so the
					// base item must be chosen before this shelf type is loaded.
					var evolveSourceItems = gameData.items.Where(x=>(x.itemType == (int)ItemType.Weapon || x.itemType == (int)ItemType.Armor)
						&& GameDataEquipment.IsSuitableEvolveSource(ShopShelfItemDetailBlacksmithEvolve.baseItemGuid ,x.guid)).ToList();
					foreach (var item in evolveSourceItems)
					{
						// weapon、armor両方対象
						var data = new ShopShelfData(
						ShopContentType.BlacksmithEvolveSource,
						(ItemType)item.itemType,
						item.id,
						item.guid,
						MasterDataUtility.GetItemBaseData((ItemType)item.itemType, item.id).rarity,
						0,
						item.GetParameter(Item.ItemParamaterIndexWeaponLevel),
						item.getTime.Ticks);

						list.Add(data);
					}
					break;
				// 質屋
				case ShopShelfType.Pawn:
					var pawnItems = gameData.items.Where(x=>x.itemType == (int)ItemType.Weapon || x.itemType == (int)ItemType.Armor
						|| x.itemType == (int)ItemType.Accessory || x.itemType ==(int)ItemType.Consume).ToList();
					foreach (var item in pawnItems)
					{
						// The pawn price is computed per owned item from its guid, type and ID,
						// not taken from the catalog price.
						int price = GameDataEquipment.GetItemPrice(item.guid, item.itemType, item.id);

						var data = new ShopShelfData(
						ShopContentType.Pawn,
						(ItemType)item.itemType,
						item.id,
						item.guid,
						MasterDataUtility.GetItemBaseData((ItemType)item.itemType, item.id).rarity,
						price,
						item.GetParameter(Item.ItemParamaterIndexWeaponLevel),
						item.getTime.Ticks);

						list.Add(data);

					}
					break;
					
				// メダル交換所
				case ShopShelfType.Barter:
					var barterItems = Singleton<MasterDataShop>.Instance.GetBarterShopDataList();
					foreach (var item in barterItems)
					{
						var data = new ShopShelfData(
							ShopContentType.Barter,
							item.itemType,
							item.itemId,
							string.Empty,
							MasterDataUtility.GetItemBaseData(item.itemType, item.itemId).rarity,
							item.medal,
							0,
							0);
						data.interactable = true;
						// An entry is disabled once the exchange count for its ShopId reaches
						// ItemLimit; a limit of 0 never disables it. Example: limit 3 with 3
						// exchanges made is disabled, and with 2 made it stays enabled.
						if(item.ItemLimit<= gameData.GetMedalChangeLimit(item.ShopId) && item.ItemLimit!=0)
						{
							data.interactable = false;
						}
						list.Add(data);
					}
					break;
				// 探索用ペット購入ショップ
				case ShopShelfType.Pet:
					var pets = Singleton<MasterDataPet>.Instance.GetPets();
					foreach (var pair in pets)
					{
						ShopShelfData data = null;

						// アンロック済みなら強化
						var petStatus = Singleton<GameDataManager>.Instance.GetPet(pair.Key);
						// An unlocked pet gets a power-up entry. Any other pet, including one with
						// no status, gets a buy entry that is disabled when IsUnlockPet returns
						// false. Pet entries carry rarity and price 0.
						if (petStatus != null && petStatus.unlocked)
						{
							data = new ShopShelfData(
							ShopContentType.PetPowerUp,
							ItemType.Pet,
							pair.Value.index,
							string.Empty,
							0,
							0,
							0, 0);										
						}
						else
						{
							data = new ShopShelfData(
							ShopContentType.PetBuy,
							ItemType.Pet,
							pair.Value.index,
							string.Empty,
							0,
							0,
							0, 0);

							//解放できないものはBuyボタン無効
							var result = GameDataEquipment.IsUnlockPet(pair.Value.index);
							if(result == false)
							{
								
								data.interactable = false;
							}
						}

						list.Add(data);
					}
					break;
			}

			// コンテント生成
			Load();

			// アイテム情報ビュー初期化
			ResetItemDetailView();

			// 説明文設定
			if (parts != null)
			{
				SetTutorialText(parts.tutorialTextId);
			}
		}

		/// <summary>
		/// Rebuilds the slots and shows the current page. Old slots are destroyed first so that
		/// _contents ends with exactly ShelfContentItemMax clones of the dummy under the dummy's
		/// parent.
		/// </summary>
		private void Load()
		{
			// DestroyImmediate removes the old objects within this call, before the new clones are
			// parented beside them.
			foreach (var item in _contents) {
				
				DestroyImmediate(item.gameObject);
			}
			_contents.Clear();

			for(var index = 0; index < ShelfContentItemMax; index++)
			{
				var content = Instantiate(_dummyContent);
				content.transform.SetParent(_dummyContent.transform.parent, false);
				_contents.Add(content);
			}

			// 並べ替え
			
			list =  Sort(list,sortOrder);
			// Re-clamps the page because the new list may have fewer pages than the one before.
			_pageIndex = CheckPageIndex(_pageIndex);
			ShopShelfItemDisp();
			// The dummy is hidden only after it has been cloned, so it never shows as an extra
			// slot.
			_dummyContent.gameObject.SetActive(false);
			
			// 左右矢印
			_arrowLeftObject.SetActive(_pageIndex != 1);
			_arrowRightObject.SetActive(_pageIndex != GetMaxPage());
		}
			/// <summary>
			/// Walks list with a running index: items before the page start are skipped, items on
			/// the page go to slot index % ShelfContentItemMax, and the loop stops at the first
			/// item past the page. Example, page 2: indices 0-7 are skipped, 8-15 fill slots 0-7,
			/// and index 16 breaks. On a short last page the remaining slots stay hidden. This does
			/// not refresh the focus flags.
			/// </summary>
			public void ShopShelfItemDisp()
			{
				int index = 0;

				foreach (var item in _contents) {
					item.gameObject.SetActive(false);
				}
				foreach (var item in list) {
						if ((_pageIndex - 1) * ShelfContentItemMax > index) {
							index++;
						} else if (_pageIndex * ShelfContentItemMax <= index) {
							index++;
							break;
						} else {
							_contents[index % ShelfContentItemMax].Setup(item.interactable, item.shopContentType, item.itemType, item.itemKind, item.itemId,item.itemGuid, item.Rarity, item.Price);
							_contents[index % ShelfContentItemMax].gameObject.SetActive(true);

							index++;
						}
				}

			}
		// 鍛冶屋から進化を選んだ時のリスト切り替え
			public void SetShelftypeInList(string guid)	{
				// Changes both the shown slot and the backing data, so the evolve type survives a
				// redraw. The guid must be in a current slot and in list, or Find returns null and
				// the member access throws.
				_contents.Find(x => x.itemGuid == guid).shopContentType = ShopContentType.BlacksmithEvolve;
				var item = list.Find(x => x.itemGuid == guid);
				item.shopContentType = ShopContentType.BlacksmithEvolve;
		}

		// アイテム情報ビューの配置を初期化
		private void ResetItemDetailView()
		{
			// Hides every detail view, then moves the empty view to the last sibling so it draws
			// over the others until a tap brings a real view forward.
			foreach (var detail in _shopShelfItemDetails)
			{
				detail.gameObject.SetActive(false);
			}

			// 空ビューを最上段へ
			_emptyItemDetail.transform.SetAsLastSibling();
		}

		// 説明文を切り替え
		private void SetTutorialText(TextId textId)
		{
			// Uses the current language directly, while UpdateMedalAmount goes through
			// GetLocalizedTextFromCurrentLanguage.
			var language = Singleton<LanguageManager>.Instance.Current;
			var text = Singleton<MasterDataText>.Instance.GetLocalizedText(textId, (LanguageColumnId)language);
			_tutorialText.text = text;
		}

		/// <summary>
		/// シェルフコンテントのフォーカスフラグを更新（選択状態にするか）
		/// </summary>
		private void UpdateFocusContent()
		{
			// Only active slots are updated; hidden slots keep their previous focus flag until
			// they are shown and refreshed again.
			_contents
				.Where(x => x.gameObject.activeSelf == true)
				.ToList()
				.ForEach(x =>
				{
					x.SetFocusItem(x == _focusContent);
				});
		}

		// シェルフコンテントがタップされたとき
		public void OnTapContent(ShopShelfContent content)
		{
			// サウンド
			SoundManager.PlaySe(SeId.SE01_Decide);
			
			// The focus is stored before the detail view opens so that UpdateFocusContent can
			// highlight this slot.
			_focusContent = content;

			// アイテム情報表示
			SetItemDetail(
				content.shopContentType,
				content.itemType,
				content.itemId,
				content.itemGuid
			);

			UpdateFocusContent();
		}

		// 「購入」「交換」ボタンがタップされたとき
		public void OnTapActionButton(ShopShelfItemDetail itemDetail)
		{
			// The save runs after the caller's callback, so an exchange (which does not save
			// itself) is stored too.
			itemDetail.OnTapActionButton();
			// The order is the detail's own action, then the caller's callback, then the save, so
			// the save captures the changes made by both.
			_onTapAction(itemDetail);
			Singleton<GameDataManager>.Instance.SaveGameData();
		}

		// アイテム情報を表示
		public void SetItemDetail(ShopContentType shopContentType, ItemType itemType, int itemId, string itemGuid)
		{
			// Picks the first detail view registered for the content type; if none matches,
			// nothing opens and the previously shown view stays.
			var target = _shopShelfItemDetails.Find(x => x.shopContentType == shopContentType);

			if (target != null)
			{
				target.gameObject.SetActive(true);
				// Moving the view to the last sibling draws it over the empty view and over other
				// details.
				target.transform.SetAsLastSibling();
				target.Setup(itemType, itemId, itemGuid);
			}
		}

		// 閉じるボタンがタップされたとき
		public void OnTapBack()
		{
			// 選択状態の解除
			SelectItemGuid = string.Empty;
			
			// The selection is cleared before the callback, so the callback already sees an empty
			// SelectItemGuid.
			_onTapBack();
		}


		// 並び替え用
		public void onTapSortButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);

			// Advances this shelf type's mode, wrapping MAX back to Rarity, and keeps advancing
			// while the mode gives no order for the shelf (a null sortOrder). Example for
			// Blacksmith from Kind: PriceHi gives null, PriceLow gives null, and GetTime is kept.
			do
			{
				ShopItemSort[(int)openShelfType] += 1;
				if (ShopItemSort[(int)openShelfType] == sortSetType.MAX)
				{
					ShopItemSort[(int)openShelfType] = sortSetType.Rarity;
				}
				SortOrderSetting();

				//探索用ペットだけは装備と別枠設定
				if (openShelfType == ShopShelfType.Pet)
				{
					// For pets the order is always the item ID, whatever mode the button label
					// shows.
					sortOrder = new List<SortType>{ SortType.Key };
				}
			} while (sortOrder == null);


			// Re-sorts the current list without resetting the page, so the user stays on the same
			// page number.
			list = Sort(list, sortOrder);
			ShopShelfItemDisp();
		}

		// Shop解放時の並び替え
		public void shopOpenSortButton()
		{
			// Same as onTapSortButton but without advancing first: a stored mode that works for
			// this shelf is kept, and otherwise the mode steps forward until one yields an order.
			while (true)
			{
				if (ShopItemSort[(int)openShelfType] == sortSetType.MAX)
				{
					ShopItemSort[(int)openShelfType] = sortSetType.Rarity;
				}
				SortOrderSetting();

				//探索用ペットだけは装備と別枠設定
				if (openShelfType == ShopShelfType.Pet)
				{
					sortOrder = new List<SortType>{ SortType.Key };
				}
				if (sortOrder != null)
				{
					break;
				}
				ShopItemSort[(int)openShelfType] += 1;

			}
		}

		// 並び替えの説明
		public void SortOrderSetting()
		{
			// Sets both the button label and sortOrder for this shelf type's stored mode; the mode
			// None forces null so the callers skip it, and the default case leaves sortOrder
			// unchanged.
			switch (ShopItemSort[(int)openShelfType])
			{
				case sortSetType.Rarity:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortRarity, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					RaritySort();
					break;
				case sortSetType.Kind:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortKind, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					KindSort();
					break;
				case sortSetType.PriceHi:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortPriceHi, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					PriceHiSort();
					break;
				case sortSetType.PriceLow:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortPriceLow, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					PriceLowSort();
					break;
				case sortSetType.GetTime:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortGetTime, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					GetTimeSort();
					break;
				case sortSetType.Level:
					ShopButton.text = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.SortLevel, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					LevelSort();
					break;
				case sortSetType.None:
					sortOrder = null;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// レアリティ並び替え用関数
		/// </summary>
		private void RaritySort()
		{
			// Gives null for Item and Pet, so those shelves skip this mode. With stable
			// re-sorting, the last key is primary: rarity high first, then kind, then level high
			// first, then item ID.
			switch (openShelfType)
			{
				case ShopShelfType.Weapon:
				case ShopShelfType.ArmorAccessory:
				case ShopShelfType.Blacksmith:
				case ShopShelfType.Pawn:
				case ShopShelfType.Barter:
				case ShopShelfType.EvloveSourceSelect:
					sortOrder = new List<SortType>  ()
					{
						SortType.Key,
						SortType.Level,
						SortType.Kind,
						SortType.RarityHi,
					};
					break;
				default:
					sortOrder = null;
					break;
			}
		}

		/// <summary>
		/// 分類並びかえ用関数
		/// </summary>
		private void KindSort()
		{
			// The final order is by kind, then rarity low first; the shelves listing owned items
			// also break ties by level high first before the item ID.
			switch (openShelfType)
			{
				case ShopShelfType.Weapon:
				case ShopShelfType.ArmorAccessory:
					sortOrder = new List<SortType>{ SortType.Key, SortType.RarityLow, SortType.Kind };
					break;
				case ShopShelfType.Blacksmith:
				case ShopShelfType.Pawn:
				case ShopShelfType.Barter:
				case ShopShelfType.EvloveSourceSelect:
					sortOrder = new List<SortType>{ SortType.Key, SortType.Level, SortType.RarityLow, SortType.Kind };
					break;
				default:
					sortOrder = null;
					break;
			}
		}

		/// <summary>
		/// 高い順並び替え用
		/// </summary>
		private void PriceHiSort()
		{
			// Only shelves with a meaningful price get this mode. For Pawn and Barter the final
			// order is price high first, then kind, then item ID.
			switch (openShelfType)
			{
				case ShopShelfType.Weapon:
				case ShopShelfType.ArmorAccessory:
				case ShopShelfType.Item:
					sortOrder = new List<SortType> { SortType.Key, SortType.PriceHi };
					break;
				case ShopShelfType.Pawn:
				case ShopShelfType.Barter:
					sortOrder = new List<SortType> { SortType.Key, SortType.Kind, SortType.PriceHi };
					break;
				case ShopShelfType.Blacksmith:
					sortOrder = null;
					break;
				default:
					sortOrder = null;
					break;
			}
		}

		/// <summary>
		/// 安い順並び替え用
		/// </summary>
		private void PriceLowSort()
		{
			// Mirror of PriceHiSort with ascending price.
			switch (openShelfType)
			{
				case ShopShelfType.Weapon:
				case ShopShelfType.ArmorAccessory:
				case ShopShelfType.Item:
					sortOrder = new List<SortType> { SortType.Key, SortType.PriceLow };
					break;
				case ShopShelfType.Pawn:
				case ShopShelfType.Barter:
					sortOrder = new List<SortType> { SortType.Key, SortType.Kind, SortType.PriceLow };
					break;
				case ShopShelfType.Blacksmith:
					sortOrder = null;
					break;
				default:
					sortOrder = null;
					break;
			}
		}

		private void GetTimeSort()
		{
			// Only shelves of owned items carry acquisition ticks, so the others skip this mode.
			// The final order is newest first, then item ID.
			switch (openShelfType)
			{
				case ShopShelfType.Blacksmith:
				case ShopShelfType.Pawn:
				case ShopShelfType.EvloveSourceSelect:
					sortOrder = new List<SortType> { SortType.Key, SortType.GetTime };
					break;
				case ShopShelfType.Barter:
				case ShopShelfType.Pet:
				default:
					sortOrder = null;
					break;
			}
		}

		private void LevelSort()
		{
			// The final order is level high first, then kind, then rarity high first, then item
			// ID.
			switch (openShelfType)
			{
				case ShopShelfType.Blacksmith:
				case ShopShelfType.Pawn:
				case ShopShelfType.EvloveSourceSelect:
					sortOrder = new List<SortType>  ()
					{
						SortType.Key,
						SortType.RarityHi,
						SortType.Kind,
						SortType.Level,
					};
					break;
				case ShopShelfType.Barter:
				case ShopShelfType.Pet:
				default:
					sortOrder = null;
					break;
			}
		}


		/// <summary>
		/// 並び替え本番
		/// </summary>
		public List<ShopShelfData> Sort(List<ShopShelfData> SortList, List<SortType> check)
		{
			// Each key re-sorts the whole list, and OrderBy is stable, so the last key in check is
			// the primary order and earlier keys only break ties. An empty check returns the input
			// list itself; a null check throws in foreach.
			foreach (var item in check)
			{
				switch (item)
				{
				// レアリティ高い順
				case SortType.RarityHi:
					SortList = SortList.OrderByDescending(x => x.Rarity).ToList();
					break;
				// レアリティ低い順
				case SortType.RarityLow:
					SortList = SortList.OrderBy(x => x.Rarity).ToList();
					break;
				// 値段高い順
				case SortType.PriceHi:
					SortList = SortList.OrderByDescending(x => x.Price).ToList();
					break;
				// 値段低い順
				case SortType.PriceLow:
					SortList = SortList.OrderBy(x => x.Price).ToList();
					break;
				// 入手順
				case SortType.GetTime:
					// Descending ticks put the most recently obtained items first.
					SortList = SortList.OrderByDescending(x => x.Time).ToList();
					break;
				
				// レベル順
				case SortType.Level:
					SortList = SortList.OrderByDescending(x => x.level).ToList();
					break;
				
				// ID順
				case SortType.Key:
					// Ascending item ID; placed first in every order, so it is the final
					// tie-breaker.
					SortList = SortList.OrderBy(x => x.itemId).ToList();
					break;
				
				// 分類順
				case SortType.Kind:
					SortList = SortList.OrderBy(x => x.itemKind).ToList();
					break;
				default:
					break;
				}
			}
			// Each key produces a new list, so a non-empty check never reorders the list passed
			// in.
			return SortList;
		}
		
		/// <summary>
		/// アイテムレベル取得用
		/// </summary>
		public int getItemLevel(ItemType _itemtype,string Seachguid)
		{
			// Returns 0 for an empty guid, for types other than weapon and armor, and for a guid
			// the player does not own; otherwise it returns the owned item's level.
			int itemlevel = 0;
			if (Seachguid != string.Empty )	{
				//渡されたアイテムのtypeを確認し、typeに合わせてレベルを取得
				switch (_itemtype)
				{
				case ItemType.Weapon:
					//所持している武器のlist
					var userWeapons = GameDataEquipment.GetUserWeapons();
					var userWeapon =  userWeapons.Find(x => x.itemGuid == Seachguid);
					itemlevel = userWeapon == null ? 0 :userWeapon.level;
					break;
				case ItemType.Armor:
					//所持している防具のlist
					var userArmors = GameDataEquipment.GetUserArmors();
					//所持している防具のlist内のguidで絞る
					var userArmor =  userArmors.Find(x => x.guid == Seachguid);
					itemlevel = userArmor == null ? 0 :userArmor.level;
					break;
				}
			}
					return itemlevel;
		}
	}
}
