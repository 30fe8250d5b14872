// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using CalviVio;

namespace PRIVEREL
{
	public class DungeonEncounterData : Singleton<DungeonEncounterData>
	{
		public DungeonBattleLog battleLog;
		public int monsterId;
		public DungeonChipId chipId;
		public DungeonMonsterData monsterData;
		public DungeonDropData dropData;
		public BgmId bgmId;
	}
}
