/*
 * Entry scene whose loading routine additively loads the "CharacterMain" scene from the
 * "scene/charactermain" asset bundle. The routine ends only after that load coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// DataSetロード（API？）-> ほぼRoutine終了 -> Start(判定など) -> DataSetロードされたら -> 再構築(グラフィック・テキストを含む) -> ゲーム遊べる！
    /// <summary>
    public class SceneCharacterInit : SceneBase
    {
        /// <summary>
        /// 追加読み込み（メモリに不定期でロードするものはInitではなくこっちに入れる。Routine終了までは次のシーンに遷移できない。1~2秒以上かかる処理は入れない。）
        /// <summary>
        public override IEnumerator LoadResourcesRoutine()
        {
            yield return StartCoroutine(SceneChanger.Instance.LoadSceneAdditiveFromAssetBundle("scene/charactermain", "CharacterMain"));
        }
    }
}
