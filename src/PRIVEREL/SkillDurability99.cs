/*
 * When its weapon is thrown, it reads the weapon's Param, sets durability to 99, and assigns the
 * whole value back to the weapon.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillDurability99クラス.
     * <P>
     * @par 説明
     * 耐久度強化
     */
    public class SkillDurability99 : SkillBase
    {
        public SkillDurability99() { }

        /// 武器投擲時
        protected override void OnThrown(ref WeaponBase weapon)
        {
            WeaponParameter param = weapon.Param;
            param.durability = 99;
            weapon.Param = param;
        }
    }

}
