/*
 * Loading entry point that additively loads the achievement main scene from its asset bundle and
 * waits for it to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIVEREL
{
    public class SceneAchivementInit : SceneBase
    {
        //実績一覧のシーンを読み込む

        public override IEnumerator LoadResourcesRoutine()
        {

            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/achivementmain", "AchivementMain"));

        }

    }
}
