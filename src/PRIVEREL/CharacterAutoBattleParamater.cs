/*
 * Four float settings: check clock, wait clock minimum and maximum, and a rate.
 */
namespace PRIVEREL
{
	/// <summary>
	/// キャラクター・オートバトルパラメータ.
	/// </summary>
	public struct CharacterAutoBattleParamater
	{
		public float	checkClock;
		public float	waitClockMin;
		public float	waitClockMax;
		public float	ignoreCheckBgRate;
	}
}
