/*
 * Runs the adventure screen, which shows a left and a right character slot, loaded props, a
 * background and a message box. Script commands call the panel's flow methods, mostly as
 * coroutines. Characters are kept in a list keyed by characterIndex. A character is cloned from a
 * hidden template the first time it is loaded, hidden again after loading, and shown only once
 * SetCharacterPosition hands it to a root, which holds at most one character at a time. A
 * character index must be loaded before SetCharacterPosition or SetCharacterName use it, because
 * both read the found entry without a null check. Screen taps only set a flag, which
 * ShowMessageRoutine polls while it prints and then waits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalviVio;
using PRIVEREL;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using USNAP;

namespace PRIVEREL
{
    /// <summary>
    /// アドベンチャー画面に配置されているキャラクターのレイヤー管理
    /// </summary>
    public class AdventureCharacterRoot : MonoBehaviour
    {
        /// <summary>
        /// 差し換えるキャラクターのモーション一覧が設定されているアニメーター
        /// </summary>
        [SerializeField] private Animator _animator;

        public Animator animator { get { return _animator; } }

        /// <summary>
        /// 子のキャラクターが設定されるルートTransform
        /// </summary>
        [SerializeField] private Transform _rootTransform;

        public Transform rootTransform { get { return _rootTransform; } }

        /// <summary>
        /// キャラクター
        /// </summary>
        private AdventureCharacter _character = null;

        /// <summary>
        /// セリフの話者であるかを登録
        /// </summary>
        public void SetTalkerCharacter(bool isCharacterTalk)
        {
            // The talker is drawn at full colour and a non-talker is tinted gray. A root with no
            // child character ignores the call.
            if(_character != null) _character.skeletonGraphic.color = isCharacterTalk ? Color.white : Color.gray;
        }

        /// <summary>
        /// 子キャラクターを差し換える
        /// </summary>
        public void ChangeChildCharacter(AdventureCharacter character)
        {
            // The character it replaces is hidden but not destroyed, so it can be shown again
            // later by index; the same character set again stays shown.
            if (_character != null && _character != character) _character.gameObject.SetActive(false);
            // Whatever is passed in becomes the child character, so a null argument would fail on
            // the next line.
            _character = character;
            // Passing false as worldPositionStays keeps the character's local position, rotation
            // and scale, so it takes its placement from the root's transform.
            _character.transform.SetParent(_rootTransform, false);
        }

        /// <summary>
        /// アニメーションを再生する
        /// </summary>
        public IEnumerator PlayAnimationRoutine(string animationName)
        {
            // Yielding one frame after Play lets the animator switch to the new state before
            // WaitForAnimation checks it on layer index 0.
            _animator.Play(animationName);
            yield return 0;
            yield return new WaitForAnimation(animator, 0);
        }

        public AdventureCharacter character { get { return _character; } }

        /// <summary>
        /// 指定のキャラクターが登録されているか
        /// </summary>
        public bool ExistCharacter(AdventureCharacter checkChara)
        {
            // An empty root answers false for every argument, including null.
            // GetAdventureCharacterPosition relies on this when it is given an unknown index.
            if (_character == null) return false;
            return _character == checkChara;
        }

        /// <summary>
        /// 子キャラクターの登録を外す
        /// </summary>
        public void ReleaseChildCharacter(AdventureCharacter checkChara)
        {
            // This only drops the reference. The character object stays active and parented under
            // this root until another root takes it.
            if (ExistCharacter(checkChara)) _character = null;
        }
    }

    /// <summary>
    /// アドベンチャー画面制御
    /// </summary>
    public class AdventureMainPanel : SingletonMonoBehaviour<AdventureMainPanel>
    {
        /// <summary>
        /// 文字送りモーション画面効果
        /// </summary>
        [SerializeField] private AdventureScreenEffect _screenEffect;

        /// <summary>
        /// キャラクターひな形
        /// </summary>
        [SerializeField] private AdventureCharacter _templateCharacter;

        /// <summary>
        /// 左寄りキャラクターRoot
        /// </summary>
        [SerializeField] private AdventureCharacterRoot _characterRootLeft;

        /// <summary>
        /// 右寄りキャラクターRoot
        /// </summary>
        [SerializeField] private AdventureCharacterRoot _characterRootRight;

        /// <summary>
        /// メッセージ一文字送りコンポーネント
        /// </summary>
        [SerializeField] private TextSending _messageText;

        /// <summary>
        /// 背景画像
        /// </summary>
        [SerializeField] private Image _backgroundImage;

        /// <summary>
        /// キャラクターのネームプレート
        /// </summary>
        [SerializeField] private GameObject _characterNameplate;

        /// <summary>
        /// キャラクターのネームプレート文字列
        /// </summary>
        [SerializeField] private Text _characterNameplateText;

        /// <summary>
        /// 文字送り終了を表すアイコン
        /// </summary>
        [SerializeField] private GameObject _pageFeedObject;

        /// <summary>
        /// 登場するキャラクター一覧
        /// </summary>
        private List<AdventureCharacter> _characters = new List<AdventureCharacter>();

        /// <summary>
        /// 登場するオブジェクト一覧
        /// </summary>
        private List<AdventureObject> _objects = new List<AdventureObject>();

        /// <summary>
        /// 画面がタップされたことを示すフラグ
        /// </summary>
        private bool _isPanelTouched = false;

        /// <summary>
        /// 画面タップに対応するコールバック
        /// </summary>
        private Action _onTapScreen = () => { };

        /// <summary>
        /// The empty lambda in the field lets OnTapScreen run before any setter is called. Each set
        /// replaces the earlier callback instead of adding to it.
        /// </summary>
        public Action onTapScreen { set { _onTapScreen = value; } }

        /// <summary>
        /// スキップボタンに対応するコールバック
        /// </summary>
        private Action _onTapSkipButton = () => { };

        /// <summary>
        /// This works like onTapScreen. SceneAdventure sets it so that the skip button can end the
        /// scene.
        /// </summary>
        public Action onTapSkipButton { set { _onTapSkipButton = value; } }

        /// <summary>
        /// Puts the panel into its idle state before any command runs. The page-feed icon and the
        /// nameplate are hidden, the message is cleared, and each printed character plays the
        /// story-text sound effect.
        /// </summary>
        public void AwakeSingleton()
        {
            _pageFeedObject.SetActive(false);

            _messageText.Clear();
            _messageText.characterPrintCallback = () => SoundManager.PlaySe(SeId.SE04_StoryText);

            _characterNameplate.SetActive(false);

            // The template stays inactive and is used only as the source for Instantiate in
            // LoadCharacterRoutine, which activates its own clones.
            _templateCharacter.gameObject.SetActive(false);
        }

        /// <summary>
        /// Used as the sendTime of the text sender when a message command has no speed parameter.
        /// </summary>
        public const float DefaultMessageSpeed = 0.05f;

        /// <summary>
        /// 画面タップ時に呼び出されるコールバック
        /// </summary>
        public void OnTapScreen()
        {
            _onTapScreen();
            _isPanelTouched = true;
        }

        /// <summary>
        /// スキップボタンタップ時に呼び出されるコールバック
        /// </summary>
        public void OnTapSkipButton()
        {
            _onTapSkipButton();
        }

        /// <summary>
        /// 背景画像をシンプルなものにする
        /// </summary>
        public void SetBackgroundSimple()
        {
            // A UI Image with no sprite draws a solid fill of its colour, so the background
            // becomes plain black. LoadBackgroundImageRoutine sets the colour back to white.
            _backgroundImage.sprite = null;
            _backgroundImage.color = Color.black;
        }

        /// <summary>
        /// 登録されたキャラクター情報を返す
        /// </summary>
        public AdventureCharacter GetAdventureCharacter(int index)
        {
            // Returns the first character whose index matches, or null when none does. Indices
            // stay unique because LoadCharacterRoutine reuses an existing entry instead of adding
            // a second one.
            return _characters.Find(x => x.characterIndex == index);
        }

        /// <summary>
        /// 指定IndexのキャラがどのRootでの表示であるか
        /// </summary>
        public string GetAdventureCharacterPosition(int index)
        {
            // Stays empty when the index is not loaded, or is loaded but not currently held by
            // either root.
            var position = string.Empty;
            var character = GetAdventureCharacter(index);
            if (_characterRootLeft.ExistCharacter(character))
            {
                position = "left";
            }
            else if (_characterRootRight.ExistCharacter(character))
            {
                position = "right";
            }
            return position;
        }

        /// <summary>
        /// キャラクターRootを取得する
        /// </summary>
        public AdventureCharacterRoot GetCharacterRoot(string position)
        {
            AdventureCharacterRoot characterRoot = null;
            // Any string other than "left" or "right", including the empty default of a missing
            // parameter, gives null.
            switch (position)
            {
                case "left":
                    characterRoot = _characterRootLeft;
                    break;
                case "right":
                    characterRoot = _characterRootRight;
                    break;
            }
            return characterRoot;
        }

        #region フロー用メソッド

        /// <summary>
        /// キャラクターの位置を変更する
        /// </summary>
        public void SetCharacterPosition(int charaIndex, string position)
        {
            // Find returns null for an index that was never loaded, so the next line requires
            // LoadCharacterRoutine to have run for charaIndex.
            var character = _characters.Find(x => x.characterIndex == charaIndex);
            character.gameObject.SetActive(true);

            var root = GetCharacterRoot(position);
            // A character moved to the other side is no longer held by the root it left.
            (root == _characterRootLeft ? _characterRootRight : _characterRootLeft).ReleaseChildCharacter(character);
            // ChangeChildCharacter hides the character that the target root held before. For
            // example, setting character 2 to "left" while character 1 is there hides character 1.
            root.ChangeChildCharacter(character);
        }

        /// <summary>
        /// キャラクター名を設定する
        /// </summary>
        public void SetCharacterName(int charaIndex, string characterName)
        {
            var character = _characters.Find(x => x.characterIndex == charaIndex);
            // The name is read only when the next message for this index calls ShowNameplate, so a
            // name set in the middle of a message shows on the following one.
            character.characterName = characterName;
        }

        /// <summary>
        /// キャラ名を表示する
        /// </summary>
        public void ShowNameplate(int index)
        {
            var chara = GetAdventureCharacter(index);
            // An index that matches no loaded character hides the nameplate and clears its text,
            // and the message is then shown without a name.
            if (chara != null)
            {
                _characterNameplate.SetActive(true);
                _characterNameplateText.text = chara.characterName;
            }
            else
            {
                _characterNameplate.SetActive(false);
                _characterNameplateText.text = string.Empty;
            }
        }

        /// <summary>
        /// 発言キャラクターを変更する
        /// </summary>
        public void SetTalkCharacter(int index)
        {
            var chara = GetAdventureCharacter(index);
            // With no matching character, both sides are grayed.
            if (chara == null)
            {
                _characterRootLeft.SetTalkerCharacter(false);
                _characterRootRight.SetTalkerCharacter(false);
            }
            else
            {
                var position = GetAdventureCharacterPosition(index);
                if (position == "left")
                {
                    _characterRootLeft.SetTalkerCharacter(true);
                    _characterRootRight.SetTalkerCharacter(false);
                }
                else if (position == "right")
                {
                    _characterRootLeft.SetTalkerCharacter(false);
                    _characterRootRight.SetTalkerCharacter(true);
                }
                else
                {
                    _characterRootLeft.SetTalkerCharacter(false);
                    _characterRootRight.SetTalkerCharacter(false);
                }
            }
        }

        /// <summary>
        /// 背景を設定する
        /// </summary>
        public IEnumerator LoadBackgroundImageRoutine(int areaId)
        {
            // The area id is mapped to an asset name, the bundle is loaded, and then the sprite is
            // taken from it under that name.
            var namedata = LocalAssetbundleManager.Instance.GetBattleBackgroundNameData(areaId);
            yield return StartCoroutine(LocalAssetbundleManager.Instance.LoadBattleBackgroundRoutine(namedata));
            // Resets the black tint left by SetBackgroundSimple so the loaded sprite shows in its
            // own colours.
            _backgroundImage.color = Color.white;
            _backgroundImage.sprite = LocalAssetbundleManager.Instance.GetResource<Sprite>(namedata, string.Empty);
            yield return 0;
        }

        #region 小道具

        /// <summary>
        /// 小道具をロードする
        /// </summary>
        public IEnumerator LoadObjectRoutine(int objectIndex, string id, string position)
        {
            // The table holds only "weapon". Any other id matches nothing, and the routine ends
            // without loading anything or yielding.
            var objectPaths = new[]
            {
                new { id = "weapon", path = "AdventureObject/AdventureObjectWeapon" },
            };
            var objectPath = objectPaths.Where(x => x.id == id).FirstOrDefault();
            if (objectPath != null)
            {
                var prefab = Resources.Load<GameObject>(objectPath.path);
                // The prefab is instantiated at the scene root, and only the AdventureObject found
                // in it or its children is moved under the chosen root.
                var go = Instantiate(prefab);
                var adventureObject = go.GetComponentInChildren<AdventureObject>();
                var root = this.GetCharacterRoot(position);
                // Parenting to the root's rootTransform makes the prop follow that side's
                // animator. The scale is reset to one so the new parent does not resize it.
                adventureObject.transform.SetParent(root.rootTransform, false);
                adventureObject.transform.localScale = Vector3.one;
                adventureObject.Setup(objectIndex);
                // ObjectAnimationRoutine later finds entries in this list by their index property.
                _objects.Add(adventureObject);
                yield return 0;
            }
        }

        #endregion

        /// <summary>
        /// キャラクターをロードする
        /// </summary>
        public IEnumerator LoadCharacterRoutine(int charaIndex, string charaType, int charaId, string position)
        {
            // A repeated load with the same index reuses the existing clone and only reloads its
            // content.
            var character = _characters.Find(x => x.characterIndex == charaIndex);
            var root = GetCharacterRoot(position);

            // キャラクター未登録
            if (character == null)
            {
                character = Instantiate(_templateCharacter);
                // Each clone is parented next to the template, so it starts in the template's
                // hierarchy until SetCharacterPosition moves it under a root.
                character.transform.SetParent(_templateCharacter.transform.parent, false);
                _characters.Add(character);
            }

            // キャラロード
            character.gameObject.SetActive(true);
            yield return StartCoroutine(character.LoadRoutine(charaIndex, charaType, charaId));
            character.gameObject.SetActive(false);
            yield return 0;
        }

        /// <summary>
        /// メッセージ送りを表示
        /// </summary>
        public IEnumerator ShowMessageRoutine(string message, int index, float messageSpeed = DefaultMessageSpeed)
        {
            // Clearing the flag first drops any tap made before this message started.
            _isPanelTouched = false;
            _pageFeedObject.SetActive(false);
            // The nameplate and the talker highlight are set before printing, so both change
            // together with the new text.
            ShowNameplate(index);
            SetTalkCharacter(index);
            
            _messageText.Clear();
            _messageText.SetText(message, null);
            _messageText.sendTime = messageSpeed;
            // Polls every 0.1 seconds; a tap while the text is printing shows the whole text at
            // once, or is dropped if the text ended on its own, and needs a second tap to continue.
            while (true)
            {
                // The end of printing is checked before the tap. A message that finished on its
                // own therefore wins over a tap in the same poll, and that tap is discarded.
                if (_messageText.isEndSending)
                {
                    _isPanelTouched = false;
                    break;
                }
                if (_isPanelTouched)
                {
                    _messageText.ForceDisplay();
                    _isPanelTouched = false;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }

            // メッセージ送り終わった
            _pageFeedObject.SetActive(true);
            while (true)
            {
                // The flag is left true when this loop exits, and the next ShowMessageRoutine
                // clears it at its start.
                if (_isPanelTouched)
                {
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            yield return 0;
        }

        /// <summary>
        /// キャラクターを画面外へ移動させる
        /// </summary>
        public IEnumerator CharacterTranslateAnimationRoutine(string position, string animationName)
        {
            var root = GetCharacterRoot(position);
            // The animation runs on the root's animator, so it moves whichever character or prop
            // that root holds. A 0.1 second pause follows once it finishes.
            yield return StartCoroutine(root.PlayAnimationRoutine(animationName));
            yield return new WaitForSeconds(0.1f);
        }

        /// <summary>
        /// 小道具移動/アニメーション再生
        /// </summary>
        public IEnumerator ObjectAnimationRoutine(int index, string position, string animationName)
        {
            var adventureObject = _objects.Find(x => x.index == index);
            // An unknown object index ends the routine at once, with no move and no animation.
            if (adventureObject == null) yield break;
            // An empty position keeps the prop under its current root and only plays the
            // animation.
            if (!string.IsNullOrEmpty(position))
            {
                var root = GetCharacterRoot(position);
                adventureObject.transform.SetParent(root.rootTransform, false);
            }

            // アニメーション再生
            yield return StartCoroutine(adventureObject.PlayAnimationRoutine(animationName));
        }

        /// <summary>
        /// 画面アニメーション再生
        /// </summary>
        public IEnumerator ScreenAnimationAndWaitRoutine(string animationName)
        {
            // Waits for the screen effect component's animation routine to finish before the
            // command is done.
            yield return StartCoroutine(_screenEffect.PlayAnimationAndWaitRoutine(animationName));
        }

        /// <summary>
        /// 画面エフェクトを再生する
        /// </summary>
        public IEnumerator ScreenEffectRoutine(string effectId)
        {
            // Waits for the screen effect component's material change routine to finish, using the
            // effect id from the command.
            yield return StartCoroutine(_screenEffect.ChangeMaterialRoutine(effectId));
        }

        #endregion
    }
}
