/*
 * Holds the state of one dungeon run as a singleton: per-chip trace records, treasure drop records
 * and battle records, plus the starting experience values and the current chip position. Trace
 * records are created on demand by position. Drop and battle records are only looked up here, so
 * they are added elsewhere through the exposed lists. The reward getters recount everything from
 * the lists on each call, summing picked-up drops and encountered battles. Reset clears the three
 * lists and the initialized flag, and every other field keeps its value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;
using CalviVio;


namespace PRIVEREL
{
	public class DungeonLog : Singleton<DungeonLog>
	{
		public int startPlayerExperience;
		public int startJobExperience;
		
		// ユニークマップの変数弄るやつ
        public bool initialized = false;
		public int rewardUpRate;

		public int currentChipX;
		public int currentChipY;

		/// <summary>
		/// Holds at most one record per chip position, because GetDungeonTraceLog adds a record
		/// only when no match exists.
		/// </summary>
		List<DungeonTraceLog> _traceLogs = new List<DungeonTraceLog>();
		List<DungeonItemDropLog> _dropItems = new List<DungeonItemDropLog>();
		List<DungeonBattleLog> _battleLogs  = new List<DungeonBattleLog>();
		

		/// <summary>
		/// These return the lists themselves, not copies, so callers can add drop and battle
		/// records through them.
		/// </summary>
		public List<DungeonItemDropLog> dropItems { get{ return _dropItems; } }
		public List<DungeonBattleLog>	battleLogs{ get{ return _battleLogs; } }

		public void Reset()
		{
			initialized = false;

			// 戦闘エンカウントのログ削除
			_traceLogs.Clear();
			_battleLogs.Clear();
			_dropItems.Clear();
		}


        /// <summary>
        /// Returns the record for (x, y), creating and storing an empty one on the first request,
        /// so the result is never null. Each call searches the whole list.
        /// </summary>
        public DungeonTraceLog GetDungeonTraceLog(int x, int y)
        {
			var traceLog = _traceLogs.Find( item => item.chipX == x && item.chipY == y );
			if ( traceLog == null ) {
				traceLog = new DungeonTraceLog ();
				traceLog.chipX = x;
				traceLog.chipY = y;
				_traceLogs.Add( traceLog );
			}
			return traceLog;
		}   

		/// <summary>
		/// Returns null when no drop record exists at the position; if several records share it,
		/// Find returns the first.
		/// </summary>
		public DungeonItemDropLog GetDungeonItemDropLog(int chipX, int chipY)
		{
            return _dropItems.Find( x => x.chipX == chipX && x.chipY == chipY );
        }

        public DungeonBattleLog GetDungeonBattleLog(int chipX, int chipY)
		{
			return _battleLogs.Find( x => x.chipX == chipX && x.chipY == chipY );
        }

        /// <summary>
        /// Counts non-coin rewards: picked-up chest drops whose type is neither Coin nor None, plus
        /// encountered battles whose drop is a non-coin item. For example, two picked-up items, one
        /// picked-up coin chest and one encounter dropping an item give 3.
        /// </summary>
        public int GetRewardTresureCount()
        {
            int rewardCount = 0;
            
            // アイテムの数を数える
            {
                var dropLogList = _dropItems
                .Where( x => x.isPickup == true )
                .Where( x => x.dropItemType != DungeonDropItemType.Coin
                    && x.dropItemType!=DungeonDropItemType.None
                    );
                rewardCount += dropLogList.Count();
            }

            // バトルログからも数える。
             {
                var list = _battleLogs
                .Where( x => x.isEncount == true )
                .Where( x => x.drop.IsCoinDrop()==false && x.drop.IsDrop() == true );
                rewardCount += list.Count ();
            }


            return rewardCount;
        }

		/// <summary>
		/// Sums coins from three sources: picked-up coin chests by itemValue, every encountered
		/// battle's monster gold passed through the job skill coin modifier, and itemValue of
		/// encountered battles that drop coins. An encountered battle that drops coins therefore
		/// adds both its gold and its drop value.
		/// </summary>
		public int GetRewardCoinCount()
		{
			int totalCoin = 0;

			{
				//　宝箱で取得したコイン
				var dropLogList = _dropItems
					.Where( x => x.isPickup == true && x.dropItemType == DungeonDropItemType.Coin );

				// @Memo:
				// itemValueに直で大量に追加するとつまんないので、
				// とりあえず、itemValueを同じにして、addした。
				dropLogList.ToList().ForEach( x => totalCoin += x.dungeonDropData.itemValue );
			}

			{
				//　ザコバトル＋つかむペンギンの取得したコイン
				var battleList = _battleLogs
					.Where( x => x.isEncount == true );

				battleList
					.ToList()
					.ForEach( x => totalCoin +=
						CalviVio.Singleton<JobSkillStatus>.Instance.coinGetSkillUp(x.monster.gold) );
			}

			{
				//　「おたからUP」で取得したコイン
				var battleList = _battleLogs
					.Where( x => x.isEncount == true )
					.Where( x => x.drop.itemType==DungeonDropItemType.Coin );

                // @Memo:
				// itemValueに直で大量に追加するとつまんないので、
				// とりあえず、itemValueを同じにして、addした。
				battleList.ToList().ForEach( x => totalCoin += x.drop.itemValue );
			}
			return totalCoin;
		}

		/// <summary>
		/// Sums itemValue over picked-up medal chests and over encountered battles whose drop is a
		/// medal.
		/// </summary>
		public int GetRewardMedalCount()
		{
			int totalMedal = 0;

			{
				//宝箱を数える GetDungeonItemDropLog

				var dropLogList = _dropItems
					.Where( x => x.isPickup == true )
					.Where( x => x.dropItemType == DungeonDropItemType.Medal );

				dropLogList.ToList().ForEach( x => totalMedal += x.dungeonDropData.itemValue );
			}

			{
                // @Memo : 	Medalがドロップアイテムやられないと使われない。
				
				var battleList = _battleLogs
					.Where( x => x.isEncount == true )
					.Where( x => x.drop.itemType==DungeonDropItemType.Medal );

                // @Memo:
				// itemValueに直で大量に追加するとつまんないので、
				// とりあえず、itemValueを同じにして、addした。
				battleList.ToList().ForEach( x => totalMedal += x.drop.itemValue );
			}

			return totalMedal;
		}

		/// <summary>
		/// For each encountered battle, applies the job skill modifier to the monster's experience
		/// first, then the accessory modifier, and adds the result.
		/// </summary>
		public int GetPlayerExperienceCount()
		{
			int experienceCount = 0;
			foreach (DungeonBattleLog log in CalviVio.Singleton<DungeonLog>.Instance.battleLogs) {
				if ( log.isEncount == false ) continue;{
				experienceCount +=
					CalviVio.Singleton<AccesaryStatus>.Instance.playeraccessoryEXPUp(
						CalviVio.Singleton<JobSkillStatus>.Instance.expGetSkillUp(log.monster.experience)
					);
				}
			}
			return experienceCount;
		}

		public int GetJobExperienceCount()
		{
			return 1;
		}
	}
}
