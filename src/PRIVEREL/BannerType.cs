/*
 * Banner kinds; None is 0, so a default value means no banner.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// バナー種別.
	/// </summary>
	public enum BannerType
	{
		None,

		Weapon,

		Armor,

		Accessory,

		Item,

		Medal,

		Pet,
	}
}
