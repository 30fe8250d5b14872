/*
 * Before a throw, it looks up master weapon data for the item in the thrower's slot at index. It
 * then makes three skill throws of that weapon's own type, with second arguments 0.0, 0.2 and 0.4,
 * and returns true from IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillTripleThrowクラス.
     * <P>
     * @par 説明
     * 連続攻撃（３）
     */
    public class SkillTripleThrow : SkillBase
    {
        public SkillTripleThrow() { }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            Item slot = thrower.Slots[index];
            WeaponData data = Singleton<MasterDataWeapon>.Instance.GetWeaponData(slot.id);
            thrower.ThrowWeaponBySkill(index, 0.0f, this, (WeaponType)data.type);
            thrower.ThrowWeaponBySkill(index, 0.2f, this, (WeaponType)data.type);
            thrower.ThrowWeaponBySkill(index, 0.4f, this, (WeaponType)data.type);
            yield break; //触ってるだけのイテレータだから回避のため
        }
        public override bool IsChangeTrailSkill() { return true; } //攻撃軌跡変更系スキル
    }

}
