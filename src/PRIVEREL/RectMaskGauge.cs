using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// A bar gauge drawn through a rect mask: the mask is as wide as the filled part.
	/// </summary>
	public class RectMaskGauge : MonoBehaviour
	{
		[SerializeField] private RectTransform _mask;
		[SerializeField] private float _width = 100f;

		public void UpdateGaugeImmediate(float ratio)
		{
			_mask.sizeDelta = new Vector2(_width * Mathf.Clamp01(ratio), _mask.sizeDelta.y);
		}

		public void UpdateGaugeImmediate(int current, int max)
		{
			UpdateGaugeImmediate(max > 0 ? (float)current / max : 0f);
		}
	}
}
