/*
 * Controls the character screen. LoadResourcesRoutine plays the home music and waits for the
 * common sprite bundle. It then refreshes the top panel, character view, job entry graphics and
 * job panel, wires the navigation between the top, equipment and pet panels, and finally shows the
 * top panel. Start shows the tutorial once, based on a flag in game data, and otherwise hides the
 * tutorial panel. The back button saves game data before returning to the home scene.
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
    public class SceneCharacter : SceneBase
    {
        void Start(){
            // The flag is set as soon as the tutorial starts, so it counts as shown even if the
            // player leaves mid-way. It is written to storage when OnClickBackButton saves.
            if(GameDataManager.Instance.GameData.showCharacterDialog ==  false){
                 StartCoroutine(showCharacterTutorial());
                 GameDataManager.Instance.GameData.showCharacterDialog = true;
             }else{
                 CharacterTutorialPanel.Instance.setTutrialPanelActive();
             }
        }

        /// <summary>
        /// Builds six localized pages in order and hands them to the panel, so the panel closes on
        /// the sixth tap.
        /// </summary>
        public IEnumerator showCharacterTutorial(){
            CharacterTutorialPanel _CharacterTutorialPanel = CharacterTutorialPanel.Instance;

            var tutrial = new List<string>(){
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL1, LanguageManager.Instance.Current),
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL2, LanguageManager.Instance.Current),
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL3, LanguageManager.Instance.Current),
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL4, LanguageManager.Instance.Current),
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL5, LanguageManager.Instance.Current),
                MasterDataText.Instance.GetLocalizedText(TextId.ARENA_TUTRIAL6, LanguageManager.Instance.Current)
            };

            _CharacterTutorialPanel.setTutrialText(tutrial);
            // Waits one frame before the coroutine ends.
            yield return 0;
        }

        /// <summary>
        /// 追加読み込み（メモリに不定期でロードするものはInitではなくこっちに入れる。
        /// Routine終了までは次のシーンに遷移できない。1~2秒以上かかる処理は入れない。）
        /// <summary>
        public override IEnumerator LoadResourcesRoutine()
        {
            SoundManager.PlayBgm(BgmId.Home, restart: false);

            Debug.Log("SceneCharacter.LoadResourcesRoutine");
            // The view refreshes below run only after the common sprite bundle load has finished.
            yield return StartCoroutine(LocalResourceManager.Instance.LoadBundleCommonSprite());

            CharacterTopPanel.Instance.UpdateParameterView();
            CharacterTopPanel.Instance.UpdateEquipmentView();
            CharacterTopPanel.Instance.ResetLayout();
            CharacterView.Instance.startCharacterview();

            // Loads the Spine graphic for every job entry.
            CharacterJobSelectList.Instance.jobListDispInit();
            // Puts the job panel in its closed state and installs its open and close handlers.
            CharacterJobPanel.Instance.JobInitUpdate();


            // A pet slot opens the pet panel by index, and any other item type opens the equipment
            // panel with its type and index. Both play the decide sound first.
            CharacterTopPanel.Instance.onTapEquipment = (CharacterTopEquipmentContent content) =>
            {
                //　装備アイテムが押された時の処理
                if (content.itemType == ItemType.Pet)
                {
                    SoundManager.PlaySe(SeId.SE01_Decide);
                    CharacterPetPanel.Instance.Load(content.index);
                    PanelManager.Instance.ChangeRequest("CharacterPetPanel");
                }
                else
                {
                    SoundManager.PlaySe(SeId.SE01_Decide);
                    CharacterEquipmentPanel.Instance.Load(content.itemType, content.index);
                    PanelManager.Instance.ChangeRequest("CharacterEquipmentPanel");
                }
            };
            // The equipment and pet panels both return to the top panel.
            CharacterEquipmentPanel.Instance.onTapBack = () =>
            {
                PanelManager.Instance.ChangeRequest("CharacterTopPanel");
            };
            CharacterPetPanel.Instance.onTapCloseButton = () =>
            {
                PanelManager.Instance.ChangeRequest("CharacterTopPanel");
            };

            // Done last, so every callback is in place before the top panel is shown.
            PanelManager.Instance.ChangeRequest("CharacterTopPanel");
            yield return 0;
        }

        public void OnClickBackButton()
        {
            SoundManager.PlaySe(SeId.SE02_Cancel);
            // Saving happens before the scene change, which keeps the tutorial flag and any job
            // change.
            GameDataManager.Instance.SaveGameData();

            SceneChanger.Instance.ChangeRequest(SceneId.Home, FadeId.Black);  //ビルド時変更（戻る処理）
        }

    }
}
