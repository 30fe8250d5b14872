/*
 * Holds the job entries set in the inspector. Start clears every pick marker and shows it again
 * only on the entry whose job is the current one. It then shows each entry's lock panel while that
 * entry's release-stage area is still closed. jobListDispInit loads each entry's Spine graphic.
 * Entries call charaPickDelete when a job is chosen, so that only the chosen entry is marked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using JALTETOEngine;
using JALTETODevTools;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// DataSetロード（API？）-> ほぼRoutine終了 -> Start(判定など) -> DataSetロードされたら -> 再構築(グラフィック・テキストを含む) -> ゲーム遊べる！
    /// <summary>
    public class CharacterJobSelectList : CalviVio.SingletonMonoBehaviour<CharacterJobSelectList>
    {
        [SerializeField]
        private List<CharacterSelectJob> CharaSelectList = new List<CharacterSelectJob>();


        void Start(){
            //画面を立ち上げる=>pick削除=>現在の職業にpick追加
             charaPickDelete();
             foreach(CharacterSelectJob CharaPanel in CharaSelectList){
                if(CharaPanel._jobType == GameDataJob.GetCurrentJob()){
                    CharaPanel._jobPick.gameObject.SetActive(true);
                }
            }
            DispRelease();
        }

        public void jobListDispInit(){
            foreach(CharacterSelectJob CharaPanel in CharaSelectList){
                 CharaPanel.DispSelectJobPanel();
            }
        }

        public void DispRelease (){
            foreach(CharacterSelectJob CharaPanel in CharaSelectList){
                // An open area hides the lock panel and a closed one shows it, so each entry's
                // lock state follows GameDataQuest.
                if( judgeReleaceStage(CharaPanel.releaseStage)){
                    CharaPanel.releasePanel.SetActive(false);
                }else{
                    CharaPanel.releasePanel.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns exactly the result of GameDataQuest.IsOpenArea for the stage.
        /// </summary>
        public bool judgeReleaceStage (int releaseStage){
            if(GameDataQuest.IsOpenArea(releaseStage)){
                return true;
            }
            return false;
        }

         public void charaPickDelete(){
             foreach(CharacterSelectJob CharaPanel in CharaSelectList){
                CharaPanel._jobPick.gameObject.SetActive(false);
            }
        }

    }
}
