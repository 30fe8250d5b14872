/*
 * Builds the FAQ list at Start by cloning a template button once per configured entry, filling
 * each clone with localized title and answer text, and then hiding the template.
 */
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
		private int _define_masterText = 1;

		public void load () 
		{
			string TitleString = null;
			string MessageString = null;

			int _textIdOffset = 0;
			foreach(MenuFAQContent content in menuList)
			{
				TitleString = Singleton<MasterDataText>.Instance.GetLocalizedText(content.titleId+_textIdOffset , (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				MessageString = Singleton<MasterDataText>.Instance.GetLocalizedText(content.messageId+_textIdOffset+_define_masterText , (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);

				MenuFAQButton faqButton = Instantiate(DummyFAQPanel);
				faqButton.gameObject.SetActive(true);
				faqButton.transform.SetParent(DummyFAQPanel.transform.parent,false);
				// Each entry shifts both ids two further than the last, and the answer id gets one
				// more: the third entry reads its title at titleId+4 and its answer at
				// messageId+5.
				_textIdOffset= _textIdOffset+2;
				faqButton.setUp(TitleString,MessageString);
			}
			DummyFAQPanel.gameObject.SetActive(false);
		}

		public void Start () {
			load();
		}
	}
}
