/*
 * Direction values -1, 0 and 1, so the default value is Toggle.
 */
namespace uTools
{
	public enum Direction : int
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}
}
