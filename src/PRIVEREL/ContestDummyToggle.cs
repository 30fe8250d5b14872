/*
 * Drives one cloned contest tab in the arena menu. Every frame it re-evaluates whether the contest
 * is unlocked, updating the parent Toggle's interactability, lock panel and texts. It then picks
 * one of three tab images: locked, selected, or unlocked but not selected. Unlocking compares the
 * shared win count with ArenaMain's start number for this contest, and the world contest also
 * needs an open area. The result is written to GameDataArena, where ArenaMain reads it when
 * choosing a default contest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL
{
    public class ContestDummyToggle : MonoBehaviour
    {
        [SerializeField]
        int _ArenaID;
        [SerializeField]
        bool _ArenaRelease;
        [SerializeField]
        Text _ContestNameText;
        [SerializeField]
        Text _RockContestNameText;
        [SerializeField]
        private GameObject ReleaseTextContest;
        [SerializeField]
        private GameObject RockTextContest;
        [SerializeField]
        private RemunerationPanel RemunerationTogglePanel;
        [SerializeField]
        private GameObject ContestKeyPanel;
        Toggle CompParent;
        [SerializeField]
        public int[] ImageChanger = new int[(int)ContestType.MaxContest];
        /// <summary>
        /// The last state drawn; it starts at 0, so the first update always assigns a sprite.
        /// </summary>
        public int[] BefImageChanger = new int[(int)ContestType.MaxContest];
        [SerializeField]
        private Image ContestPaneltex;
        List<Image> ContestPanelList = new List<Image>();

        public int ArenaID()
        {
            return _ArenaID;
        }
        public bool ArenaRelease()
        {
            return _ArenaRelease;
        }

        public void Start()
        {
        }

        public void setup(int ArenaID , string Name)
        {
            _ArenaID = ArenaID;
            _ContestNameText.text = Name;
            _RockContestNameText.text = Name;
        }
        public void Update()
        {
            judgeContestRelease();
            ReturnSelectContentState();
        }
        
        void ReturnSelectContentState()
        {
            ImageChanger[ArenaID()] = 0;
            if (!_ArenaRelease)
            {
                ImageChanger[ArenaID()] = 3;
            }
            else
            {
                if (_ArenaID == Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest)
                {
                    ImageChanger[ArenaID()] = 1;
                }
                else
                {
                    ImageChanger[ArenaID()] = 2;
                }
            }
            TabImageChanger(ImageChanger[ArenaID()]);
        }

        void TabImageChanger(int Imagechange)
        {
            if (Imagechange != BefImageChanger[ArenaID()])
            {
                // Codes 1 to 3 map to contestImage entries 0 to 2, so ContestPanel needs at least
                // three sprites.
                ContestPaneltex.sprite = SingletonMonoBehaviour<ContestPanel>.Instance.contestImage[Imagechange - 1];
            }
            BefImageChanger[ArenaID()] = Imagechange;
        }
        public void TapToggleContestSelect()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The reward list is rebuilt before the selection changes; the tab image follows on
            // the next Update.
            RemunerationTogglePanel.DeleteList();
            RemunerationTogglePanel.ArenaRemunerationUpdate(ArenaID());
            Singleton<masterDataArenaInfo>.Instance._ArenaSelectContest =  ArenaID();
        }

        public void judgeContestRelease()
        {
            // Looked up on every call; the search includes this GameObject itself.
            CompParent = GetComponentInParent<Toggle>();
            // A contest starting at list position 4 unlocks once the win count reaches 3, that is,
            // once the first three stages are won.
            if (Singleton<masterDataArenaInfo>.Instance._WinoutNum >= SingletonMonoBehaviour<ArenaMain>.Instance._ContestStartStageNum[_ArenaID] - 1 && judgeContestReleaseWorld())
                {
                _ArenaRelease = true;
                CompParent.interactable = true;
                ContestKeyPanel.SetActive(false);
                ReleaseTextContest.SetActive(true);
                RockTextContest.SetActive(false);
            }else
                {
                CompParent.interactable = false;
                ContestKeyPanel.SetActive(true);
                ReleaseTextContest.SetActive(false);
                RockTextContest.SetActive(true);
            }
        }
        public bool judgeContestReleaseWorld()
        {
            // Every contest other than world counts as released, while world needs area 6 open.
            // Either way the result is stored for ArenaMain.HighContestDispSelect.
            if (_ArenaID != (int)ContestType.world)
            {
                GameDataArena.SetArenaRelease(_ArenaID, true);
                return true;
            }
            if (GameDataQuest.IsOpenArea(6))
            {
                GameDataArena.SetArenaRelease(_ArenaID, true);
                return true;
            }
            GameDataArena.SetArenaRelease(_ArenaID, false);
            return false;
        }
    }
}
