// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using CalviVio;

namespace PRIVEREL
{
	public class DungeonPlayerStatus : Singleton<DungeonPlayerStatus>
	{
		public float currentHp;
		public float maxHp;
		public float currentBp;
		public float maxBp;
		public int level;
		public Job job;
		public bool battleAuto;
		public bool battleFast;
	}
}
