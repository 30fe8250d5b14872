using UnityEngine;

namespace PRIVEREL
{
	public static class LotteryUtility
	{
		/// <summary>
		/// Draws an index with chance weights[i] / sum of weights (UnityEngine.Random); -1 when
		/// every weight is 0.
		/// </summary>
		public static int GetRandomIndex(int[] weights)
		{
			int total = 0;
			foreach (int w in weights)
			{
				total += w;
			}
			int draw = Random.Range(0, total);
			for (int i = 0; i < weights.Length; i++)
			{
				if (draw < weights[i])
				{
					return i;
				}
				draw -= weights[i];
			}
			return -1;
		}
	}
}
