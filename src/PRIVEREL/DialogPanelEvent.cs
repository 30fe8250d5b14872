/*
 * Forwards the close-complete call to a UnityEvent set in the inspector. The open-complete call
 * does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PRIVEREL
{
	public class DialogPanelEvent : MonoBehaviour
	{
		[SerializeField]
		private UnityEvent _onCompleteClose = new UnityEvent();

		public void OnCompleteOpen()
		{
		}

		public void OnCompleteClose()
		{
			_onCompleteClose.Invoke();
		}
	}
}
