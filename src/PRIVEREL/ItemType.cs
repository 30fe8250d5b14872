/*
 * Owned item kinds; the values match DungeonDropItemType, except that 4 is Pet, not Coin.
 */
namespace PRIVEREL
{
	/// <summary>
	/// 所持アイテムタイプ.
	/// </summary>
	public enum ItemType
	{
		None = -1,
		Weapon = 0,
		Armor = 1,
		Accessory = 2,
		Consume = 3,
		Pet = 4,
		Medal = 5,
	}
}
