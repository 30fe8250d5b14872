/*
 * Three loop styles: once, loop and ping-pong, valued 0 to 2.
 */
namespace uTools
{
	public enum LoopStyle : int
	{
		Once,
		Loop,
		PingPong
	}
}
