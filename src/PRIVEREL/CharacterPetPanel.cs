/*
 * Fills a pet detail panel from master data and the player's pet status, and runs a close callback
 * when the close button is tapped. Load stretches the banner and, only for an unlocked pet, loads
 * its banner sprite and writes the name, level, kind, attack, power and description texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using Meryl;
using LientUtilities;
using UniRx;

namespace PRIVEREL
{
	public class CharacterPetPanel :  SingletonMonoBehaviour<CharacterPetPanel>
	{
		[SerializeField]
		Text petNameText = null;
		[SerializeField]
		Text petLevel = null;
		[SerializeField]
		Text petKindText = null;
		[SerializeField]
		Text petATKText = null;
		[SerializeField]
		Text petPowerText = null;
		[SerializeField]
		Text petManualNameText = null;
		[SerializeField]
		RectTransform _itemBanner = null;
		[SerializeField]
		Image _petImage = null;

		
				
		/// <summary>
		/// Replaced through onTapCloseButton; the empty default lets the close button work before
		/// any caller sets it.
		/// </summary>
		Action _onTapCloseButton = () => {};

		public Action onTapCloseButton {
			set {
				_onTapCloseButton = value;
			}
		}
		public void AwakeSingleton()
		{
			

		}

		public void Load(int petId)
		{
			PetData data			 = MasterDataPet.Instance.GetPetData (petId);
			PetStatus petStatus	 = GameDataManager.Instance.GetPet(((PetId)petId));
			_itemBanner.localScale = new Vector3 (1.7f, 0.6f, 1);
			// A locked pet leaves the image and texts from the previous Load in place.
			if (petStatus.unlocked == true) 
			{
				_petImage.sprite =LocalResourceManager.Instance.LoadBannerSprite (BannerType.Pet, petId);
						petNameText.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARAPET_NAME_TEXT, (LanguageColumnId)LanguageManager.Instance.Current)+
								MasterDataText.Instance.GetLocalizedText((TextId)data.nameTextIndex, (LanguageColumnId)LanguageManager.Instance.Current);
						petLevel.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARAPET_LEVEL_TEXT, (LanguageColumnId)LanguageManager.Instance.Current, GameDataEquipment.getPetstatu((PetId)petId).level);
						// The kind label's text id is a fixed base id plus the pet's type value.
						petKindText.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARAPET_KIND_TEXT, (LanguageColumnId)LanguageManager.Instance.Current)+
								 MasterDataText.Instance.GetLocalizedText(21101 + data.type, (LanguageColumnId)LanguageManager.Instance.Current);
						petATKText.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARAPET_ATK_TEXT, (LanguageColumnId)LanguageManager.Instance.Current, data.interval.ToString());
						// Power is the strength at the pet's current level in the pet parameter
						// table.
						petPowerText.text = MasterDataText.Instance.GetLocalizedText (TextId.CHARAPET_POWER_TEXT, (LanguageColumnId)LanguageManager.Instance.Current)+
								 MasterDataPet.Instance.GetPetParamData(petId, petStatus.level).strength;
						petManualNameText.text = MasterDataText.Instance.GetLocalizedText(data.descriptionTextIndex, (LanguageColumnId)LanguageManager.Instance.Current);
						

			}
		}
		
		public void OnTapCloseButton()
		{
			// The sound plays first, then the callback runs.
			SoundManager.PlaySe (SeId.SE02_Cancel);
			_onTapCloseButton ();
		}


		
	}
}
