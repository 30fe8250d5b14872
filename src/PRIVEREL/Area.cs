/*
 * Areas are numbered 1 to 7, so the default value 0 names none.
 */
namespace PRIVEREL
{
	/// <summary>
	/// エリア.
	/// </summary>
	public enum Area
	{
		Forest = 1,
		Beach = 2,
		Ruin = 3,
		Mountain = 4,
		Cave = 5,
		Volcano = 6,
		Bar = 7,
	}
}
