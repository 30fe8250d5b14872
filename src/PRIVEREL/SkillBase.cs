using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillBaseクラス.
     * <P>
     * @par 説明
     * スキルのベースクラス
     */
    public abstract class SkillBase : ISkill
    {
        /// スキルID
        private int skillId;

        /// スキルID
        public int SkillId { get { return skillId; } }

        /// スキル定義クラス初期化処理
        public void Init(int id) { this.skillId = id; }

        /// スキル発動時の処理
        public IEnumerator WillThrow(CharacterBase thrower, int slotIndex, WeaponParameterData param) { return OnWillThrow(thrower, slotIndex, param); }

        /// 武器投擲時に発動
        public void Thrown(WeaponBase weapon) { OnThrown(ref weapon); }

        /// 命中時に発動
        public void Hit(CharacterBase thrower, CharacterBase target, float damage) { OnHit(ref thrower, ref target, damage); }

        /// 攻撃軌跡変更系スキルかどうか
        virtual public bool IsChangeTrailSkill() { return false; }

        /// スキル発動時の処理定義
        virtual protected IEnumerator OnWillThrow(CharacterBase thrower, int slotIndex, WeaponParameterData param) { yield break;}

        /// 武器投擲時に発動するキャラクターのスキル定義したい場合はこれを定義する
        virtual protected void OnThrown(ref WeaponBase weapon) { }

        /// 命中時に発動するキャラクタースキル定義したい場合はこれを定義する
        virtual protected void OnHit(ref CharacterBase thrower, ref CharacterBase target, float damage) { }
    }

}
