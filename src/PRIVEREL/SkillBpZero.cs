/*
 * On each hit, it reads the target's Param into a local, sets bp to 0, and assigns the whole value
 * back to the target.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillBpZeroクラス.
     * <P>
     * @par 説明
     * BP0
     */
    public class SkillBpZero : SkillBase
    {
        public SkillBpZero() { }

        /// 命中時に発動
        protected override void OnHit(ref CharacterBase thrower, ref CharacterBase target, float damage)
        {
            CharacterParameter param = target.Param;
            param.bp = 0;
            target.Param = param;
        }
    }

}
