/*
 * Before a throw, it makes two skill throws from the slot at index: Knife with second argument
 * 0.0, then Sword with 0.1. It ignores the slot's weapon type and returns true from
 * IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{

    /**
     * @brief SkillTwoTrailsTypeAクラス.
     * <P>
     * @par 説明
     * 二天一流（ナイフ・ソード）
     */
    public class SkillTwoTrailsTypeA : SkillBase
    {
        public SkillTwoTrailsTypeA() { }
        public override bool IsChangeTrailSkill() { return true; }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            thrower.ThrowWeaponBySkill(index, 0.0f, this, WeaponType.Knife);
            thrower.ThrowWeaponBySkill(index, 0.1f, this, WeaponType.Sword);
            yield break; //触ってるだけのイテレータだから回避のため
        }
    }

}
