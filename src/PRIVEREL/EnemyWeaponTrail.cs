// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class EnemyWeaponTrail : MonoBehaviour
	{
		public bool Enable { get; private set; }

		public void PlayTrail()
		{
		}

		public void UpdateTrail(float delta)
		{
		}
	}
}
