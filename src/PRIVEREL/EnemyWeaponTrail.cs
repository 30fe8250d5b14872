using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// Slash mark shown on the player's side when the monster throws (one template per weapon
	/// type, pooled by BattleUi): PlayTrail shows it, UpdateTrail fades it out over Duration, after
	/// which Enable is false and BattleUi pools it again.
	/// </summary>
	public class EnemyWeaponTrail : MonoBehaviour
	{
		public const float Duration = 0.5f;

		[SerializeField]
		private Image image;

		private float elapse;
		private bool enable;

		public bool Enable
		{
			get { return enable; }
		}

		public void PlayTrail()
		{
			elapse = 0.0f;
			enable = true;
			gameObject.SetActive(true);
			SetAlpha(1.0f);
		}

		public void UpdateTrail(float delta)
		{
			if (!enable)
			{
				return;
			}
			elapse += delta;
			SetAlpha(1.0f - Mathf.Clamp01(elapse / Duration));
			if (elapse >= Duration)
			{
				enable = false;
			}
		}

		private void SetAlpha(float alpha)
		{
			Color color = image.color;
			color.a = alpha;
			image.color = color;
		}
	}
}
