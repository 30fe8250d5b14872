/*
 * Drives a single dialog box. OpenRoutine turns the raycast panel on, waits a frame, then sets
 * position, size, buttons and message and plays "open". A button tap records OK or No, turns the
 * raycast panel off and plays "close". OnCompleteClose then passes the recorded answer to the
 * callback given to OpenRoutine. Awake keeps the parent canvas across scene loads.
 */
using System.Collections;
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class DialogPanel : MonoBehaviour
	{
		public enum Type
		{
			OK = 0,
			YesNo = 1
		}

		public enum Size
		{
			Normal = 0,
			Full = 1
		}

		[SerializeField]
		private Vector2 _dialogSizeNormal = Vector2.zero;

		[SerializeField]
		private Vector2 _dialogSizeFull = Vector2.zero;

		[SerializeField]
		private Transform _rootTransform;

		[SerializeField]
		private GameObject _parentCanvas;

		[SerializeField]
		private Animator _animator;

		[SerializeField]
		private GameObject _simplePanel;

		/// <summary>
		/// Public so SimpleDialog can turn it on directly.
		/// </summary>
		[SerializeField]
		public GameObject _raycastPanel;

		[SerializeField]
		private Text _messageSimple;

		[SerializeField]
		private RectTransform _transformDialog;

		[SerializeField]
		private Button _buttonOk;

		[SerializeField]
		private Button _buttonYes;

		[SerializeField]
		private Button _buttonNo;

		private string _textMessage = string.Empty;

		/// <summary>
		/// Answer of the last tap. It starts true, so OnCompleteClose before any tap reports OK.
		/// </summary>
		private bool _isOK = true;

		public System.Action<bool> _onCompleteClose = delegate
		{
		};

		public System.Action<bool> onCompleteClose
		{
			set
			{
				_onCompleteClose = value;
			}
		}

		public void Awake()
		{
			if (_parentCanvas != null)
			{
				Object.DontDestroyOnLoad(_parentCanvas);
			}
		}

		public IEnumerator OpenRoutine(string message, Vector3 offsetPosition, Type type = Type.OK, Size size = Size.Normal, System.Action<bool> closeAction = null)
		{
			Debug.Log("DialogPanel OpenRoutine -> " + message);
			_raycastPanel.gameObject.SetActive(true);
			yield return 0;
			_textMessage = message;
			_rootTransform.localPosition = offsetPosition;
			// Any other Size value leaves the dialog's size as it was.
			if (size == Size.Normal)
			{
				_transformDialog.sizeDelta = _dialogSizeNormal;
			}
			else if (size == Size.Full)
			{
				_transformDialog.sizeDelta = _dialogSizeFull;
			}
			// YesNo shows Yes and No and hides OK, and any other type shows only OK. Unassigned
			// buttons are skipped, and Yes and No are changed only when both are assigned.
			if (type == Type.YesNo)
			{
				if (_buttonOk != null)
				{
					_buttonOk.gameObject.SetActive(false);
				}
				if (_buttonYes != null && _buttonNo != null)
				{
					_buttonYes.gameObject.SetActive(true);
					_buttonNo.gameObject.SetActive(true);
				}
			}
			else
			{
				if (_buttonOk != null)
				{
					_buttonOk.gameObject.SetActive(true);
				}
				if (_buttonYes != null && _buttonNo != null)
				{
					_buttonYes.gameObject.SetActive(false);
					_buttonNo.gameObject.SetActive(false);
				}
			}
			_simplePanel.gameObject.SetActive(true);
			// A Text with no font is given the resident font, with a warning, before the message
			// is set.
			if (_messageSimple.font == null)
			{
				Debug.LogWarning("フォントが設定されていません。ResidentResourceManagerのフォントを割り当てます");
				_messageSimple.font = SingletonMonoBehaviour<ResidentResourceManager>.Instance.FontData;
			}
			_messageSimple.text = _textMessage;
			// A null closeAction becomes an empty delegate, so OnCompleteClose can invoke it
			// without a check and a callback from an earlier open is not reused.
			_onCompleteClose = closeAction ?? ((System.Action<bool>)delegate
			{
			});
			_animator.Play("open");
		}

		public void SetMessage(string messageText)
		{
			_textMessage = messageText;
		}

		public void OnTapButtonOK()
		{
			_isOK = true;
			_raycastPanel.gameObject.SetActive(false);
			_animator.Play("close");
		}

		public void OnTapButtonNO()
		{
			_isOK = false;
			_raycastPanel.gameObject.SetActive(false);
			_animator.Play("close");
		}

		public void OnCompleteOpen()
		{
		}

		/// <summary>
		/// Passes the answer recorded by OnTapButtonOK or OnTapButtonNO.
		/// </summary>
		public void OnCompleteClose()
		{
			_onCompleteClose(_isOK);
		}
	}
}
