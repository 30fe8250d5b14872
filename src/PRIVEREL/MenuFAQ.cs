using System;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL{
	[Serializable]
	public class MenuFAQContent
	{
		public TextId titleId;
		public TextId messageId;
	}

	public class MenuFAQ : SingletonMonoBehaviour<MenuFAQ> {

		[SerializeField]
		public MenuFAQButton DummyFAQPanel;

		[SerializeField]
		private List<MenuFAQContent> menuList = new List<MenuFAQContent>();
		/// <summary>
		/// Message ids sit one step after their title id.
		/// </summary>
		private int _define_masterText = 1;

		public void load () 
		{
			string TitleString = null;
			string MessageString = null;

			int _rewardValue = 0;
			foreach(MenuFAQContent menuString in menuList)
			{
				// Each entry advances the offset by 2, so entry n uses titleId+2n and
				// messageId+2n+1; e.g. the third entry uses titleId+4 and messageId+5.
				TitleString = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)menuString.titleId+_rewardValue , (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				MessageString = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)menuString.messageId+_rewardValue+_define_masterText , (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);

				// DummyFAQPanel is the template: the copies go under its parent, and the template
				// is hidden once every copy exists.
				MenuFAQButton playerFAQ = Instantiate(DummyFAQPanel) as MenuFAQButton;
				playerFAQ.gameObject.SetActive(true);
				playerFAQ.transform.SetParent(DummyFAQPanel.transform.parent,false);
				_rewardValue= _rewardValue+2;
				playerFAQ.setUp(TitleString,MessageString);
			}
			DummyFAQPanel.gameObject.SetActive(false);
		}

		public void Start () {
			load();
		}
	}
}
