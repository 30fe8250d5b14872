// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class SkillNameDisplay : MonoBehaviour
	{
		public void AddSkillName(int skillId)
		{
		}

		public void UpdateSkillNames(float delta)
		{
		}
	}
}
