/*
 * Three Spine rotate modes: Tangent, Chain and ChainScale, valued 0 to 2.
 */
namespace Spine {
	public enum RotateMode { Tangent, Chain, ChainScale }
}
