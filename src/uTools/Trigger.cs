/*
 * Five pointer event kinds: enter, down, click, up and exit.
 */
namespace uTools
{
	public enum Trigger : int
	{
		OnPointerEnter,
		OnPointerDown,
		OnPointerClick,
		OnPointerUp,
		OnPointerExit
	}
}
