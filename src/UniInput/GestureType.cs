/*
 * Five int-backed gestures: a tap and flicks in four directions.
 */
namespace UniInput
{
	public enum GestureType : int
	{
		Tap,
		FlickUp,
		FlickDown,
		FlickLeft,
		FlickRight
	}
}
