/*
 * When its weapon is thrown, it calls SetIgnoreDeffence(true) on that weapon through
 * SkillBase.Thrown.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillArmorBreakクラス.
     * <P>
     * @par 説明
     * 装甲破壊
     */
    public class SkillArmorBreak : SkillBase
    {
        public SkillArmorBreak() { }

        /// 武器投擲時に発動
        protected override void OnThrown(ref WeaponBase weapon)
        {
            weapon.SetIgnoreDeffence(true);
        }
    }

}
