/*
 * Mirrors the four floats of CharacterAutoBattleParamater, with the rate named for BP, plus an int
 * typeIndex.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョンモンスター向けAIデータ.
	/// </summary>
	public struct DungeonMonsterAiData
	{
		public int		typeIndex;
		public float	checkClock;
		public float	waitClockMin;
		public float	waitClockMax;
		public float	ignoreCheckBpRate;
	}
}
