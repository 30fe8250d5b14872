/*
 * Singleton front end for DialogPanel. OpenRoutine marks a dialog active, finds the panel and
 * opens it with a callback that stores the answer, clears the active flag and plays the OK or No
 * sound before calling the caller's onClose. Callers can poll isActiveDialog and read isOK once it
 * turns false.
 */
using System.Collections;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class SimpleDialog : SingletonMonoBehaviour<SimpleDialog>
	{
		[SerializeField]
		private DialogPanel _panel;

		private bool _isOK;

		private bool _isActiveDialog;

		public bool isOK
		{
			get
			{
				return _isOK;
			}
		}

		public bool isActiveDialog
		{
			get
			{
				return _isActiveDialog;
			}
		}

		public void AwakeSingleton()
		{
			Object.DontDestroyOnLoad(base.gameObject);
			if (_panel == null)
			{
				_panel = Object.FindObjectOfType<DialogPanel>();
			}
		}

		public IEnumerator OpenRoutine(string message, DialogPanel.Type type = DialogPanel.Type.OK, DialogPanel.Size size = DialogPanel.Size.Normal, Vector3? offsetPosition = null, SeId seOK = SeId.SE01_Decide, SeId seNo = SeId.SE02_Cancel, System.Action<bool> onClose = null)
		{
			// Set before the one-frame wait, so isActiveDialog reads true as soon as the routine
			// starts.
			_isActiveDialog = true;
			yield return 0;
			System.Action<bool> callback = delegate(bool isOK)
			{
				_isOK = isOK;
				_isActiveDialog = false;
				if (_isOK)
				{
					// A sound id whose value is 0 plays nothing.
					if (seOK != 0)
					{
						SoundManager.PlaySe(seOK);
					}
				}
				else if (seNo != 0)
				{
					SoundManager.PlaySe(seNo);
				}
				if (onClose != null)
				{
					onClose(isOK);
				}
			};
			Vector3 offset = ((!offsetPosition.HasValue) ? Vector3.zero : offsetPosition.Value);
			// The panel is looked up again on every open, replacing the one found in
			// AwakeSingleton.
			_panel = Object.FindObjectOfType<DialogPanel>();
			// This ends when the panel's OpenRoutine ends, just after "open" starts, not when the
			// dialog closes. Use onClose or isActiveDialog to wait for the answer.
			yield return _panel.OpenRoutine(message, offset, type, size, callback);
		}

		public void RaycastPanelOn()
		{
			_panel._raycastPanel.gameObject.SetActive(true);
		}
	}
}
