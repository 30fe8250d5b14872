/*
 * Builds the arena contest tabs when the panel starts: one clone of a template toggle for each
 * ContestList entry, each given its index as arena id and a localized name. It also holds the tab
 * sprites that ContestDummyToggle reads through the singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
    public class ContestPanel : SingletonMonoBehaviour<ContestPanel>
    {
        [SerializeField]
        private Toggle DummyToggle;
        ContestDummyToggle DummyToggleComp;
        public List<Toggle> ContestList = new List<Toggle>();
        [SerializeField]
        List<Sprite> _contestImage = new List<Sprite>();
        public List<Sprite> contestImage { get { return _contestImage; } }
        // Use this for initialization
        void Start()
        {
            ContestLoad();
        }
        public void ContestLoad()
        {
            int contestIndex = 0;
            // Clamps the clear count into range before any tab compares progress.
            SingletonMonoBehaviour<ArenaMain>.Instance._setStageClear();
            foreach (var item in ContestList)
            {

                var cloneContestToggle = GameObject.Instantiate(DummyToggle);
                DummyToggleComp = cloneContestToggle.gameObject.GetComponent<ContestDummyToggle>();
                cloneContestToggle.gameObject.SetActive(true);
                cloneContestToggle.transform.SetParent(DummyToggle.transform.parent, false);
                // Index n becomes the arena id and uses name text 7002 + n. The index also selects
                // ArenaMain's start number for that contest.
                DummyToggleComp.setup(contestIndex, Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)(7002 + contestIndex), (LanguageColumnId)Singleton<LanguageManager>.Instance.Current));
                DummyToggleComp.judgeContestRelease();
                contestIndex++;
            }
            // The template is hidden only after all clones are made, so the clones start active.
            DummyToggle.gameObject.SetActive(false);
        }
    }
}
