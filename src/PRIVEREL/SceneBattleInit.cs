using CalviVio;
using System.Collections;

namespace PRIVEREL
{
    /**
     * @brief SceneBattleInitクラス.
     * <P>
     * @par 説明
     * バトル開始者
     */
    public class SceneBattleInit : SceneBase
    {
        /**
         * @brief コンストラクタ.
         * <P>
         * @par 説明
         * シーンのインスタンスを作成する.
         */
        public SceneBattleInit()
        {
        }

        /**
         * @brief リソースの読み込みコルーチン.
         * <P>
         * @par 説明
         * このシーンで必要なリソースの読込指示.
         */
        override public IEnumerator LoadResourcesRoutine()
        {
            // Loads the "BattleMain" scene additively from the "scene/battlemain" bundle.
            // StartScene looks it up by that key.
            yield return StartCoroutine(SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/battlemain", "BattleMain"));
        }

        /**
         * @brief シーン開始コルーチン.
         * <P>
         * @par 説明
         * このシーン開始時の制御、またはシーン終了時の制御.
         */
        override public IEnumerator StartScene()
        {
            // StartScene runs the additive BattleMain scene's StartScene, so it needs
            // LoadResourcesRoutine to have finished first.
            yield return StartCoroutine(SceneChanger.AdditiveScenes["BattleMain"].StartScene());
        }
    }
}
