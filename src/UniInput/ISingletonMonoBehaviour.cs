/*
 * Assembly-internal interface with one read-only bool property, isSingletonObject.
 */
namespace UniInput
{
	interface ISingletonMonoBehaviour
	{
		bool isSingletonObject { get; }
	}
}
