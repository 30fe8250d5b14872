/*
 * Runs one battle scene. LoadResourcesRoutine loads shared sprites, reads and clears the
 * scene-change arguments to pick arena, tutorial or normal mode, sets up GameManager for that mode
 * and loads the matching BGM. StartScene then plays that BGM and starts the game. Because the mode
 * flags and battleBgmId are set during loading and read by every later handler, loading must
 * finish first. Button handlers pass weapon, auto, speed and menu taps to GameManager. In tutorial
 * mode, a chain of guide dialogs, each one raising tutorialStep, moves forward on dialog closes,
 * on enemy hurt and defeat events, and on a tap of weapon slot 1.
 */
using CalviVio;
using System.Collections.Generic;
using System.Collections;
using System;
using uTools;
using UnityEngine;

namespace PRIVEREL {
    /**
     * @brief SceneBattleクラス.
     * <P>
     * @par 説明
     * バトルシーン制御クラス
     */
    public class SceneBattle : SceneBase {
        /// <summary>
        /// True while the menu's Yes/No dialog holds the game paused; it goes back to false only
        /// when the player picks No.
        /// </summary>
        private bool battlePaused = false;
        /// <summary>
        /// Set only when the first scene argument is "Tutorial". It turns on the guide-dialog chain
        /// in StartScene and the extra step in OnClickWeapon01.
        /// </summary>
        private bool isTutorail = false;
        /// <summary>
        /// Counts the guide dialogs shown so far. StartTutorial makes it 1, and the hurt, BP and
        /// sword dialogs make it 2, 3 and 4. OnClickWeapon01 acts only at 4, and the collide, trail
        /// and drop dialogs take it to 5, 6 and 7.
        /// </summary>
        private int tutorialStep = 0;
        /// <summary>
        /// Set only when the first scene argument is "Arena". It picks the arena BGM, the arena
        /// wording of the menu dialog, and Arena instead of Home as the exit scene.
        /// </summary>
        private bool isArena = false;
        /// <summary>
        /// Chosen during loading and played in StartScene, so StartScene must not run before
        /// LoadResourcesRoutine has set it.
        /// </summary>
        private BgmId battleBgmId = BgmId.None;

        /**
         * @brief コンストラクタ.
         * <P>
         * @par 説明
         * シーンのインスタンスを作成する.
         */
        public SceneBattle() {
        }

        /**
         * @brief リソースの読み込みコルーチン.
         * <P>
         * @par 説明
         * このシーンで必要なリソースの読込指示.
         */
        override public IEnumerator LoadResourcesRoutine() {
            Debug.Log("SceneBattle.LoadResourcesRoutine");

            // Load Data
            MasterDataSkill skillDataInstance = Singleton<MasterDataSkill>.Instance;

            // 共通リソース読み込み
            yield return StartCoroutine(SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBundleCommonSprite());

            // 各UIで必要なリソース読み込み
            yield return StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.LoadPetSprites());

            // アリーナの場合は専用のデータを取得しておく
            var args = new List<object>(SingletonMonoBehaviour<SceneChanger>.Instance.SceneChangeArgs);
            // The arguments are copied into a new list first, so clearing them here does not empty
            // the list this method still reads.
            SingletonMonoBehaviour<SceneChanger>.Instance.ClearArgs();

            // 初期状態を全てブロック
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
            // Sets the overall button block while clearing the menu, auto, speed and each weapon
            // slot block (0 to 4). The tutorial later switches these same flags one by one.
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockMenu(false);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockBattleAuto(false);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockBattleSpeed(false);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 0);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 1);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 2);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 3);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 4);

            // 戦闘で使用するモンスターの情報はあらかじめ生成する
            if (args.Count > 0) {
                // A first argument of "Arena" also needs a List<ArenaData> at index 1, which is
                // cast without checks and passed to the arena init.
                if ((string)args[0] == "Arena") {
                    this.isArena = true;
                    SingletonMonoBehaviour<GameManager>.Instance.SetArenaMode(true);
                    yield return StartCoroutine(SingletonMonoBehaviour<GameManager>.Instance.InitGameArenaBattle((List<ArenaData>)args[1]));
                } else if ((string)args[0] == "Tutorial") {
                    // The tutorial uses the normal-battle init with the current encounter data,
                    // but with tutorial mode switched on in GameManager.
                    isTutorail = true;
                    SingletonMonoBehaviour<GameManager>.Instance.SetArenaMode(false);
                    SingletonMonoBehaviour<GameManager>.Instance.EnableTutorial(true);
                    yield return StartCoroutine(SingletonMonoBehaviour<GameManager>.Instance.InitGameNormalBattle(Singleton<DungeonEncounterData>.Instance));
                }
            } else {
                // With no arguments, the scene runs a normal dungeon battle built from the current
                // DungeonEncounterData.
                SingletonMonoBehaviour<GameManager>.Instance.SetArenaMode(false);
                yield return StartCoroutine(SingletonMonoBehaviour<GameManager>.Instance.InitGameNormalBattle(Singleton<DungeonEncounterData>.Instance));
            }

            // エフェクト初期化
            SingletonMonoBehaviour<EffectManager>.Instance.Init();

            // Arena battles use ArenaBattle as the scene track and also preload ArenaBoss,
            // tutorials use BattleNormal, and normal battles take the encounter's own bgmId.
            if (isArena) {
                this.battleBgmId = BgmId.ArenaBattle;
                yield return StartCoroutine(SingletonMonoBehaviour<SoundManager>.Instance.LoadAACBgmRoutine(BgmId.ArenaBoss));
            } else if (isTutorail) {
                this.battleBgmId = BgmId.BattleNormal;
            } else {
                DungeonMonsterData monsterData = Singleton<DungeonEncounterData>.Instance.monsterData;
                this.battleBgmId = Singleton<DungeonEncounterData>.Instance.bgmId;
            }
            // Loads whichever track was picked above, so that StartScene can play it right away.
            yield return StartCoroutine(SingletonMonoBehaviour<SoundManager>.Instance.LoadAACBgmRoutine(this.battleBgmId));
        }

        /**
         * @brief シーン開始コルーチン.
         * <P>
         * @par 説明
         * このシーン開始時の制御、またはシーン終了時の制御.
         */
        override public IEnumerator StartScene() {

            SoundManager.PlayBgm(this.battleBgmId);

            // The tutorial is started only after StartGame's coroutine has finished.
            yield return StartCoroutine(SingletonMonoBehaviour<GameManager>.Instance.StartGame());

            if (isTutorail) {
                // Started without waiting, so StartScene returns while the tutorial chain goes on
                // through callbacks and events.
                StartCoroutine(StartTutorial());
            }
        }

        /// <summary>
        /// First guide step. It pauses the game, masks the screen to one area, blocks every button
        /// group, and makes a screen tap close the dialog. Closing the dialog unpauses, lifts the
        /// overall and slot 0 blocks, and waits for the enemy's first hurt event.
        /// </summary>
        private IEnumerator StartTutorial() {
            SingletonMonoBehaviour<GameManager>.Instance.Pause(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(true);
            SingletonMonoBehaviour<BattleUi>.Instance.SetTutorialRectMask(-256, -364, 128, 356);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockMenu(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockBattleAuto(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockBattleSpeed(true);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 0);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 1);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 2);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 3);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 4);
            // Plain assignment, so this replaces any earlier tap handler instead of adding to it.
            SingletonMonoBehaviour<BattleUi>.Instance.OnTouchScreenEvent = () => {
                SingletonMonoBehaviour<BattleUi>.Instance.CloseDialogRoutine();
            };
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialDialog(true);
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText01, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<GameManager>.Instance.Pause(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 0);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(false);
                // Subscribed only after the dialog closes, so hits landed while the game was
                // paused cannot move the tutorial on.
                SingletonMonoBehaviour<GameManager>.Instance.Enemy.OnHurtEvent += TutorialOnHurtEvent;
            }));
            yield break;
        }

        /**
         * @brief OnClickWeapon00.
         * <P>
         * @par 説明
         * OnClickWeapon00.
         */
        public void OnClickWeapon00() {
            // While the player is in auto mode, manual weapon taps are ignored; slots 0 to 4 all
            // follow this same pattern.
            if (!SingletonMonoBehaviour<GameManager>.Instance.Player.AutoMode) {
                SingletonMonoBehaviour<GameManager>.Instance.Player.UseItem(0);
            }
        }

        /**
         * @brief OnClickWeapon01.
         * <P>
         * @par 説明
         * OnClickWeapon01.
         */
        public void OnClickWeapon01() {
            if (!SingletonMonoBehaviour<GameManager>.Instance.Player.AutoMode) {
                SingletonMonoBehaviour<GameManager>.Instance.Player.UseItem(1);
                // At step 4 the sword dialog has just left slot 1 as the only unblocked weapon.
                // The enemy then throws slot 1 as well and the collide explanation starts, moving
                // to step 5.
                if (isTutorail && this.tutorialStep == 4) {
                    SingletonMonoBehaviour<GameManager>.Instance.Enemy.UseItem(1);
                    StartCoroutine(TutorialExplainCollide());
                }
            }
        }

        /**
         * @brief OnClickWeapon02.
         * <P>
         * @par 説明
         * OnClickWeapon02.
         */
        public void OnClickWeapon02() {
            if (!SingletonMonoBehaviour<GameManager>.Instance.Player.AutoMode) {
                SingletonMonoBehaviour<GameManager>.Instance.Player.UseItem(2);
            }
        }

        /**
         * @brief OnClickWeapon03.
         * <P>
         * @par 説明
         * OnClickWeapon03.
         */
        public void OnClickWeapon03() {
            if (!SingletonMonoBehaviour<GameManager>.Instance.Player.AutoMode) {
                SingletonMonoBehaviour<GameManager>.Instance.Player.UseItem(3);
            }
        }

        /**
         * @brief OnClickWeapon04.
         * <P>
         * @par 説明
         * OnClickWeapon04.
         */
        public void OnClickWeapon04() {
            if (!SingletonMonoBehaviour<GameManager>.Instance.Player.AutoMode) {
                SingletonMonoBehaviour<GameManager>.Instance.Player.UseItem(4);
            }
        }

        /**
         * @brief OnClickAutoButton.
         * <P>
         * @par 説明
         * OnClickAutoButton.
         */
        public void OnClickAutoButton() {
            SingletonMonoBehaviour<GameManager>.Instance.ChangeAutoBattle();
        }

        /**
         * @brief OnClickBattleSpeedButton.
         * <P>
         * @par 説明
         * OnClickBattleSpeedButton.
         */
        public void OnClickBattleSpeedButton() {
            SingletonMonoBehaviour<GameManager>.Instance.ChangeFastBattle();
        }

        /**
         * @brief OnClickMenuButton.
         * <P>
         * @par 説明
         * OnClickMenuButton.
         */
        public void OnClickMenuButton() {
            // Pauses before the dialog opens, so the battle stays frozen until OnCloseDialog runs.
            this.battlePaused = true;
            SingletonMonoBehaviour<GameManager>.Instance.Pause(this.battlePaused);
            string message = string.Empty;
            if (!isArena) {
                message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.BtlText006, Singleton<LanguageManager>.Instance.Current);
            } else {
                message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.Arena090, Singleton<LanguageManager>.Instance.Current);
            }
            StartCoroutine(OpenDialogRoutine(message, dialogType: DialogPanel.Type.YesNo, closeEvent: this.OnCloseDialog));
        }

        /// <summary>
        /// Yes saves the current data and changes to Home, or to Arena in arena mode, releasing the
        /// previous assets and audio. No clears battlePaused and resumes the game.
        /// </summary>
        private void OnCloseDialog(bool isOk) {
            if (isOk) {
                SingletonMonoBehaviour<GameManager>.Instance.SaveCurrentData();
                if (!isArena) {
                    SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Home, FadeId.Black, destroyPrevAssets: true, destroyPrevAudios: true);
                } else {
                    SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Arena, FadeId.Black, destroyPrevAssets: true, destroyPrevAudios: true);
                }
            } else {
                this.battlePaused = false;
                SingletonMonoBehaviour<GameManager>.Instance.Pause(this.battlePaused);
            }
        }

        /// <summary>
        /// Wraps SimpleDialog with Normal size and the decide and cancel sound effects, and passes
        /// on the caller's close callback.
        /// </summary>
        private IEnumerator OpenDialogRoutine(string message, Vector3? offsetPosition = null, DialogPanel.Type dialogType = DialogPanel.Type.OK, Action<bool> closeEvent = null) {
            yield return StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, dialogType, DialogPanel.Size.Normal, offsetPosition, SeId.SE01_Decide, SeId.SE02_Cancel, closeEvent));
        }

        /// <summary>
        /// Removes itself before doing anything else, so only the enemy's first hurt after the
        /// first dialog moves the tutorial on. The damage value is not used.
        /// </summary>
        private void TutorialOnHurtEvent(int damage) {
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(true);
            SingletonMonoBehaviour<GameManager>.Instance.Enemy.OnHurtEvent -= TutorialOnHurtEvent;
            StartCoroutine(TutorialOnHurtEventCoroutine());
        }

        private IEnumerator TutorialOnHurtEventCoroutine() {
            // Waits 0.3 seconds before showing the next dialog; the overall button block set just
            // before stays on during the wait.
            yield return new WaitForSeconds(0.3f);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            this.tutorialStep++;
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialDialog(true);
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText02, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                TutorialExplainBp();
            }));
        }

        /// <summary>
        /// Third step. It moves the mask to another area and shows the third guide text. Closing it
        /// leads straight to the sword step.
        /// </summary>
        private void TutorialExplainBp() {
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(true);
            SingletonMonoBehaviour<BattleUi>.Instance.SetTutorialRectMask(38, -93, 230, 76);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText03, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                TutorialThrowSword();
            }));
        }

        /// <summary>
        /// Fourth step, which leaves tutorialStep at 4. Closing the dialog lifts the overall block
        /// but keeps slot 0 blocked and unblocks slot 1, so the only weapon the player can use is
        /// the one OnClickWeapon01 watches.
        /// </summary>
        private void TutorialThrowSword() {
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(true);
            SingletonMonoBehaviour<BattleUi>.Instance.SetTutorialRectMask(-128, -364, 128, 356);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText04, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(true, 0);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 1);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(false);
            }));
        }

        /// <summary>
        /// Blocks all buttons at once, then waits 0.925 seconds before showing the collide dialog
        /// (step 5).
        /// </summary>
        private IEnumerator TutorialExplainCollide() {
            SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(true);
            yield return new WaitForSeconds(0.925f);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText05, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                TutorialExplainWeaponTrail();
            }));
        }

        /// <summary>
        /// Sixth step. It fades in the trail explanation panel once and plays the fade in reverse
        /// when the dialog closes.
        /// </summary>
        private void TutorialExplainWeaponTrail() {
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(true);
            SingletonMonoBehaviour<BattleUi>.Instance.SetTutorialRectMask(38, -93, 230, 76);
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            uTweener tweenDisplay = uTweenCanvasGroupAlpha.Begin(SingletonMonoBehaviour<BattleUi>.Instance.TutorialExplainTrail.gameObject, 0f, 1f, 0.5f, 0f);
            tweenDisplay.style = uTweener.Style.Once;
            tweenDisplay.PlayForward();
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText06, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                tweenDisplay.PlayReverse();
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockAll(false);
                // Unblocks slots 0, 1 and 2 only; slots 3 and 4 keep the block set in
                // StartTutorial.
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 0);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 1);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableButtonBlockWeapon(false, 2);
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTutorialRectMask(false);
                // The final dialog is tied to the enemy's defeat, which may come after any number
                // of free throws.
                SingletonMonoBehaviour<GameManager>.Instance.Enemy.OnDefeatedEvent += TutorialExplainDrop;
            }));
        }

        /// <summary>
        /// Unsubscribes first, so a later defeat event cannot show the drop dialog again. This is
        /// step 7, and closing the dialog marks the tutorial as finished in GameManager.
        /// </summary>
        private void TutorialExplainDrop() {
            SingletonMonoBehaviour<GameManager>.Instance.Enemy.OnDefeatedEvent -= TutorialExplainDrop;
            SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(true);
            this.tutorialStep++;
            string message = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.GuideText07, Singleton<LanguageManager>.Instance.Current);
            StartCoroutine(SingletonMonoBehaviour<BattleUi>.Instance.OpenDialogRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3(0, 569), (bool isOK) => {
                SingletonMonoBehaviour<GameManager>.Instance.FinishedTutorial();
                SingletonMonoBehaviour<BattleUi>.Instance.EnableTouchScreen(false);
            }));
        }
    }
}
