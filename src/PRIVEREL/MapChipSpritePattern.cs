using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// マップチップスプライトのパターン.
	/// </summary>
	public enum MapChipSpritePattern
	{
		/// <summary>
		/// Open patterns differ in which side, A or B, of a map chip is open.
		/// </summary>
		None,	//!<なし.

		OpenAB,	//!<開.
		OpenA,	//!<開A.
		OpenB,	//!<開B.
		Close,	//!<閉.
	}
}
