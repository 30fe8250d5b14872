// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using System.Collections;
using UnityEngine;

namespace PRIVEREL
{
	public class LevelUpAnimation : MonoBehaviour
	{
		public IEnumerator PlayLevelUp()
		{
			yield break;
		}
	}
}
