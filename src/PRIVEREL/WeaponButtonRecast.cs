using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// One of the five slot buttons of the battle screen: its frame (locked, empty, weapon by type,
	/// consumable), the item image, the BP cost or the count left, and the recast gauge. A slot
	/// whose recast has ended flashes briefly.
	/// </summary>
	public class WeaponButtonRecast : MonoBehaviour
	{
		public const float FlashTime = 0.5f;

		[SerializeField]
		private Button button;
		[SerializeField]
		private Image frameImage;
		[SerializeField]
		private Image itemImage;
		[SerializeField]
		private Image recastGauge;
		[SerializeField]
		private Image flashImage;
		[SerializeField]
		private Text consumeBpText;
		[SerializeField]
		private Text consumeItemNumText;

		[SerializeField]
		private Sprite lockedFrame;
		[SerializeField]
		private Sprite emptyFrame;
		[SerializeField]
		private Sprite consumeItemFrame;
		/// <summary>
		/// Weapon frames by WeaponType (Knife, Sword, Axe, Special).
		/// </summary>
		[SerializeField]
		private Sprite[] weaponFrames;

		private bool empty;
		private bool recasting;
		private float recastTime;
		private float recastCount;
		private float flashElapse = FlashTime;

		public void SetLockedFrame()
		{
			frameImage.sprite = lockedFrame;
		}

		public void SetEmptyFrame()
		{
			frameImage.sprite = emptyFrame;
		}

		public void SetWeaponFrame(int weaponType)
		{
			frameImage.sprite = weaponFrames[weaponType];
			consumeBpText.gameObject.SetActive(true);
			consumeItemNumText.gameObject.SetActive(false);
		}

		public void SetConsumeItemFrame()
		{
			frameImage.sprite = consumeItemFrame;
			consumeBpText.gameObject.SetActive(false);
			consumeItemNumText.gameObject.SetActive(true);
		}

		/// <summary>
		/// Clears the slot's item (an empty slot, isEmpty; or a locked one): nothing shown, not usable.
		/// </summary>
		public void SetEnpty(bool isEmpty)
		{
			empty = isEmpty;
			itemImage.enabled = false;
			consumeBpText.gameObject.SetActive(false);
			consumeItemNumText.gameObject.SetActive(false);
			recastGauge.fillAmount = 0.0f;
			button.interactable = false;
		}

		public void SetItemSprite(Sprite sprite)
		{
			empty = false;
			itemImage.sprite = sprite;
			itemImage.enabled = true;
			button.interactable = true;
		}

		public void SetConsumeBpText(int bp)
		{
			consumeBpText.text = bp.ToString();
		}

		public void SetConsumeItemNumText(int num)
		{
			consumeItemNumText.text = num.ToString();
		}

		/// <summary>
		/// Recast driven by the character (UpdateRecast/EndRecast).
		/// </summary>
		public void StartRecast()
		{
			recasting = true;
			recastTime = 0.0f;
			recastGauge.fillAmount = 1.0f;
			button.interactable = false;
		}

		/// <summary>
		/// Recast of wait seconds counted by the button itself in UpdateFlashing.
		/// </summary>
		public void StartRecast(float wait)
		{
			StartRecast();
			recastTime = wait;
			recastCount = wait;
		}

		public void EndRecast()
		{
			bool wasRecasting = recasting;
			recasting = false;
			recastTime = 0.0f;
			recastGauge.fillAmount = 0.0f;
			button.interactable = !empty;
			if (wasRecasting)
			{
				flashElapse = 0.0f;
			}
		}

		/// <summary>
		/// ratio: the part of the recast still to run (1 at the start, 0 at the end).
		/// </summary>
		public void UpdateRecast(float ratio)
		{
			recastGauge.fillAmount = ratio;
		}

		public void UpdateFlashing(float delta)
		{
			if (recasting && recastTime > 0.0f)
			{
				recastCount -= delta;
				UpdateRecast(Mathf.Max(recastCount, 0.0f) / recastTime);
				if (recastCount <= 0.0f)
				{
					EndRecast();
				}
			}
			flashElapse += delta;
			Color color = flashImage.color;
			color.a = 1.0f - Mathf.Clamp01(flashElapse / FlashTime);
			flashImage.color = color;
		}

		public bool IsInteractable()
		{
			return button.interactable;
		}

		/// <summary>
		/// force: also for a slot marked empty (the caller knows better).
		/// </summary>
		public void SetEnable(bool enable, bool force = false)
		{
			if (empty && !force)
			{
				return;
			}
			button.interactable = enable;
			itemImage.color = enable ? Color.white : Color.gray;
		}
	}
}
