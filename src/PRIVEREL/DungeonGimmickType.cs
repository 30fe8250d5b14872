namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン・ギミックタイプ.
	/// </summary>
	public enum DungeonGimmickType
	{
		/// <summary>
		/// None is the zero default for a cell without a gimmick.
		/// </summary>
		None,	/// なし.
		Gate,	/// 入口・出口.
		Monster,/// モンスター.
		Tresure,/// 宝箱.
	}
}
