namespace PRIVEREL
{
	/// <summary>
	/// A dungeon unit row: facing and its skeleton bundle.
	/// </summary>
	public class DungeonUnitRow<T1, T2>
	{
		public T1 direction;
		public T2 assetbundlename;

		public DungeonUnitRow(T1 direction, T2 assetbundlename)
		{
			this.direction = direction;
			this.assetbundlename = assetbundlename;
		}
	}
}
