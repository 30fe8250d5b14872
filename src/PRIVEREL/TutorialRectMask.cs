using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// Tutorial mask over the battle screen with one window (x, y = its position, w, h = its size)
	/// through which the control below stays visible and touchable.
	/// </summary>
	public class TutorialRectMask : MonoBehaviour
	{
		[SerializeField]
		private RectTransform window;

		public void SetRect(int x, int y, int w, int h)
		{
			window.anchoredPosition = new Vector2(x, y);
			window.sizeDelta = new Vector2(w, h);
		}
	}
}
