/*
 * Five jingle ids numbered 0 to 4 in declared order.
 */
using SRF;
using PRIVEREL;

namespace PRIVEREL
{
	/// <summary>
	/// ジングルID.
	/// </summary>
	public enum JingleId
	{
		Jingle01_Win = 0,
		Jingle02_Lose,
		Jingle03_Reinforce,
		Jingle04_Success,
		Jingle05_Failure,
	}
}
