/*
 * Points this object's SkeletonGraphic at a Spine skeleton and starts it looping the "standby"
 * animation with the "face" skin. Both setup methods look up the component on first use, so either
 * can be called first. Init does nothing.
 */
using JALTETODevTools;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class CaracterJob : MonoBehaviour
{
    /// <summary>
    /// Cached by whichever setup method runs first and reused on later calls.
    /// </summary>
    protected SkeletonGraphic spineGraphic;


    public void Init()
    {
    }


    public void InitSpineGraphic(SkeletonDataAsset skeleton)
    {
        if (spineGraphic == null)
        {
            spineGraphic = GetComponent<SkeletonGraphic>();
        }

        spineGraphic.initialSkinName = "face";
        spineGraphic.skeletonDataAsset = skeleton;
        spineGraphic.startingAnimation = "standby";
        spineGraphic.startingLoop = true;
        spineGraphic.enabled = true;
        spineGraphic.Initialize(true);
    }

    /// Spineが変わった時用のメソッド
     public void UpdateSpineGraphic(SkeletonDataAsset skeleton)
    {
        if (spineGraphic == null)
        {
            spineGraphic = GetComponent<SkeletonGraphic>();
        }

        spineGraphic.initialSkinName = "face";
        // The component is switched off while the skeleton asset is swapped, then switched back on
        // before Initialize(true) rebuilds it from the new asset.
        spineGraphic.enabled = false;
        spineGraphic.skeletonDataAsset = skeleton;
        spineGraphic.startingAnimation = "standby";
        spineGraphic.startingLoop = true;
        spineGraphic.enabled = true;
        spineGraphic.Initialize(true);
    }
}
