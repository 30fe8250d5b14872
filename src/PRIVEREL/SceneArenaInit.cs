/*
 * Loads ArenaMain additively from the scene/arenamain bundle, then delegates StartScene to that
 * loaded scene's own StartScene.
 */
using System.Collections;
using CalviVio;

namespace PRIVEREL
{
    public class SceneArenaInit : SceneBase
    {
        public override IEnumerator LoadResourcesRoutine()
        {
            yield return StartCoroutine(SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/arenamain", "ArenaMain"));
        }

        public override IEnumerator StartScene()
        {
            yield return StartCoroutine(SceneChanger.AdditiveScenes["ArenaMain"].StartScene());
        }
    }
}
