using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillDeathクラス.
     * <P>
     * @par 説明
     * 死の宣告
     */
    public class SkillDeath : SkillBase
    {
        public SkillDeath() { }

        /// 武器投擲時に発動
        protected override void OnThrown(ref WeaponBase weapon)
        {
            // Marks the weapon so that it carries the Death bad status.
            weapon.SetBadStatus(BadStatus.Death, 100);
        }
    }

}
