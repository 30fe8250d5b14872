namespace PRIVEREL
{
	/// <summary>
	/// ジョブパラメータデータ構造体.
	/// </summary>
	public struct JobParameterData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int job;		//!< ジョブ
		/// <summary>
		/// One row per job and level; these are the base stats at that level.
		/// </summary>
		public int lv;		//!< レベル.
		/// <summary>
		/// HP and BP are int here but float in CharacterParameter.
		/// </summary>
		public int maxHp;	//!< 最大HP.
		public int maxBp;	//!< 最大BP.
		public int atk;		//!< 攻撃力.
		public int def;		//!< 防御力.
		public int spd;		//!< 素早さ.
	}
}
