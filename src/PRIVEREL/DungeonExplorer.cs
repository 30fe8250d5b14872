// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using CalviVio;

namespace PRIVEREL
{
	public class DungeonExplorer : Singleton<DungeonExplorer>
	{
		public void Initialize()
		{
		}
	}
}
