using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// The monster met on the map, handed from the dungeon to the battle (the tutorial battle
	/// fills in the defaults).
	/// </summary>
	public class DungeonEncounterData : Singleton<DungeonEncounterData>
	{
		public DungeonBattleLog battleLog = new DungeonBattleLog();
		public int monsterId;
		public DungeonChipId chipId;
		public DungeonMonsterData monsterData = new DungeonMonsterData();
		public DungeonDropData dropData = new DungeonDropData { itemType = DungeonDropItemType.None };
		public BgmId bgmId;
	}
}
