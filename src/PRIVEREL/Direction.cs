namespace PRIVEREL
{
	/// <summary>
	/// 方向.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// None is the zero default meaning no direction.
		/// </summary>
		None,	//なし
		Up,		//上
		Right,	//右
		Down,	//下
		Left	//左
	}
}
