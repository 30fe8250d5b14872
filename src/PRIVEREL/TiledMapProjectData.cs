using System.Collections.Generic;

namespace PRIVEREL
{
	/// <summary>
	/// A dungeon map as the Tiled map editor exports it (JSON): its size in chips and its tile
	/// layers. Tile values are DungeonChipId values (the corridor tileset starts at 1, the gimmick
	/// tileset at GimmickStart, the value tileset at EventValueOffset).
	/// </summary>
	public class TiledMapProjectData
	{
		public int width;
		public int height;
		public List<TiledMapLayerData> layers = new List<TiledMapLayerData>();

		/// <summary>
		/// The layer of that name, or null.
		/// </summary>
		public TiledMapLayerData GetTiledMapLayerData(string name)
		{
			return layers.Find(x => x.name == name);
		}
	}

	/// <summary>
	/// One tile layer: width x height tile values, row by row from the top left.
	/// </summary>
	public class TiledMapLayerData
	{
		public string name;
		public int width;
		public int height;
		public List<int> data = new List<int>();
	}
}
