/*
 * Runs the title scene. While loading, it plays the prologue cut scene for a player who hasn't
 * finished the tutorial, then wires the title panel's taps to its own handlers. Start plays the
 * title BGM. A screen tap sends an unfinished player into the prologue adventure and passes
 * "Tutorial" on to the following battle scene. Any other player goes to Home with a black fade.
 */
using UnityEngine;
using System.Collections;

namespace PRIVEREL
{
    public class SceneTitle : SceneBase
    {
        public override IEnumerator LoadResourcesRoutine()
        {
            Debug.Log(" -- SceneTitle.LoadResourcesRoutine");

            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            if (gamedata.tutorialFinished == false)
            {
                // チュートリアルカットシーン
                yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.LoadRoutine(CutSceneId.AdventurePrologue));
                // Playback starts without being awaited, so loading finishes and the callbacks get
                // wired while the cut scene is still running.
                StartCoroutine(CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine(CutSceneId.AdventurePrologue, "action"));
            }
            
            // Until these run, taps reach the panel's empty default actions.
            TitleMainPanel.Instance.onTapScreen = OnTapStartButton;
            TitleMainPanel.Instance.onTapContactButton = OnTapContactButton;
        }

        public IEnumerator Start()
        {
            Debug.Log(" ---- SceneTitle.Start");

            SoundManager.PlayBgm(BgmId.Title, false);

            yield return 0;
        }

        public void OnTapStartButton()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;

            if (gamedata.tutorialFinished == false)
            {
                // チュートリアル
                // シーン遷移をする
                System.Collections.Generic.List<object> args = new System.Collections.Generic.List<object>();
                args.Add("Tutorial");
                SceneAdventure.ChangeAdventureScene("prologue_start", SceneId.Battle, FadeId.Black, true, nextSceneArgs: args);
            }
            else
            {
                CalviVio.SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(
                    SceneId.Home,
                    FadeId.Black,
                    true,
                    true,
                    true);
            }
        }

        public void OnTapContactButton()
        {
            // メーラーを開く
            Application.OpenURL("mailto:info@support.example");
        }
    }
}
