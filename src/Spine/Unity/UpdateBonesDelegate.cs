/*
 * Callback type that takes an ISkeletonAnimation; the three bone events of ISkeletonAnimation use
 * it.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animatedSkeletonComponent);

}
