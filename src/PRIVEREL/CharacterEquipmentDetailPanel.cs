/*
 * Shows the details of one item picked from the equipment list and lets the player equip it. SetUp
 * takes the Item from a CharacterEquipmentContent, draws its banner and frame, and shows one title
 * panel. It then fills the texts by item type. Weapons and armor show each stat as "equipped →
 * this one" when there is an equipped item to compare against. OnTapContent writes the item into
 * the slot CharacterEquipmentPanel reports as being edited, closes the panel and refreshes
 * CharacterTopPanel. OnTapReturnItemList closes the panel without changing anything.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using CalviVio;
using UnityEngine.EventSystems;

namespace PRIVEREL {
	public class CharacterEquipmentDetailPanel : MonoBehaviour {

		/// <summary>
		/// Set by SetUp; its item is copied into _item, which OnTapContent later commits to the
		/// slot.
		/// </summary>
		public CharacterEquipmentContent ItemDetailContent = null;
		public Item _item;
		[SerializeField] private Image _ImageBanner = null;
		[SerializeField] private Image _ImageFrame = null;
		[SerializeField] private RectTransform _GameObjectBannaer = null;
		[SerializeField] private Text _ItemName = null;
		[SerializeField] private Text _ItemStatus = null;
		[SerializeField] private Text _ItemLevel = null;
		[SerializeField] private Text _WeaponDurability = null;
		[SerializeField] private Text _WeaponConsumeBP = null;
		[SerializeField] private Text _WeaponReadySpd = null;
		[SerializeField] private Text _textSkillName1 = null;
		[SerializeField] private Text _textSkillName2 = null;
		[SerializeField] private Text _textSkillStatus1 = null;
		[SerializeField] private Text _textSkillStatus2 = null;
		[SerializeField] private Text _ItemDetailText = null;
		[SerializeField] private GameObject RareStar = null;
		[SerializeField] private Text RareStarText = null;
		[SerializeField] private GameObject WeaponTitlePanel = null;
		[SerializeField] private GameObject ArmorTitlePanel = null;
		[SerializeField] private GameObject ConsumeTitlePanel = null;

		/// <summary>
		/// Starts as a no-op lambda; the set-only onTapContent property replaces it.
		/// </summary>
		private Action<CharacterEquipmentContent> _onTapContent = (content) => { };
		public Action<CharacterEquipmentContent> onTapContent
		{
			set
			{
				this._onTapContent = value;
			}
		}

		public void Start()
		{



		}

		/// <summary>
		/// Sets up.
		/// </summary>
		/// <param name="content">装備内容.</param>
		/// <param name="_editIndex">装備スロット</param>
		public void SetUp(CharacterEquipmentContent content, int _editIndex)
		{

			this.ItemDetailContent = content;

			// _item has to be taken from the content first, because every step below reads its
			// type, id and guid.
			this._item = ItemDetailContent.item;

			_ImageBanner.sprite = LocalResourceManager.Instance.LoadBannerSprite((ItemType)_item.itemType, _item.id);
			_ImageFrame.sprite = LocalResourceManager.Instance.LoadFrameSprite((ItemType)_item.itemType, _item.id);

			Vector2 bannersize;
			bannersize = new Vector2(_ImageBanner.sprite.rect.width, _ImageBanner.sprite.rect.height);

			(_ImageBanner.rectTransform).sizeDelta = reSizeFrameBanner(bannersize, new Vector2(120, 352));

			// All three title panels are hidden first so one left on by an earlier SetUp doesn't
			// stay visible. Accessories reuse ConsumeTitlePanel. A type outside the four cases
			// leaves every panel hidden and the texts from the previous call in place.
			WeaponTitlePanel.gameObject.SetActive(false);
			ArmorTitlePanel.gameObject.SetActive(false);
			ConsumeTitlePanel.gameObject.SetActive(false);

			switch (this._item.itemType)
			{
				case (int)ItemType.Weapon:
					this.setTextWeapon(_item, _editIndex);
					WeaponTitlePanel.gameObject.SetActive(true);
					break;
				case (int)ItemType.Armor:
					this.setTextArmor(_item, _editIndex);
					ArmorTitlePanel.gameObject.SetActive(true);
					break;
				case (int)ItemType.Consume:
					this.setTextConsume(this._item);
					ConsumeTitlePanel.gameObject.SetActive(true);
					break;
				case (int)ItemType.Accessory:
					this.setTextAccessory(this._item);
					ConsumeTitlePanel.gameObject.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// 武器の内容を設定する
		/// </summary>
		/// <param name="_item">装備内容</param>
		/// <param name="_editIndex">装備スロット</param>
		private void setTextWeapon(Item _item, int _editIndex)
		{
			ItemBaseData _basedata = MasterDataUtility.GetItemBaseData(ItemType.Weapon, _item.id);

			UserWeaponData _userdata = GameDataEquipment.GetUserWeapon(_item.guid);
			UserWeaponData _eqUserdata = null;
			// Comparison data is loaded only when the edited slot currently holds a weapon;
			// otherwise _eqUserdata stays null and plain values are shown.
			if (GameDataEquipment.GetEquipmentSlot(_editIndex).itemType == ItemType.Weapon)
				_eqUserdata = GameDataEquipment.GetUserWeapon(GameDataEquipment.GetEquipmentSlot(_editIndex).itemGuid);

			// Skill texts are cleared first because the switch below fills them only for levels 5
			// to 9, so any other level shows no skills.
			this._textSkillName1.text = string.Empty;
			this._textSkillName2.text = string.Empty;
			this._textSkillStatus1.text = string.Empty;
			this._textSkillStatus2.text = string.Empty;

			this._ItemName.text = _basedata.itemName;

			if (_eqUserdata != null)
			{
				// When the edit slot holds a weapon, each stat is shown as "equipped → this one".
				this.setItemText(_eqUserdata.statusBase.attack + " → " + _userdata.statusBase.attack,
					_eqUserdata.statusBase.level + " → " + _userdata.statusBase.level,
					_eqUserdata.statusBase.durability + " → " + _userdata.statusBase.durability,
					_eqUserdata.statusBase.useBattlePoint + " → " + _userdata.statusBase.useBattlePoint,
					_eqUserdata.statusBase.time + " → " + _userdata.statusBase.time);
			}
			else
			{
				// No weapon in the edited slot, so each stat is shown alone.
				this.setItemText(_userdata.statusBase.attack.ToString(),
					_userdata.statusBase.level.ToString(),
					_userdata.statusBase.durability.ToString(),
					_userdata.statusBase.useBattlePoint.ToString(),
					_userdata.statusBase.time.ToString());
			}


			// 星を表示
			RareStarText.text = GameDataEquipment.GetRareString((ItemType)_item.itemType, _item.id);

			// An empty rarity string hides the star display.
			if (RareStarText.text != string.Empty)
			{
				RareStar.gameObject.SetActive(true);
			}
			else
			{
				RareStar.gameObject.SetActive(false);
			}

			//スキルをレベルから設定
			switch (_userdata.statusBase.level)
			{
				//レベル９だけ2スキル
				case 9:
					// Skill names are looked up at 45000 plus the skill value and skill
					// descriptions at 46000 plus the same value. For example, skillA = 3 reads ids
					// 45003 and 46003.
					this._textSkillStatus1.text = Singleton<MasterDataText>.Instance.GetLocalizedText(46000 + _userdata.status.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					this._textSkillName1.text = Singleton<MasterDataText>.Instance.GetLocalizedText(45000 + _userdata.status.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);

					this._textSkillStatus2.text = Singleton<MasterDataText>.Instance.GetLocalizedText(46000 + _userdata.status.skillB, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					this._textSkillName2.text = Singleton<MasterDataText>.Instance.GetLocalizedText(45000 + _userdata.status.skillB, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);

					break;
				//レベル５，６，７，８は1スキルだけ
				case 5:
				// Levels 5 to 8 show only skillA; level 9 is handled by the case above.
				case 6:
				case 7:
				case 8:
					this._textSkillStatus1.text = Singleton<MasterDataText>.Instance.GetLocalizedText(46000 + _userdata.status.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					this._textSkillName1.text = Singleton<MasterDataText>.Instance.GetLocalizedText(45000 + _userdata.status.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					break;
			}
		}

		/// <summary>
		/// 防具の内容を設定する
		/// </summary>
		/// <param name="_item">アイテム</param>
		/// <param name="_editIndex">スロット番号</param>
		private void setTextArmor(Item _item, int _editIndex)
		{
			ItemBaseData _basedata = MasterDataUtility.GetItemBaseData(ItemType.Armor, _item.id);
			UserArmorData _userdata = GameDataEquipment.GetUserArmor(_item.guid);
			//装備しているアイテム。比較用
			UserArmorData _eqUserdata = GameDataEquipment.GetUserArmor(GameDataEquipment.GetEquipmentArmor().guid);

			this._ItemName.text = _basedata.itemName;

			// The comparison uses GetEquipmentArmor, not _editIndex. Only defence and level are
			// passed, so setItemText's defaults blank durability, BP, speed and detail.
			if (_eqUserdata != null)
			{
				this.setItemText(_eqUserdata.statusBase.defence + " → " + _userdata.statusBase.defence,
					_eqUserdata.statusBase.level + " → " + _userdata.statusBase.level);
			}
			else
			{
				this.setItemText(_userdata.statusBase.defence.ToString(),
					_userdata.statusBase.level.ToString());
			}

			// 星を表示
			RareStarText.text = GameDataEquipment.GetRareString((ItemType)_item.itemType, _item.id);

			if (RareStarText.text != string.Empty)
			{
				RareStar.gameObject.SetActive(true);

			}
			else
			{
				RareStar.gameObject.SetActive(false);
			}



		}

		/// <summary>
		/// 消費アイテムの内容を設定する
		/// </summary>
		/// <param name="_item">アイテム取得ID</param>
		private void setTextConsume(Item _item)
		{
			ItemBaseData _basedata = MasterDataUtility.GetItemBaseData(_item.GetItemType(), _item.id);

			this._ItemName.text = _basedata.itemName;
			string detailText = _basedata.itemDescription;
			// The named argument sends only the description; every stat text defaults to empty and
			// is blanked.
			this.setItemText(DetailText: detailText);

			// 星を表示
			RareStarText.text = GameDataEquipment.GetRareString((ItemType)_item.itemType, _item.id);

			if (RareStarText.text != string.Empty)
			{
				RareStar.gameObject.SetActive(true);

			}
			else
			{
				RareStar.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// アクセサリーの内容を設定する
		/// </summary>
		/// <param name="_item">アイテム</param>
		private void setTextAccessory(Item _item)
		{
			ItemBaseData _basedata = MasterDataUtility.GetItemBaseData(_item.GetItemType(), _item.id);

			this._ItemName.text = _basedata.itemName;
			string detailText = _basedata.itemDescription;
			// Accessories are shown like consumables, with a name, description and rarity but no
			// stats.
			this.setItemText(DetailText: detailText);

			// 星を表示
			RareStarText.text = GameDataEquipment.GetRareString((ItemType)_item.itemType, _item.id);

			if (RareStarText.text != string.Empty)
			{
				RareStar.gameObject.SetActive(true);
			}
			else
			{
				RareStar.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 色々を設定する
		/// </summary>
		private void setItemText(string status = "", string Level = "", string durability = "", string ConsumeBP = "", string ReadySpd = "", string DetailText = "") {
			// Every call writes all six fields, so any text a caller omits is cleared to "" rather
			// than kept.
			this._ItemStatus.text = status;
			this._ItemLevel.text = Level;
			this._WeaponDurability.text = durability;
			this._WeaponConsumeBP.text = ConsumeBP;
			this._WeaponReadySpd.text = ReadySpd;
			this._ItemDetailText.text = DetailText;
		}

		/// <summary>
		/// Raises the tap content event.
		/// </summary>
		public void OnTapContent()
		{
			// The item is committed first and the panel hidden before UpdateParameterView, so the
			// status bar is drawn from the new slot contents.
			OnTapEquipmentItem(_item);
			this.gameObject.SetActive(false);
			//ステータスバーを更新する
			SingletonMonoBehaviour<CharacterTopPanel>.Instance.UpdateParameterView();
		}

		//	selectItemをスロットに登録
		public void OnTapEquipmentItem(Item _item)
		{
			// The slot index comes from CharacterEquipmentPanel.editIndex, not from the _editIndex
			// passed to SetUp, so both should name the same slot.
			SoundManager.PlaySe(SeId.SE01_Decide);
			var _itemtype = _item.GetItemType();

			//編集中のスロットNoを取得
			int _editIndex = SingletonMonoBehaviour<CharacterEquipmentPanel>.Instance.editIndex;

			//装備データの変更処理を記載
			GameDataEquipment.ChangeItemSlot(_editIndex, _item);

			//再描画
			SingletonMonoBehaviour<CharacterTopPanel>.Instance.UpdateEquipmentView();

			// ChangeItemSlot runs before UpdateEquipmentView so the redraw reads the new slot; the
			// switch to CharacterTopPanel is requested by name afterwards.
			SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("CharacterTopPanel");
		}
	


		//戻る
		public void OnTapReturnItemList()
		{
			// Going back only plays the cancel sound and hides the panel; the slot and _item are
			// left as they were.
			SoundManager.PlaySe(SeId.SE02_Cancel);
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// 枠に縦幅を合わせてビットマップのサイズを求メル
		/// </summary>
		/// <param name="bannersize">空ビットマップサイズ</param>
		/// <param name="framesize">枠内に収めたいサイズ</param>
		public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
		{
			//バナーの横サイズ　= 枠の横サイズ　×　[バナーの横サイズ]　/　空バナーの横サイズ
			//バナーの縦サイズ　= 枠の横サイズ　×　[バナーの縦サイズ]　/　空バナーの縦サイズ
			//枠から作り
			bannersize.x = bannersize.x * (framesize.x / 128);
			//バナーから作り
			bannersize.y = bannersize.y * (framesize.y / 356);
			// Same scaling as the list cell: with framesize (120, 352), a 128×356 sprite becomes
			// 120×352 and a 64×712 sprite becomes 60×704.
			return bannersize;
		}
	}
}
