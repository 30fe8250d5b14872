/*
 * Shows an item-evolution cut scene. Setup fills the two input banners, and SetEvolvedItem fills
 * the result banner from a stored item's guid. Each image is resized to its sprite's pixel size.
 * Tapping OK plays the decide sound, starts the "out" routine and then calls the callback set
 * through onTapOkButton.
 */
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class CutSceneItemShopEvolveItem : CutSceneItem
	{
		[SerializeField]
		private Image _baseItemImage;

		[SerializeField]
		private Image _sourceItemImage;

		[SerializeField]
		private Image _evolvedItemImage;

		/// <summary>
		/// Starts as an empty delegate, so OnTapOkButton can invoke it without a null check when no
		/// callback was assigned.
		/// </summary>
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
		}

		public void Setup(ItemType baseItemType, int baseItemId, ItemType sourceItemType, int sourceItemId)
		{
			// If either type is None, neither image is changed and any sprites from an earlier
			// Setup stay.
			if (baseItemType == ItemType.None || sourceItemType == ItemType.None)
			{
				return;
			}
			_baseItemImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(baseItemType, baseItemId);
			_baseItemImage.rectTransform.sizeDelta = new Vector2(_baseItemImage.sprite.rect.width, _baseItemImage.sprite.rect.height);
			_sourceItemImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(sourceItemType, sourceItemId);
			_sourceItemImage.rectTransform.sizeDelta = new Vector2(_sourceItemImage.sprite.rect.width, _sourceItemImage.sprite.rect.height);
		}

		public void SetEvolvedItem(string evolvedItemGuid)
		{
			Item item = Singleton<GameDataManager>.Instance.GetItem(evolvedItemGuid);
			_evolvedItemImage.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(item.GetItemType(), item.id);
			_evolvedItemImage.rectTransform.sizeDelta = new Vector2(_evolvedItemImage.sprite.rect.width, _evolvedItemImage.sprite.rect.height);
		}

		public void OnTapOkButton()
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			StartCoroutine(PlayRoutine("out"));
			// StartCoroutine returns at the routine's first yield, so the callback does not wait
			// for the "out" routine to finish.
			_onTapOkButton();
		}

		public void PlaySoundBlackSmith()
		{
			SoundManager.PlaySe(SeId.SE32_BlackSmith);
		}
	}
}
