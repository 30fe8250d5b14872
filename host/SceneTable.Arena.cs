using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PRIVEREL;

namespace Host
{
	/// <summary>
	/// Arena: the Init scene and its content scene ArenaMain (contest tabs, reward list, reward
	/// popup, participation window, tutorial panel).
	/// </summary>
	public static partial class SceneTable
	{
		static partial void InstallArena()
		{
			Scenes["Arena"] = () => Scene(Root<SceneArenaInit>("SceneArenaInit"));
			Scenes["ArenaMain"] = ArenaMain;
			// The arena battle's music, loaded with the battle scene for SubSceneId.BattleArena.
			Prefabs["sound/aacbgmarenabattlenormal/AACBgmArenaBattleNormal"] = () => AudioPack("AACBgmArenaBattleNormal", "BGM", "ArenaBattle");
			Prefabs["sound/aacbgmarenabattleboss/AACBgmArenaBattleBoss"] = () => AudioPack("AACBgmArenaBattleBoss", "BGM", "ArenaBoss");
		}

		private static void ArenaMain()
		{
			// The reward list: a template row cloned per stage of the chosen contest.
			GameObject list = Root<RemunerationPanel>("RemunerationPanel");
			Set(list.GetComponent<RemunerationPanel>(), "DummyRemuneration", Child(list, "DummyRemuneration").AddComponent<ArenaRemunerationText>());

			// The reward popup: a template entry holding the banner image it shows.
			GameObject popup = Root<RemunerationItemPanel>("RemunerationItemPanel");
			GameObject entry = Child(popup, "DummyItem");
			Set(popup.GetComponent<RemunerationItemPanel>(), "DummyItem", entry);
			GameObject banner = Child(entry, "ItemBanner");
			banner.AddComponent<RectTransform>();
			Set(popup.GetComponent<RemunerationItemPanel>(), "_imageBunnaer", banner.AddComponent<Image>());

			// The contest tabs: a template toggle cloned per contest, its change wired to the tab's
			// TapToggleContestSelect as the editor would (a persistent call, re-pointed per clone).
			GameObject contests = Root<ContestPanel>("ContestPanel");
			GameObject tab = Child(contests, "DummyToggle");
			Toggle toggle = tab.AddComponent<Toggle>();
			ContestDummyToggle contest = tab.AddComponent<ContestDummyToggle>();
			// The tab's name shows in its open look or in its locked look.
			GameObject open = Child(tab, "ReleaseTextContest");
			GameObject locked = Child(tab, "RockTextContest");
			Set(contest, "ReleaseTextContest", open);
			Set(contest, "RockTextContest", locked);
			Set(contest, "_ContestNameText", Child(open, "ContestName").AddComponent<Text>());
			Set(contest, "_RockContestNameText", Child(locked, "LockedContestName").AddComponent<Text>());
			object onValueChanged = toggle.onValueChanged;
			((List<Delegate>)typeof(UnityEventBase).GetField("m_Persistent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(onValueChanged)).Add((UnityAction)contest.TapToggleContestSelect);
			Set(contests.GetComponent<ContestPanel>(), "DummyToggle", toggle);
			contests.GetComponent<ContestPanel>().ContestList = new List<Toggle> { toggle, toggle, toggle };
			// Tab images by state: selected, open, locked.
			Set(contests.GetComponent<ContestPanel>(), "_contestImage", new List<Sprite> { new Sprite { name = "ContestSelected" }, new Sprite { name = "ContestOpen" }, new Sprite { name = "ContestLocked" } });

			GameObject window = Root<ArenaParticipationWindow>("ArenaParticipationWindow");
			Set(window.GetComponent<ArenaParticipationWindow>(), "RemunerationPanelGB", popup);

			GameObject tutorial = Root<ArenaTutorialPanel>("ArenaTutorialPanel");
			Panel(tutorial.GetComponent<ArenaTutorialPanel>(), "TutrialPanel", "TutrialText");

			Scene(Root<SceneArena>("SceneArena"), Root<ArenaMain>("ArenaMain"), Root<CharaCheck>("CharaCheck"), list, popup, contests, window, tutorial);
		}
	}
}
