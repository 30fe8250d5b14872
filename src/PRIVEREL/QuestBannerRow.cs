namespace PRIVEREL
{
	/// <summary>
	/// A quest banner row: area, bundle, sheet asset and sprite name.
	/// </summary>
	public class QuestBannerRow<T1, T2, T3, T4>
	{
		public T1 areaId;
		public T2 assetbundlename;
		public T3 assetName;
		public T4 spriteName;

		public QuestBannerRow(T1 areaId, T2 assetbundlename, T3 assetName, T4 spriteName)
		{
			this.areaId = areaId;
			this.assetbundlename = assetbundlename;
			this.assetName = assetName;
			this.spriteName = spriteName;
		}
	}
}
