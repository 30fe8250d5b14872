/*
 * Three contest tiers valued 0 to 2; MaxContest equals their count.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// コンテスト種別.
	/// </summary>
	public enum ContestType
	{
		local = 0,
		major = 1,
		world = 2,

		MaxContest = 3,
	}
}
