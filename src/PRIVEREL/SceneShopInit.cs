/*
 * Loads the ShopMain scene additively from the scene/shopmain asset bundle, then runs the
 * StartScene coroutine registered under that name in AdditiveScenes.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL {
  public class SceneShopInit : SceneBase
  {
    public override IEnumerator LoadResourcesRoutine()
    {
      yield return StartCoroutine( SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle( "scene/shopmain", "ShopMain" ) );
    }

    public override IEnumerator StartScene()
    {
      yield return StartCoroutine( SceneChanger.AdditiveScenes["ShopMain"].StartScene() );
    }
  }

} // namespace PRIVEREL
