/*
 * One before/after stat row. Setup writes a title and the before and after values into three
 * texts, and the power-up cut scene clones one per stat.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	public class ParameterSettingTemplate : MonoBehaviour
	{
		[SerializeField]
		private Text _parameterTitleText;

		[SerializeField]
		private Text _parameterBeforeText;

		[SerializeField]
		private Text _parameterAfterText;

		public void Setup(string title, string before, string after)
		{
			_parameterTitleText.text = title;
			_parameterBeforeText.text = before;
			_parameterAfterText.text = after;
		}
	}
}
