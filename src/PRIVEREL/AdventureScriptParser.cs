/*
 * Runs each adventure script command by looking up its commandId and starting the matching
 * routine. That routine reads the command's parameters, using defaults when they are missing, and
 * forwards the work to the main panel, the fade manager or the sound manager. SceneAdventure
 * assigns ExecuteCommandRoutine as the engine's command handler. Each command routine is waited on
 * here, so ExecuteCommandRoutine finishes only after that command's work, such as a message
 * waiting for a tap, is done.
 */
using System;
using System.Collections;
using CalviVio;
using PRIVEREL;
using UnityEngine;
using USNAP;

namespace PRIVEREL
{
    /// <summary>
    /// 各コマンドのロジックを実装
    /// </summary>
    public class AdventureScriptParser : SingletonMonoBehaviour<AdventureScriptParser>
    {
        /// <summary>
        /// 各コマンドのコルーチンを実行 
        /// </summary>
        public IEnumerator ExecuteCommandRoutine(AdventureCommand command)
        {
            var commandData = command.commandData;

            // An id with no case does nothing, and the routine only yields the single frame at the
            // end.
            switch (commandData.commandId)
            {
                case "wait":
                    yield return StartCoroutine(WaitCommandRoutine(command));
                    break;
                case "load_background":
                    yield return StartCoroutine(LoadBackgroundImageRoutine(command));
                    break;
                case "load_character":
                    yield return StartCoroutine(LoadCharacterCommandRoutine(command));
                    break;
                case "load_object":
                    yield return StartCoroutine(LoadObjectCommandRoutine(command));
                    break;
                case "character_set":
                    yield return StartCoroutine(CharacterSetCommandRoutine(command));
                    break;
                case "character_name":
                    yield return StartCoroutine(CharacterNameCommandRoutine(command));
                    break;
                case "message":
                    yield return StartCoroutine(MessageCommandRoutine(command));
                    break;
                case "fade_in":
                    // The second argument chooses the fade direction for FadeCommandRoutine and is
                    // read only by its switch.
                    yield return StartCoroutine(FadeCommandRoutine(command, "fadein"));
                    break;
                case "fade_out":
                    yield return StartCoroutine(FadeCommandRoutine(command, "fadeout"));
                    break;
                case "character_in":
                    // For character commands, the second argument is the animation state name
                    // played on the chosen root's animator.
                    yield return StartCoroutine(CharacterInOutCommandRoutine(command, "in"));
                    break;
                case "character_out":
                    yield return StartCoroutine(CharacterInOutCommandRoutine(command, "out"));
                    break;
                case "object_animation":
                    yield return StartCoroutine(ObjectAnimationCommandRoutine(command));
                    break;
                case "character_fadein":
                    yield return StartCoroutine(CharacterInOutCommandRoutine(command, "in_fade"));
                    break;
                case "character_fadeout":
                    yield return StartCoroutine(CharacterInOutCommandRoutine(command, "out_fade"));
                    break;
                case "screen_animation":
                    yield return StartCoroutine(ScreenAnimationAndWaitCommandRoutine(command));
                    break;
                case "screen_effect":
                    yield return StartCoroutine(ScreenEffectCommandRoutine(command));
                    break;
                case "bgm_load":
                    yield return StartCoroutine(BgmLoadCommandRoutine(command));
                    break;
                case "bgm_play":
                    yield return StartCoroutine(BgmPlayCommandRoutine(command));
                    break;
                case "bgm_stop":
                    yield return StartCoroutine(BgmStopCommandRoutine(command));
                    break;
                case "se_play":
                    yield return StartCoroutine(SePlayCommandRoutine(command));
                    break;
            }
            // Every command, known or not, takes at least one extra frame before it completes.
            yield return 0;
        }

        /// <summary>
        /// WAIT 設定された時間だけwaitをかける
        /// </summary>
        public IEnumerator WaitCommandRoutine(AdventureCommand command)
        {
            // A missing time gives 0, and the routine resumes after the shortest wait
            // WaitForSeconds allows.
            var time = command.FindParameterFloat("time", 0f);
            yield return new WaitForSeconds(time);
        }

        /// <summary>
        /// キャラクターレイヤーにオブジェクトを配置する
        /// </summary>
        public IEnumerator LoadObjectCommandRoutine(AdventureCommand command)
        {
            // The index is what ObjectAnimationCommandRoutine later uses to find this prop. The id
            // picks the prefab from the panel's table.
            var index = command.FindParameterInteger("index", 0);
            var type = command.FindParameterString("id", string.Empty);
            var position = command.FindParameterString("position", string.Empty);
            yield return StartCoroutine(AdventureMainPanel.Instance.LoadObjectRoutine(index, type, position));
        }

        /// <summary>
        /// キャラクターレイヤーにキャラクターを配置する
        /// </summary>
        public IEnumerator LoadCharacterCommandRoutine(AdventureCommand command)
        {
            // The index is the key that later character_set, character_name and message commands
            // use for this character.
            var index = command.FindParameterInteger("index", 0);
            var type = command.FindParameterString("type", string.Empty);
            var id = command.FindParameterInteger("id", 0);
            var position = command.FindParameterString("position", string.Empty);
            yield return StartCoroutine(AdventureMainPanel.Instance.LoadCharacterRoutine(index, type, id, position));
        }

        /// <summary>
        /// キャラクターの位置を移動させる
        /// </summary>
        public IEnumerator CharacterSetCommandRoutine(AdventureCommand command)
        {
            var index = command.FindParameterInteger("index", 0);
            var position = command.FindParameterString("position", string.Empty);
            // The index must belong to a character loaded earlier by load_character.
            AdventureMainPanel.Instance.SetCharacterPosition(index, position);
            yield return 0;
        }

        /// <summary>
        /// キャラクター名を設定する
        /// </summary>
        public IEnumerator CharacterNameCommandRoutine(AdventureCommand command)
        {
            var index = command.FindParameterInteger("index", 0);
            // The name comes from the command's localized text, not from a parameter, so it
            // follows the current language.
            var characterName = command.GetLocalizedText();
            AdventureMainPanel.Instance.SetCharacterName(index, characterName);
            yield return 0;
        }

        /// <summary>
        /// 背景画像をロードする
        /// </summary>
        public IEnumerator LoadBackgroundImageRoutine(AdventureCommand command)
        {
            var type = command.FindParameterString("type", string.Empty);
            var index = command.FindParameterInteger("id", 0);

            // "simple" gives a plain black background and ignores id. Any other type, including a
            // missing one, loads the background for area id.
            if (type == "simple")
            {
                AdventureMainPanel.Instance.SetBackgroundSimple();
            }
            else
            {
                yield return StartCoroutine(
                    AdventureMainPanel.Instance.LoadBackgroundImageRoutine(index));
            }
            yield return 0;
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        public IEnumerator MessageCommandRoutine(AdventureCommand command)
        {
            var index = command.FindParameterInteger("index", 0);
            var messageSpeed = AdventureMainPanel.DefaultMessageSpeed;
            var message = command.GetLocalizedText();
            // The key is checked first because the fallback of FindParameterFloat is 0, not the
            // default speed. With no speed key the value stays 0.05, and with speed 0.1 it becomes
            // 0.1.
            if (command.ExistParameterKey("speed"))
            {
                messageSpeed = command.FindParameterFloat("speed", 0f);
            }

            // Finishes only after the player has tapped past the fully shown message.
            yield return StartCoroutine(AdventureMainPanel.Instance.ShowMessageRoutine(message, index, messageSpeed));
        }

        /// <summary>
        /// フェードイン/フェードアウト
        /// </summary>
        public IEnumerator FadeCommandRoutine(AdventureCommand command, string fadeType)
        {
            // A missing speed gives 1 and a missing type gives the empty string. Both are passed
            // to the fade controller as they are.
            var speed = command.FindParameterFloat("speed", 1f);
            var fadeId = command.FindParameterString("type", string.Empty);
            // The fade animation is chosen before the fade starts, so the chosen one is used for
            // this fade.
            AdventureFadeManager.Instance.controller.SetFadeAnime(fadeId);

            switch (fadeType)
            {
                case "fadein":
                    yield return StartCoroutine(AdventureFadeManager.Instance.controller.FadeInRoutine(speed));
                    break;
                case "fadeout":
                    yield return StartCoroutine(AdventureFadeManager.Instance.controller.FadeOutRoutine(speed));
                    break;
            }
            yield return 0;
        }

        /// <summary>
        /// キャラクターを画面外へ移動させる
        /// </summary>
        public IEnumerator CharacterInOutCommandRoutine(AdventureCommand command, string animationName)
        {
            // The position names a root ("left" or "right"), not a character. The animation
            // therefore moves whichever character that root holds at the time.
            var position = command.FindParameterString("position", string.Empty);
            yield return StartCoroutine(
                AdventureMainPanel.Instance.CharacterTranslateAnimationRoutine(position, animationName));
        }

        /// <summary>
        /// オブジェクトのアニメーション再生
        /// </summary>
        public IEnumerator ObjectAnimationCommandRoutine(AdventureCommand command)
        {
            var objectIndex = command.FindParameterInteger("index", 0);
            var position = command.FindParameterString("position", string.Empty);
            var animationName = command.FindParameterString("anime", string.Empty);
            // An empty position plays the animation without moving the prop to another root.
            yield return StartCoroutine(AdventureMainPanel.Instance.ObjectAnimationRoutine(objectIndex, position, animationName));
        }

        /// <summary>
        /// 画面アニメーション再生
        /// </summary>
        public IEnumerator ScreenAnimationAndWaitCommandRoutine(AdventureCommand command)
        {
            // Here the id parameter is the animation name that the screen effect plays.
            var animationName = command.FindParameterString("id", string.Empty);
            yield return StartCoroutine(AdventureMainPanel.Instance.ScreenAnimationAndWaitRoutine(animationName));
        }

        /// <summary>
        /// 画面エフェクト再生
        /// </summary>
        public IEnumerator ScreenEffectCommandRoutine(AdventureCommand command)
        {
            var id = command.FindParameterString("id", string.Empty);
            yield return StartCoroutine(AdventureMainPanel.Instance.ScreenEffectRoutine(id));
        }

        /// <summary>
        /// BGMをロードする
        /// </summary>
        public IEnumerator BgmLoadCommandRoutine(AdventureCommand command)
        {
            var bgmName = command.FindParameterString("id", string.Empty);
            // Loads the named BGM. A later bgm_play command with the same id plays it.
            yield return StartCoroutine(SoundManager.Instance.LoadAACBgmRoutine(bgmName));
        }

        /// <summary>
        /// BGMを再生する
        /// </summary>
        public IEnumerator BgmPlayCommandRoutine(AdventureCommand command)
        {
            var bgmName = command.FindParameterString("id", string.Empty);
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // BgmId member, including the empty default.
            var bgmID = (BgmId)Enum.Parse(typeof(BgmId), bgmName);
            SoundManager.PlayBgm(bgmID, false);
            yield return 0;
        }

        /// <summary>
        /// BGMを停止する
        /// </summary>
        public IEnumerator BgmStopCommandRoutine(AdventureCommand command)
        {
            // A missing speed gives 0, which is passed to StopBgm.
            var speed = command.FindParameterFloat("speed", 0f);
            SoundManager.StopBgm(speed);
            yield return 0;
        }

        /// <summary>
        /// SEを再生する
        /// </summary>
        public IEnumerator SePlayCommandRoutine(AdventureCommand command)
        {
            var seName = command.FindParameterString("id", string.Empty);
            // Like bgm_play, this parses the id as an exact SeId member name, and an unknown or
            // empty name throws.
            var seID = (SeId)Enum.Parse(typeof(SeId), seName);
            SoundManager.PlaySe(seID);
            yield return 0;
        }
    }
}
