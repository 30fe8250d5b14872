/*
 * Before a throw, it makes one skill throw of type Axe from the slot at index, ignoring that
 * slot's own weapon type, and returns true from IsChangeTrailSkill.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillOneTrailTypeCクラス.
     * <P>
     * @par 説明
     * 攻撃軌跡変更（一閃C）
     */
    public class SkillOneTrailTypeC : SkillBase
    {
        public SkillOneTrailTypeC() { }
        public override bool IsChangeTrailSkill() { return true; }

        /// 攻撃を行う際に発動
        protected override IEnumerator OnWillThrow(CharacterBase thrower, int index, WeaponParameterData param)
        {
            thrower.ThrowWeaponBySkill(index, 0.0f, this, WeaponType.Axe);
            yield break; //触ってるだけのイテレータだから回避のため
        }
    }
}
