/*
 * Loads the TitleMain scene additively from the scene/titlemain asset bundle and waits until the
 * load completes.
 */
using UnityEngine;
using System.Collections;

namespace PRIVEREL
{
    // シーンの初期化シーケンスを定義するクラス
    // マスタ/タイトルのパネルを通常起動したらここからロードする
    public class SceneTitleInit : SceneBase
    {
        public override IEnumerator LoadResourcesRoutine()
        {
            // タイトルメインを起動
            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/titlemain", "TitleMain")); //!< シーンのロード
        }
    }
}
