// TODO(battle): shell for the whole-tree compile; the battle area writes the real class from its callers.
using UnityEngine;

namespace PRIVEREL
{
	public class TutorialRectMask : MonoBehaviour
	{
		public void SetRect(float x, float y, float w, float h)
		{
		}
	}
}
