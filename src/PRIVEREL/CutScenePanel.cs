/*
 * Holds the container that cut scenes are parented to and a touch-guard image whose object
 * SetTouchGuard shows or hides.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class CutScenePanel : MonoBehaviour
	{
		[SerializeField]
		protected GameObject _rootObject;

		[SerializeField]
		protected Image _touchGuard;

		public GameObject rootObject
		{
			get
			{
				return _rootObject;
			}
		}

		public void SetTouchGuard(bool isActive)
		{
			_touchGuard.gameObject.SetActive(isActive);
		}
	}
}
