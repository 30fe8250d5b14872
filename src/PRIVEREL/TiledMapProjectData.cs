// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using System.Collections.Generic;

namespace PRIVEREL
{
	public class TiledMapProjectData
	{
		public int width;
		public int height;

		public TiledMapLayerData GetTiledMapLayerData(string name)
		{
			throw new System.NotImplementedException();
		}
	}

	public class TiledMapLayerData
	{
		public List<int> data = new List<int>();
		public int width;
	}
}
