namespace PRIVEREL
{
	/// <summary>
	/// SEパック.
	/// </summary>
	public enum SePackId
	{
		/// <summary>
		/// Each pack groups the sounds for one scene family.
		/// </summary>
		None = 0,

		/// ホーム専用.
		Home,

		/// ダンジョン専用.
		Dungeon,

		/// バトル専用.
		Battle,

		/// アドベンチャー専用.
		Event,
	}
}
