// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class RectMaskGauge : MonoBehaviour
	{
		public void UpdateGaugeImmediate(float rate)
		{
		}

		public void UpdateGaugeImmediate(int value, int max)
		{
		}
	}
}
