/*
 * Three Spine spacing modes: Length, Fixed and Percent, valued 0 to 2.
 */
namespace Spine {
	public enum SpacingMode { Length, Fixed, Percent }
}
