/*
 * Shows either the job panel or the character-select button, never both at once. Each tap handler
 * plays the decide sound and then runs a stored delegate. The delegates start as no-ops, so a tap
 * before JobInitUpdate runs only plays the sound. SceneCharacter calls JobInitUpdate while
 * loading, and CharacterTutorialPanel opens and closes _characterjobPanel directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JALTETOEngine;
using JALTETODevTools;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// DataSetロード（API？）-> ほぼRoutine終了 -> Start(判定など) -> DataSetロードされたら -> 再構築(グラフィック・テキストを含む) -> ゲーム遊べる！
    /// <summary>
    public class CharacterJobPanel : CalviVio.SingletonMonoBehaviour<CharacterJobPanel>
    {
        /// <summary>
        /// Empty lambdas rather than null, so Invoke on a tap never meets a missing handler.
        /// </summary>
        private System.Action _onTapOpenButton = () => { };
        
        private System.Action _onTapCloseButton = () => { };

        [SerializeField]
        public GameObject _characterjobPanel; //マスクからみてボタンを押しやすくするため

        [SerializeField]
        public GameObject _charaSelectButton;
        /// <summary>
        /// Write-only setters that let other code replace the handlers installed by JobInitUpdate.
        /// </summary>
        public System.Action onTapOpenButton { set { _onTapOpenButton = value; } }
        public System.Action onTapCloseButton { set { _onTapCloseButton = value; } }


        /// <summary>
        /// Resets to the closed state (panel hidden, select button shown) and installs handlers
        /// that swap the two objects' visibility.
        /// </summary>
        public void JobInitUpdate(){
            _characterjobPanel.SetActive(false);
             _charaSelectButton.SetActive(true);
            _onTapOpenButton = () =>
            {
                _characterjobPanel.SetActive(true);
                _charaSelectButton.SetActive(false);
            };

            _onTapCloseButton = () =>
            {
                _characterjobPanel.SetActive(false);
                _charaSelectButton.SetActive(true);
            };
        }

        public void OnTapOpneButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            _onTapOpenButton.Invoke();
        }

        public void OnTapCloseButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            _onTapCloseButton.Invoke();
        }
    }
}
