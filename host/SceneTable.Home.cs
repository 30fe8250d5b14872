using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MideVan;
using PRIVEREL;
using VelreTor;

namespace Host
{
	/// <summary>
	/// Home and Menu: the Init scenes, their content scenes (HomeMain, MenuMain) and the ad SDK's
	/// utility objects that the ad managers look up.
	/// </summary>
	public static partial class SceneTable
	{
		static partial void InstallHome()
		{
			Scenes["Home"] = () => Scene(Root<SceneHomeInit>("SceneHomeInit"));
			Scenes["HomeMain"] = HomeMain;
			Scenes["Menu"] = () => Scene(Root<SceneMenuInit>("SceneMenuInit"));
			Scenes["MenuMain"] = MenuMain;
		}

		private static void HomeMain()
		{
			GameObject main = Root<HomeMainPanel>("HomeMainPanel");
			Child(main, "HomeAchivementButton").AddComponent<HomeAchivementButton>();
			GameObject header = Root<HomeHeaderPanel>("HomeHeaderPanel");
			Child(header, "MenuButton").AddComponent<LocalizeImage>();
			Scene(Root<SceneHome>("SceneHome"), header, Root<HomeFooterPanel>("HomeFooterPanel"), main, Root<TutorialPanel>("TutorialPanel"),
				Root<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility"), Root<AdfurikunAdUtility>("AdfurikunAdUtility"));
		}

		private static void MenuMain()
		{
			GameObject main = Panel("MainMenuObject");
			main.AddComponent<MenuMain>();
			// The button labels, as MenuTextBase ids: FAQ, Home, Option, Friend, Policy, Develop, Achievement.
			for (int id = 8001; id <= 8007; id++)
			{
				Label(main, id);
			}

			GameObject faq = Panel("FAQObject");
			MenuFAQ menuFaq = faq.AddComponent<MenuFAQ>();
			Label(faq, (int)TextId.MenuFAQBar);
			GameObject template = Child(Child(faq, "Content"), "FAQButton");
			MenuFAQButton button = template.AddComponent<MenuFAQButton>();
			Set(button, "ButtonLE", template.AddComponent<LayoutElement>());
			Set(menuFaq, "DummyFAQPanel", button);
			List<MenuFAQContent> questions = new List<MenuFAQContent>();
			for (int i = 0; i < 3; i++)
			{
				questions.Add(new MenuFAQContent { titleId = (TextId)8311, messageId = (TextId)8311 });
			}
			Set(menuFaq, "menuList", questions);

			GameObject option = Panel("OptionObject");
			option.AddComponent<MenuOPtion>();
			option.AddComponent<MenuAPHeal>();
			MenuSound sound = option.AddComponent<MenuSound>();
			Set(sound, "BgmSlider", VolumeSlider(option, "BgmSlider"));
			Set(sound, "SeSlider", VolumeSlider(option, "SeSlider"));
			Label(option, 8101);
			Label(option, 8102);
			Label(option, 8103);

			GameObject friend = Panel("FriendObject");
			friend.AddComponent<MenuFriend>();
			GameObject develop = Panel("DevelopObject");
			develop.AddComponent<MenuDevelop>();
			Label(develop, 8701);
			Label(develop, 8702);
			// The law page has its own MenuDevelop for its button back to the develop page.
			GameObject law = Panel("LawObject");
			law.AddComponent<MenuDevelop>();

			Scene(Root<SceneMenu>("SceneMenu"), Root<PanelManager>("PanelManager"), main, faq, option, friend, develop, law, Panel("AchivementDisp"));
		}

		private static GameObject Panel(string name)
		{
			return Root<PanelBase>(name);
		}

		private static void Label(GameObject panel, int id)
		{
			Set(Child(panel, "Label" + id).AddComponent<MenuTextBase>(), "id", id);
		}

		/// <summary>
		/// The volume sliders run 0 to 10 and stand at full, as in the scene.
		/// </summary>
		private static Slider VolumeSlider(GameObject panel, string name)
		{
			Slider slider = Child(panel, name).AddComponent<Slider>();
			Set(slider, "m_MaxValue", 10f);
			slider.value = 10f;
			return slider;
		}
	}
}
