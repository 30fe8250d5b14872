/*
 * Before a throw, it makes three skill throws from the slot at index in the fixed order Knife,
 * Sword, Axe, with second arguments 0.0, 0.1 and 0.2. It ignores that slot's weapon type and
 * returns true from IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillThreeTrailsクラス.
     * <P>
     * @par 説明
     * ３びょうし
     */
    public class SkillThreeTrails : SkillBase
    {
        public SkillThreeTrails() { }
        public override bool IsChangeTrailSkill() { return true; }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            thrower.ThrowWeaponBySkill(index, 0.0f, this, WeaponType.Knife);
            thrower.ThrowWeaponBySkill(index, 0.1f, this, WeaponType.Sword);
            thrower.ThrowWeaponBySkill(index, 0.2f, this, WeaponType.Axe);
            yield break; //触ってるだけのイテレータだから回避のため
        }
    }

}
