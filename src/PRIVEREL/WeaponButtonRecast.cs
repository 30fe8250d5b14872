// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class WeaponButtonRecast : MonoBehaviour
	{
		public void StartRecast(float wait = 0f)
		{
		}

		public void EndRecast()
		{
		}

		public void UpdateRecast(float t)
		{
		}

		public void UpdateFlashing(float delta)
		{
		}

		public void SetEnpty(bool empty)
		{
		}

		public void SetEnable(bool enable, bool force = false)
		{
		}

		public bool IsInteractable()
		{
			return false;
		}

		public void SetLockedFrame()
		{
		}

		public void SetEmptyFrame()
		{
		}

		public void SetWeaponFrame(int type)
		{
		}

		public void SetConsumeItemFrame()
		{
		}

		public void SetItemSprite(Sprite sprite)
		{
		}

		public void SetConsumeBpText(int bp)
		{
		}

		public void SetConsumeItemNumText(int num)
		{
		}
	}
}
