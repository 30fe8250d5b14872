/*
 * Drives one row of the achievement list: it measures the player's progress toward one achievement
 * tier, shows that progress, and hands out the reward when the row's button is tapped. The owning
 * list fills the public fields (ID, rank, conditions, reward kind and amount) and then calls
 * setup, which labels the reward and runs UpdateList. UpdateList asks AchivementClearJudge whether
 * the goal is met and AchivementProgress for the current count, and ChangeButtonSprite then picks
 * one of three visual states from the saved clear flags. A tap runs OnTapGetItem, which records
 * the clear flag, grants money or medals, saves, and calls the list's rebuild callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
    public class AchivementEmploy : MonoBehaviour
    {

        /// <summary>
        /// One-based ID: the saved clear-flag array is indexed with AchivementID - 1, so ID 1 reads
        /// element 0.
        /// </summary>
        public int AchivementID;
        /// <summary>
        /// Chooses which progress source AchivementProgress and AchivementClearJudge read; it is
        /// set from the int passed to setup or JudgeSetUp.
        /// </summary>
        AchiveKind Achivementkind;

        [SerializeField]
        GameObject AchivementEmployPanel;

        [SerializeField]
        public Text AchivementContent;

        /// <summary>
        /// For job-based kinds, and for the arena lookup, this is the target id plus one: rank 3
        /// looks up job id 2.
        /// </summary>
        public int AchivementRank;

        /// <summary>
        /// The threshold that the progress value must reach or pass (&gt;=) for the tier to count
        /// as met.
        /// </summary>
        public int AchivementConditions;

        [SerializeField]
        public Text Achivement;
        public string AchivementItemString;
        /// <summary>
        /// Reward kind: 0 pays money, and any other value pays medals (see GetAchivementItem).
        /// </summary>
        public int AchivementItem;
        public int AchivementNum;

        //Button
        [SerializeField]
        public Button AchivementEmployButton;

        [SerializeField]
        Sprite[] AchivementButotnSprite = new Sprite[3];

        [SerializeField]
        public GameObject AchivementButtonPanel;
        private Image ButtonImage;

        public bool AchivementButtonDisp;
        /// <summary>
        /// Sort key read by the list: 1 for claimable, 0 for in progress, -1 for claimed; higher
        /// values sort to the top.
        /// </summary>
        public int AchivementSortDisp;

        [SerializeField]
        Text AchivementCurrentStatus;

        [SerializeField]
        Text AchivementProgresStatus;

        /// <summary>
        /// The last progress value from AchivementProgress; -1 means the kind has no countable
        /// progress.
        /// </summary>
        int _statusNum;

        /// <summary>
        /// The list's rebuild callback, run after a reward is claimed.
        /// </summary>
        System.Action SetAchivementUpdate;


        /// <summary>
        /// AchivementItem and AchivementNum must already be set, because the reward label and text
        /// are built from them here; ID, rank and conditions are also needed by UpdateList.
        /// </summary>
        public void setup(AchivementEmploy setupitem, int kind, System.Action setAction)
        {
            Achivementkind = (AchiveKind)kind;
            //報酬系のセット
            AchivementItemString = setEmployString();
            Achivement.text = AchivementItemString + " : " + AchivementNum;
            SetAchivementUpdate = setAction;

            UpdateList();
        }

        /// <summary>
        /// Picks the localized reward name using the same AchivementItem test as GetAchivementItem,
        /// so the label matches what is paid.
        /// </summary>
        private string setEmployString()
        {

            string returnstring;

            if (AchivementItem == 0)
            {
                returnstring = MasterDataText.Instance.GetLocalizedText(8309, (LanguageColumnId)LanguageManager.Instance.Current);
            }
            else
            {
                returnstring = MasterDataText.Instance.GetLocalizedText(40012, (LanguageColumnId)LanguageManager.Instance.Current);
            }

            return returnstring;
        }


        //進捗の更新をするメソッド
        public void UpdateList()
        {
            // UpdateList sets the sort key to 1 or 0 here, but ChangeButtonSprite overwrites it
            // right after, and a claimed row ends at -1.
            AchivementButtonDisp = AchivementClearJudge();
            AchivementSortDisp = (AchivementButtonDisp == true) ? 1 : 0;

            _statusNum = AchivementProgress();

            ChangeButtonSprite();

            // Kinds with no count (Character, area, arena, or a job that is not found) show a
            // fixed "0 / 1"; otherwise, for example, progress 3 with conditions 10 shows "3 / 10".
            if (_statusNum == -1)
            {
                AchivementCurrentStatus.text = "0 / 1";
            }
            else
            {
                AchivementCurrentStatus.text = _statusNum + " / " + AchivementConditions;

            }
        }

        /// <summary>
        /// Chooses among three states. Not claimed and met: the claim button shows and the progress
        /// text hides. Not claimed and not met: the button hides and the progress text shows.
        /// Claimed: both hide. The saved clear flag decides claimed, and AchivementButtonDisp
        /// decides met.
        /// </summary>
        public void ChangeButtonSprite()
        {
            //画像の取得
            ButtonImage = AchivementButtonPanel.GetComponent<Image>();

            if (!GameDataAchivement._getAchivementClear()[AchivementID - 1])
            {
                //達成してないが条件を満たしている
                if (AchivementButtonDisp)
                {
                    ButtonChanger(true, false, 0, 1, MasterDataText.Instance.GetLocalizedText(1030003, (LanguageColumnId)LanguageManager.Instance.Current));

                }
                //何も起ランしていない状態
                else
                {
                    ButtonChanger(false, true, 1, 0, MasterDataText.Instance.GetLocalizedText(1030002, (LanguageColumnId)LanguageManager.Instance.Current));
                }
            }

            //達成後
            if (GameDataAchivement._getAchivementClear()[AchivementID - 1])
            {
                ButtonChanger(false, false, 2, -1, MasterDataText.Instance.GetLocalizedText(1030004, (LanguageColumnId)LanguageManager.Instance.Current));
            }
        }


        /// <summary>
        /// Applies one state: the button and progress-text visibility, the background sprite, the
        /// sort key and the status caption.
        /// </summary>
        public void ButtonChanger(bool ButtonFlag, bool CurrentFlag, int spriteSet, int SortNumber, string AchiveText)
        {
            //達成できると受け取るボタンを表示
            AchivementEmployButton.gameObject.SetActive(ButtonFlag);

            //現在の進捗を表示する
            AchivementCurrentStatus.gameObject.SetActive(CurrentFlag);

            //背景の色を変える
            ButtonImage.sprite = AchivementButotnSprite[spriteSet];

            //達成ボタンを押せるのを一番上に表示するための格納   達成済み
            AchivementSortDisp = SortNumber;

            //進捗に表示する文字列を変える
            AchivementProgresStatus.text = AchiveText;
        }

        /// <summary>
        /// Returns the raw counter for the current kind, with no comparison to the threshold; -1
        /// marks kinds that have no countable value here.
        /// </summary>
        public int AchivementProgress()
        {
            //進捗確認
            GameData currentdata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            // The job id is the rank minus one; the result is null when the player has no status
            // entry for that job.
            JobStatus jobStatus = currentdata.jobs.Find(x => (int)x.jobId == AchivementRank - 1);

            switch (Achivementkind)
            {
                //プレイヤーレベルの取得
                case AchiveKind.Level:
                    return GameDataPlayer.GetPlayerLevelData().level;

                //キャラゲット
                case AchiveKind.Character:
                    return -1;

                //キャラレベルアップ勢
                case AchiveKind.CharaLv:

                    // When the job entry is missing it returns -1, so the row shows "0 / 1"
                    // instead of reading a skill level.
                    return (jobStatus == null) ? -1 : GameDataJob.GetJobSkillLevel((Job)AchivementRank - 1);

                //そのモードだけクリア
                case AchiveKind.CrearNormal:
                    return GetQuestClear(Difficulty.Normal);

                case AchiveKind.CrearHard:
                    return GetQuestClear(Difficulty.Hard);

                case AchiveKind.CrearExtra:
                    return GetQuestClear(Difficulty.VeryHard);

                case AchiveKind.CrearArea:
                    return -1;

                //ゲーム進行系のデータがあるもの
                case AchiveKind.CrearQuest:
                    return currentdata.AchivementProgresses.AchivementQuestClearNum;


                case AchiveKind.MonsterCrush:
                    return currentdata.AchivementProgresses.AchivementMonsterCrushNum;


                case AchiveKind.Money:
                    return currentdata.AchivementProgresses.AchivementMoneyNum;


                //武器系の参照
                case AchiveKind.Knife:
                    // The first argument selects the row of the weapon-acquired grid: 0, 1 and 2
                    // match Knife, Sword and Axe here and the index order in the Lv and Throw
                    // arrays below.
                    return GetWeaponKind(0, currentdata.AchivementProgresses.AchivementWeaponGet);

                case AchiveKind.Sword:
                    return GetWeaponKind(1, currentdata.AchivementProgresses.AchivementWeaponGet);

                case AchiveKind.Axe:
                    return GetWeaponKind(2, currentdata.AchivementProgresses.AchivementWeaponGet);

                case AchiveKind.Armor:
                    return GetArmorKind(currentdata.AchivementProgresses.AchivementArmorGet);


                //きつい奴　　その武器をnに上げたらとか、そもそもつくらなそうなもの


                case AchiveKind.KnifeLv:
                    return currentdata.AchivementProgresses.AchivementWeaponLevelUp[0];

                case AchiveKind.SwordLv:
                    return currentdata.AchivementProgresses.AchivementWeaponLevelUp[1];

                case AchiveKind.AxeLv:
                    return currentdata.AchivementProgresses.AchivementWeaponLevelUp[2];

                case AchiveKind.ArmorLv:
                    return currentdata.AchivementProgresses.AchivementArmorLevelUp;


                case AchiveKind.Upgrade:
                    return currentdata.AchivementProgresses.AchivementUpGrade;


                case AchiveKind.Evolution:
                    return currentdata.AchivementProgresses.AchivementEvolution;

                case AchiveKind.ThrowKnife:
                    return currentdata.AchivementProgresses.AchivementThrow[0];

                case AchiveKind.ThrowSword:
                    return currentdata.AchivementProgresses.AchivementThrow[1];

                case AchiveKind.ThrowAxe:
                    return currentdata.AchivementProgresses.AchivementThrow[2];


                case AchiveKind.Arena:
                    return -1;

                case AchiveKind.Pet:
                    return GetPetKind(currentdata.pets);

                case AchiveKind.PetLv:
                    return GetPetKindLv(currentdata.pets);

                // Kinds not listed here report 0 progress.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Mirrors AchivementProgress case by case but compares against AchivementConditions. It
        /// also gives real answers for the kinds that report -1 there: Character uses the job's
        /// opened flag, CrearArea checks one quest, and Arena reads a win count.
        /// </summary>
        public bool AchivementClearJudge()
        {
            GameData currentdata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            JobStatus jobStatus = currentdata.jobs.Find(x => (int)x.jobId == AchivementRank - 1);
            ArenaProgress arenaStatus = currentdata.arenaProgresses.Find(x => x.arenaId == AchivementRank - 1);

            switch (Achivementkind)
            {
                //プレイヤーレベルの取得
                case AchiveKind.Level:
                    return (GameDataPlayer.GetPlayerLevelData().level >= AchivementConditions) ? true : false ;

                //キャラゲット
                case AchiveKind.Character:
                    return (jobStatus == null) ? false : jobStatus.opened;

                //キャラレベルアップ勢
                case AchiveKind.CharaLv:
                    // A job the player does not have is never met, even at a threshold of 0.
                    return (jobStatus == null) ? false : (GameDataJob.GetJobSkillLevel((Job)AchivementRank - 1) >= AchivementConditions) ? true : false ;

                //そのモードだけクリア
                case AchiveKind.CrearNormal:
                    return (GetQuestClear(Difficulty.Normal) >= AchivementConditions) ? true : false;

                case AchiveKind.CrearHard:
                    return (GetQuestClear(Difficulty.Hard) >= AchivementConditions) ? true : false;

                case AchiveKind.CrearExtra:
                    return (GetQuestClear(Difficulty.VeryHard) >= AchivementConditions) ? true : false;

                case AchiveKind.CrearArea:
                    return GetAreaClearJudge(AchivementConditions);

                //ゲーム進行系のデータがあるもの
                case AchiveKind.CrearQuest:
                    return (currentdata.AchivementProgresses.AchivementQuestClearNum >= AchivementConditions) ? true : false;


                case AchiveKind.MonsterCrush:
                   
                    return (currentdata.AchivementProgresses.AchivementMonsterCrushNum >= AchivementConditions) ? true : false;

                case AchiveKind.Money:
                    return (currentdata.AchivementProgresses.AchivementMoneyNum >= AchivementConditions) ? true : false;


                //武器系の参照
                case AchiveKind.Knife:
                    return (GetWeaponKind(0, currentdata.AchivementProgresses.AchivementWeaponGet) >= AchivementConditions) ? true : false;

                case AchiveKind.Sword:
                    return (GetWeaponKind(1, currentdata.AchivementProgresses.AchivementWeaponGet) >= AchivementConditions) ? true : false;

                case AchiveKind.Axe:
                    return (GetWeaponKind(2, currentdata.AchivementProgresses.AchivementWeaponGet) >= AchivementConditions) ? true : false;

                case AchiveKind.Armor:
                    return (GetArmorKind(currentdata.AchivementProgresses.AchivementArmorGet) >= AchivementConditions) ? true : false;

                //きつい奴　　その武器をnに上げたらとか、そもそもつくらなそうなもの

                case AchiveKind.KnifeLv:
                    return (currentdata.AchivementProgresses.AchivementWeaponLevelUp[0] >= AchivementConditions) ? true : false;

                case AchiveKind.SwordLv:
                    return (currentdata.AchivementProgresses.AchivementWeaponLevelUp[1] >= AchivementConditions) ? true : false;

                case AchiveKind.AxeLv:
                    return (currentdata.AchivementProgresses.AchivementWeaponLevelUp[2] >= AchivementConditions) ? true : false;

                case AchiveKind.ArmorLv:
                    return (currentdata.AchivementProgresses.AchivementArmorLevelUp >= AchivementConditions) ? true : false;

                case AchiveKind.Upgrade:
                    return (currentdata.AchivementProgresses.AchivementUpGrade >= AchivementConditions) ? true : false;

                case AchiveKind.Evolution:
                    return (currentdata.AchivementProgresses.AchivementEvolution >= AchivementConditions) ? true : false;

                case AchiveKind.ThrowKnife:
                    return (currentdata.AchivementProgresses.AchivementThrow[0] >= AchivementConditions) ? true : false;

                case AchiveKind.ThrowSword:
                    return (currentdata.AchivementProgresses.AchivementThrow[1] >= AchivementConditions) ? true : false;

                case AchiveKind.ThrowAxe:
                    return (currentdata.AchivementProgresses.AchivementThrow[2] >= AchivementConditions) ? true : false;


                case AchiveKind.Arena:
                    // The win count is loaded first so that _WinoutNum is current before it is
                    // compared.
                    CalviVio.Singleton<masterDataArenaInfo>.Instance.LoadWInOutNum();
                    return (CalviVio.Singleton<masterDataArenaInfo>.Instance._WinoutNum >= AchivementConditions) ? true : false;

                case AchiveKind.Pet:
                    return (GetPetKind(currentdata.pets) >= AchivementConditions) ? true : false;

                case AchiveKind.PetLv:
                    return (GetPetKindLv(currentdata.pets) >= AchivementConditions) ? true : false;

                default:
                    return false;
            }
        }


        /// <summary>
        /// Counts the true entries in row kind, columns 0 to 29; the grid needs at least 30
        /// columns. For example, 4 true entries in row 1 give 4 for Sword.
        /// </summary>
        public int GetWeaponKind(int kind, bool[,] weapon)
        {
            int TrueCount = 0;

            for(int i = 0; i < 30; i++)
            {
                if (weapon[kind, i])
                {
                    TrueCount++;
                }
            }

            return TrueCount;
        }

        /// <summary>
        /// Same count over a flat array, which needs at least 30 entries.
        /// </summary>
        public int GetArmorKind(bool[] Armor)
        {
            int TrueCount = 0;

            for (int i = 0; i < 30; i++)
            {
                if (Armor[i])
                {
                    TrueCount++;
                }
            }

            return TrueCount;
        }

        /// <summary>
        /// An empty pet list gives 0.
        /// </summary>
        public int GetPetKind(List<PetStatus> pets)
        {
            int TrueCount = 0;

            for (int i = 0; i < pets.Count; i++)
            {
                if (pets[i].unlocked)
                {
                    TrueCount++;
                }
            }

            return TrueCount;
        }


        /// <summary>
        /// Counts the pets whose level field equals exactly 9; a higher or lower value is not
        /// counted.
        /// </summary>
        public int GetPetKindLv(List<PetStatus> pets)
        {
            int TrueCount = 0;

            for (int i = 0; i < pets.Count; i++)
            {
                //レベル10になったらデータが作られるようにして解決済み
                if (pets[i].level == 9)
                {
                    TrueCount++;
                }
            }

            return TrueCount;
        }


        /// <summary>
        /// Conditions is used as an area id here, not as a count: the tier is met when dungeon 5 of
        /// that area is cleared on Normal.
        /// </summary>
        public bool GetAreaClearJudge(int Conditions)
        {
            //一番最後のエリアの一番最後のダンジョンがノーマルでクリア済み
            QuestStatus status = GameDataQuest.GetQuestStatus(Conditions,5,Difficulty.Normal);

            return (status == QuestStatus.Cleared) ? true : false;
        }



        public void OnTapEvent()
        {
            // The coroutine runs on this row's own MonoBehaviour, so the list rebuild at its end
            // also ends this coroutine.
            StartCoroutine(OnTapGetItem());
        }




        /// <summary>
        /// The flag is set and saved only after the dialog closes, together with the reward.
        /// </summary>
        public IEnumerator OnTapGetItem()
        {
            // Waits until the player closes the OK dialog; nothing is recorded before that.
            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(GetItemString(), DialogPanel.Type.OK, DialogPanel.Size.Normal, null) );

            SoundManager.PlaySe(SeId.SE01_Decide);

            // Sets the flag before the save so that the clear and the reward persist together.
            GameDataAchivement._setAchivementClear((AchivementID -1), true);

            //ゲームデータの報酬を受け取って
            GetAchivementItem();

            // The save follows both the flag and the reward, so a save cannot hold only one of
            // them.
            CalviVio.Singleton<GameDataManager>.Instance.SaveGameData();

            //リストを更新しないと新規項目が見つからない
            SetAchivementUpdate();
        }


        /// <summary>
        /// Pays AchivementNum through the money routine when AchivementItem is 0; otherwise it adds
        /// straight to the medal count on the current game data.
        /// </summary>
        public void GetAchivementItem()
        {
            //達成条件の報酬になる itemかmoney
            if (AchivementItem == 0)
            {
                CalviVio.Singleton<GameDataManager>.Instance.IncreaceMoney(AchivementNum);
            }
            else
            {
                //medalは武器に使用
                GameData currentdata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
                currentdata.medal += AchivementNum;
            }
        }


        public string GetItemString()
        {
            // Builds the dialog text as the reward name, "×", the amount and a localized suffix,
            // for example name×500 plus the suffix.
            return AchivementItemString + "×" + AchivementNum + MasterDataText.Instance.GetLocalizedText(1030005, (LanguageColumnId)LanguageManager.Instance.Current);
        }

        /// <summary>
        /// Counts the dungeons cleared at the given difficulty across the master dungeon list;
        /// dungeons in areas that are not open are skipped before their status is read.
        /// </summary>
        public int GetQuestClear(Difficulty difficulty)
        {
            int ClearCount = 0;

            List<DungeonData> dungeonDatas = MasterDataDungeon.Instance.GetDungeonDataList(-1);

            foreach (DungeonData dungeon in dungeonDatas)
            {
                if (!GameDataQuest.IsOpenArea(dungeon.areaId)) continue;

                //クリア判定
                if (GameDataQuest.GetQuestStatus(dungeon.areaId, dungeon.dungeonId, difficulty) == QuestStatus.Cleared)
                {
                    ClearCount++;
                }
            }
            return ClearCount;
        }

        /// <summary>
        /// Copies only the judging inputs (ID, kind, conditions, rank) and touches no UI, so
        /// AchivementClearJudge can run on an instance that never went through setup.
        /// </summary>
        public void JudgeSetUp(AchivementEmploy setupitem, int kind)
        {
            AchivementID = setupitem.AchivementID;
            Achivementkind = (AchiveKind)kind;
            AchivementConditions = setupitem.AchivementConditions;
            AchivementRank = setupitem.AchivementRank;        
        }

    }
}
