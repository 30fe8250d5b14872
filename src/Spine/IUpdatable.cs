/*
 * Declares a single parameterless Update method with no return value.
 */
namespace Spine {
	public interface IUpdatable {
		void Update();
	}
}
