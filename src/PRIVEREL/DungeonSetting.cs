using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// The quest chosen on the Quest screen, carried into the dungeon, its battles and the result.
	/// </summary>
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
