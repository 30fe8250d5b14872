/*
 * Drop kinds start at 0 and None is -1, so a default-initialised value is Weapon, not None.
 */
namespace PRIVEREL
{
	/// <summary>
	/// ダンジョンで取得できるアイテムの種類.
	/// </summary>
	public enum DungeonDropItemType
	{
		None = -1,
		Weapon = 0,
		Armor = 1,
		Accessory = 2,
		Consume = 3,
		Coin = 4,
		Medal = 5,
	}
}
