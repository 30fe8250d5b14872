using SRF;

namespace PRIVEREL
{
	/// <summary>
	/// フェードID.
	/// </summary>
	public enum FadeId
	{
		/// <summary>
		/// None is 0 so an unset value draws no fade.
		/// </summary>
		None = 0,	//!<なし.

		Black,		//!<黒.
		White,		//!<白.

		Encount,	//!<エンカウント.
	}
}
