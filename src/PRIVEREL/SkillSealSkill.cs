/*
 * When its weapon is thrown, it puts the SealSkill bad status on that weapon with the value 100.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillSealSkillクラス.
     * <P>
     * @par 説明
     * スキル封印
     */
    public class SkillSealSkill : SkillBase
    {
        public SkillSealSkill() { }

        /// 武器投擲時に発動
        protected override void OnThrown(ref WeaponBase weapon)
        {
            weapon.SetBadStatus(BadStatus.SealSkill, 100);
        }
    }

}
