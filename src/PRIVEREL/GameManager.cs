/*
 * Runs one battle scene between the player character and one enemy, with the equipped pets
 * helping. An entry coroutine (InitGameNormalBattle or InitGameArenaBattle) stores the encounter
 * or arena list and runs InitGame, which builds the player, the monster, the pets, the weapon
 * pools, the background and the slot buttons. StartGame then plays the entry tweens and sets
 * started, after which Update advances characters, thrown weapons, pet projectiles and UI every
 * frame, scaled by gameTimeScale, until one side's HP reaches zero. Then FinishedGame, or
 * NextBattle in the arena while opponents remain, fades out projectiles and plays the result
 * before Win or Lose requests a scene change. SetArenaMode and EnableTutorial must be called
 * before InitGame, because the player, monster and background setup branch on those flags.
 */
#pragma warning disable 414
namespace PRIVEREL {
    using System;
    using System.Collections;
	using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Spine.Unity;
    using AssetBundles;
    using CalviVio;
    using uTools;

    /// <summary>
    /// Game manager.
    /// </summary>
    public class GameManager : SingletonMonoBehaviour<GameManager> {

        /// <summary>
        /// Shared prefab for every thrown weapon; InitPlayerPool and InitMonsterPool pool 10
        /// instances of it per weapon id, for the player's and the enemy's weapon slots alike.
        /// </summary>
        [SerializeField] private GameObject weaponPrefab;
        [SerializeField] private GameObject petPrefab;
        /// <summary>
        /// Pooled under key 0 in InitPlayerPool; Update and FadeOutWeapons push spent pet
        /// projectiles back into that pool.
        /// </summary>
        [SerializeField] private GameObject petProjectilePrefab;
        [SerializeField] private Transform playerPos;
        [SerializeField] private Transform enemyPos;

        [SerializeField] private CharacterBase player;
        [SerializeField] private CharacterBase enemy;
        /// <summary>
        /// StartGame slides this root 12 units left together with the player, so all pet slots move
        /// as one group.
        /// </summary>
        [SerializeField] private Transform petPositionRoot;
        /// <summary>
        /// Indexed by petId - 1 in InitPet and StartGame, so pet ids must run from 1 up to the
        /// array length.
        /// </summary>
        [SerializeField] private Transform[] petPositions;

        [SerializeField] private BattleStartAnimation startAnimation;
        [SerializeField] private BattleEndAnimation endAnimation;
        [SerializeField] private BattleNumberAnimation numberAnimation;
        [SerializeField] private LevelUpAnimation levelUpAnimation;

        /// <summary>
        /// Captured from the enemy's local position in InitMonster. NextBattle puts the enemy back
        /// here before calling InitMonster again, so the value stays the same across arena rounds.
        /// </summary>
        private Vector3 monsterStartPos;
        /// <summary>
        /// Always monsterStartPos plus 12 on x; the entry tweens move the enemy from the start
        /// position to this one.
        /// </summary>
        private Vector3 monsterBattlePos;

        /// <summary>
        /// Multiplies Time.deltaTime in Update and FadeOutWeapons: 1 for normal speed, 2 for fast
        /// battle, 0 while paused.
        /// </summary>
        private float gameTimeScale = 1.0f;
        /// <summary>
        /// Holds the scale in use when Pause(true) zeroed it, so Pause(false) can restore it.
        /// </summary>
        private float gameTimeScaleBuff = 1.0f;
        private bool isTutorial = false;
        private bool finishedTutorial = false;
        /// <summary>
        /// Set by StartGame and StartNextBattle; Update does nothing until it is true.
        /// </summary>
        private bool started = false;
        private bool paused = false;
        /// <summary>
        /// Set by Update once a side's HP is zero. From then on Update only runs UpdateEndedBattle,
        /// so the end handling starts once per battle; StartNextBattle clears it for the next arena
        /// round.
        /// </summary>
        private bool ended = false;
        /// <summary>
        /// True only when the player's HP reached zero; FinishedGame reads it to choose the lose
        /// path over the win path.
        /// </summary>
        private bool retire = false;
        private bool isArena = false;
        private bool battleAuto = false;
        private bool battleFast = false;

        /// <summary>
        /// Used only outside the arena, for the monster stats, the gold, the drop and the
        /// experience given in Win.
        /// </summary>
        private DungeonEncounterData encountData = null;
        /// <summary>
        /// Snapshot taken at the start of InitGame; Win compares its level with the level after
        /// experience is added to detect a level-up.
        /// </summary>
        private PlayerLevelData levelData;

        /// <summary>
        /// Kept parallel to petList: InitPet appends to both together, and StartGame reads the id
        /// at the same index as the pet.
        /// </summary>
        private List<int> petIdList = new List<int>();
        private List<Pet> petList = new List<Pet>();

        /// <summary>
        /// Maps a slot index to that weapon's BP cost after the accessory rate. InitGame fills it
        /// only for weapon slots, and UpdateUI looks up each weapon slot by index every frame.
        /// </summary>
        private Dictionary<int, int> weaponConsumeBpDic = new Dictionary<int, int>();

        // -----------------
        // for Arena
        private List<ArenaData> arenaData;
        /// <summary>
        /// Starts at 1 and grows by one in NextBattle; numberAnimation shows it at the start of
        /// each arena round.
        /// </summary>
        private int battleNumber = 1;

        /// <summary>
        /// These flags are read once during InitGame and InitMonster and pushed to the characters
        /// through the Set methods, so changing them mid-battle has no effect until the next init.
        /// </summary>
        public static bool PlayerInvinsible = false; //デバッグ用
        public static bool PlayerInstantDeath = false; //デバッグ用
        public static bool MonsterInvinsible = false; //デバッグ用
        public static bool MonsterInstantDeath = false; //デバッグ用
        public static bool MonsterDoesntAttack = false; //デバッグ用
        public Transform PlayerPos
        {
            get
            {
                return this.playerPos;
            }
        }
        public Transform EnemyPos
        {
            get
            {
                return this.enemyPos;
            }
        }

        /// <summary>
        /// 自プレイヤーをゲッタ
        /// </summary>
        /// <value>The player.</value>
        public CharacterBase Player
        {
            get
            {
                return this.player;
            }
        }

        /// <summary>
        /// 敵プレイヤーをゲッタ
        /// </summary>
        /// <value>The enemy.</value>
        public CharacterBase Enemy
        {
            get
            {
                return this.enemy;
            }
        }

        //---------- MONOBEHAVIOUR ----------

        public void OnEnable()
        {
            // Routes the characters' hurt and heal events to the UI popups. Both characters and
            // BattleUi.Instance must exist by the time this object is enabled.
            this.player.OnHurtEvent += BattleUi.Instance.PopupDamagePlayer;
            this.player.OnHealHpEvent += BattleUi.Instance.PopupHealHpPlayer;
            this.player.OnHealBpEvent += BattleUi.Instance.PopupHealBpPlayer;
            this.enemy.OnHurtEvent += BattleUi.Instance.PopupDamageMonster;
            this.enemy.OnHealHpEvent += BattleUi.Instance.PopupHealHpMonster;
            this.enemy.OnHealBpEvent += BattleUi.Instance.PopupHealBpMonster;
        }

        public void OnDisable()
        {
            // Removes exactly the six handlers added in OnEnable, so repeated enable and disable
            // cycles don't stack duplicate popups.
            this.player.OnHurtEvent -= BattleUi.Instance.PopupDamagePlayer;
            this.player.OnHealHpEvent -= BattleUi.Instance.PopupHealHpPlayer;
            this.player.OnHealBpEvent -= BattleUi.Instance.PopupHealBpPlayer;
            this.enemy.OnHurtEvent -= BattleUi.Instance.PopupDamageMonster;
            this.enemy.OnHealHpEvent -= BattleUi.Instance.PopupHealHpMonster;
            this.enemy.OnHealBpEvent -= BattleUi.Instance.PopupHealBpMonster;
        }

        // ----------------------------------------
        // Private Method
        // ----------------------------------------

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // ゲームを開始していないとき更新しない
            // ゲームポーズの時は更新しない
            if(!this.started || this.paused)
            {
                return;
            }

            // ゲームが終わっているかどうか
            float delta = Time.deltaTime;
            // Fast battle doubles every step: a 0.016 s frame becomes 0.032 s of battle time, and
            // while paused the step would be 0.
            delta = delta * this.gameTimeScale;

            // ゲーム終了後の更新処理
            if(this.ended)
            {
                // After the end only animations, popups and the HP gauge keep moving. No new
                // attacks are processed and no end check runs again.
                this.UpdateEndedBattle(delta);
                return;
            }

            // ゲームを通常更新
            bool playerHpZero = this.player.IsHpZero();
            bool enemyHpZero = this.enemy.IsHpZero();

            this.player.UpdateFrame(delta);
            // Once the player is down, the enemy stops acting, so it can't keep attacking a
            // defeated player.
            if(!playerHpZero)
            {
                this.enemy.UpdateFrame(delta);
            }
            this.UpdateUI(delta);

            this.player.UpdateWeapons(delta);
            this.enemy.UpdateWeapons(delta);

            int petCount = this.petList.Count;
            for(int i = 0; i < petCount; ++i)
            {
                Pet pet = this.petList[i];
                // A pet stops attacking a defeated enemy, but its projectiles already in flight
                // still move and finish.
                if(!enemyHpZero)
                {
                    pet.UpdateFrame(delta);
                }
                pet.UpdateFrameProjectile(delta);

                // Projectiles each pet marked for removal this frame go back to the shared pool.
                int deleteProjectileNum = pet.DeleteProjectiles.Count;
                for(int j = 0; j < deleteProjectileNum; ++j)
                {
                    PetProjectilePool.Instance.Push(pet.DeleteProjectiles[j].gameObject);
                }
            }

            // Thrown weapons that ended this frame are removed only after every update above has
            // run.
            this.player.RemoveWeapons();
            this.enemy.RemoveWeapons();

            // 倒したかどうかで
            // バトルが終わるかどうか
            if(enemyHpZero)
            {
                // Rebuilds the player's max HP from job, level, status-ups and accessories, the
                // same chain InitPlayer uses, so the victory heal is based on the real maximum.
                Job job = GameDataJob.GetCurrentJob();
                PlayerLevelData playerData = GameDataPlayer.GetPlayerLevelData();
                JobParameterData paramData = MasterDataJobParameter.Instance.GetParameterData(job, playerData.level);
                paramData = GameDataStatus.GetSellectJobStatusUp(paramData);
                paramData = AccesaryStatus.Instance.PlayerAccessoryStatusUp(paramData);

                // 勝利スキルで体力回復
                // HealHp pops the heal up itself (OnHealHpEvent).
                float hitPointByBattle = JobSkillStatus.Instance.healHitpointPerBattle(paramData.maxHp);
                this.player.HealHp(hitPointByBattle);

                // Blocks all battle buttons while the result plays; StartGame and StartNextBattle
                // pass false to unblock them.
                BattleUi.Instance.EnableButtonBlockAll(true);
                ended = true;
                enemy.ClearAllBadStatus();

                // for Arena
                if(isArena)
                {
                    // Counts every arena win, including the final one.
                    masterDataArenaInfo.Instance._StageClearNum += 1;

                    // The defeated opponent is still arenaData[0] until NextBattle removes it.
                    // With 3 entries the first win sees Count 3 > 1 and goes to NextBattle; the
                    // win against the last entry sees Count 1 and finishes the game.
                    if(ExistNextBattle())
                    {
                        StartCoroutine(NextBattle());
                    }
                    else
                    {
                        StartCoroutine(FinishedGame());
                    }
                }
                else
                {
                    StartCoroutine(FinishedGame());
                }
            }
            else if(playerHpZero)
            {
                BattleUi.Instance.EnableButtonBlockAll(true);
                // Marks the battle as lost, so FinishedGame takes the lose path.
                retire = true;
                ended = true;
                StartCoroutine(FinishedGame());
            }
        }

        /// <summary>
        /// UIを更新
        /// </summary>
        private void UpdateUI(float delta)
        {
            BattleUi.Instance.UpdateDmageText(delta);

            // 体力ゲージを更新
            BattleUi.Instance.HpGauge.UpdateGaugeImmediate(this.player.Param.hp / this.player.Param.maxHp);
            BattleUi.Instance.UpdateHpText(this.player.Param.hp, this.player.Param.maxHp);

            // バトルポイントゲージを更新
            BattleUi.Instance.BpGauge.UpdateGaugeImmediate(this.player.Param.bp / this.player.Param.maxBp);
            BattleUi.Instance.UpdateBpText(this.player.Param.bp, this.player.Param.maxBp);

            // モンスターのゲージを更新
            BattleUi.Instance.MonsterHpGauge.UpdateGaugeImmediate(this.enemy.Param.hp / this.enemy.Param.maxHp);
            BattleUi.Instance.MonsterBpGauge.UpdateGaugeImmediate(this.enemy.Param.bp / this.enemy.Param.maxBp);

            BattleUi.Instance.UpdateTrails(delta);

            BattleUi.Instance.UdpatePlayerStatusAliment(delta, this.player.IsEnableBadStatus(BadStatus.Poison), this.player.IsEnableBadStatus(BadStatus.SealSkill), this.player.IsEnableBadStatus(BadStatus.Paralysis));
            BattleUi.Instance.UdpateMonsterStatusAliment(delta, this.enemy.IsEnableBadStatus(BadStatus.Poison), this.enemy.IsEnableBadStatus(BadStatus.SealSkill), this.enemy.IsEnableBadStatus(BadStatus.Paralysis));

            var slots = player.Slots;
            int slotCount = slots.Length;
            // Walks the UI buttons but stops at the player's slot count. Buttons past that were
            // given a locked frame by InitGame and are never touched here.
            for(int i = 0;i < BattleUi.Instance.WeaponButtons.Length;i++)
            {
                if(i >= slotCount)
                {
                    break;
                }

                var item = slots[i];
                if(GameDataManager.Instance.IsEmpty(item))
                {
                    continue;
                }

                var button = BattleUi.Instance.WeaponButtons[i];
                if(item.itemType == (int)ItemType.Weapon)
                {
                    // This lookup needs the key that InitGame added for this weapon slot.
                    var needBp = weaponConsumeBpDic[i];
                    // While a weapon is recasting, this loop leaves its button alone, so the
                    // recast state isn't overridden by BP checks.
                    if(!player.IsRecasting(i))
                    {
                        var param = this.player.Param;
                        // The button only changes when its state differs from the BP check. With a
                        // cost of 30, BP 25 disables the button once, and it is enabled again once
                        // BP reaches 30.
                        if(param.bp < needBp && button.IsInteractable())
                        {
                            button.SetEnable(false);
                        }
                        else if(this.player.Param.bp >= needBp && !button.IsInteractable())
                        {
                            button.SetEnable(true);
                        }
                    }
                }
                else if(item.itemType == (int)ItemType.Consume)
                {
                    // For a consumable the value read is its remaining count, not a BP cost. A
                    // positive count refreshes the number; at zero the button gets its text set
                    // and is disabled once.
                    var needBp = item.GetParameter(Item.ItemParamaterIndexConsumeNum);
                    if(needBp > 0)
                    {
                        BattleUi.Instance.WeaponButtons[i].SetConsumeItemNumText(needBp);
                    }
                    else if (BattleUi.Instance.WeaponButtons[i].IsInteractable() && needBp <= 0)
                    {
                        BattleUi.Instance.WeaponButtons[i].SetConsumeItemNumText(needBp);
                        BattleUi.Instance.WeaponButtons[i].SetEnable(false);
                    }
                }
            }

            BattleUi.Instance.UpdateFlashingGauge(delta);
            BattleUi.Instance.UpdateSkillNames(delta);
        }

        private void UpdateEndedBattle(float delta)
        {
            // Only the player's HP gauge is refreshed after the end, because the victory heal in
            // Update still changes it; the BP and monster gauges stay as they were.
            BattleUi.Instance.HpGauge.UpdateGaugeImmediate(this.player.Param.hp / this.player.Param.maxHp);
            BattleUi.Instance.UpdateHpText(this.player.Param.hp, this.player.Param.maxHp);
            this.player.UpdateFrameEndedBattle(delta);
            this.enemy.UpdateFrameEndedBattle(delta);

            BattleUi.Instance.UpdateDmageText(delta);
            BattleUi.Instance.UpdateTrails(delta);
            BattleUi.Instance.UdpatePlayerStatusAliment(delta, this.player.IsEnableBadStatus(BadStatus.Poison), this.player.IsEnableBadStatus(BadStatus.SealSkill), this.player.IsEnableBadStatus(BadStatus.Paralysis));
            BattleUi.Instance.UdpateMonsterStatusAliment(delta, this.enemy.IsEnableBadStatus(BadStatus.Poison), this.enemy.IsEnableBadStatus(BadStatus.SealSkill), this.enemy.IsEnableBadStatus(BadStatus.Paralysis));
        }

        // ----------------------------------------
        // Publice Method
        // ----------------------------------------

        public IEnumerator InitGameNormalBattle(DungeonEncounterData dungeonEncountData)
        {
            // The HUD starts with the treasure and coin totals already logged in this dungeon;
            // PlayDropItemAnimation adds this battle's drop on top for display.
            this.encountData = dungeonEncountData;
            BattleUi.Instance.SetDropItemNum(DungeonLog.Instance.GetRewardTresureCount());
            BattleUi.Instance.SetCoin(DungeonLog.Instance.GetRewardCoinCount());

            yield return StartCoroutine(InitGame());
            yield break;
        }

        public IEnumerator InitGameArenaBattle(List<ArenaData> arenaDataList)
        {
            // The list reference is kept and consumed from the front: element 0 is always the
            // current opponent, and NextBattle removes it after each win.
            this.arenaData = arenaDataList;
            BattleUi.Instance.SetDropItemNum(0);
            BattleUi.Instance.SetCoin(0);

            yield return StartCoroutine(InitGame());
            yield break;
        }

        /// <summary>
        /// ゲームを初期化
        /// </summary>
        public IEnumerator InitGame()
        {
            // Taken before any experience is given, so Win can see whether this battle raised the
            // level.
            this.levelData = GameDataPlayer.GetPlayerLevelData();

            // プレイヤーの初期化
            yield return StartCoroutine(this.InitPlayer());

            // 敵の初期化
            yield return StartCoroutine(this.InitMonster());

            // ペットの初期化
            this.InitPet();

            // 武器のプールを初期化
            this.InitPlayerPool();
            this.InitMonsterPool();

            // モンスターの軌跡を初期化
            BattleUi.Instance.PoolMonsterWeaponTrail(10);

            // ダメージ数値の初期化
            BattleUi.Instance.PoolDamageText(50);

            // 背景の取得
            string bgAssetBundleName = string.Empty;
            Sprite bgSprite = null;

            // Tutorial and arena load their fixed background from an asset bundle and unload the
            // bundle afterwards. A normal dungeon reads a sprite already held by
            // TemporaryResourceManager under a key built from the area name.
            if(this.isTutorial)
            {
                bgAssetBundleName = "texture/BattleBgForest";
                bgAssetBundleName = bgAssetBundleName.ToLower();
                string bgAssetName = "BattleBgForest";

                yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<Texture2D>(
                    bgAssetBundleName, bgAssetName, typeof(UnityEngine.Object),
                    (Texture2D tex) =>
                    {
                        // The rect is fixed at 852 by 753 pixels from the texture's corner with a
                        // centred pivot, so the loaded texture must be at least that large.
                        bgSprite =  Sprite.Create(tex, new Rect(0.0f, 0.0f, 852, 753), new Vector2(0.5f, 0.5f));
                    })
                );
                AssetBundleManager.UnloadAssetBundle(bgAssetBundleName);
            }
            else if(!isArena)
            {
                Area area = (Area)DungeonSetting.Instance.areaId;
                // The key is built from the enum name of the area and lowercased, matching the
                // lowercased bundle names used in the other branches.
                bgAssetBundleName = "texture/BattleBg" + area.ToString();
                bgAssetBundleName = bgAssetBundleName.ToLower();
                bgSprite = TemporaryResourceManager.Instance.GetObject(bgAssetBundleName) as Sprite;
            }
            else
            {
                bgAssetBundleName = "texture/BattleBgColosseum";
                bgAssetBundleName = bgAssetBundleName.ToLower();
                string bgAssetName = "BattleBgColosseum";

                yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<Texture2D>(
                    bgAssetBundleName, bgAssetName, typeof(UnityEngine.Object),
                    (Texture2D tex) =>
                    {
                        bgSprite =  Sprite.Create(tex, new Rect(0.0f, 0.0f, 852, 753), new Vector2(0.5f, 0.5f));
                    })
                );
                AssetBundleManager.UnloadAssetBundle(bgAssetBundleName);
            }
            // If the load callback never ran or the lookup found nothing, bgSprite is still null
            // here.
            BattleUi.Instance.ImageBattleBg.sprite = bgSprite;

            {
                // UIを初期化する
                var slots = player.Slots;
                // Each button gets one of four states: locked when there is no slot at that index,
                // empty for an empty slot, a weapon with its BP cost, or a consumable with its
                // count.
                for(int i = 0;i < BattleUi.Instance.WeaponButtons.Length;i++)
                {
                    // スロット自体が存在していないなら鍵 生えてる
                    if(i >= slots.Length)
                    {
                        BattleUi.Instance.WeaponButtons[i].SetLockedFrame();
                        BattleUi.Instance.WeaponButtons[i].SetEnpty(false);
                        continue;
                    }

                    if(GameDataManager.Instance.IsEmpty(slots[i]))
                    {
                        // スロットが空になっている場合
                        BattleUi.Instance.WeaponButtons[i].SetEmptyFrame();
                        BattleUi.Instance.WeaponButtons[i].SetEnpty(true);
                    }
                    else
                    {
                        var itemData = slots[i];
                        if(itemData.itemType == (int)ItemType.Weapon)
                        {
                            var wepon = MasterDataWeapon.Instance.GetWeaponData(itemData.id);
                            var sprite = ResidentResourceManager.Instance.GetWeaponSprite(wepon.spriteId);
                            BattleUi.Instance.WeaponButtons[i].SetItemSprite(sprite);
                            BattleUi.Instance.WeaponButtons[i].SetWeaponFrame(wepon.type);

                            var userWepon = GameDataEquipment.GetUserWeapon(itemData.guid);
                            // The cost shown and the cost stored in weaponConsumeBpDic are both
                            // computed from the user weapon's useBattlePoint through the accessory
                            // rate, so the text and the enable check in UpdateUI agree.
                            BattleUi.Instance.WeaponButtons[i].SetConsumeBpText(AccesaryStatus.Instance.PlayerAccessorBattlePointRate(userWepon.status.useBattlePoint));
                            BattleUi.Instance.WeaponButtons[i].EndRecast();
                            weaponConsumeBpDic.Add(i, AccesaryStatus.Instance.PlayerAccessorBattlePointRate(userWepon.status.useBattlePoint));
                        }
                        else if(itemData.itemType == (int)ItemType.Consume)
                        {
                            var sprite = ResidentResourceManager.Instance.GetComsumeItemSprite(itemData.id);
                            BattleUi.Instance.WeaponButtons[i].SetItemSprite(sprite);
                            BattleUi.Instance.WeaponButtons[i].SetConsumeItemFrame();
                            // The count shown is the same parameter SaveCurrentData later writes
                            // back or uses to empty the slot.
                            BattleUi.Instance.WeaponButtons[i].SetConsumeItemNumText(itemData.GetParameter(Item.ItemParamaterIndexConsumeNum));
                        }
                    }
                }
            }

            // UIを更新する
            this.UpdateUI(0.0f);

            // Restores the auto and speed settings kept in DungeonPlayerStatus. It runs after
            // InitPet, so the time scale also reaches the pets.
            ChangeAutoBattle(DungeonPlayerStatus.Instance.battleAuto);
            ChangeFastBattle(DungeonPlayerStatus.Instance.battleFast);

            // 画面を操作可能にする
            BattleUi.Instance.EnableButtonBlockAll(true);

            // テスト用
            this.SetPlayerInvinsible(PlayerInvinsible);
            this.SetPlayerInstantDeath(PlayerInstantDeath);
            this.SetMonsterInvinsible(MonsterInvinsible);
            this.SetMonsterInstantDeath(MonsterInstantDeath);
        }

        /// <summary>
        /// プレイヤーを初期化
        /// </summary>
        IEnumerator InitPlayer()
        {
            // Each init runs in order: level data, parameters, armor, tolerances, AI timing,
            // Spine, then Init.
            var gameData = GameDataManager.Instance.GameData;

            // 自プレイヤ
            CharacterParameter param = new CharacterParameter();
            CharacterAutoBattleParamater autoBattleParam = new CharacterAutoBattleParamater();

            // プレイヤーのパラメータを取得
            var job = GameDataJob.GetCurrentJob();
            PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();
            JobParameterData jobParamData;
            // The tutorial always uses Adventurer at level 1 and resets the dungeon's current HP
            // to that job's max HP. param.level still comes from the saved player level in both
            // cases.
            if(!this.isTutorial)
            {
                playerLevelData = GameDataPlayer.GetPlayerLevelData();
                jobParamData = MasterDataJobParameter.Instance.GetParameterData(job, playerLevelData.level);
            }
            else
            {
                jobParamData = MasterDataJobParameter.Instance.GetParameterData(Job.Adventurer, 1);
                DungeonPlayerStatus.Instance.currentHp = jobParamData.maxHp;
            }
            // Selected-job status-ups and accessory bonuses are applied on top of the base job
            // values in both branches.
            jobParamData = GameDataStatus.GetSellectJobStatusUp(jobParamData);
            jobParamData = AccesaryStatus.Instance.PlayerAccessoryStatusUp(jobParamData);

            param.level = playerLevelData.level;
            // HP carries over from DungeonPlayerStatus, so damage persists between dungeon
            // battles, while BP always starts full.
            param.hp = DungeonPlayerStatus.Instance.currentHp;
            param.maxHp = jobParamData.maxHp;
            param.bp = jobParamData.maxBp;
            param.maxBp = jobParamData.maxBp;
            param.strength = jobParamData.atk;
            param.defence = jobParamData.def;
            param.agility = jobParamData.spd;

            // 装備中の防具を取得してステータス設定
            UserArmorData userArmorData = GameDataEquipment.GetEquipmentArmor();
            param.armorDefence = userArmorData.status.defence;

            // 耐性を考慮した状態異常一覧を
            // プレイヤーパラメータに設定
            param.tolerances = new bool[(int)BadStatus.Max];
            // The array is sized BadStatus.Max and indexed by status; each of the four entries is
            // the negation of the accessory resist check for that status.
            param.tolerances[(int)BadStatus.Poison]   = !AccesaryStatus.Instance.PlayerAccessoryBadStautsResist(BadStatus.Poison);
            param.tolerances[(int)BadStatus.SealSkill] = !AccesaryStatus.Instance.PlayerAccessoryBadStautsResist(BadStatus.SealSkill);
            param.tolerances[(int)BadStatus.Paralysis] = !AccesaryStatus.Instance.PlayerAccessoryBadStautsResist(BadStatus.Paralysis);
            param.tolerances[(int)BadStatus.Death]     = !AccesaryStatus.Instance.PlayerAccessoryBadStautsResist(BadStatus.Death);

            // プレイヤーのAIパラメータを取得
            var aiData = MasterDataDungeon.Instance.GetDungeonMonsterAiData(999);
            autoBattleParam.checkClock = aiData.checkClock;
            autoBattleParam.waitClockMin = aiData.waitClockMin;
            autoBattleParam.waitClockMax = aiData.waitClockMax;
            autoBattleParam.ignoreCheckBgRate = aiData.ignoreCheckBpRate;

            // Spineの初期化
            player.InitSpineAnimation(ResidentResourceManager.Instance.GetJobSkeletonDataAsset((int)job));

            // The player is given the enemy as its opponent; auto mode stays off until
            // ChangeAutoBattle runs in InitGame.
            this.player.Init(param, autoBattleParam, GameDataManager.Instance.BattleSlots, this.enemy);
            this.player.AutoMode = false;

            // プレイヤー のステータスを出す
            BattleUi.Instance.SetPlayerLevel(GameDataPlayer.GetPlayerLevelData().level);
            BattleUi.Instance.SetPlayerName(GameDataJob.GetCurrentJobName());
            yield break;
        }

        public void SetArenaMode(bool arenaMode)
        {
            // Must be set before InitGame, because InitMonster, the background choice and the end
            // flow all branch on it.
            this.isArena = arenaMode;
        }

        public void EnableTutorial(bool tutorial)
        {
            this.isTutorial = tutorial;
            // Also turns off the enemy's auto mode; the tutorial flag is read by InitPlayer,
            // InitMonster and FinishedGame.
            enemy.AutoMode = false;
        }

        public void FinishedTutorial() {
            // FinishedGame waits in a loop for this call before playing the tutorial result.
            this.finishedTutorial = true;
        }

        IEnumerator InitMonster()
        {
            DungeonMonsterData dungeonMonsterData = null;
            if(this.isArena)
            {
                // Builds a monster description from the current arena opponent; five weapon pairs
                // are copied, though the slot array below uses only the first three.
                ArenaData opponent = arenaData[0];

                dungeonMonsterData = new DungeonMonsterData();
                dungeonMonsterData.monsterId = opponent.MonsterID;
                dungeonMonsterData.level = opponent.Level;
                dungeonMonsterData.hitpoint = opponent.HitPoint;
                dungeonMonsterData.battlePoint = opponent.BattlePoint;
                dungeonMonsterData.strength = opponent.Strength;
                dungeonMonsterData.defence = opponent.Defence;
                dungeonMonsterData.agility = opponent.Agility;
                dungeonMonsterData.weaponId01 = opponent.WeaponId01;
                dungeonMonsterData.weaponId02 = opponent.WeaponId02;
                dungeonMonsterData.weaponId03 = opponent.WeaponId03;
                dungeonMonsterData.weaponId04 = opponent.WeaponId04;
                dungeonMonsterData.weaponId05 = opponent.WeaponId05;
                dungeonMonsterData.weaponLevel01 = opponent.WeaponLevel01;
                dungeonMonsterData.weaponLevel02 = opponent.WeaponLevel02;
                dungeonMonsterData.weaponLevel03 = opponent.WeaponLevel03;
                dungeonMonsterData.weaponLevel04 = opponent.WeaponLevel04;
                dungeonMonsterData.weaponLevel05 = opponent.WeaponLevel05;
                dungeonMonsterData.aiType = opponent.aiType;
                // A null tolerance becomes an empty string, so the Contains checks below don't
                // dereference null.
                if(opponent.Tolerance != null)
                {
                    dungeonMonsterData.tolerance = opponent.Tolerance;
                }
                else
                {
                    dungeonMonsterData.tolerance = "";
                }

                // Opponent type 1 becomes a boss, which gives it Death tolerance below.
                if(opponent.MonsterType == 1)
                {
                    dungeonMonsterData.monsterType = "boss";
                }
                else
                {
                    dungeonMonsterData.monsterType = "monster";
                }
            }
            else
            {
                // Refers to the encounter's own monster data, so the tutorial overrides below
                // change that object.
                dungeonMonsterData = this.encountData.monsterData;
            }

            // The tutorial replaces the stats with a fixed weak opponent: level 1, 50 HP, 10 BP
            // and 1 for strength, defence and agility.
            if(this.isTutorial)
            {
                dungeonMonsterData.monsterId = 1;
                dungeonMonsterData.level = 1;
                dungeonMonsterData.hitpoint = 50;
                dungeonMonsterData.battlePoint = 10;
                dungeonMonsterData.strength = 1;
                dungeonMonsterData.defence = 1;
                dungeonMonsterData.agility = 1;
                dungeonMonsterData.weaponId01 = 1;
                dungeonMonsterData.weaponId02 = 24;
                dungeonMonsterData.weaponId03 = 47;
                dungeonMonsterData.weaponLevel01 = 1;
                dungeonMonsterData.weaponLevel02 = 1;
                dungeonMonsterData.weaponLevel03 = 1;
                dungeonMonsterData.aiType = 1;
            }

            // 敵のパラメータ
            var param = new CharacterParameter();
            param.level = dungeonMonsterData.level;
            param.hp = dungeonMonsterData.hitpoint;
            param.maxHp = dungeonMonsterData.hitpoint;
            param.bp = dungeonMonsterData.battlePoint;
            param.maxBp = dungeonMonsterData.battlePoint;
            param.strength = dungeonMonsterData.strength;
            param.defence = dungeonMonsterData.defence;
            param.agility = dungeonMonsterData.agility;

            // 耐性を考慮した状態異常一覧を
            // 敵パラメータに設定
            param.tolerances = new bool[(int)BadStatus.Max];
            // Each status flag is set when the tolerance text contains that status's marker
            // character. Death is also set for any boss, whatever its text says.
            param.tolerances[(int)BadStatus.Poison]   = dungeonMonsterData.tolerance.Contains("毒");
            param.tolerances[(int)BadStatus.SealSkill]= dungeonMonsterData.tolerance.Contains("封");
            param.tolerances[(int)BadStatus.Paralysis]= dungeonMonsterData.tolerance.Contains("麻");
            param.tolerances[(int)BadStatus.Death]    = dungeonMonsterData.tolerance.Contains("死") || dungeonMonsterData.monsterType == "boss";
            param.armorDefence = 0;

            // 敵装備武器のスロットを取得
            List<Item> slots = new List<Item>();
            // Only the first three id and level pairs are read, and ids of 0 or less are skipped.
            // For example ids {5, 0, 12} give two items with guids EnemyWeapon0 and EnemyWeapon2.
            int[,] weaponArray = new int[,]{
                {dungeonMonsterData.weaponId01, dungeonMonsterData.weaponLevel01},
                {dungeonMonsterData.weaponId02, dungeonMonsterData.weaponLevel02},
                {dungeonMonsterData.weaponId03, dungeonMonsterData.weaponLevel03}
            };
            for(int i = 0; i < weaponArray.GetLength(0); ++i)
            {
                if(weaponArray[i, 0] > 0)
                {
                    Item item = new Item();
                    item.guid = "EnemyWeapon" + i;
                    item.itemType = (int)ItemType.Weapon;
                    item.id = weaponArray[i, 0];
                    List<int> paramList = new List<int>();
                    paramList.Add(weaponArray[i, 1]);
                    item.paramaters = paramList;

                    slots.Add(item);
                }
            }

            var monsterData = MasterDataMonster.Instance.GetMonsterData(dungeonMonsterData.monsterId);

            // チュートリアルの場合はモンスターが見つからないケースも多いので
            // 強制的にスライム
            SkeletonDataAsset sda = null;
            // The tutorial loads the skeleton from its bundle and registers it, a normal dungeon
            // takes the one already registered, and the arena loads, registers and unloads its
            // bundle.
            if(this.isTutorial)
            {
                // 敵Spine設定
                string assetName   = "skeleton_SkeletonData";
                string assetBundleName = MasterDataMonster.Instance.GetMonsterAssetBundleName(monsterData);

                // チュートリアルでしか使われないModelなのでRequestで都度ロード
                var request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(ScriptableObject));
                if (request == null)
                {
                    // If no request can be made, the coroutine stops here, and enemy.Init and
                    // everything below it are not run.
                    yield break;
                }
                yield return StartCoroutine(request);
                sda = request.GetAsset<SkeletonDataAsset>();
                TemporaryResourceManager.Instance.RegisterScriptableObject(assetBundleName, sda);

                enemy.InitSpineAnimation(sda);
            }
            else if(!isArena)
            {
                // 敵Spine設定
                string assetBundleName = MasterDataMonster.Instance.GetMonsterAssetBundleName(monsterData);
                sda = TemporaryResourceManager.Instance.GetScriptableObject(assetBundleName) as SkeletonDataAsset;
                enemy.InitSpineAnimation(sda);
            }
            else
            {
                string monsterAssetBundleName = MasterDataMonster.Instance.GetMonsterAssetBundleName(monsterData);
                string monsterAssetName = "skeleton_SkeletonData";
                var request = AssetBundleManager.LoadAssetAsync(monsterAssetBundleName, monsterAssetName, typeof(ScriptableObject));
                if (request == null)
                {
                    yield break;
                }
                yield return StartCoroutine(request);
                sda = request.GetAsset<SkeletonDataAsset>();
                TemporaryResourceManager.Instance.RegisterScriptableObject(monsterAssetBundleName, sda);
                AssetBundleManager.UnloadAssetBundle(monsterAssetBundleName);
            }

            // 敵のAIパラメータを取得
            DungeonMonsterAiData aiData = MasterDataDungeon.Instance.GetDungeonMonsterAiData(dungeonMonsterData.aiType);
            CharacterAutoBattleParamater autoBattleParam = new CharacterAutoBattleParamater();
            autoBattleParam.checkClock = aiData.checkClock;
            autoBattleParam.waitClockMin = aiData.waitClockMin;
            autoBattleParam.waitClockMax = aiData.waitClockMax;
            autoBattleParam.ignoreCheckBgRate = aiData.ignoreCheckBpRate;

            // 敵Spine設定
            enemy.InitSpineAnimation(sda);

            // 敵のパラメータを初期化する
            this.enemy.Init(param, autoBattleParam, slots.ToArray(), this.player);

            // UIを更新する
            BattleUi.Instance.SetMonsterLevel(dungeonMonsterData.level);
            // The monster's name is localized by the device language.
            string localizedText = MasterDataText.Instance.GetLocalizedText(monsterData.nameTextIndex, (LanguageColumnId)GameDataManager.Instance.GetDeviceLanguage());
            BattleUi.Instance.SetMonsterName(localizedText);

            // バトルポジションを求める
            this.monsterStartPos  = this.enemy.gameObject.transform.localPosition;
            this.monsterBattlePos = this.monsterStartPos;
            this.monsterBattlePos.x += 12.0f;

            //敵は当たり判定をしない
            if (MonsterDoesntAttack)
            {
                this.SetMonsterDoesntAttack(true);
            }

        }

        /// <summary>
        /// 装備中のペットを初期化
        /// </summary>
        private void InitPet()
        {
            // Creates one pet object per equipped pet status, each parented to its own slot.
            var petStatuses = GameDataEquipment.GetPetStatuses();
            int petCount = petStatuses.Count;
            for(int i = 0; i < petCount; ++i)
            {
                PetStatus petStatus = petStatuses[i];

                GameObject petObj = Instantiate(petPrefab);
                // Pet id 1 goes to petPositions[0]; the same petId - 1 index picks the pet's
                // sprite below.
                Transform posTrans = petPositions[(int)petStatus.petId - 1];
                petObj.transform.parent = posTrans;
                // Set after parenting, so the pet sits exactly on its slot.
                petObj.transform.localPosition = Vector3.zero;

                Pet pet = petObj.GetComponent<Pet>();
                PetData data = MasterDataPet.Instance.GetPetData((int)petStatus.petId);
                pet.Init(data, petStatus.level, player, enemy, BattleUi.Instance.PetSprites[(int)petStatus.petId - 1]);
                // Both lists are appended together so their indexes stay aligned.
                petList.Add(pet);
                petIdList.Add((int)petStatus.petId);
            }
        }

        /// <summary>
        /// プレイヤーの武器プールを初期化
        /// </summary>
        private void InitPlayerPool()
        {
            // Pools 10 weapon objects per weapon id in the player's slots, then the enemy's, and
            // finally pet projectiles under key 0; slots of other item types are skipped.
            foreach(Item item in player.Slots)
            {
                if(item.itemType != (int)ItemType.Weapon)
                {
                    continue;
                }

                var data = MasterDataWeapon.Instance.GetWeaponData(item.id);
                // プレイヤーの武器プール
                WeaponPool.Instance.Pool(item.id, weaponPrefab, 10);
            }

            foreach(Item item in this.enemy.Slots)
            {
                if(item.itemType != (int)ItemType.Weapon)
                {
                    continue;
                }

                var data = MasterDataWeapon.Instance.GetWeaponData(item.id);
                // 敵武器プール
                WeaponPool.Instance.Pool(item.id, weaponPrefab, 10);
            }

            // ペットの弾丸のプール
            PetProjectilePool.Instance.Pool(0, petProjectilePrefab, 10);
        }

        /// <summary>
        /// モンスターの武器プールを初期化
        /// </summary>
        private void InitMonsterPool()
        {
            // Also called by NextBattle after each new opponent's InitMonster, so the new
            // opponent's weapon ids get pools; ids of 0 or less are skipped here.
            foreach(Item item in this.enemy.Slots)
            {
                if (item.itemType != (int)ItemType.Weapon || item.id <= 0)
                {
                    continue;
                }

                var data = MasterDataWeapon.Instance.GetWeaponData(item.id);

                // 敵武器プール
                WeaponPool.Instance.Pool(item.id, weaponPrefab, 10);
            }
        }

        /// <summary>
        /// ゲーム開始アニメーションの
        /// 再生処理を行う
        /// </summary>
        /// <returns></returns>
        public  IEnumerator StartGame()
        {
            // プレイヤー移動アニメーションを再生
            var playerFrom = this.player.gameObject.transform.localPosition;
            var playerTo = this.player.gameObject.transform.localPosition;
            playerTo.x -= 12.0f;
            var playerTween = uTweenTransformPosition.Begin(this.player.gameObject, playerFrom, playerTo, 0.25f, 0.0f);
            playerTween.method = uTools.EaseType.easeInOutCubic;

            // ペット移動アニメーションを再生
            var petFrom = this.petPositionRoot.localPosition;
            var petTo = this.petPositionRoot.localPosition;
            petTo.x -= 12.0f;
            var petTween = uTweenTransformPosition.Begin(this.petPositionRoot.gameObject, petFrom, petTo, 0.25f, 0.0f);
            petTween.method = uTools.EaseType.easeInOutCubic;


            // モンスター移動アニメーションを再生
            var monsterFrom = monsterStartPos;
            var monsterTo = monsterBattlePos;
            var monsterTween = uTweenTransformPosition.Begin(this.enemy.gameObject, monsterFrom, monsterTo, 0.25f, 0.0f);
            monsterTween.method = uTools.EaseType.easeInOutCubic;

            // start演出の再生が終了するまで待機
            yield return StartCoroutine(startAnimation.Play());
            this.startAnimation.gameObject.SetActive(false);


            // ゲームの初期化
            player.InitThrowStartPosition();
            enemy.InitThrowStartPosition();

            int petCount = this.petList.Count;
            for(int i = 0; i < petCount; ++i)
            {
                Pet pet = this.petList[i];
                int id = this.petIdList[i];

                Transform trans = this.petPositions[id - 1];
                // Each pet's default position is the world position of the slot its id maps to.
                pet.InitDefaultPosition(trans.position);
            }

            // for Arena
            if(isArena)
            {
                // Only the arena shows the round number, which is 1 for the first opponent.
                yield return StartCoroutine(numberAnimation.Play(this.battleNumber));
            }

            // Unblocks the buttons and sets started, which lets Update begin running the battle.
            BattleUi.Instance.EnableButtonBlockAll(false);

            started = true;

            yield break;
        }

        /// <summary>
        /// 武器が全て出現しなくなるまで更新をする
        /// </summary>
        IEnumerator FadeOutWeapons()
        {
            // Colliders are switched off first, so weapons still fading out can't deal damage
            // after the battle is decided.
            this.player.EnableWeaponsCollider(false);
            this.enemy.EnableWeaponsCollider(false);
            for(int i = 0; i < this.petList.Count; ++i)
            {
                Pet pet = this.petList[i];
                pet.EnableProjectilesCollider(false);
            }

            while (true)
            {
                // Uses the same scaled step as Update; while the scale is 0 nothing fades and the
                // loop keeps waiting.
                float delta = Time.deltaTime * this.gameTimeScale;

                this.player.UpdateWeapons(delta);
                this.enemy.UpdateWeapons(delta);

                this.player.FadeOutWeapons(delta);
                this.enemy.FadeOutWeapons(delta);

                this.player.RemoveWeapons();
                this.enemy.RemoveWeapons();

                bool isPetProjectileNothing = true;
                for(int i = 0; i < this.petList.Count; ++i)
                {
                    Pet pet = this.petList[i];
                    pet.UpdateFrameProjectile(delta);
                    pet.FadeOutProjectiles(delta);
                    {
                        int deleteProjectileNum = pet.DeleteProjectiles.Count;
                        for(int j = 0; j < deleteProjectileNum; ++j)
                        {
                            PetProjectilePool.Instance.Push(pet.DeleteProjectiles[j].gameObject);
                        }
                    }
                    // Stays true only if every pet has no projectiles left; with no pets it
                    // remains true.
                    if(isPetProjectileNothing)
                    {
                        isPetProjectileNothing = (pet.Projectiles.Count <= 0);
                    }
                }

                int playerWeaponCount = this.player.ThrownWeapons.Count;
                int monsterWeaponCount = this.enemy.ThrownWeapons.Count;

                // プレイヤーとモンスターとペットが出現させているすべての武器を消し終わったらループを解除する
                if(playerWeaponCount == 0 && monsterWeaponCount == 0 && isPetProjectileNothing)
                {
                    break;
                }

                // Waits one frame before the next fade step.
                yield return 0;
            }
        }

        public IEnumerator StartNextBattle()
        {
            // これはプログラム描画で実行する
            yield return 0;

            // アリーナボス戦だったら、ボスbgmに
            if(IsFinalBattle()) SoundManager.PlayBgm(BgmId.ArenaBoss, false);
            // NextBattle hid the enemy while it was re-initialized; it becomes visible again here
            // before its entry.
            this.enemy.gameObject.SetActive(true);

            // モンスター登場SE
            SoundManager.PlaySe(SeId.SE28_AppearMonster);

            // モンスター移動アニメーションを再生
            var monsterFrom = monsterStartPos;
            var monsterTo = monsterBattlePos;
            // The entry here lasts 0.5 s, twice as long as the 0.25 s move in StartGame.
            var monsterTween = uTweenTransformPosition.Begin(this.enemy.gameObject, monsterFrom, monsterTo, 0.5f, 0.0f);
            monsterTween.method = uTools.EaseType.easeInOutCubic;

            // Shows the round number NextBattle already incremented.
            yield return StartCoroutine(numberAnimation.Play(this.battleNumber));

            // ゲームの初期化
            yield return 0;

            player.SetIdleAnimation();

            BattleUi.Instance.EnableButtonBlockAll(false);
            // Clearing ended lets Update run normal frames and end checks again for the new
            // opponent.
            started = true;
            ended = false;
        }


        public IEnumerator FinishedGame()
        {
            // The fade-out runs alongside the result presentation and is not waited for here.
            Coroutine fadeOutWeaponsCoroutine = StartCoroutine(FadeOutWeapons());

            // ゲーム終了SE と bgmストップ
            SoundManager.StopBgm(1);

            // Consumable counts are saved before either result path, so they persist after both a
            // win and a loss.
            this.SaveCurrentData();

            if(isTutorial)
            {
                // In the tutorial the result waits until FinishedTutorial is called.
                while(!finishedTutorial)
                {
                    yield return 0;
                }
            }

            if(!this.retire)
            {
                // 勝利jingle
                Debug.Log(" ---- バトル勝利演出");
                SoundManager.PlayJingle(JingleId.Jingle01_Win);

                if(!isArena)
                {
                    int dropItemType = 0;
                    int dropItemId = 0;
                    // Base gold is the monster's gold after the job skill bonus; a coin drop is
                    // added on top.
                    int dropGold = JobSkillStatus.Instance.coinGetSkillUp(this.encountData.monsterData.gold);
                    var dropData = this.encountData.dropData;
                    if(dropData.itemType == DungeonDropItemType.Coin)
                    {
                        // Coins are shown with the gold (as an ItemType, Coin's value 4 would be Pet).
                        dropGold += dropData.itemValue;
                    }
                    else if(dropData.itemType != DungeonDropItemType.None)
                    {
                        // Any other drop kind is passed on as an item type and id.
                        dropItemType = (int)dropData.itemType;
                        dropItemId = dropData.itemValue;
                    }

                    // The drop cutscenes start without being waited for and run alongside the win
                    // animation.
                    StartCoroutine(PlayDropItemAnimation(dropItemId, dropItemType, dropGold));

                    // The win animation depends on how many rewards exist: item and gold give
                    // Win02, one of them gives Win01, neither gives Win00. For example item 7 with
                    // 0 gold plays Win01.
                    if((dropItemId > 0) && (dropGold > 0))
                    {
                        yield return StartCoroutine(endAnimation.PlayWin02());
                    }
                    else if((dropItemId > 0 && dropGold <= 0) || (dropItemId <= 0 && dropGold > 0))
                    {
                        yield return StartCoroutine(endAnimation.PlayWin01());
                    }
                    else
                    {
                        yield return StartCoroutine(endAnimation.PlayWin00());
                    }
                }
                else
                {
                    // Arena wins always use the plain win animation, with no drop.
                    yield return StartCoroutine(endAnimation.PlayWin00());
                }

                yield return StartCoroutine(this.Win());
            }
            else
            {
                // 敗北jingle
                Debug.Log(" ---- バトル負け演出");
                SoundManager.PlayJingle(JingleId.Jingle02_Lose);

                yield return StartCoroutine(endAnimation.PlayLose());
                // A half-second pause follows the lose animation before Lose shows its dialog or
                // changes scene.
                yield return new WaitForSeconds(0.5f);
                yield return StartCoroutine(this.Lose());
            }

            yield break;
        }

        private IEnumerator PlayDropItemAnimation(int dropItemId, int dropItemType, int dropGold)
        {
            // 演出の前にWinの終わり待ち
            yield return new WaitForSeconds(0.666f);

            if(dropItemId > 0)
            {
                yield return StartCoroutine(CutSceneManager.Instance.LoadRoutine(CutSceneId.DungeonDropItem));
                var item = CutSceneManager.Instance.GetCutSceneItem(CutSceneId.DungeonDropItem);
                var sprite = LocalResourceManager.Instance.LoadBannerSprite((ItemType)dropItemType, dropItemId);
                item.ChangeSprite("ItemImage", sprite);
                yield return StartCoroutine(CutSceneManager.Instance.PlayAnimationRoutine(CutSceneId.DungeonDropItem, "appear"));
                yield return StartCoroutine(CutSceneManager.Instance.PlayAnimationRoutine(CutSceneId.DungeonDropItem, "out"));
                // The HUD shows the logged count plus this drop; only the display changes here.
                BattleUi.Instance.SetDropItemNum(DungeonLog.Instance.GetRewardTresureCount() + 1);
            }
            if(dropGold > 0)
            {
                yield return StartCoroutine(CutSceneManager.Instance.LoadRoutine(CutSceneId.DungeonDropGold));
                yield return StartCoroutine(CutSceneManager.Instance.PlayAnimationRoutine(CutSceneId.DungeonDropGold, "appear"));
                yield return StartCoroutine(CutSceneManager.Instance.PlayAnimationRoutine(CutSceneId.DungeonDropGold, "out"));
                // The coin display becomes the logged total plus this battle's gold, matching the
                // starting value set in InitGameNormalBattle.
                BattleUi.Instance.SetCoin(DungeonLog.Instance.GetRewardCoinCount() + dropGold);

            }
        }

        public IEnumerator NextBattle()
        {
            // Dropping the defeated opponent makes arenaData[0] the next one for InitMonster and
            // shrinks the list that ExistNextBattle and IsFinalBattle read.
            this.arenaData.RemoveAt(0);
            this.battleNumber++;
            // Counts each intermediate arena win; Win adds the same count for the last one.
            GameDataAchivement._achivementMonsterCrushAdd();

            // 武器二ふぇlドアウト
            Coroutine fadeOutWeaponsCoroutine = StartCoroutine(FadeOutWeapons());

            // このモンスターが負けるのを待つ
            while (this.enemy.Defeated == false) yield return 0;

            // Then waits for the fade-out started above to finish removing every projectile.
            yield return fadeOutWeaponsCoroutine;

            // モンスターは元の場所に戻す
            this.enemy.gameObject.transform.localPosition = this.monsterStartPos;
            this.enemy.gameObject.SetActive(false);

            // 次の敵パラメータの初期化
            yield return StartCoroutine(InitMonster());

            // モンスタープールを再度作成する
            InitMonsterPool();

            // ここからモンスター入場
            yield return StartCoroutine(StartNextBattle());
        }

        // 速度を切り替える
        public void ChangeFastBattle()
        {
            // バトルモードを切り替える
            battleFast = ! battleFast;
            // Saved to DungeonPlayerStatus so the next battle's InitGame restores the same speed.
            DungeonPlayerStatus.Instance.battleFast = battleFast;
            float timeScale = 1.0f;
            if(battleFast)
            {
                timeScale = 2.0f;
            }
            else
            {
                timeScale = 1.0f;
            }
            // Speed is either 2x or 1x; the scale goes through the singleton instance, which is
            // this object.
            GameManager.Instance.ChangeGameTimeScale(timeScale);

            // 開始ボタンの変更
            BattleUi.Instance.ChangeBattleSpeedState(battleFast);
        }

        public void ChangeFastBattle(bool fast)
        {
            // バトルモードを切り替える
            battleFast = fast;
            DungeonPlayerStatus.Instance.battleFast = battleFast;
            float timeScale = 1.0f;
            if(battleFast)
            {
                timeScale = 2.0f;
            }
            else
            {
                timeScale = 1.0f;
            }
            GameManager.Instance.ChangeGameTimeScale(timeScale);

            // 開始ボタンの変更
            BattleUi.Instance.ChangeBattleSpeedState(battleFast);
        }

        public void ChangeGameTimeScale(float scale)
        {
            // Changes both the frame step used by Update and the Spine playback speed of the
            // player, the enemy and every pet, so animation and logic stay in step.
            this.gameTimeScale = scale;
            this.player.ChangeSpineTimeScale(scale);
            this.enemy.ChangeSpineTimeScale(scale);
            for(int i = 0; i < petList.Count; ++i)
            {
                this.petList[i].ChangeSpineTimeScale(scale);
            }
        }

        public void ChangeAutoBattle()
        {
            //バトルモードを切り替える
            battleAuto = ! battleAuto;
            // Saved for the next battle; only the player's auto mode follows this setting, not the
            // enemy's.
            DungeonPlayerStatus.Instance.battleAuto = battleAuto;
            BattleUi.Instance.ChangeAutoBattleMode(battleAuto);
            player.AutoMode = battleAuto;
        }

        public void ChangeAutoBattle(bool auto)
        {
            //バトルモードを切り替える
            battleAuto = auto;
            DungeonPlayerStatus.Instance.battleAuto = battleAuto;
            BattleUi.Instance.ChangeAutoBattleMode(battleAuto);
            player.AutoMode = battleAuto;
        }

        public void Pause(bool pause)
        {
            // Update returns early while paused, and the zero time scale also freezes Spine
            // animations.
            this.paused = pause;

            if(pause)
            {
                // With fast battle on, pausing stores 2 and sets 0, and resuming restores 2.
                this.gameTimeScaleBuff = this.gameTimeScale;
                ChangeGameTimeScale(0);
            }
            else
            {
                this.gameTimeScale = this.gameTimeScaleBuff;
                ChangeGameTimeScale(this.gameTimeScale);
            }
        }

        public void SaveCurrentData()
        {
            // Writes back only consumable slots: items with a positive count keep their updated
            // parameters, and used-up items have their slot emptied and are deleted. Weapons are
            // left untouched.
            int slotCount = this.player.Slots.Length;
            Item[] slots = this.player.Slots;
            for(int i = 0; i < slotCount; ++i)
            {
                Item item = slots[i];
                if(item.itemType == (int)ItemType.Consume)
                {
                    if(item.GetParameter(Item.ItemParamaterIndexConsumeNum) > 0)
                    {
                        GameDataManager.Instance.SetItemParamater(item.guid, item.paramaters);
                    }
                    else
                    {
                        // Saved slots are numbered from 1, so slot index 0 here is slot 1.
                        GameDataManager.Instance.SetSlotEmpty(i + 1);
                        GameDataManager.Instance.DeleteItem(item.guid);
                    }
                }
            }
        }

        IEnumerator Win()
        {
            Debug.Log(" ---- Win!!");

            // Every win counts toward the monster-defeat achievement, including tutorial and arena
            // wins.
            GameDataAchivement._achivementMonsterCrushAdd();

            if(isTutorial)
            {
                // The tutorial ends in the adventure scene for the prologue ending, which then
                // leads Home.
                SceneAdventure.ChangeAdventureScene("prologue_end", SceneId.Home, FadeId.Black, true);
            }
            else if(!this.isArena)
            {
                // Experience is the monster's value raised first by the job skill and then by
                // accessories.
                if(!this.isTutorial)
                GameDataPlayer.IncreaceExperience(AccesaryStatus.Instance.playeraccessoryEXPUp(JobSkillStatus.Instance.expGetSkillUp(this.encountData.monsterData.experience)));

                PlayerLevelData currentLelvelData = GameDataPlayer.GetPlayerLevelData();

                // 現在のジョブのステータスを取得
                Job job = GameDataJob.GetCurrentJob();

                // プレイヤーのパラメータを取得
                PlayerLevelData playerLevelData = GameDataPlayer.GetPlayerLevelData();
                JobParameterData jobParamData = MasterDataJobParameter.Instance.GetParameterData(job, playerLevelData.level);
                jobParamData = GameDataStatus.GetSellectJobStatusUp(jobParamData);
                jobParamData = AccesaryStatus.Instance.PlayerAccessoryStatusUp(jobParamData);

                // レベルが上がっていたらレベルアップ演出
                if(this.levelData.level < currentLelvelData.level)
                {
                    yield return StartCoroutine(levelUpAnimation.PlayLevelUp());

                    DungeonPlayerStatus.Instance.currentHp = jobParamData.maxHp;
                    DungeonPlayerStatus.Instance.maxHp     = jobParamData.maxHp;
                    DungeonPlayerStatus.Instance.currentBp = jobParamData.maxBp;
                    DungeonPlayerStatus.Instance.maxBp     = jobParamData.maxBp;
                    DungeonPlayerStatus.Instance.level     = playerLevelData.level;
                    DungeonPlayerStatus.Instance.job       = job;
                }
                else
                {
                    // Without a level-up, HP and BP are clamped to the current maximums. For
                    // example HP 130 after the victory heal with max HP 120 is stored as 120.
                    DungeonPlayerStatus.Instance.currentHp = Mathf.Clamp(this.player.Param.hp, 0, jobParamData.maxHp);
                    DungeonPlayerStatus.Instance.currentBp = Mathf.Clamp(this.player.Param.bp, 0, jobParamData.maxBp);
                }

                SoundManager.StopBgm(1f);

                DungeonEncounterData dungeonEncounterData = DungeonEncounterData.Instance;
                // Marks the battle log of the shared encounter instance as having had an
                // encounter.
                dungeonEncounterData.battleLog.isEncount = true;
                // A boss with a configured end event goes to that adventure scene and then the
                // dungeon; any other win returns straight to the dungeon.
                if(this.encountData.monsterData.monsterType == "boss" && !string.IsNullOrEmpty( DungeonSetting.Instance.bossEndEventId))
                {
                    SceneAdventure.ChangeAdventureScene(DungeonSetting.Instance.bossEndEventId, SceneId.Dungeon, FadeId.Black, true);
                }
                else
                {
                    SceneChanger.Instance.ChangeRequest(SceneId.Dungeon, FadeId.Black, true, true, true);
                }
            }
            else
            {
                // 画面を出力する
                SoundManager.StopBgm(1f);
                // Only the final arena win reaches here; earlier ones go through NextBattle
                // instead.
                SceneChanger.Instance.ChangeRequest(SceneId.Arena, FadeId.Black, true, true, true);
            }
            yield break;
        }

        IEnumerator Lose()
        {
            Debug.Log(" ---- Lose...");

            if(isArena)
            {
                SoundManager.StopBgm(1f);
                SceneChanger.Instance.ChangeRequest(SceneId.Arena, FadeId.Black, true, true, true);
            }
            else
            {
                string message = MasterDataText.Instance.GetLocalizedText((TextId)3017, (LanguageColumnId)LanguageManager.Instance.Current); // もう一度挑戦しますか?
                // The dialog runs as its own coroutine, so Lose returns at once and the scene
                // change happens when the player answers.
                StartCoroutine(BattleUi.Instance.OpenTipsDialogRoutine(message, DialogPanel.Type.YesNo, DialogPanel.Size.Normal, new Vector3(0.0f, 0.0f, 0.0f), (bool isOK) =>
                {
                    // Yes goes to the shop, No returns home.
                    if (isOK)
                    {
                        SoundManager.StopBgm(1f);
                        SceneChanger.Instance.ChangeRequest(SceneId.Shop, FadeId.Black, true, true, true);
                    }
                    else
                    {
                        SoundManager.StopBgm(1f);
                        SceneChanger.Instance.ChangeRequest(SceneId.Home, FadeId.Black, true, true, true);
                    }
                }));
            }

            yield break;
        }

        private bool ExistNextBattle()
        {
            // Valid only in the arena, since arenaData is set only there. The current opponent is
            // still in the list, so more than one entry means another fight follows.
            return this.arenaData.Count > 1;
        }

        private bool IsFinalBattle()
        {
            // Called after NextBattle has removed the previous opponent, so one remaining entry is
            // the last fight.
            return this.arenaData.Count == 1;
        }

        public void SetPlayerInvinsible(bool enable)
        {
            // These setters forward the debug flags to the characters; InitGame calls four of them
            // with the static values.
            this.player.SetInvinsible(enable);
        }
        public void SetPlayerInstantDeath(bool enable)
        {
            this.player.SetInstantDeath(enable);
        }

        public void SetMonsterInvinsible(bool enable)
        {
            this.enemy.SetInvinsible(enable);
        }

        public void SetMonsterInstantDeath(bool enable)
        {
            this.enemy.SetInstantDeath(enable);
        }
        public void SetMonsterDoesntAttack(bool enable)
        {
            // An enemy without auto mode never starts its own attacks, which is how it is kept
            // from attacking.
            this.enemy.AutoMode = !enable;
        }
    }
}
