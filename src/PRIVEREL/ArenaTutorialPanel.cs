/*
 * Shows a paged tutorial. A caller passes a list of strings, each tap advances one page, and the
 * panel hides after the last page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
    public class ArenaTutorialPanel : SingletonMonoBehaviour<ArenaTutorialPanel>
    {
        [SerializeField]
        private GameObject TutrialPanel;
        [SerializeField]
        private Text TutrialText;

        public int TutrialPage = 0;

        private List<string> tutrialTextList = new List<string>();
        // Use this for initialization
        void Start()
        {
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
            // Keeps the caller's list itself. The list needs at least one entry for the first
            // page.
            tutrialTextList = _tutrialText;
            TutrialText.text = tutrialTextList[TutrialPage];
        }

        public void tutrialButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            TutrialPage++;
            // With three pages, the tap on the last page raises TutrialPage to 3, which exceeds
            // Count - 1 and hides the panel without drawing text.
            if (TutrialPage > tutrialTextList.Count -1)
            {
                TutrialPanel.gameObject.SetActive(false);
                return;
            }
            TutrialText.text = tutrialTextList[TutrialPage];
        }
    }
}
