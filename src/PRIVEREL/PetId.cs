/*
 * Pet ids run 1 to 7; None is 0, the default.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ペットID.
	/// </summary>
	public enum PetId
	{
		None = 0,
		Mummy = 1,
		Unicorn = 2,
		Hawk = 3,
		Bat = 4,
		Imp = 5,
		RaccoonDog = 6,
		Wyvern = 7,
	}
}
