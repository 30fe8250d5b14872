/*
 * Loads the MenuMain scene additively from the scene/menumain asset bundle during resource
 * loading.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL {

public class SceneMenuInit : SceneBase
{
    public override IEnumerator LoadResourcesRoutine()
    {
        yield return StartCoroutine(SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/menumain", "MenuMain"));
	}
}

}
