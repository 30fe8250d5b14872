/*
 * Spine position mode: either a fixed value or a percentage, valued 0 and 1.
 */
namespace Spine {
	public enum PositionMode { Fixed, Percent }
}
