using System.Collections.Generic;
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// Banner naming the weapon skills the player invokes: names queue up and each is shown for
	/// DisplayTime seconds of battle time.
	/// </summary>
	public class SkillNameDisplay : MonoBehaviour
	{
		public const float DisplayTime = 1.5f;

		[SerializeField]
		private Text skillNameText;

		private Queue<int> skillIds = new Queue<int>();
		private float elapse;
		private bool displaying;

		public void AddSkillName(int skillId)
		{
			skillIds.Enqueue(skillId);
		}

		public void UpdateSkillNames(float delta)
		{
			if (displaying)
			{
				elapse += delta;
				if (elapse < DisplayTime)
				{
					return;
				}
				displaying = false;
				skillNameText.gameObject.SetActive(false);
			}
			if (skillIds.Count > 0)
			{
				SkillData data = MasterDataSkill.Instance.GetSkillData(skillIds.Dequeue());
				skillNameText.text = MasterDataText.Instance.GetLocalizedText(data.nameTextIndex, (LanguageColumnId)LanguageManager.Instance.Current);
				skillNameText.gameObject.SetActive(true);
				elapse = 0.0f;
				displaying = true;
			}
		}
	}
}
