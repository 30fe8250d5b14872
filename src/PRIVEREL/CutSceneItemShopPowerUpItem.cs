/*
 * Shows a power-up result for a stored weapon or armor. Setup loads the item's banner, then builds
 * one before/after row per stat by cloning a hidden template row, comparing master data for the
 * previous level with the current one. For a weapon now at level 5 or 9, it also fills in a skill
 * name and explanation. In that case the first OK tap swaps the stat rows for the skill panel, and
 * the next tap plays the decide sound, starts "out" and calls the onTapOkButton callback. Rows
 * from an earlier Setup are destroyed first, so one instance can be set up again.
 */
using System.Collections.Generic;
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class CutSceneItemShopPowerUpItem : CutSceneItem
	{
		[SerializeField]
		private Image _bannerImage;

		[SerializeField]
		private ParameterSettingTemplate _templateParameter;

		[SerializeField]
		private GameObject SkillPanel;

		[SerializeField]
		private Text SkillText;

		[SerializeField]
		private Text SkillNameDispText;

		[SerializeField]
		private Text SkillexplanationDispText;

		/// <summary>
		/// True while a skill panel is still to be shown. Setup sets it for weapon levels 5 and 9,
		/// and the first OK tap clears it, so the second tap closes the scene.
		/// </summary>
		private bool SkillDispFlag;

		/// <summary>
		/// Clones made by AddParameter. They are owned here and destroyed at the start of each
		/// Setup.
		/// </summary>
		private List<ParameterSettingTemplate> _parameterItems = new List<ParameterSettingTemplate>();

		private System.Action _onTapOkButton = delegate
		{
		};

		public System.Action onTapOkButton
		{
			set
			{
				_onTapOkButton = value;
			}
		}

		public void Awake()
		{
			// The template only serves as the source for clones, so it is hidden and never shows
			// as an empty row.
			_templateParameter.gameObject.SetActive(false);
			SkillPanel.gameObject.SetActive(false);
		}

		public void Setup(string itemGuid)
		{
			// For an unknown guid it returns before touching anything, so the previous banner,
			// rows and SkillDispFlag remain.
			if (!Singleton<GameDataManager>.Instance.ExistItem(itemGuid))
			{
				return;
			}
			Item item = Singleton<GameDataManager>.Instance.GetItem(itemGuid);
			_bannerImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(item.GetItemType(), item.id);
			_bannerImage.rectTransform.sizeDelta = new Vector2(_bannerImage.sprite.rect.width, _bannerImage.sprite.rect.height);
			// DestroyImmediate removes the old rows at once, before new clones are added to the
			// same parent. Setting x to null only clears the lambda's own parameter.
			_parameterItems.ForEach(delegate(ParameterSettingTemplate x)
			{
				Object.DestroyImmediate(x.gameObject);
				x = null;
			});
			_parameterItems.Clear();
			switch (item.GetItemType())
			{
			case ItemType.Weapon:
			{
				UserWeaponData userWeapon = GameDataEquipment.GetUserWeapon(item.guid);
				// The item's current level is taken as the after state and the level below it as
				// the before state. For example, a weapon now at level 5 compares master data for
				// levels 4 and 5.
				WeaponParameterData weaponParameterBefore = Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(item.id, userWeapon.level - 1);
				WeaponParameterData weaponParameterAfter = Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(item.id, userWeapon.level);
				// Rows appear in call order: level, attack, durability, useBp, time, each labelled
				// with text in the current language.
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22002, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponParameterBefore.level.ToString(), weaponParameterAfter.level.ToString());
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22001, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponParameterBefore.attack.ToString(), weaponParameterAfter.attack.ToString());
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22003, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponParameterBefore.durability.ToString(), weaponParameterAfter.durability.ToString());
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22004, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponParameterBefore.useBp.ToString(), weaponParameterAfter.useBp.ToString());
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22005, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), weaponParameterBefore.time.ToString(), weaponParameterAfter.time.ToString());
				// Level 5 shows skillA and level 9 shows skillB. The text id is the skill value
				// plus 45000 for the name and plus 46000 for the explanation, so a skillA of 3
				// reads ids 45003 and 46003.
				if (userWeapon.level == 5)
				{
					SkillNameDispText.text = Singleton<MasterDataText>.Instance.GetLocalizedText(45000 + weaponParameterAfter.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					SkillexplanationDispText.text = Singleton<MasterDataText>.Instance.GetLocalizedText(46000 + weaponParameterAfter.skillA, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					SkillDispFlag = true;
				}
				else if (userWeapon.level == 9)
				{
					SkillNameDispText.text = Singleton<MasterDataText>.Instance.GetLocalizedText(45000 + weaponParameterAfter.skillB, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					SkillexplanationDispText.text = Singleton<MasterDataText>.Instance.GetLocalizedText(46000 + weaponParameterAfter.skillB, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
					SkillDispFlag = true;
				}
				else
				{
					// Any other level clears both texts and the flag, so a skill from an earlier
					// Setup is not carried over.
					SkillNameDispText.text = string.Empty;
					SkillexplanationDispText.text = string.Empty;
					SkillDispFlag = false;
				}
				break;
			}
			// Armor gets two rows, level and defence. This case does not set the skill texts or
			// SkillDispFlag, and any other item type adds no rows.
			case ItemType.Armor:
			{
				UserArmorData userArmor = GameDataEquipment.GetUserArmor(item.guid);
				ArmorParameterData armorParameterBefore = Singleton<MasterDataArmor>.Instance.GetArmorParameterData(userArmor.id, userArmor.level - 1);
				ArmorParameterData armorParameterAfter = Singleton<MasterDataArmor>.Instance.GetArmorParameterData(userArmor.id, userArmor.level);
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22002, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), armorParameterBefore.level.ToString(), armorParameterAfter.level.ToString());
				AddParameter(Singleton<MasterDataText>.Instance.GetLocalizedText(22007, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current), armorParameterBefore.defence.ToString(), armorParameterAfter.defence.ToString());
				break;
			}
			}
			_templateParameter.gameObject.SetActive(false);
		}

		public void AddParameter(string title, string before, string after)
		{
			ParameterSettingTemplate parameterSettingTemplate = Object.Instantiate(_templateParameter);
			// With worldPositionStays false, the clone keeps its local layout. It becomes the
			// template's last sibling, so each new row lands after the earlier ones in the same
			// container.
			parameterSettingTemplate.transform.SetParent(_templateParameter.transform.parent, false);
			parameterSettingTemplate.gameObject.SetActive(true);
			parameterSettingTemplate.Setup(title, before, after);
			_parameterItems.Add(parameterSettingTemplate);
		}

		public void OnTapOkButton()
		{
			// On the first tap with a skill pending, the skill panel is shown and the stat rows
			// are hidden, and the scene stays open.
			if (SkillDispFlag)
			{
				SkillPanel.gameObject.SetActive(true);
				foreach (ParameterSettingTemplate parameterItem in _parameterItems)
				{
					parameterItem.gameObject.SetActive(false);
				}
				SkillDispFlag = false;
			}
			else
			{
				// The skill panel is hidden before the "out" routine starts and the callback runs.
				SkillPanel.gameObject.SetActive(false);
				SoundManager.PlaySe(SeId.SE01_Decide);
				StartCoroutine(PlayRoutine("out"));
				_onTapOkButton();
			}
		}
	}
}
