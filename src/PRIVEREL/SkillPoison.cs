/*
 * When its weapon is thrown, it puts the Poison bad status on that weapon with the value 100.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillPoisonクラス.
     * <P>
     * @par 説明
     * 毒
     */
    public class SkillPoison : SkillBase
    {
        public SkillPoison() { }

        /// 武器投擲時に発動する
        protected override void OnThrown(ref WeaponBase weapon)
        {
            weapon.SetBadStatus(BadStatus.Poison, 100);
        }
    }

}
