/*
 * Before a throw, it looks up master weapon data for the item in the thrower's slot at index. It
 * then makes two skill throws of that weapon's own type, with second arguments 0.0 and 0.2, and
 * returns true from IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillDoubleThrowクラス.
     * <P>
     * @par 説明
     * 連続攻撃（２）
     */
    public class SkillDoubleThrow : SkillBase
    {
        public SkillDoubleThrow() { }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            Item slot = thrower.Slots[index];
            WeaponData data = Singleton<MasterDataWeapon>.Instance.GetWeaponData(slot.id);
            thrower.ThrowWeaponBySkill(index, 0.0f, this, (WeaponType)data.type);
            thrower.ThrowWeaponBySkill(index, 0.2f, this, (WeaponType)data.type);
            yield break; //触ってるだけのイテレータだから回避のため
        }
        public override bool IsChangeTrailSkill() { return true; } //攻撃軌跡変更系スキル
    }

}
