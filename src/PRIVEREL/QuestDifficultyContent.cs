/*
 * Holds one difficulty option's action-point cost, shows it as text, and disables the option's
 * button when the quest status is Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PRIVEREL
{
	public class QuestDifficultyContent : MonoBehaviour
	{
		[SerializeField]
		private Difficulty _difficulty;
		public Difficulty difficulty
		{
			get { return _difficulty; }
		}

		[SerializeField]
		private Button _button;

		[SerializeField]
		private Text _actionPointText;
		public Text actionPointText
		{
			get { return _actionPointText; }
		}

		private int _actionPoint = 0;
		public int actionPoint
		{
			get { return _actionPoint; }
		}

		public void Start ()
		{
		}

		public void Setup(int actionPoint, QuestStatus status)
		{
			_actionPoint = actionPoint;
			_actionPointText.text = string.Format("{0}", _actionPoint);

			// Any status other than Hide, such as New or Cleared, leaves the button tappable.
			_button.interactable = (status != QuestStatus.Hide);
		}
	}
}
