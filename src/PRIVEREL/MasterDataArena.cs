/*
 * Holds the arena table in memory and offers the whole list, a per-rank filtered list, and lookup
 * by list position.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviVio;

namespace PRIVEREL
{
	//*****************************************************
	//
	// 闘技場マスタ読み込み
	//
	//*****************************************************

    public class MasterDataArena : CalviVio.Singleton<MasterDataArena>
    {
		// 闘技場リスト作成
		private List<ArenaData> _Arenalist = new List<ArenaData>();

		//*****************************************************
		// 闘技場データ初期化
		//	メモリに闘技場データを置く
		//*****************************************************
		public MasterDataArena()
		{
			// ファイル読み込み
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataArena");
			// The copy step above must run first so this path holds a file to read.
			string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataArena",true);
			// データ読み込み
			_Arenalist = ExcelJsonLoader.LoadFromJson<List<ArenaData>>(json, "Arena");

		}

		//*****************************************************
		// 全データを返す
		//	全データを返す
		//*****************************************************
		public List<ArenaData> GetArenaDataList()
		{
			return _Arenalist;
		}

		//*****************************************************
		// 指定ランクのデータを返す
		//	指定ランクのデータを返す
		//*****************************************************
		public List<ArenaData> GetArenaRankDataList(int rank)
		{
			// Builds a new list on every call, so callers may modify it freely; a rank with no
			// rows gives an empty list, not null.
			List<ArenaData> list = new List<ArenaData>();
			foreach (ArenaData data in _Arenalist)
			{
				if (data.ArenaRankID == rank) list.Add(data);
			}
			return list;
		}
		//*****************************************************
		// 闘技場データ取得
		//	指定したIDの闘技場データを取得
		//*****************************************************
		public ArenaData GetArenaDataItem(int ArenaID)
		{
			// ArenaID is used as a zero-based position in the list, not matched against any field;
			// for a 5-row table only 0 to 4 are valid, and anything else throws
			// ArgumentOutOfRangeException.
			return _Arenalist[ArenaID];
		}
		

	}

}
