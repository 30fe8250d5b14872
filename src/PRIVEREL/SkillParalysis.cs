/*
 * When its weapon is thrown, it puts the Paralysis bad status on that weapon with the value 100.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillParalysisクラス.
     * <P>
     * @par 説明
     * 麻痺
     */
    public class SkillParalysis : SkillBase
    {
        public SkillParalysis() { }

        /// 武器投擲時に発動
        protected override void OnThrown(ref WeaponBase weapon)
        {
            weapon.SetBadStatus(BadStatus.Paralysis, 100);
        }
    }

}
