/*
 * Draws a Play button that, on each click, plays the "appear" routine of the ShopPowerUpItem cut
 * scene, loading it first if needed.
 */
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class SceneCutSceneViewer : MonoBehaviour
	{
		public void Awake()
		{
		}

		private void OnGUI()
		{
			if (GUILayout.Button("Play"))
			{
				StartCoroutine(SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine(CutSceneId.ShopPowerUpItem, "appear"));
			}
		}
	}
}
