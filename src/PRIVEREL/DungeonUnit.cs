/*
 * Loads and shows the player's dungeon figure. For a given job, four Spine skeleton assets (one
 * per facing) are loaded from asset bundles. Each is assigned to the serialized controller with
 * the matching direction and parented under the given transform. ChangeDirection then shows only
 * the controller that faces the requested way. DungeonMap runs LoadRoutine during its own load and
 * calls ChangeDirection on drags and steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;
using Spine.Unity;

namespace PRIVEREL {
	public class DungeonUnit : SingletonMonoBehaviour<DungeonUnit> {

		private Transform _parentTransform;
		[SerializeField] 
		private List<DungeonUnitController> _skeletonAnimations = new List<DungeonUnitController>();

		public void Start() {
		}

		/// <summary>
		/// Asset names are looked up by job index and direction. The four bundles load one after
		/// another before any skeleton is assigned, and the figure ends up facing Down.
		/// </summary>
		public IEnumerator LoadRoutine(Job jobId, Transform parentTransform) {
			var jobIndex = (int)jobId;

			var nameU = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetDungeonCharacterNameData(jobIndex, Direction.Up);
			var nameR = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetDungeonCharacterNameData(jobIndex, Direction.Right);
			var nameD = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetDungeonCharacterNameData(jobIndex, Direction.Down);
			var nameL = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetDungeonCharacterNameData(jobIndex, Direction.Left);

            yield return StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadDungeonCharacterRoutine(nameU));
            yield return StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadDungeonCharacterRoutine(nameR));
            yield return StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadDungeonCharacterRoutine(nameD));
            yield return StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadDungeonCharacterRoutine(nameL));

			var skeletonU = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetResource<SkeletonDataAsset>(nameU);
			var skeletonR = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetResource<SkeletonDataAsset>(nameR);
			var skeletonD = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetResource<SkeletonDataAsset>(nameD);
			var skeletonL = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetResource<SkeletonDataAsset>(nameL);

			SetSkeletonAnimation(parentTransform, Direction.Up, skeletonU, "animation");
			SetSkeletonAnimation(parentTransform, Direction.Right, skeletonR, "animation");
			SetSkeletonAnimation(parentTransform, Direction.Down, skeletonD, "animation");
			SetSkeletonAnimation(parentTransform, Direction.Left, skeletonL, "animation");
			ChangeDirection(Direction.Down);
		}

		/// <summary>
		/// Find returns null when no controller has the given direction, so _skeletonAnimations
		/// needs one entry per direction. Initialize(true) rebuilds the graphic from the new data
		/// before it is reparented, keeping its local transform.
		/// </summary>
		public void SetSkeletonAnimation(Transform parentTransform, Direction direction, SkeletonDataAsset skeletonDataAsset,string startingAnimationName)
		{
            var anim = _skeletonAnimations.Find(x => x.direction == direction);

            anim.skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
            anim.skeletonGraphic.startingAnimation = startingAnimationName;
            anim.skeletonGraphic.enabled = true;
            anim.skeletonGraphic.startingLoop = true;
            anim.skeletonGraphic.Initialize(true);
            anim.transform.SetParent(parentTransform, false);

            // The name was already assigned before Initialize. This check only logs a warning when
            // the skeleton has no animation of that name.
            if (anim.skeletonGraphic.Skeleton.Data.Animations.Find(x => x.Name == startingAnimationName) != null)
            {
                anim.skeletonGraphic.startingAnimation = startingAnimationName;
            }
            else
            {
                Debug.LogWarning("アニメ名 " + startingAnimationName + " は登録されていませんでした");
            }
        }

		public GameObject LoadUnitSkeleton(int charaId, Direction direction, Transform parentTransform) {
			// Example: charaId 5 with a direction whose integer value is 2 gives
			// "Dungeon/Character/dungeon_unit_005_02".
			var path = string.Format("Dungeon/Character/dungeon_unit_{0:000}_{1:00}", charaId, (int)direction);
			GameObject prefab = Resources.Load<GameObject>(path);
			GameObject skeleton = GameObject.Instantiate(prefab);
			skeleton.transform.SetParent(parentTransform, false);
			return skeleton;
		}

		/// <summary>
		/// Each controller is shown only if its direction matches and hidden otherwise. Several
		/// controllers sharing a direction would all be shown.
		/// </summary>
		public void ChangeDirection(Direction direction) {
			// 向きによって表示を切り替える
			foreach (var animation in _skeletonAnimations) {
				bool isVisible = direction == animation.direction;
				animation.gameObject.SetActive(isVisible);
			}
		}
	}
}
