using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// マップチップ配置の方角.
	/// </summary>
	public enum MapChipSpriteDirection
	{
		/// なし.
		None = 0,
		/// 左上.
		UpLeft,
		/// 右上.
		UpRight,
		/// 左下.
		DownLeft,
		/// 右下.
		DownRight,
	}
}
