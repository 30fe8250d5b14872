namespace PRIVEREL
{
	/// <summary>
	/// 入力方向.
	/// </summary>
	public enum InputDirection
	{
		/// <summary>
		/// Same member order and values as Direction.
		/// </summary>
		None,	// なし
		Up,		// 上
		Right,	// 右
		Down,	// 下
		Left	// 左
	}
}
