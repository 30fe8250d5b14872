/*
 * Holds in-memory arena progress: cleared and started stage counts, the selected crystal, the one
 * actually entered, and per-contest stage counts for three contests. The started-stage count is
 * loaded from and saved to GameDataArena, and saving also writes the whole game save.
 */
using UnityEngine;

namespace PRIVEREL
{
    public class masterDataArenaInfo : CalviVio.Singleton<masterDataArenaInfo>
    {

		// クリアステージ数
		private int _stageClearNum;
		// 開始済みステージ数
		private int _winoutNum;

		// 選択した水晶リスト番号
		private int _arenaSelectContest;

		// 実際に突入した水晶番号
		private int _arenaSelectGoContest;
		// ステージ数（3大会） 当日加算される数
		public int[] _ContestStageNum = new int[3];

		/// <summary>
		/// These properties read and write their backing fields directly, with no validation or
		/// persistence.
		/// </summary>
		public int _StageClearNum
		{
			get { return _stageClearNum; }
			set { _stageClearNum = value; }
		}

		// 開始済みステージ数
		public int _WinoutNum
		{
			get { return _winoutNum; }
			set { _winoutNum = value; }
		}
		// 選択した水晶リスト番号
		public int _ArenaSelectContest
		{
			get { return _arenaSelectContest; }
			set { _arenaSelectContest = value; }
		}
		// 実際に突入した水晶番号
		public int _ArenaSelectGoContest
		{
			get { return _arenaSelectGoContest; }
			set { _arenaSelectGoContest = value; }
		}

		//*****************************************************
		// ステージ数（3大会）
		//*****************************************************
		public int GetStageNum( int  contestNum)
		{
			// contestNum must be 0, 1 or 2 to fit the three-element array; any other value throws
			// IndexOutOfRangeException.
			return _ContestStageNum[contestNum];
		}
		//*****************************************************
		// ステージ数（3大会）実際に突入した水晶番号参照
		//*****************************************************
		public int GetStageNum()
		{
			// The index is read through the singleton Instance, not this object, so the entered
			// crystal number stored there must also be 0 to 2.
			return _ContestStageNum[CalviVio.Singleton<masterDataArenaInfo>.Instance._ArenaSelectGoContest];
		}
		//*****************************************************
		// 初期化
		//	闘技場終了ステージ進行ステージ読み込み
		//*****************************************************
		public void Awake()
		{
			// Awake only reloads the progress count; it touches none of the other fields.
			LoadWInOutNum();
		}
		//*****************************************************
		// 闘技場勝利ポイント読み込み
		//*****************************************************
		public void LoadWInOutNum()
		{
			// Overwrites any value set in memory with the stored arena progress.
			_WinoutNum = GameDataArena.GetArenaProgress();
		}

		//*****************************************************
		// 闘技場勝利ポイント保存
		//*****************************************************
		public void  SaveWinOutNum()
		{
			// 決まったステージを記録
			GameDataArena.SetArenaProgress(_WinoutNum);
			// Progress is set before the full save, so the written save data includes the new
			// value.
			CalviVio.Singleton<GameDataManager>.Instance.SaveGameData();
		}
	}
}
