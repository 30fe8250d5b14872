/*
 * Exposes a Skeleton, a LateUpdate method and three bone-update events typed with
 * UpdateBonesDelegate.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		void LateUpdate();

		Skeleton Skeleton { get; }
	}
}
