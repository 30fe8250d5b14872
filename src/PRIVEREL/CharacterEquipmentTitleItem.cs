/*
 * Serializable pair linking an item type to its panel title sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
	[System.Serializable]
	public class CharacterEquipmentTitleItem {
		public ItemType itemType;
		public Sprite titleSprite;
	}
}
