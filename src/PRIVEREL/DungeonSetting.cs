// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using CalviVio;

namespace PRIVEREL
{
	public class DungeonSetting : Singleton<DungeonSetting>
	{
		public Job jobId;
		public int areaId;
		public int dungeonId;
		public Difficulty difficulty;
		public int fieldmapId;
		public BgmId fieldBgmId;
		public BgmId battleBgmId;
		public BgmId bossBgmId;
		public string dungeonStartEvnetId;
		public string dungeonEndEvnetId;
		public string bossStartEventId;
		public string bossEndEventId;
	}
}
