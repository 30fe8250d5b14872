using SRF;

namespace PRIVEREL
{
	/// <summary>
	/// 難易度.
	/// </summary>
	public enum Difficulty
	{
		/// <summary>
		/// None is the zero default; VeryHard is shown as Extra.
		/// </summary>
		None,		///なし
		Normal,		///ノーマル
		Hard,		///ハード
		VeryHard,	///エクストラ
	}
}
