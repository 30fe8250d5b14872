using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// The player's state through one quest (or arena run): HP and BP carried from battle to
	/// battle, level, job and the battle speed and auto choices.
	/// </summary>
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
