/*
 * Holds inspector-serialized settings for one shelf: its shelf type, a window sprite and a text
 * id, each exposed read-only through a matching property.
 */
using UnityEngine;

namespace PRIVEREL
{
	[System.Serializable]
	public class ShopShelfParts
	{
		/// <summary>
		/// 商品棚の種類
		/// </summary>
		[SerializeField] private ShopShelfType _shopShelfType;

		/// <summary>
		/// 部分 Sprite
		/// </summary>
		[SerializeField] private Sprite _windowSprite;
		
		/// <summary>
		/// ツールチップ文言Id
		/// </summary>
		[SerializeField] private TextId _tutorialTextId;
		
		/// <summary>
		/// These properties have no setters, so the values come only from the serialized fields.
		/// </summary>
		public ShopShelfType shopShelfType => _shopShelfType;

		public Sprite windowSprite => _windowSprite;

		public TextId tutorialTextId => _tutorialTextId;
	}
}
