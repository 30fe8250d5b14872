/*
 * Registers the quest, dungeon and dungeon result scenes, each as an init root plus a main
 * builder, and the dungeon sound packs, in SceneTable's Scenes and Prefabs tables. The main
 * builders build each panel's root, add the panel component, and fill its private fields, through
 * Set or by reflection where the field's type is known only at run time. DungeonMapRoots ties the
 * map controller's drag, release and flick events to the map, and DungeonMain hooks the menu
 * button to the map it returns first. DungeonResultMain calls Scene first and only then CountUp,
 * which ties the "appear" clip to the four result counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using PRIVEREL;
using VelreTor;

namespace Host
{
	/// <summary>
	/// Quest selection, the dungeon map and the dungeon result (the treasure cut scenes are in
	/// SceneTable.Adventure.cs).
	/// </summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// Only fills tables; the lambdas build new objects each time they are invoked.
		/// </summary>
		static partial void InstallQuest()
		{
			Scenes["Quest"] = () => Scene(Root<SceneQuestInit>("SceneQuestInit"));
			Scenes["QuestMain"] = QuestMain;
			Scenes["Dungeon"] = () => Scene(Root<SceneDungeonInit>("SceneDungeonInit"));
			Scenes["DungeonMain"] = DungeonMain;
			Scenes["DungeonResult"] = () => Scene(Root<SceneDungeonResultInit>("SceneDungeonResultInit"));
			Scenes["DungeonResultMain"] = DungeonResultMain;
			// Called with no item names, unlike the BGM packs below.
			Prefabs["sound/aacsepackdungeon/AACSePackDungeon"] = () => AudioPack("AACSePackDungeon", "DungeonSE");
			foreach (BgmId bgm in new[] { BgmId.Dungeon, BgmId.Dungeon06, BgmId.BattleBossFinal })
			{
				string name = "AACBgm" + bgm;
				// BgmId.Dungeon06 gives key "sound/aacbgmdungeon06/AACBgmDungeon06"; name and bgm
				// are fresh per pass, so each lambda keeps its own.
				Prefabs["sound/" + name.ToLower() + "/" + name] = () => AudioPack(name, "BGM", bgm.ToString());
			}
		}

		private static void QuestMain()
		{
			GameObject area = Panel<QuestAreaPanel>("QuestAreaPanel", "_questAreaView");
			GameObject dungeon = Panel<QuestDungeonPanel>("QuestDungeonPanel", "_dungeonAreaView");
			// The difficulty panel is a PanelBase root with QuestDifficultyPanel added on top, not
			// built through Panel.
			GameObject difficulty = Root<PanelBase>("QuestDifficultyPanel");
			QuestDifficultyPanel panel = difficulty.AddComponent<QuestDifficultyPanel>();
			Set(panel, "_areaContent", Child(difficulty, "_areaContent").AddComponent<QuestAreaContent>());
			Set(panel, "_dungeonContent", Child(difficulty, "_dungeonContent").AddComponent<QuestDungeonContent>());
			foreach (Difficulty level in new[] { Difficulty.Normal, Difficulty.Hard, Difficulty.VeryHard })
			{
				// The enum value is appended after "0": a level whose value is 1 gives
				// "_difficultyContent01"; the same string names both the child and the panel
				// field.
				string field = "_difficultyContent0" + (int)level;
				GameObject child = Child(difficulty, field);
				QuestDifficultyContent content = child.AddComponent<QuestDifficultyContent>();
				Button button = child.AddComponent<Button>();
				Set(content, "_difficulty", level);
				Set(content, "_button", button);
				// content is declared inside the loop, so each button reports its own content.
				button.onClick.AddListener(() => panel.OnTapContent(content));
				Set(panel, field, content);
			}
			// PanelManager and the three panels are handed to Scene as separate roots.
			Scene(Root<SceneQuest>("SceneQuest"), Root<PanelManager>("PanelManager"), area, dungeon, difficulty,
				Root<TutorialPanel>("TutorialPanel"), Root<CharaCheck>("CharaCheck"), Root<AdfuriMovieRewardManager>("AdfuriMovieRewardManager"));
		}

		/// <summary>
		/// A PanelManager panel of that name whose list view holds the template content (field
		/// _dummyContent) that the panel copies per row.
		/// </summary>
		private static GameObject Panel<T>(string name, string viewField) where T : Component
		{
			// The root gets PanelBase first, then the panel type T.
			GameObject root = Root<PanelBase>(name);
			T panel = root.AddComponent<T>();
			GameObject view = Child(root, viewField);
			Set(panel, viewField, view);
			// GetField with NonPublic finds private fields declared on T itself, not on its base
			// classes; if T has no such field, template is null and the next line throws.
			FieldInfo template = typeof(T).GetField("_dummyContent", BindingFlags.Instance | BindingFlags.NonPublic);
			// The template is added as the field's own type, on a child "Content" under the list
			// view.
			template.SetValue(panel, Child(view, "Content").AddComponent(template.FieldType));
			return root;
		}

		private static void DungeonMain()
		{
			GameObject[] map = DungeonMapRoots();
			GameObject panel = Root<DungeonMainPanel>("DungeonMainPanel");
			// map[0] is the DungeonMap object, because DungeonMapRoots returns it first.
			Child(panel, "MenuButton").AddComponent<Button>().onClick.AddListener(map[0].GetComponent<DungeonMap>().OnTapMenuButton);
			// The order is SceneDungeon, then the map, loader, unit and controller, then this
			// panel.
			Scene(new[] { Root<SceneDungeon>("SceneDungeon") }.Concat(map).Append(panel).ToArray());
		}

		/// <summary>
		/// The map, its loader, the unit and the gesture controller wired to the map.
		/// </summary>
		private static GameObject[] DungeonMapRoots()
		{
			GameObject loaderObject = Root<DungeonLoader>("DungeonLoader");
			DungeonLoader loader = loaderObject.GetComponent<DungeonLoader>();
			// Both chip templates and the gimmick template sit on inactive children of the loader.
			Set(loader, "_chipTemplate", Template(loaderObject, "ChipTemplate").AddComponent<DungeonChip>());
			Set(loader, "_minimapChipTemplate", Template(loaderObject, "MinimapChipTemplate").AddComponent<DungeonMinimapChip>());
			GameObject gimmickObject = Template(loaderObject, "GimmickTemplate");
			DungeonGimmick gimmick = gimmickObject.AddComponent<DungeonGimmick>();
			// Two sprites over a 640 × 640 rect with no texture and the pivot at the corner.
			Set(gimmick, "_sprites", new List<Sprite> { Sprite.Create(null, new Rect(0, 0, 640, 640), Vector2.zero), Sprite.Create(null, new Rect(0, 0, 640, 640), Vector2.zero) });

			GameObject unit = Root<DungeonUnit>("DungeonUnit");
			List<DungeonUnitController> controllers = new List<DungeonUnitController>();
			// Controllers go into the list in the order Up, Right, Down, Left.
			foreach (Direction direction in new[] { Direction.Up, Direction.Right, Direction.Down, Direction.Left })
			{
				GameObject child = Child(unit, "Unit" + direction);
				DungeonUnitController controller = child.AddComponent<DungeonUnitController>();
				// direction and skeletonGraphic are set directly, not through Set.
				controller.direction = direction;
				controller.skeletonGraphic = child.AddComponent<SkeletonGraphic>();
				controllers.Add(controller);
			}
			Set(unit.GetComponent<DungeonUnit>(), "_skeletonAnimations", controllers);

			// The map's drag, release and flick events, wired as in the scene.
			GameObject mapObject = Root<DungeonMap>("DungeonMap");
			DungeonMap map = mapObject.GetComponent<DungeonMap>();
			GameObject controllerObject = Root<MapController>("MapController");
			MapController mapController = controllerObject.GetComponent<MapController>();
			// A drag is capped at 512.
			Set(mapController, "_maxDragDistance", 512f);
			// Get reads the event object already held in the field and adds a listener to it; if
			// the field were null, AddListener would throw.
			Get<UnityEventGesture>(mapController, "_onDrag").AddListener(map.DragPosition);
			Get<UnityEventGesture>(mapController, "_onPointerUp").AddListener(map.OnPointerUp);
			Get<UnityEventFlick>(mapController, "_onFlick").AddListener(map.ChangePositionRequest);
			// DungeonMain relies on mapObject being first.
			return new[] { mapObject, loaderObject, unit, controllerObject };
		}

		private static GameObject Template(GameObject parent, string name)
		{
			GameObject template = Child(parent, name);
			// Deactivated so the template itself never shows.
			template.SetActive(false);
			return template;
		}

		private static T Get<T>(object target, string field)
		{
			// Reads from the target's runtime type; a name that isn't found gives null and a
			// NullReferenceException, and a value of another type gives an InvalidCastException.
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
		}

		private static void DungeonResultMain()
		{
			GameObject main = DungeonResultMainPanelRoot();
			GameObject chance = Root<PanelBase>("DungeonResultChancePanel");
			DungeonResultChancePanel chancePanel = chance.AddComponent<DungeonResultChancePanel>();
			Button adButton = Child(chance, "AdButton").AddComponent<Button>();
			// The panel's list holds only this one button.
			adButton.onClick.AddListener(chancePanel.OnTapAdvertiseButton);
			Set(chancePanel, "_adButtons", new List<Button> { adButton });
			Scene(Root<SceneDungeonResult>("SceneDungeonResult"), Root<PanelManager>("PanelManager"), main, chance,
				Root<DungeonResultBackgroundPanel>("DungeonResultBackgroundPanel"), Root<AdfuriMovieRewardManager>("AdfuriMovieRewardManager"));
			// CountUp reads _parameterAnimator, which nothing above sets, so it has to run after
			// Scene.
			CountUp(main);
		}

		/// <summary>
		/// Shared by the panel build and CountUp, so both use the same four fields in the same
		/// order.
		/// </summary>
		private static readonly string[] ResultCounters = { "_playerExperienceAnimation", "_jobExperienceAnimation", "_coinCounterAnimation", "_medalCounterAnimation" };

		private static GameObject DungeonResultMainPanelRoot()
		{
			GameObject main = Root<PanelBase>("DungeonResultMainPanel");
			DungeonResultMainPanel mainPanel = main.AddComponent<DungeonResultMainPanel>();
			// Four counters of their own (Fill would point all four fields at one).
			GameObject viewObject = Child(main, "_parameterView");
			DungeonResultParameterView view = viewObject.AddComponent<DungeonResultParameterView>();
			Set(mainPanel, "_parameterView", view);
			Own<ParameterAnimation>(view, ResultCounters);
			// The reward template sits at RewardList/RewardContent under the panel root.
			Set(mainPanel, "_dummyRewardItemContent", Child(Child(main, "RewardList"), "RewardContent").AddComponent<DungeonResultRewardContent>());
			return main;
		}

		/// <summary>
		/// Once the scene is filled: the parameter animator's "appear" clip counts the four
		/// parameters up.
		/// </summary>
		private static void CountUp(GameObject main)
		{
			DungeonResultMainPanel mainPanel = main.GetComponent<DungeonResultMainPanel>();
			DungeonResultParameterView view = Get<DungeonResultParameterView>(mainPanel, "_parameterView");
			// Each of the four actions re-reads its counter field on every call and writes the
			// curve value into t, so at t = 0.5 all four counters get 0.5.
			Get<Animator>(mainPanel, "_parameterAnimator").StateCurves["appear"] = ResultCounters.Select(field => (Action<float>)(t => Get<ParameterAnimation>(view, field).t = t)).ToList();
		}
	}
}
