/*
 * Moves the game into an adventure script and back out. A static entry point stores the script
 * name and the next-scene details in a shared setting and then requests the Adventure scene. When
 * that scene loads, it wires the script parser and the skip button, loads the script and event
 * sounds, and fades out. It then plays the script and changes to the stored next scene unless a
 * skip already did. A small init scene loads the AdventureMain scene additively and starts it.
 */
using System;
using System.Collections;
using System.Linq;
using PRIVEREL;
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// アドベンチャー画面の遷移設定
    /// </summary>
    public class SceneAdventureSetting
    {
        public string scriptName = "sandbox";
        public SceneId nextSceneId = SceneId.Home;
        public FadeId nextSceneFadeId = FadeId.Black;
        public System.Collections.Generic.List<object> nextSceneArgs = new System.Collections.Generic.List<object>();
        public bool showProgress = true;
        public SubSceneId nextSubSceneId;
    }

    /// <summary>
    /// アドベンチャー画面制御
    /// </summary>
    public class SceneAdventure : SceneBase
    {
        /// <summary>
        /// Static so that it outlives the scene change between ChangeAdventureScene and the new
        /// SceneAdventure instance. Each call to ChangeAdventureScene overwrites every field.
        /// </summary>
        public static SceneAdventureSetting setting = new SceneAdventureSetting();

        private bool _skipped;

        /// <summary>
        /// アドベンチャー画面へシーン遷移する
        /// </summary>
        public static void ChangeAdventureScene(string scriptName,
                                                SceneId nextSceneId,
                                                FadeId nextSceneFadeId = FadeId.Black,
                                                bool showProgress = true,
                                                SubSceneId nextSubSceneId = SubSceneId.None,
                                                System.Collections.Generic.List<object> nextSceneArgs = null)
        {
            setting.scriptName = scriptName;
            setting.nextSceneId = nextSceneId;
            setting.nextSubSceneId = nextSubSceneId;
            setting.showProgress = showProgress;
            setting.nextSceneFadeId = nextSceneFadeId;
            // The caller's arguments are copied into the setting's own list, so a later change
            // of the caller's list does not reach ChangeScene.
            setting.nextSceneArgs.Clear();
            if (nextSceneArgs != null)
            {
                setting.nextSceneArgs.AddRange(nextSceneArgs);
            }

            // Only the script name "epilogue" opens the adventure as the ending sub-scene. Every
            // other name uses the normal one.
            var subSceneId = SubSceneId.AdventureNormal;
            if (scriptName == "epilogue")
            {
                subSceneId = SubSceneId.AdventureEnding;
            }

            // The stored fade id and progress flag are used both for entering the adventure and,
            // later, for leaving it.
            SceneChanger.Instance.ChangeRequest(SceneId.Adventure, nextSceneFadeId, showProgress, subSceneId: subSceneId);
        }
        
        public override IEnumerator LoadResourcesRoutine()
        {
            Debug.Log(" -- SceneAdventure.LoadResourcesRoutine");

            // The command handler and the skip callback are set before LoadScript and before
            // StartScene plays the script, so every command goes through the parser.
            AdventureEngine.Instance.onExecuteCommandRoutine = AdventureScriptParser.Instance.ExecuteCommandRoutine;
            AdventureMainPanel.Instance.onTapSkipButton = OnTapSkipButton;
            AdventureEngine.Instance.LoadScript(setting.scriptName);

            // Additional sound controllers are removed before the event sound-effect pack is
            // loaded.
            SoundManager.RemoveAllAdditionalController();
            yield return StartCoroutine(SoundManager.Instance.LoadAACSePackRoutine(SePackId.Event));

            AdventureFadeManager.Instance.controller.SetFadeAnime(FadeId.Black);
            yield return StartCoroutine(AdventureFadeManager.Instance.controller.FadeOutRoutine(1f));
        }

        public override IEnumerator StartScene()
        {
            Debug.Log("SceneAdventure.StartScene");
            yield return StartCoroutine(AdventureEngine.Instance.PlayAdventureRoutine());
            // After a skip, ChangeScene has already been requested, so it is not requested a
            // second time.
            if (!_skipped) ChangeScene();
            yield return 0;
        }

        private void Start()
        {
            Debug.Log(" ---- SceneAdventure.Start");
        }

        private bool ChangeScene()
        {
            var gameData = Singleton<GameDataManager>.Instance.GameData;
            // For a battle before the tutorial is finished, "Tutorial" is set first, so it is
            // passed ahead of the stored arguments.
            if (!gameData.tutorialFinished && setting.nextSceneId == SceneId.Battle)
            {
                SceneChanger.Instance.SetArgs(new object[] { "Tutorial" });
            }

            if (0 < setting.nextSceneArgs.Count)
            {
                // SetArgs is called once for each stored argument, in list order.
                setting.nextSceneArgs.ForEach(x =>
                {
                    SceneChanger.Instance.SetArgs(new object[] { x });
                });
            }
            // Returns whether SceneChanger accepted the request. OnTapSkipButton uses this result
            // to decide whether to stop the script.
            return SceneChanger.Instance.ChangeRequest(setting.nextSceneId, setting.nextSceneFadeId, setting.showProgress, subSceneId: setting.nextSubSceneId);
        }

        /// <summary>
        /// Skipping changes scene straight away and stops the script; StartScene then leaves the
        /// change to the skip. A skip refused while a change runs leaves the script to end and
        /// change scene.
        /// </summary>
        private void OnTapSkipButton()
        {
            _skipped = ChangeScene();
            // StopAllCoroutines stops only coroutines started on this component, which are
            // StartScene and the engine routine it started. Routines that the parser or the panel
            // started on themselves are not stopped.
            if (_skipped) StopAllCoroutines();
        }
    }
    
    /// <summary>
    /// アドベンチャー用初期化シーン
    /// </summary>
    public class SceneAdventureInit : SceneBase
    {
        public override IEnumerator LoadResourcesRoutine()
        {
            // The scene is loaded additively from its asset bundle and registered under
            // "AdventureMain". StartScene uses that key to find it.
            yield return StartCoroutine(SceneChanger.Instance.LoadSceneAdditiveFromAssetBundle("scene/adventuremain", "AdventureMain"));
        }

        public override IEnumerator StartScene()
        {
            // Defers to the loaded AdventureMain scene's own StartScene and finishes when that one
            // does.
            yield return StartCoroutine(SceneChanger.AdditiveScenes["AdventureMain"].StartScene());
        }
    }
}
