/*
 * Runs one battle character in Unity: it holds the stats, item slots, per-slot recast timers,
 * bad-status bit flags with their effect objects, and the list of weapons it has thrown. Setup
 * runs in this order: InitSpineAnimation, then Init, then InitThrowStartPosition. After that an
 * outside caller drives UpdateFrame and UpdateWeapons each frame. A weapon is used through UseItem
 * or the auto-mode logic, which calls ThrowWeapon. ThrowWeapon spends BP and rolls for skills,
 * then starts ThrowWeaponCoroutine. The coroutine plays the attack animation, restarts the recast
 * timer, and pops a weapon from the pool toward the target. Hurt lowers HP and raises events, and
 * subclasses react through the virtual On* hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using System;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// キャラクター基底
    /// ステータス、BP、HP、状態変化などを管限する。
    /// 武器管理を行うカテゴリも管理。
    /// </summary>
    public abstract class CharacterBase : MonoBehaviour
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        protected CharacterParameter param;

        /// <summary>
        /// オート戦闘設定パラメータ
        /// </summary>
        protected CharacterAutoBattleParamater autoBattleParam;

        /// <summary>
        /// アイテムスロット
        /// </summary>
        protected Item[] slots;

        /// <summary>
        /// 左右に持っている武器のステータスを取得
        /// 0:左手 1:右手
        /// </summary>
        public Item[] Slots { get { return slots; } }

        /// <summary>
        /// Spineアニメーション管理
        /// </summary>
        protected SkeletonAnimation spineAnimation;

        /// <summary>
        /// 影
        /// </summary>
        [SerializeField]
        protected SpriteRenderer shadow;

        /// <summary>
        /// 武器発射地点オブジェクト
        /// </summary>
		[SerializeField]
        protected Transform[] throwStartTransforms;

        /// <summary>
        /// 武器発射地点配列
        /// </summary>
        protected Vector3[] throwStartPositions;
        /// <summary>
        /// World-space snapshots taken by InitThrowStartPosition, and null until it runs;
        /// ThrowWeaponCoroutine passes this array to every weapon it launches.
        /// </summary>
        public Vector3[] ThrowStartPositions { get { return throwStartPositions; } }

        /// <summary>
        /// ターゲット
        /// </summary>
        private CharacterBase target;
        /// <summary>
        /// Set by Init. UpdateFrame calls target.IsHpZero every frame, so a target must be given
        /// before the first update.
        /// </summary>
        public CharacterBase Target { get { return target; } }

        /// <summary>
        /// オートモードか
        /// </summary>
        protected bool isAuto = true;
        /// <summary>
        /// Starts as true. While it is true, UpdateFrame runs UpdateAutoMode before the recast
        /// update.
        /// </summary>
        public bool AutoMode { get { return isAuto; } set { isAuto = value; } }

        /// <summary>
        /// HPが0か
        /// </summary>
        protected bool isDefeated;
        /// <summary>
        /// Init resets this to false; no other code in this class changes it.
        /// </summary>
        public bool Defeated { get { return isDefeated; } }

        /// <summary>
        /// ターゲットのTransform
        /// </summary>
        private Transform targetTrans;

        /// <summary>
        /// アニメーション：攻撃
        /// </summary>
        public static readonly string AttackAnimationName = "attack";

        /// <summary>
        /// アニメーション：待機
        /// </summary>
		public static readonly string IdleAnimationName = "standby";

        /// <summary>
        /// アニメーション：ダメージ
        /// </summary>
		public static readonly string DamageAnimationName = "damage";

        /// <summary>
        /// 武器投擲時のイベント
        /// </summary>
        public static readonly string AttackEventName = "attack";

        /// <summary>
        /// 武器投擲インデックス
        /// </summary>
        private int throwWeaponIndex;

        /// <summary>
        /// 武器投擲時間
        /// </summary>
		private float attackEventTime;

        /// <summary>
        /// 武器投擲時間のWait
        /// </summary>
		private WaitForSeconds attackEventWait;

        /// <summary>
        /// 投げた武器のリスト
        /// </summary>
        private List<WeaponBase> thrownWeapons = new List<WeaponBase>();
        /// <summary>
        /// Weapons in flight, added by RegisterThrownWeapon. UpdateWeapons advances them and
        /// removes those that have finished.
        /// </summary>
        public List<WeaponBase> ThrownWeapons { get { return thrownWeapons; } }

        /// <summary>
        /// 削除予定の武器リスト
        /// </summary>
        private List<WeaponBase> deleteWeapons = new List<WeaponBase>();
        /// <summary>
        /// Rebuilt on every UpdateWeapons call; RemoveWeapons works from whatever the last call
        /// left in it.
        /// </summary>
        public List<WeaponBase> DeleteWeapons { get { return deleteWeapons; } }

        /// <summary>
        /// キャラ初期化したか
        /// </summary>
        protected bool initialized;

        /// <summary>
        /// リキャスト中
        /// </summary>
        protected float[] recastCount;

        /// <summary>
        /// リキャスト時間
        /// </summary>
		protected float[] recastTime;

        /// <summary>
        /// バッドステータスビットフラグ
        /// </summary>
		protected int badStatus;

        /// <summary>
        /// アクション可能か
        /// </summary>
        protected bool enableAction = true;

        /// <summary>
        /// オートモードでアイテムを使用するかのチェック時間
        /// </summary>
		protected float autoBattleCheckTime;

        /// <summary>
        /// オートモードでのアクションを待つ間隔
        /// </summary>
		protected float autoBattleWaitTime;

        /// <summary>
        /// オートモードで次に投げる武器インデックス
        /// </summary>
        protected int nextThrowWeaponIndex = -1;

        /// <summary>
        /// オートモードで前回武器を投げたか
        /// </summary>
        protected bool prevThrownWeapon = true;

        /// <summary>
        /// Raised by Hurt when HP reaches 0, after the OnDefeated hook has run.
        /// </summary>
        public event Action OnDefeatedEvent;

        /// <summary>
        /// Receives the damage truncated to int. It fires for every hit that lands while HP is
        /// above 0, including the killing hit.
        /// </summary>
        public event Action<int> OnHurtEvent;

        /// <summary>
        /// Receives the requested amount, not the amount actually added after clamping. For
        /// example, healing 20 at 95/100 HP reports 20 but adds 5.
        /// </summary>
        public event Action<int> OnHealHpEvent;

        /// <summary>
        /// Like OnHealHpEvent, it reports the requested BP amount truncated to int, not the clamped
        /// gain.
        /// </summary>
        public event Action<int> OnHealBpEvent;

        /// <summary>
        /// バッドステータスリスト
        /// </summary>
        protected Dictionary<int, IStatusAilment> badStatusList = new Dictionary<int, IStatusAilment>();

        /// <summary>
        /// 無敵かどうか
        /// </summary>
        protected bool invinsible;
        /// <summary>
        /// While this is true, Hurt returns 0 at once and leaves HP and events untouched.
        /// </summary>
        public bool Invinsible { get { return invinsible; } }

        /// <summary>
        /// 即死かどうか
        /// </summary>
		protected bool instantDeath;
        /// <summary>
        /// While this is true, any hit that lands is replaced by damage equal to maxHp.
        /// </summary>
        public bool InstantDeath { get { return instantDeath; } }

        /// <summary>
        /// Init writes into the fields of the current param rather than replacing it, so a value
        /// must be assigned here before Init runs.
        /// </summary>
        public CharacterParameter Param { get { return this.param; } set { this.param = value; } }
        /// <summary>
        /// Init overwrites this with its own argument.
        /// </summary>
        public CharacterAutoBattleParamater AutoBattleParam { get { return this.autoBattleParam; } set { this.autoBattleParam = value; } }

        /// <summary>
        /// 無敵の設定
        /// </summary>
        public void SetInvinsible(bool enable)
        {
            // Hurt checks this before anything else, including instant death.
            invinsible = enable;
        }

        /// <summary>
        /// 即死の設定
        /// </summary>
        public void SetInstantDeath(bool enable)
        {
            instantDeath = enable;
        }

        /// <summary>
        /// 戦闘時用のアニメーション
        /// </summary>
        public void InitSpineAnimation(SkeletonDataAsset skeleton)
        {
            // Looks up the SkeletonAnimation only once; Init uses the same lazy lookup.
            if (spineAnimation == null)
            {
                spineAnimation = GetComponent<SkeletonAnimation>();
            }
            spineAnimation.skeletonDataAsset = skeleton;
            spineAnimation.enabled = true;
            // Rebuilds the skeleton from the new asset. Init reads animation data through
            // spineAnimation.state, so this must run before Init.
            spineAnimation.Initialize(true);
        }

        /// <summary>
        /// 戦闘時用の初期化
        /// </summary>
        /// <param name="initParam">初期化するパラメータ</param>
        /// <param name="initAutoBattleParam">オート戦闘パラメータ</param>
        /// <param name="slotArray">スロット</param>
        /// <param name="targetChara">ターゲット</param>
        public void Init(CharacterParameter initParam, CharacterAutoBattleParamater initAutoBattleParam, Item[] slotArray, CharacterBase targetChara)
        {
            // 死んでいない状態にする
            isDefeated = false;

            // パラメータのコピー
            this.param.level = initParam.level;
            // Copies each stat from initParam one field at a time; any field not listed here keeps
            // its earlier value.
            this.param.maxHp = initParam.maxHp;
            this.param.hp = initParam.hp;
            this.param.maxBp = initParam.maxBp;
            this.param.bp = initParam.bp;
            this.param.strength = initParam.strength;
            this.param.defence = initParam.defence;
            this.param.agility = initParam.agility;
            this.param.armorDefence = initParam.armorDefence;
            this.param.tolerances = initParam.tolerances;

            // オート戦闘パラメータ
            this.autoBattleParam = initAutoBattleParam;
            // Starts the check timer at one full period, so the first timed auto check happens
            // after checkClock seconds.
            this.autoBattleCheckTime = autoBattleParam.checkClock;

            if (spineAnimation == null)
            {
                spineAnimation = GetComponent<SkeletonAnimation>();
            }

            // The recast arrays below are sized to slotArray, so slot index i also indexes
            // recastCount[i] and recastTime[i].
            this.slots = slotArray;
            this.target = targetChara;
            // Cached once here. ThrowWeaponCoroutine reads its position at throw time as the aim
            // point.
            targetTrans = target.transform;

            // リキャスト管理用配列の確保
            recastCount = new float[slotArray.Length];
            recastTime = new float[slotArray.Length];
            // Works out each weapon slot's recast in advance. Non-weapon slots and weapons with id
            // 0 or less keep 0 in both arrays, so they never count as recasting.
            for (int i = 0; i < slotArray.Length; i++)
            {
                Item slot = slots[i];

                // 武器の場合
                if (slot.itemType == (int)ItemType.Weapon)
                {
                    // IDなし魔法だったらスキップ
                    if (slot.id <= 0)
                    {
                        continue;
                    }

                    // プレイヤーと敵でデータの取り方を変える
                    float recast = 0.0f;
                    // Player weapons come from equipment data by guid and then get the accessory
                    // recast reduction. Other characters read master data by id and weapon level.
                    if (this.tag == "Player")
                    {
                        UserWeaponData userWeaponData = GameDataEquipment.GetUserWeapon(slot.guid);
                        WeaponStatusParam weaponStatus = userWeaponData.status;
                        // Recast in seconds is 1000 / (time × agility), and recastCount is later
                        // decremented by frame delta. For example, time 20 and agility 10 give
                        // 1000 / 200 = 5 seconds.
                        recast = (1000.0f / (weaponStatus.time * param.agility));
                        recast = Singleton<AccesaryStatus>.Instance.playeraccessoryReduceRecastTime(recast);
                    }
                    else
                    {
                        WeaponParameterData weaponParam = Singleton<MasterDataWeapon>.Instance.GetWeaponParameterData(slot.id, slot.GetParameter(Item.ItemParamaterIndexWeaponLevel));
                        recast = (1000.0f / (weaponParam.time * param.agility));
                    }

                    recastTime[i] = recast;
                    // A count of 0 means the weapon can be thrown at once when battle starts.
                    recastCount[i] = 0.0f;
                }
            }

            // 武器投擲イベントの時間を取得
            ExposedList<Spine.Animation> animations = spineAnimation.state.Data.SkeletonData.animations;
            // Scans the skeleton for the "attack" animation and its event timelines to find when
            // the "attack" event fires. If it is not found, attackEventTime keeps its earlier
            // value, which is 0 on first use.
            foreach (Spine.Animation anim in animations)
            {
                if (anim.name == AttackAnimationName)
                {
                    foreach (Timeline timeline in anim.Timelines)
                    {
                        // The check is an exact type match, so only timelines whose type is
                        // EventTimeline itself are searched.
                        if (timeline.GetType() != typeof(EventTimeline))
                        {
                            continue;
                        }
                        bool find = false;
                        for (int j = 0; j < ((EventTimeline)timeline).Events.Length; j++)
                        {
                            if (((EventTimeline)timeline).Events[j].Data.name == AttackEventName)
                            {
                                attackEventTime = ((EventTimeline)timeline).Events[j].Time;
                                find = true;
                                break;
                            }
                        }
                        // Stops at the first timeline that holds the event.
                        if (find)
                        {
                            break;
                        }
                    }
                    // Leaves after the first animation named "attack", whether or not the event
                    // was found in it.
                    break;
                }
            }
            // Caches a WaitForSeconds for the found event time so it need not be allocated again.
            attackEventWait = new WaitForSeconds(attackEventTime);

            // Shadowのalphaを変えておく
            Color shadowColor = shadow.color;
            // Keeps the shadow's RGB and sets only its alpha to 0.25.
            shadowColor.a = 0.25f;
            shadow.color = shadowColor;

            // Set last, so UpdateFrame and UpdateFrameEndedBattle start working only once every
            // step above has completed; an exception earlier leaves it false.
            initialized = true;
        }

        /// <summary>
        /// 武器発射場所を初期化
        /// </summary>
        public void InitThrowStartPosition()
        {
            // 武器発射場所を初期化
            throwStartPositions = new Vector3[throwStartTransforms.Length];
            // Copies the positions once. If the transforms move later, the stored values stay
            // stale until this method is called again.
            for (int i = 0; i < throwStartTransforms.Length; i++)
            {
                throwStartPositions[i] = throwStartTransforms[i].position;
            }
        }

        /// <summary>
        /// 待機アニメーションを設定
        /// </summary>
        public void SetIdleAnimation()
        {
            // Replaces whatever is on track 0 with the looping standby animation.
            spineAnimation.state.SetAnimation(0, IdleAnimationName, true);
        }

        /// <summary>
        /// リキャスト中か
        /// </summary>
        /// <param name="index">スロット部物番号</param>
        /// <returns>リキャスト中ならtrue</returns>
        public bool IsRecasting(int index)
        {
            // A count of 0 means ready. Non-weapon and empty slots stay at 0, so they report
            // false.
            return recastCount[index] > 0.0f;
        }

        /// <summary>
        /// フレーム更新
        /// </summary>
        /// <param name="delta">Time.deltaTime</param>
        public void UpdateFrame(float delta)
        {
            // Before Init the slot and recast arrays do not exist, so nothing can be updated.
            if (!initialized)
            {
                return;
            }

            // オートモードの場合
            // アイテムを自動で投げる
            if (isAuto)
            {
                // Auto mode runs before the recast update, so its weapon choice sees last frame's
                // recast counts.
                UpdateAutoMode(delta);
            }

            // リキャスト更新
            UdapteRecast(delta);

            // BP更新
            UpdateRecoveryBp(delta);

            // バッドステータスの更新
            finishedBadStatusList.Clear();
            // Each ailment's Update returns true when it has run out. Finished keys are gathered
            // first and handled after the loop, so SetBadStatus is never called while
            // badStatusList is being enumerated.
            foreach (var pair in badStatusList)
            {
                bool finish = pair.Value.Update(this, delta);
                if (finish)
                {
                    finishedBadStatusList.Add(pair.Key);
                }
            }

            // 終了したバッドステータスを削除
            for (int i = 0; i < finishedBadStatusList.Count; i++)
            {
                // Clears the status bit and stops the effect. The dictionary entry stays, so a
                // later application calls Reset instead of creating a new instance.
                SetBadStatus((BadStatus)finishedBadStatusList[i], false);
            }

            // ターゲットが死んだかチェック
            if (target.IsHpZero())
            {
                // This fires on every frame while the target's HP is at or below 0, not just once.
                OnDefeatTarget();
            }

            // フレーム更新
            OnUpdateFrame(delta);
        }

        /// <summary>
        /// 戦闘終了時のフレーム更新
        /// </summary>
        /// <param name="delta">Time.deltaTime</param>
        public void UpdateFrameEndedBattle(float delta)
        {
            if (!initialized)
            {
                return;
            }

            // フレーム更新
            OnUpdateFrameEndedBattle(delta);
        }

        /// <summary>
        /// バッドステータスが終了したもの
        /// </summary>
		private List<int> finishedBadStatusList = new List<int>();

        /// <summary>
        /// リキャスト管理をして武器を投げれるようにする
        /// </summary>
        /// <param name="delta"></param>
        private void UdapteRecast(float delta)
        {
            // Only counts above 0 go down. When one crosses 0 it is clamped to 0 and OnRecastEnd
            // fires once, then OnUpdateRecast still fires that same frame. For example, 0.03 minus
            // a 0.05 delta gives -0.02, which becomes 0 and triggers both hooks.
            for (int i = 0; i < recastCount.Length; i++)
            {
                // リキャスト中で
                if (recastCount[i] > 0.0f)
                {
                    recastCount[i] -= delta;

                    // リキャスト完了時
                    if (recastCount[i] <= 0.0f)
                    {
                        recastCount[i] = 0.0f;
                        OnRecastEnd(i);
                    }

                    // リキャスト中時
                    OnUpdateRecast(i);
                }
            }
        }

        /// <summary>
        /// BP回復
        /// </summary>
        /// <param name="delta"></param>
        private void UpdateRecoveryBp(float delta)
        {
            // BP regenerates at maxBp × maxBp^0.25 × 0.05 per second. For example, maxBp 16 gives
            // 16 × 2 × 0.05 = 1.6 BP per second, clamped to maxBp.
            if (param.bp < param.maxBp)
            {
                float gainBp = param.maxBp * Mathf.Pow(param.maxBp, 0.25f) * 0.05f * delta;
                param.bp += gainBp;
                param.bp = Mathf.Clamp(param.bp, 0.0f, param.maxBp);
            }
        }

        /// <summary>
        /// 投擲された武器を更新
        /// </summary>
        /// <param name="delta"></param>
        public void UpdateWeapons(float delta)
        {
            // Collects finished weapons into deleteWeapons first, so thrownWeapons is not changed
            // while the index loop is still walking it.
            deleteWeapons.Clear();
            for (int i = 0; i < thrownWeapons.Count; i++)
            {
                WeaponBase weapon = thrownWeapons[i];
                weapon.UpdateWeapon(delta);

                // 投擲が終わったら削除
                if (weapon.IsFinishedThrow() || weapon.IsHidden())
                {
                    deleteWeapons.Add(weapon);
                }
            }

            // usedWeaponsに無いものはListを解体
            for (int i = 0; i < deleteWeapons.Count; i++)
            {
                // Each finished weapon leaves the list and its GameObject goes back to the
                // WeaponPool for reuse.
                thrownWeapons.Remove(deleteWeapons[i]);
                SingletonMonoBehaviour<WeaponPool>.Instance.Push(deleteWeapons[i].gameObject);
            }
        }

        /// <summary>
        /// 更新の時に削除する配列で削除しない関数
        /// 強いては武器を削除しない
        /// </summary>
        public void RemoveWeapons()
        {
            // Drops the weapons gathered by the last UpdateWeapons call from thrownWeapons without
            // pushing them back to the pool.
            for (int i = 0; i < deleteWeapons.Count; i++)
            {
                thrownWeapons.Remove(deleteWeapons[i]);
            }
        }

        /// <summary>
        /// 投擲した武器をフェードアウト
        /// </summary>
        /// <param name="delta"></param>
        public void FadeOutWeapons(float delta)
        {
            for (int i = 0; i < thrownWeapons.Count; i++)
            {
                // Calls FadeOut on every weapon in flight with the same delta.
                thrownWeapons[i].FadeOut(delta);
            }
        }

        /// <summary>
        /// 投擲した武器のコリジョンを無効にする
        /// </summary>
        /// <param name="enable"></param>
        public void EnableWeaponsCollider(bool enable)
        {
            for (int i = 0; i < thrownWeapons.Count; i++)
            {
                // Applies the same collider state to every weapon in flight.
                thrownWeapons[i].EnableCollider(enable);
            }
        }

        /// <summary>
        /// レート再生を更新
        /// </summary>
        /// <param name="scale">レートの値</param>
        public void ChangeSpineTimeScale(float scale)
        {
            // Changes the playback speed of every Spine animation on this character.
            spineAnimation.timeScale = scale;
        }

        /// <summary>
        /// プレイヤー攻撃
        /// ダメージ計算して、ダメージ計算した値をいれるかえす
        /// </summary>
        /// <param name="weaponAttack"></param>
        /// <param name="charaStrength"></param>
        /// <param name="damageScale"></param>
        /// <param name="ignoreDefence"></param>
        /// <returns></returns>
        public float Hurt(int weaponAttack, int charaStrength, float damageScale, bool ignoreDefence = false)
        {

            // Uses the ratio of this character's target's level to its own, clamped to the range
            // 0.5 to 1.5. For example, levels 30 over 10 give 3, which clamps to 1.5.
            float levelScale = (float)target.Param.level / (float)param.level;
            levelScale = Mathf.Clamp(levelScale, 0.5f, 1.5f);
            // Hurt is called on the character taking damage, so the defence below is this
            // character's base defence plus armour.
            int attack = charaStrength + weaponAttack;

            // 防御の計算
            int defence = param.defence + param.armorDefence;
            // With ignoreDefence set, damage is the raw attack scaled by level.
            if (ignoreDefence)
            {
                defence = 0;
            }

            // ダメージ計算
            float damage = (attack - defence * 0.5f) * levelScale;
            // Rounds half away from zero, then clamps, scales and clamps again. For example,
            // attack 50 and defence 15 give 50 − 7.5 = 42.5, which becomes 43 at scale 1. A
            // damageScale of 1.5 then gives 64.5, which is not rounded again; Hurt(float)
            // subtracts (int)64.5 = 64 HP.
            damage = (float)System.Math.Round((double)damage, System.MidpointRounding.AwayFromZero);
            damage = Mathf.Clamp(damage, 1, 99999f);
            damage *= damageScale;
            damage = Mathf.Clamp(damage, 1, 99999f);



            // 既存のHurtではダメージをそのまま使ってしまうので
            // damage 計算後の値を返すように変更
            var hurtPoint = Hurt(damage, true);

            // Returns what Hurt(float) returns. That is 0 while invinsible, maxHp under instant
            // death, and otherwise the float damage before truncation.
            return hurtPoint;
        }



        /// <summary>
        /// ペット攻撃用 同じ投擲スキル系UP効果
        /// ダメージ計算して、ダメージ計算した値をいれるかえす
        /// </summary>
        /// <param name="weaponAttack"></param>
        /// <param name="charaStrength"></param>
        /// <param name="damageScale"></param>
        /// <param name="ignoreDefence"></param>
        /// <returns></returns>
        public float HurtPetProjectile(int weaponAttack, int charaStrength, float damageScale, bool ignoreDefence = false)
        {
            // Uses a fixed level factor of 1.1 instead of the level ratio. The clamp leaves 1.1
            // unchanged, and the rest follows the same formula as Hurt above.
            float levelScale = 1.1f;
            levelScale = Mathf.Clamp(levelScale, 0.5f, 1.5f);
            int attack = charaStrength + weaponAttack;

            // 防御の計算
            int defence = param.defence + param.armorDefence;
            if (ignoreDefence)
            {
                defence = 0;
            }

            // ダメージ計算
            float damage = (attack - defence * 0.5f) * levelScale;
            // Same rounding and two-step clamp as Hurt, so the result is never below 1 before
            // damageScale is applied or after it.
            damage = (float)System.Math.Round((double)damage, System.MidpointRounding.AwayFromZero);
            damage = Mathf.Clamp(damage, 1, 99999f);
            damage *= damageScale;
            damage = Mathf.Clamp(damage, 1, 99999f);



            // 既存のHurtではダメージをそのまま使ってしまうので
            // damage 計算後の値を返すように変更
            var hurtPoint = Hurt(damage, true);

            return hurtPoint;
        }



        /// <summary>
        /// HP回復
        /// </summary>
        /// <param name="healHp">回復量</param>
        public void HealHp(float healHp)
        {
            // An amount of 0 or less is ignored and raises no event; otherwise HP is capped at
            // maxHp.
            if (healHp > 0)
            {
                param.hp += healHp;
                param.hp = Mathf.Clamp(param.hp, 0.0f, param.maxHp);

                if (OnHealHpEvent != null)
                {
                    OnHealHpEvent((int)healHp);
                }
            }
        }

        /// <summary>
        /// BP回復
        /// </summary>
        /// <param name="healBp">回復量</param>
        public void HealBp(float healBp)
        {
            // An amount of 0 or less is ignored; otherwise BP is capped at maxBp before the event
            // fires.
            if (healBp > 0)
            {
                param.bp += healBp;
                param.bp = Mathf.Clamp(param.bp, 0.0f, param.maxBp);

                if (OnHealBpEvent != null)
                {
                    OnHealBpEvent((int)healBp);
                }
            }
        }

        /// <summary>
        /// バッドステータスを回復
        /// </summary>
        /// <param name="status"></param>
        public void HealBadStatus(BadStatus status)
        {
            // Clears the status bit and stops the effect, and keeps its dictionary entry.
            SetBadStatus(status, false);
        }

        /// <summary>
        /// ダメージを受ける
        /// </summary>
        /// <param name="damage">くらうダメージ量</param>
        public float Hurt(float damage, bool anim = true)
        {
            // 無敵モードになったら無敵
            if (invinsible)
            {
                // Returns before the HP check, so no hurt or defeat events fire.
                return 0.0f;
            }

            // HPが0以下になっていない時、ダメージを受けてHPを減らす
            if (param.hp > 0)
            {
                // 即デス処理 即デス無敵がおかしくなるバッグへの対策
                if (instantDeath)
                {
                    // Replacing the damage with maxHp normally takes HP straight to 0, whatever
                    // damage was passed in.
                    damage = param.maxHp;
                }

                // Damage is truncated toward zero before it is subtracted. For example, 12.9
                // removes 12 HP, and anything below 1 removes none.
                param.hp -= (int)damage;
                param.hp = Mathf.Clamp(param.hp, 0.0f, param.maxHp);

                // The hurt event fires before the death check, so a killing hit raises OnHurtEvent
                // and then OnDefeatedEvent.
                if (OnHurtEvent != null)
                {
                    OnHurtEvent((int)damage);
                }

                // HPが0になっていたらダメージイベントではなく死んだイベントを発生させる
                if (param.hp <= 0)
                {



                    // The subclass hook runs before outside listeners of OnDefeatedEvent are
                    // notified.
                    OnDefeated();

                    if (OnDefeatedEvent != null)
                    {
                        OnDefeatedEvent();
                    }
                }
                else
                {
                    // 攻撃中じゃなかったら喰らった時の待機モーションを上書きして再生
                    TrackEntry current = spineAnimation.state.GetCurrent(0);
                    // If an attack clip is playing on track 0, the damage reaction is skipped so
                    // the throw animation is not cut off.
                    if (current.animation.name != AttackAnimationName)
                    {
                        if (anim)
                        {
                            spineAnimation.state.SetAnimation(0, DamageAnimationName, false);
                            spineAnimation.state.AddAnimation(0, IdleAnimationName, true, 0.0f);
                        }
                    }
                }
            }
            // Returns the damage after any instant-death substitution. If HP was already at or
            // below 0, it returns the input unchanged and nothing else happens.
            return damage;
        }

        /// <summary>
        /// 状態異常の攻撃を受ける
        /// </summary>
        /// <param name="status"></param>
        /// <param name="prob"></param>
        public void ReceiveStatusAilment(BadStatus status, float prob)
        {
            // prob is a percentage from 0 to 100. A roll of 0 to 100 at or below it applies the
            // status; for example, prob 30 passes about 30% of the time.
            float rand = UnityEngine.Random.Range(0.0f, 100.0f);
            if (rand <= prob)
            {
                // tolerances is indexed by the status's enum value; a true entry blocks that
                // status completely.
                if (!param.tolerances[(int)status])
                {
                    SetBadStatus(status, true);
                }
            }
        }

        /// <summary>
        /// アイテムを使用して攻撃
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool UseItem(int index, float delay = 0.0f)
        {
            // Slot ids of 0 or less mean an empty slot and return false before any action check.
            Item slot = slots[index];

            // スロットにアイテムが無かったら何もしない
            if (slot.id <= 0)
            {
                return false;
            }

            bool result = false;
            // enableAction is false while a WaitAction coroutine is running, and then the call
            // returns false.
            if (enableAction)
            {
                if (slot.itemType == (int)ItemType.Weapon)
                {
                    result = ThrowWeapon(index, delay);
                }
                else
                {
                    // 回復、バッドステータス回復処理
                    SoundManager.PlaySe(SeId.SE21_Heal);
                    // A consumable heals HP and BP, clears any status its item data allows, and
                    // then lowers its consume count by one.
                    ItemData data = Singleton<MasterDataItem>.Instance.GetItemData(slot.id);
                    HealHp(data.healHitpoint);
                    HealBp(data.healBattlepoint);
                    if (data.EnableHealPoison())
                    {
                        SetBadStatus(BadStatus.Poison, false);
                    }
                    if (data.EnableHealParalysis())
                    {
                        SetBadStatus(BadStatus.Paralysis, false);
                    }
                    if (data.EnableHealSealSkill())
                    {
                        SetBadStatus(BadStatus.SealSkill, false);
                    }

                    // 回復した後はアイテムを減らしておく
                    slot.SetParameter(Item.ItemParamaterIndexConsumeNum, slot.GetParameter(Item.ItemParamaterIndexConsumeNum) - 1);

                    // Using a consumable always returns false, so it does not start the short
                    // action lockout below.
                    result = false;
                }
                if (result)
                {
                    // A successful throw locks out further item use for 0.1 seconds.
                    StartCoroutine(WaitAction(0.1f));
                }
            }

            return result;
        }

        /// <summary>
        /// 行動出来ないコルーチン
        /// </summary>
        public IEnumerator WaitAction(float waitTime)
        {
            // Counts down by Time.deltaTime once per frame, so the lockout follows Time.timeScale.
            // yield return 0 waits exactly one frame.
            enableAction = false;
            float wait = waitTime;
            while (wait > 0.0f)
            {
                wait -= Time.deltaTime;
                yield return 0;
            }
            enableAction = true;
            yield break;
        }

        /// <summary>
        /// 武器発射
        /// </summary>
        /// <param name="weapon"></param>
        public void RegisterThrownWeapon(WeaponBase weapon) 
        {
            // Weapons must be registered here for UpdateWeapons to advance them and return them to
            // the pool.
            thrownWeapons.Add(weapon);
        }

        /// <summary>
        /// Normal throws check recast, paralysis and BP, then spend the BP. Throws with isSkill set
        /// skip all of these, spend no BP, and roll no skills.
        /// </summary>
        public bool ThrowWeapon(int index, float delay, bool isSkill = false)
        {

            // BPチェック
            if (!isSkill)
            {
                if (recastCount[index] > 0.0f)
                {
                    return false;
                }
                else if (IsEnableBadStatus(BadStatus.Paralysis))
                {
                    return false;
                }
            }

            Item slot = slots[index];

            // 戦闘用ステータスを取得
            WeaponStatusParam weaponStatus = GetWeaponStatus(slot);

            if (!isSkill && param.bp < weaponStatus.useBattlePoint)
            {
                return false;
            }

            // BPを消費
            if (!isSkill)
            {
                param.bp -= weaponStatus.useBattlePoint;
            }

            // スキル使用の判定
            bool isInvokeSecondSkill = false;
            // trueだったら1,2枚目のスキルは無視
            bool isInInvokeFirstSkill = false;
            ISkill invokedSkill = null;
            SkillData? invokedSkillData = null;
            // Skill rolls happen only on normal throws while skills are not sealed. Weapons at
            // level 9 or above first try skillB; if that does not fire, weapons at level 5 or
            // above try skillA. invokedSkillData keeps the last data looked up even when its roll
            // fails, but the coroutine only uses it when a skill instance exists.
            if (!isSkill && !IsEnableBadStatus(BadStatus.SealSkill))
            {
                // 力UP(2枚)
                if (slot.GetParameter(Item.ItemParamaterIndexWeaponLevel) >= 9 && weaponStatus.skillB > 0)
                {
                    invokedSkillData = Singleton<MasterDataSkill>.Instance.GetSkillData(weaponStatus.skillB);
                    float randValue = UnityEngine.Random.Range(0.0f, 100.0f);
                    // The skill's base probability is adjusted through JobSkillStatus and then
                    // compared against a percentage roll.
                    isInvokeSecondSkill = randValue <= Singleton<JobSkillStatus>.Instance.SkillprobUPSkillUp(invokedSkillData.Value.prob);
                    if (isInvokeSecondSkill)
                    {
                        SoundManager.PlaySe(SeId.SE13_InvokeSkill);
                        invokedSkill = CreateSkillInstance(weaponStatus.skillB, (SkillType)invokedSkillData.Value.type);
                    }
                }

                // 発動リセット(1枚),特効(1枚)
                if (!isInvokeSecondSkill && slot.GetParameter(Item.ItemParamaterIndexWeaponLevel) >= 5 && weaponStatus.skillA > 0)
                {
                    invokedSkillData = Singleton<MasterDataSkill>.Instance.GetSkillData(weaponStatus.skillA);
                    float randValue = UnityEngine.Random.Range(0.0f, 100.0f);
                    
                    // skillA is rolled only when skillB did not fire, so at most one skill
                    // instance is made per throw.
                    isInInvokeFirstSkill = randValue <= Singleton<JobSkillStatus>.Instance.SkillprobUPSkillUp(invokedSkillData.Value.prob);
                    if (isInInvokeFirstSkill)
                    {
                        SoundManager.PlaySe(SeId.SE13_InvokeSkill);
                        invokedSkill = CreateSkillInstance(weaponStatus.skillA, (SkillType)invokedSkillData.Value.type);
                    }
                }
            }

            // 実績用の処理追加、投擲した武器を計算
            GameDataAchivement._achivementThrowAdd(tag, weaponStatus.type);

            // BP has already been spent here. The recast timer is set inside the coroutine after
            // any delay has passed.
            StartCoroutine(ThrowWeaponCoroutine(index, delay, invokedSkillData, invokedSkill, (WeaponType)weaponStatus.type));

            return true;
        }


        /// <summary>
        /// 武器を投げる
        /// </summary>
        /// <param name="index"></param>
        /// <param name="delay"></param>
        /// <param name="skill">武器を投げさせたスキル</param>
        /// <param name="trail">投げる軌道</param>
        /// <returns>投げれたか</returns>
        public bool ThrowWeaponBySkill(int index, float delay, SkillBase skill, WeaponType trail)
        {
            // 状態異常の処理
            if (IsEnableBadStatus(BadStatus.Paralysis))
            {
                // Only paralysis can block a skill-driven throw; recast and BP are not checked or
                // spent.
                return false;
            }

            Item slot = slots[index];

            // 戦闘用ステータスを取得
            WeaponStatusParam weaponStatus = GetWeaponStatus(slot);

            // Looks up the calling skill's own data, and bySkill = true below makes the coroutine
            // scale attack by its atkUp.
            SkillData? skillData = Singleton<MasterDataSkill>.Instance.GetSkillData(skill.SkillId);

            // 実績用の処理追加、投擲した武器を計算
            GameDataAchivement._achivementThrowAdd(tag, weaponStatus.type);

            StartCoroutine(ThrowWeaponCoroutine(index, delay, skillData, null, trail, true));

            return true;
        }

        /// <summary>
        /// 武器を投げるまでのWaitを行う
        /// </summary>
        /// <param name="index"></param>
        /// <param name="delay"></param>
        /// <param name="skillData"></param>
        /// <param name="skill"></param>
        /// <returns></returns>
        private IEnumerator ThrowWeaponCoroutine(int index, float delay, SkillData? skillData, ISkill skill, WeaponType trail, bool bySkill = false)
        {
            // A positive delay postpones the sound, animation, recast and launch all together.
            if (delay > 0.0f)
            {
                yield return new WaitForSeconds(delay);
            }

            // 武器投擲SE
            SoundManager.PlaySe(SeId.SE12_ThrowWeapon);

            // アニメーション
            TrackEntry track00 = spineAnimation.state.SetAnimation(0, AttackAnimationName, false);
            // Queues standby to loop once the non-looping attack clip finishes.
            TrackEntry track01 = spineAnimation.state.AddAnimation(0, IdleAnimationName, true, track00.endTime);

            // Records the thrown slot; the recast writes below use this field as their index.
            throwWeaponIndex = index;

            // Weaponインスタンスを生成
            Item slot = slots[index];

            // 戦闘用ステータスを取得
            WeaponStatusParam weaponStatus = GetWeaponStatus(slot);

            // スキルの攻撃力を変更
            bool scaledAttack = false;
            if (skillData.HasValue)
            {
                if (skill != null || bySkill)
                {
                    // Attack is scaled by the skill's atkUp and truncated. For example, 40 × 1.5
                    // gives 60. OnInvokedSkill is called only for skills rolled in ThrowWeapon,
                    // not for throws started by a skill.
                    weaponStatus.attack = (int)(weaponStatus.attack * skillData.Value.atkUp);
                    scaledAttack = true;
                    
                    // 自動バトルの処理
                    if (!bySkill)
                    {
                        OnInvokedSkill(skillData.Value.index);
                    }
                }
            }

            float recast = (1000.0f / (weaponStatus.time * param.agility));
            // Only a throw with zero delay restarts the recast. Delayed throws leave the timer
            // alone, though OnRecastStart below still fires.
            if (delay == 0.0f)
            {
                if (tag == "Player")
                {
                    // For the player, the accessory reduction is applied to the same base recast
                    // for both the stored time and the live count.
                    recastTime[throwWeaponIndex] = Singleton<AccesaryStatus>.Instance.playeraccessoryReduceRecastTime(recast);
                    recastCount[throwWeaponIndex] = Singleton<AccesaryStatus>.Instance.playeraccessoryReduceRecastTime(recast);
                }
                else
                {
                    recastTime[throwWeaponIndex] = recast;
                    recastCount[throwWeaponIndex] = recast;
                }
            }
            // Runs for every throw, including delayed ones that did not reset the timer.
            OnRecastStart(index);
            // 投げる武器パラメータデータを作成
            WeaponParameterData weaponParamData = new WeaponParameterData();

            // Builds a fresh parameter object holding only attack, BP cost, durability and time
            // from the possibly scaled status.
            weaponParamData.attack = weaponStatus.attack;
            weaponParamData.useBp = weaponStatus.useBattlePoint;
            weaponParamData.durability = weaponStatus.durability;
            weaponParamData.time = weaponStatus.time;


            // スキルによって攻撃力に影響が出ているかどうかを判定
            weaponParamData.scaledAttack = scaledAttack;

            // スキル実行する武器ならスキル実行
            if (skill != null && skill.IsChangeTrailSkill())
            {
                // Skills that change the throw path launch their own weapons through WillThrow. On
                // this branch no weapon is popped here and OnThrowWeaponAutoBattle is not called.
                StartCoroutine(skill.WillThrow(this, index, weaponParamData));
            }
            else
            {
                // Takes a pooled weapon by item id and aims it at the target's current position.
                // It is registered so that UpdateWeapons moves it and later returns it to the
                // pool.
                WeaponBase weaponObj = SingletonMonoBehaviour<WeaponPool>.Instance.Pop(slot.id);
                weaponObj.Init(weaponParamData, slot.id, slot.GetParameter(Item.ItemParamaterIndexWeaponLevel), this, target, throwStartPositions, targetTrans.position,
                    trail);
                weaponObj.Throw(skill, trail, throwStartPositions);
                RegisterThrownWeapon(weaponObj);
                // 武器を投げた時の自動戦闘の処理
                OnThrowWeaponAutoBattle((int)trail);
            }
            yield break;
        }

        /// <summary>
        /// 攻撃の強さなどの戦闘用ステータスを取得
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        protected WeaponStatusParam GetWeaponStatus(Item slot)
        {
            // プレイヤーと敵でデータの取り方を変える
            WeaponStatusParam weaponStatus;
            // The player's stats come from equipment data with the accessory BP-cost rate applied.
            // Other characters read status data by id and weapon level.
            if (tag == "Player")
            {
                UserWeaponData userWeaponData = GameDataEquipment.GetUserWeapon(slot.guid);
                weaponStatus = userWeaponData.status;

                // 武器
                weaponStatus.useBattlePoint = Singleton<AccesaryStatus>.Instance.PlayerAccessorBattlePointRate(weaponStatus.useBattlePoint);
            }
            else
            {
                weaponStatus = GameDataStatus.GetWeaponStatusParam(slot.id, slot.GetParameter(Item.ItemParamaterIndexWeaponLevel));
            }
            return weaponStatus;
        }

        #region 各状況ごとによって変化するイベント
        /// <summary>
        /// 毎フレーム更新が起こるタイミングが呼ばれる
        /// </summary>
        protected virtual void OnUpdateFrame(float delta) { }

        /// <summary>
        /// 毎フレーム更新ができる（戦闘終了時）タイミングが呼ばれる
        /// </summary>
		protected virtual void OnUpdateFrameEndedBattle(float delta) { }

        /// <summary>
        /// リキャスト中が呼ばれる
        /// </summary>
        /// <param name="index">リキャスト中の武器インデックス</param>
        protected virtual void OnUpdateRecast(int index) { }

        /// <summary>
        /// リキャスト開始時が呼ばれる
        /// </summary>
        /// <param name="index">投げた武器インデックス</param>
        protected virtual void OnRecastStart(int index) { }

        /// <summary>
        /// リキャスト終了時が呼ばれる
        /// </summary>
        /// <param name="index">投げた武器インデックス</param>
        protected virtual void OnRecastEnd(int index) { }

        /// <summary>
        /// ターゲットが死んだ時が呼ばれる
        /// </summary>
        protected virtual void OnDefeatTarget() { }

        /// <summary>
        /// 死んだ時が呼ばれる
        /// </summary>
        protected virtual void OnDefeated() { }

        /// <summary>
        /// 武器スキルをを発動した時が呼ばれる
        /// </summary>
        /// <param name="skillId"></param>
        protected virtual void OnInvokedSkill(int skillId) { }
        #endregion

        #region 自動戦闘の処理
        /// <summary>
        /// オートモード時の処理
        /// </summary>
        /// <param name="delta"></param>
        protected virtual void UpdateAutoMode(float delta)
        {

            // BF貯まったら投げる
            float checkBf = param.maxBp * autoBattleParam.ignoreCheckBgRate * 0.01f;

            // The threshold is maxBp × ignoreCheckBgRate percent; for example, 200 × 80 × 0.01
            // gives 160. Once BP reaches it, the character picks a random ready weapon every frame
            // and throws it if affordable, ignoring the wait and check timers.
            if (param.bp >= checkBf)
            {
                nextThrowWeaponIndex = SelectWeaponRandom();
                if (nextThrowWeaponIndex >= 0)
                {
                    WeaponStatusParam weaponStatus = GetWeaponStatus(slots[nextThrowWeaponIndex]);
                    if (param.bp >= weaponStatus.useBattlePoint)
                    {
                        UseItem(nextThrowWeaponIndex);
                        return;
                    }
                }
            }

            // ウェイトタイム
            autoBattleWaitTime -= delta;
            // After a timed auto throw, nothing below runs until the random wait has passed.
            if (autoBattleWaitTime > 0.0f)
            {
                return;
            }

            // 自分の現在のBPと次の武器の消費BPから投げるかどうかを判断するチェックタイム
            autoBattleCheckTime -= delta;
            // A check happens once every checkClock seconds, or on every frame when checkClock is
            // 0 or less. Using += keeps the cadence; for example, clock 0.5 and a timer at -0.1
            // give 0.4 until the next check.
            if (autoBattleCheckTime <= 0.0f || autoBattleParam.checkClock <= 0.0f)
            {
                autoBattleCheckTime += autoBattleParam.checkClock;

                // If the last check could not afford its weapon, that choice is kept, so BP builds
                // up for it instead of a new weapon being picked.
                if (prevThrownWeapon || nextThrowWeaponIndex < 0)
                {
                    nextThrowWeaponIndex = SelectWeaponRandom();
                }

                if (nextThrowWeaponIndex >= 0)
                {
                    // 投げる武器の使用BPがBPに満たなかったら、次の武器を選択は次のループで行う
                    WeaponStatusParam weaponStatus = GetWeaponStatus(slots[nextThrowWeaponIndex]);
                    if (param.bp >= weaponStatus.useBattlePoint)
                    {
                        UseItem(nextThrowWeaponIndex);

                        // The wait is a random value between waitClockMin and waitClockMax,
                        // rounded to tenths; for example, 1.234 becomes 1.2.
                        autoBattleWaitTime = UnityEngine.Random.Range(autoBattleParam.waitClockMin, autoBattleParam.waitClockMax);
                        autoBattleWaitTime = (float)System.Math.Round((double)autoBattleWaitTime, 1, System.MidpointRounding.AwayFromZero);
                        prevThrownWeapon = true;
                    }
                    else
                    {
                        // Marks the pick as unaffordable so the next check keeps the same weapon.
                        prevThrownWeapon = false;
                    }
                }
            }

        }

        /// <summary>
        /// 武器投擲時の自動戦闘処理
        /// </summary>
		protected virtual void OnThrowWeaponAutoBattle(int weaponType) { }

        /// <summary>
        /// 使える武器をランダムで選択
        /// リキャスト時間にランダム値を足して選択
        /// </summary>
        /// <returns></returns>
        protected int SelectWeaponRandom()
        {
            int result = -1;
            int randValue = -1;
            // Each ready, non-empty weapon slot draws an integer from 0 to 98, and the highest
            // draw wins. Because the test is strict, ties go to the earlier slot. It returns -1
            // when no weapon is ready.
            for (int i = 0; i < slots.Length; i++)
            {
                Item slot = slots[i];
                if (slot.itemType == (int)ItemType.Weapon && slot.id > 0 && recastCount[i] <= 0.0f)
                {
                    int tmpRandValue = UnityEngine.Random.Range(0, 99);
                    if (tmpRandValue > randValue)
                    {
                        result = i;
                        randValue = tmpRandValue;
                    }
                }
            }
            return result;
        }
        #endregion

        #region バッドステータス処理
        /// <summary>
        /// それ以外のバッドステータス付与
        /// </summary>
        /// <param name="status"></param>
        /// <param name="enable"></param>
        public void SetBadStatus(BadStatus status, bool enable)
        {
            // Each status owns one bit. For example, a status with enum value 2 uses mask 4.
            int value = (1 << (int)status);

            if (enable)
            {
                badStatus |= value;

                // リストになかったら生成して登録
                // リストにあったらリセット
                IStatusAilment statusAilment = null;
                // On first application the effect is created, told it happened, and stored. On
                // later applications the stored instance is reset to the current time.
                if (!badStatusList.ContainsKey((int)status))
                {
                    statusAilment = CreateStatusAilmentInstance(status);
                    statusAilment.Happened(this);
                    badStatusList.Add((int)status, statusAilment);
                }
                else
                {
                    statusAilment = badStatusList[(int)status];
                    statusAilment.Reset(Time.time);
                }

                // 仕様欠陥で Death は SE通さずに受ける
                if (status != BadStatus.Death)
                {
                    // The sound defaults to the poison effect; Death skips the sound entirely.
                    SeId seId = SeId.SE25_Poison;
                    switch(status)
                    {
                        case BadStatus.Poison:
                            seId = SeId.SE25_Poison;
                            break;

                        case BadStatus.SealSkill:
                            seId = SeId.SE26_SealSkill;
                            break;

                        case BadStatus.Paralysis:
                            seId = SeId.SE27_Paralysis;
                            break;
                    }
                    SoundManager.PlaySe(seId);
                }

                // Start runs for both new and reset effects.
                statusAilment.Start();
            }
            else
            {
                // Disabling clears the bit and stops the effect, but keeps it in the dictionary
                // for reuse.
                badStatus &= ~value;

                // リストにあったらスタート
                if (badStatusList.ContainsKey((int)status))
                {
                    badStatusList[(int)status].Stop();
                }
            }
        }

        /// <summary>
        /// バッドステータスが、バッドステータスビットに有効になっているか確認する
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool IsEnableBadStatus(BadStatus status)
        {
            // Returns true only when that status's bit is set in badStatus.
            int value = (1 << (int)status);
            return (badStatus & value) == value;
        }

        /// <summary>
        /// バッドステータス全て回復
        /// </summary>
        public void ClearAllBadStatus()
        {
            // Clears every bit, stops each effect and empties the dictionary, so the next
            // application creates a new instance and calls Happened again.
            badStatus = 0;
            foreach (var pair in badStatusList)
            {
                pair.Value.Stop();
            }
            badStatusList.Clear();
        }

        /// <summary>
        /// HPが0以下か
        /// </summary>
        /// <returns></returns>
        public bool IsHpZero()
        {
            // Checks HP at or below 0; UpdateFrame uses this on the target every frame.
            return param.hp <= 0;
        }
        #endregion

        #region インスタンス生化処理
        /// <summary>
        /// バッドステータスの効果のインスタンスを生成
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IStatusAilment CreateStatusAilmentInstance(BadStatus type)
        {
            IStatusAilment instance = null;
            float time = Time.time;
            // Poison, seal and paralysis effects receive the current Time.time as their start; the
            // Death effect takes no time.
            switch (type)
            {
                case BadStatus.Poison:
                    instance = new StatusPoison(time);
                    break;

                case BadStatus.SealSkill:
                    instance = new StatusSealSkill(time);
                    break;

                case BadStatus.Paralysis:
                    instance = new StatusParalysis(time);
                    break;

                case BadStatus.Death:
                    instance = new StatusDeath();
                    break;
            }

            return instance;
        }

        /// <summary>
        /// スキルのインスタンスを生成
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public ISkill CreateSkillInstance(int skillId, SkillType type)
        {
            ISkill instance = null;
            // Maps each SkillType to its class, and the chosen instance is then initialised with
            // the skill id.
            switch (type)
            {
                // 特効
                case SkillType.DoubleThrow:
                    instance = new SkillDoubleThrow();
                    break;

                case SkillType.TripleThrow:
                    instance = new SkillTripleThrow();
                    break;

                // 発動リセット
                case SkillType.Durability99:
                    instance = new SkillDurability99();
                    break;

                case SkillType.TwoTrailsTypeA:
                    instance = new SkillTwoTrailsTypeA();
                    break;

                case SkillType.TwoTrailsTypeB:
                    instance = new SkillTwoTrailsTypeB();
                    break;

                case SkillType.ThreeTrails:
                    instance = new SkillThreeTrails();
                    break;

                case SkillType.OneTrailTypeA:
                    instance = new SkillOneTrailTypeA();
                    break;

                case SkillType.OneTrailTypeB:
                    instance = new SkillOneTrailTypeB();
                    break;

                case SkillType.OneTrailTypeC:
                    instance = new SkillOneTrailTypeC();
                    break;

                case SkillType.OneTrailTypeD:
                    instance = new SkillOneTrailTypeD();
                    break;

                case SkillType.Poison:
                    instance = new SkillPoison();
                    break;

                case SkillType.Paralysis:
                    instance = new SkillParalysis();
                    break;

                // 力UP
                case SkillType.SealSkill:
                    instance = new SkillSealSkill();
                    break;

                case SkillType.Death:
                    instance = new SkillDeath();
                    break;

                case SkillType.BpZero:
                    instance = new SkillBpZero();
                    break;

                case SkillType.ArmorBreak:
                    instance = new SkillArmorBreak();
                    break;

                case SkillType.Absorb:
                    instance = new SkillAbsorb();
                    break;

                case SkillType.Nothing:
                    instance = new SkillNothing();
                    break;

            }

            instance.Init(skillId);

            return instance;
        }
        #endregion
    }
}
