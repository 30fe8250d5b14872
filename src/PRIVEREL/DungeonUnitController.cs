/*
 * Pairs a facing direction with the Spine graphic that DungeonUnit shows for it.
 */
using UnityEngine;
using Spine.Unity;

namespace PRIVEREL {
	public class DungeonUnitController : MonoBehaviour {
		public Direction direction;
		public SkeletonGraphic skeletonGraphic;
	}
}
