/*
 * Cut scene ids; None is 0, the default, and names no scene.
 */
using SRF;

namespace PRIVEREL
{
	/// <summary>
	/// カットシーンID.
	/// </summary>
	public enum CutSceneId
	{
		None = 0,

		DungeonDropItem,
		DungeonDropGold,

		ShopPowerUpItem,
		ShopEvolveItem,

		AdventurePrologue,
	}
}
