namespace PRIVEREL
{
	/// <summary>
	/// ジョブデータ構造体.
	/// </summary>
	public struct JobData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			jobId;					//!< ジョブID
		/// <summary>
		/// Index into the text records for the job name.
		/// </summary>
		public int			nameTextIndex;			//!< ジョブ名テキストインデックス
		/// <summary>
		/// The job unlocks after the given area and dungeon.
		/// </summary>
		public int			unlockAreaId;			//!< ジョブ解放エリアID
		public int			unlockDungeonId;		//!< ジョブ解放ダンジョンID
	}
}
