using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// Top panel of the character screen: the player's parameters with the current job's skill
	/// bonuses and the accessories' bonuses, and one tile per weapon slot, the armor, each
	/// accessory slot and each pet. A tile's index is its 1-based slot, or the pet id.
	/// </summary>
	public class CharacterTopPanel : SingletonMonoBehaviour<CharacterTopPanel>
	{
		[SerializeField]
		Text _jobNameText = null;
		[SerializeField]
		Text _levelText = null;
		[SerializeField]
		Text _hitpointText = null;
		[SerializeField]
		Text _battlepointText = null;
		[SerializeField]
		Text _attackText = null;
		[SerializeField]
		Text _defenceText = null;
		[SerializeField]
		Text _speedText = null;
		[SerializeField]
		List<CharacterTopEquipmentContent> _contents = new List<CharacterTopEquipmentContent>();
		[SerializeField]
		RectTransform _scrollContent = null;

		Action<CharacterTopEquipmentContent> _onTapEquipment = content => {};

		public Action<CharacterTopEquipmentContent> onTapEquipment {
			set {
				_onTapEquipment = value;
			}
		}

		public void AwakeSingleton()
		{
			// Each tile's button reports its own tile.
			foreach (CharacterTopEquipmentContent content in _contents) {
				CharacterTopEquipmentContent target = content;
				content.button.onClick.AddListener(() => _onTapEquipment(target));
			}
		}

		/// <summary>
		/// The same parameters a battle starts with: the job's row for the player level, then the
		/// job skill bonuses, then the accessory bonuses.
		/// </summary>
		public void UpdateParameterView()
		{
			JobParameterData param = GameDataStatus.GetPlayerOriginParameter();
			param = GameDataStatus.GetSellectJobStatusUp(param);
			param = AccesaryStatus.Instance.PlayerAccessoryStatusUp(param);

			_jobNameText.text = GameDataJob.GetCurrentJobName();
			_levelText.text = "LV" + GameDataPlayer.GetPlayerLevelData().level;
			_hitpointText.text = param.maxHp.ToString();
			_battlepointText.text = param.maxBp.ToString();
			_attackText.text = param.atk.ToString();
			_defenceText.text = param.def.ToString();
			_speedText.text = param.spd.ToString();
		}

		/// <summary>
		/// Weapon slots past slotNum and locked accessory slots are shown unset and can't be
		/// tapped; so are pets not yet had. Availability is set first, as Setup draws an unset
		/// tile by it.
		/// </summary>
		public void UpdateEquipmentView()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			foreach (CharacterTopEquipmentContent content in _contents) {
				switch (content.itemType) {
				case ItemType.Weapon:
					bool opened = content.index <= gameData.slotNum;
					Item slot = GameDataManager.Instance.GetItem(opened ? gameData.slotsGuid[content.index - 1] : null);
					content.SetAvailable(opened);
					// A weapon slot may also hold a consume item.
					content.Setup(slot.guid != null ? slot.GetItemType() : ItemType.Weapon, slot.id, slot.guid);
					break;
				case ItemType.Armor:
					Item armor = GameDataManager.Instance.GetItem(gameData.armorGuid);
					content.SetAvailable(true);
					content.Setup(ItemType.Armor, armor.id, armor.guid);
					break;
				case ItemType.Accessory:
					AccessoryStatus accessory = GameDataManager.Instance.GetAccessoryStatus(content.index);
					Item item = GameDataManager.Instance.GetItem(accessory != null ? accessory.guid : null);
					content.SetAvailable(GameDataManager.Instance.IsOpenedAccessorySlot(content.index));
					content.Setup(ItemType.Accessory, item.id, item.guid);
					break;
				case ItemType.Pet:
					content.SetAvailable(GameDataEquipment.HasPet((PetId)content.index));
					content.Setup(ItemType.Pet, content.index, null);
					break;
				}
			}
		}

		/// <summary>
		/// Scrolls the tiles back to the first one.
		/// </summary>
		public void ResetLayout()
		{
			_scrollContent.anchoredPosition = Vector2.zero;
		}
	}
}
