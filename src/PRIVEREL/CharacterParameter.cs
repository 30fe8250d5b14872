namespace PRIVEREL
{
	/// <summary>
	/// キャラクター・パラメータ.
	/// </summary>
	public struct CharacterParameter
	{
		/// ヒットポイント.
		public float hp;
		/// 最大ヒットポイント.
		public float maxHp;
		/// バトルポイント.
		public float bp;
		/// 最大バトルポイント.
		public float maxBp;
		/// レベル.
		public int level;
		/// 攻撃力.
		public int strength;
		/// 防御力.
		public int defence;
		/// 素早さ.
		public int agility;
		/// 防具の防御力.
		public int armorDefence;
		/// 状態異常耐性.
		public bool[] tolerances;
	}
}
