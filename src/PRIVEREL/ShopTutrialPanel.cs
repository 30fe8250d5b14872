/*
 * Paged tutorial overlay. setTutrialText opens the panel at page 0 of the given list. Each
 * tutrialButton tap plays the decide sound and moves forward one page, and the panel hides after
 * the last page. The list must hold at least one entry, because page 0 is read at once.
 */
using UnityEngine;
using CalviVio;
using System.Collections.Generic;

namespace PRIVEREL
{
    public class ShopTutrialPanel : SingletonMonoBehaviour<ShopTutrialPanel>
    {

        [SerializeField]
        private GameObject TutrialPanel;

        [SerializeField]
        private UnityEngine.UI.Text TutrialText;

        public int TutrialPage = 0;

        private List<string> tutrialTextList = new List<string>();

        // Use this for initialization
        void Start()
        {
            // Start hides the panel, so a setTutrialText call that comes before Start would be
            // hidden again.
            TutrialPanel.gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void setTutrialText(List<string> _tutrialText)
        {
            TutrialPage = 0;
            TutrialPanel.gameObject.SetActive(true);
            // The list is kept by reference, not copied.
            tutrialTextList = _tutrialText;

            TutrialText.text = tutrialTextList[TutrialPage];
        }

        public void tutrialButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            TutrialPage++;

            if (TutrialPage > tutrialTextList.Count - 1)
            {
                TutrialPanel.gameObject.SetActive(false);
            }
            else
            {
                TutrialText.text = tutrialTextList[TutrialPage];
            }
        }
    }
}
