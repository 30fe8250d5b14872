using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /**
     * @brief SkillNothingクラス.
     * <P>
     * @par 説明
     * なし
     */
    public class SkillNothing : SkillBase
    {
        /// <summary>
        /// Uses every SkillBase default, so it has no effect.
        /// </summary>
        public SkillNothing() { }
    }

}
