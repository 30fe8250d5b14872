/*
 * Pages through a list of tutorial strings. setTutrialText opens the panel at page 0, and each
 * tutrialButton tap moves one page on. Specific page numbers move a highlight mask and show or
 * hide the job panel. The panel closes once the page moves past the last string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALTETOEngine;
using JALTETODevTools;
using CalviVio;

namespace PRIVEREL
{
    public class CharacterTutorialPanel : CalviVio.SingletonMonoBehaviour<CharacterTutorialPanel>
    {
        //シーンを開始せるのに必要なもの。
        [SerializeField]
        private GameObject TutrialPanel;

        [SerializeField]
        private Text TutrialText;

        [SerializeField]
        private TutorialRectMask TutrialMask;

        private List<string> tutrialTextList = new List<string>();

        /// <summary>
        /// Public page index; setTutrialText resets it to 0 and tutrialButton advances it.
        /// </summary>
        public int TutrialPage = 0;

        void Start(){

        }

         void Update()
        {
        }

         public void setTutrialText(List<string> _tutrialText){
            TutrialPage = 0;
            TutrialPanel.gameObject.SetActive(true);
            TutrialMask.gameObject.SetActive(false);
            tutrialTextList = _tutrialText;
            // An empty list makes this index out of range and throws.
            TutrialText.text =  tutrialTextList[TutrialPage];
        }

         /// <summary>
         /// Only hides the panel; SceneCharacter calls this when the tutorial was already shown.
         /// </summary>
         public void setTutrialPanelActive(){
            TutrialPanel.gameObject.SetActive(false);
        }

        public void tutrialButton(){
            SoundManager.PlaySe(SeId.SE01_Decide);
            TutrialPage++;
            // With six strings (indexes 0 to 5), the sixth tap sets the page to 6, and 6 > 5
            // closes the panel.
            if(TutrialPage  >  tutrialTextList.Count -1 ){
                TutrialPanel.gameObject.SetActive(false);
            }else{
                TutrialText.text = tutrialTextList[TutrialPage];
            }
           // This switch runs after the close check, keyed on the page just reached, even on a tap
           // that closed the panel. Page 1 shows the mask, 2 hides it and opens the job panel, 3
           // closes the job panel and shows the mask again, and 4 and 5 only move it. Pages
           // outside 1 to 5 leave the mask as it is.
           switch (TutrialPage)
            {
             case 1:
                TutrialMask.gameObject.SetActive(true);
                TutrialMask.SetRect(-180, 220, 220,360);
                break;
             case 2:
                TutrialMask.gameObject.SetActive(false); 
                CharacterJobPanel.Instance._characterjobPanel.SetActive(true);
                break;
             case 3:
                TutrialMask.SetRect(140,390, 360,98);
                TutrialMask.gameObject.SetActive(true); 
                CharacterJobPanel.Instance._characterjobPanel.SetActive(false);
                break;
             case 4:
                TutrialMask.SetRect(0,0,600,100);
                break;
             case 5:
                TutrialMask.SetRect(0,-220,600,290);
                break;
            }
        }
    }

}
