using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// プレイヤーレベルデータ構造体.
	/// </summary>
	public struct PlayerLevelData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			level;					//!<レベル.
		/// <summary>
		/// Experience held at this level, and needExperience the amount to reach the next.
		/// </summary>
		public int			experience;				//!<アドベンチャラー経験値.
		/// <summary>
		/// Maximum action points at this level.
		/// </summary>
		public int			actionPoint;			//!<最大AP.
		public int			needExperience;			//!<必要経験値.
	}
}
