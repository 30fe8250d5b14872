using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// A single reward icon row. It is cloned from a hidden template and then configured once
	/// through Setup.
	/// </summary>
	public class DungeonResultRewardContent : MonoBehaviour
	{
		/// <summary>
		/// バナー
		/// </summary>
		[SerializeField]
		private Image _imageBanner;

		/// <summary>
		/// ドロップアイテムの種類
		/// </summary>
		private DungeonDropItemType _itemType = DungeonDropItemType.None;

		/// <summary>
		/// ドロップアイテムのValue
		/// </summary>
		private int _itemValue = 0;

		//------------------------------------------------------------------------------------------
		// メソッド
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// ダンジョン結果に利用する報酬アイテムのセットアップを行う。
		/// </summary>
		/// <param name="dropItemType">ドロップアイテムの種類</param>
		/// <param name="itemValue">ドロップアイテムのValue</param>
		public void Setup(DungeonDropItemType dropItemType, int itemValue)
		{
			// ドロップ情報を取っておく。
			_itemType = dropItemType;
			_itemValue = itemValue;

			// アイテム画像を乗せる。
			_imageBanner.sprite = GetRewardItemSprite(_itemType, _itemValue);

			//大きさをスプライトに合わせる
			// Assumes GetRewardItemSprite returned a sprite. Coin, Medal and unlisted types return
			// null, and callers filter Coin and Medal out first.
			Rect rect = _imageBanner.sprite.rect;
			Vector2 sizeDelta = new Vector2(rect.width , _imageBanner.sprite.rect.height);
			// The image is sized to the sprite's pixel rect, so banners of different sizes keep
			// their native size.
			_imageBanner.rectTransform.sizeDelta = sizeDelta;

			_imageBanner.gameObject.SetActive(true);
		}

		/// <summary>
		/// 報酬アイテムの報酬タイプとValueから報酬アイテムのSpriteを返す
		/// </summary>
		/// <returns>スプライト</returns>
		/// <param name="dropItemType">ドロップアイテムの種類</param>
		/// <param name="itemValue">ドロップアイテムのValue値</param>
		private Sprite GetRewardItemSprite(DungeonDropItemType dropItemType, int itemValue)
		{
			// Weapon and consume sprites come from resident resources. Armor and accessory sprites
			// are loaded through LocalResourceManager.
			Sprite sprite = null;

			switch(dropItemType){
				case DungeonDropItemType.Consume:
					sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(itemValue);
				break;

				case DungeonDropItemType.Weapon:
					sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponSprite(itemValue);
				break;

				case DungeonDropItemType.Armor:
					sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadArmorBannerSprite(itemValue);
				break;

				case DungeonDropItemType.Accessory:
					sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadAccessoryBannerSprite(itemValue);
				break;

				// Coin and Medal intentionally yield no sprite, because they are shown as
				// counters.
				case DungeonDropItemType.Coin:
					break;

				case DungeonDropItemType.Medal:
					break;
			}

			return sprite;
		}
	}
}
