/*
 * Before a throw, it makes two skill throws from the slot at index: Sword with second argument
 * 0.0, then Axe with 0.1. It ignores the slot's weapon type and returns true from
 * IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillTwoTrailsTypeBクラス.
     * <P>
     * @par 説明
     * 二天一流（ソード・アックス）
     */
    public class SkillTwoTrailsTypeB : SkillBase
    {
        public SkillTwoTrailsTypeB() { }
        public override bool IsChangeTrailSkill() { return true; }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            thrower.ThrowWeaponBySkill(index, 0.0f, this, WeaponType.Sword);
            thrower.ThrowWeaponBySkill(index, 0.1f, this, WeaponType.Axe);
            yield break; //触ってるだけのイテレータだから回避のため
        }
    }

}
