/*
 * On each hit, heals the thrower by the damage that hit dealt, passing the value from
 * SkillBase.Hit straight to HealHp.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillAbsorbクラス.
     * <P>
     * @par 説明
     * 吸収
     */
    public class SkillAbsorb : SkillBase
    {
        public SkillAbsorb() { }

        /// 命中時に発動
        protected override void OnHit(ref CharacterBase thrower, ref CharacterBase target, float damage)
        {
            thrower.HealHp(damage);
        }
    }

}
