using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using PRIVEREL;
using Spine.Unity;

namespace Host
{
	/// <summary>
	/// The story player (Adventure, AdventureMain, the object prefab), the cut scenes, the art the
	/// script commands load, and the sample scenes that play them.
	/// </summary>
	public static partial class SceneTable
	{
		static partial void InstallAdventure()
		{
			Scenes["Adventure"] = () => Scene(Root<SceneAdventureInit>("SceneAdventureInit"));
			Scenes["AdventureMain"] = AdventureMain;
			Scenes["AdventureSampleScene"] = () =>
			{
				GameObject sample = Root<AdventureSampleScene>("AdventureSampleScene");
				Set(sample.GetComponent<AdventureSampleScene>(), "_scriptFilename", "sandbox");
				Scene(sample);
			};
			Scenes["SceneCutSceneViewer"] = () => Scene(Root<SceneCutSceneViewer>("SceneCutSceneViewer"));

			ResourcePrefabs["AdventureObject/AdventureObjectWeapon"] = () =>
			{
				GameObject root = EngineRuntime.CreatePrefab("AdventureObjectWeapon");
				Set(root.AddComponent<AdventureObject>(), "_animator", root.AddComponent<Animator>());
				return root;
			};

			// Cut scenes.
			Prefabs["prefabs/adventureprologue/AdventurePrologue"] = () => CutScene<CutSceneItemTitlePrologue>("AdventurePrologue", "action", "PlaySoundBird");
			Prefabs["prefabs/shoppowerupitem/ShopPowerUpItem"] = () => CutScenePrefab<CutSceneItemShopPowerUpItem>("ShopPowerUpItem",
				item => Panel(item, "SkillPanel", "SkillText", "SkillNameDispText", "SkillexplanationDispText"));
			Prefabs["prefabs/shopevolveitem/ShopEvolveItem"] = () => CutScene<CutSceneItemShopEvolveItem>("ShopEvolveItem", "appear", "PlaySoundBlackSmith");
			Prefabs["prefabs/dungeondropgold/DungeonDropGold"] = () => CutScene<CutSceneItem>("DungeonDropGold");
			Prefabs["prefabs/dungeondropitem/DungeonDropItem"] = () =>
			{
				GameObject root = CutScene<CutSceneItem>("DungeonDropItem");
				Set(root.GetComponent<CutSceneItem>(), "_images", new List<Image> { Child(root, "ItemImage").AddComponent<Image>() });
				return root;
			};
			Prefabs["sound/aacbgmending/AACBgmEnding"] = () => AudioPack("AACBgmEnding", "BGM", "Ending");

			// Blank art the script commands load: battle backgrounds by area, Spine skeletons of
			// the jobs, the npcs and the monsters the scripts name.
			foreach (Area area in Enum.GetValues(typeof(Area)))
			{
				string name = "BattleBg" + area;
				Prefabs["texture/" + name.ToLower() + "/" + name] = () => new Texture2D(1024, 1024) { name = name };
			}
			List<string> skeletons = new List<string> { "guard", "bluebirdchick", "slime00" };
			foreach (Job job in Enum.GetValues(typeof(Job)))
			{
				skeletons.Add(job.ToString().ToLower() + "battle");
			}
			foreach (string skeleton in skeletons)
			{
				string bundle = "spineuniqueskeleton/" + skeleton;
				Prefabs[bundle + "/skeleton_SkeletonData"] = () => Named(ScriptableObject.CreateInstance<SkeletonDataAsset>(), skeleton);
				Prefabs[bundle + "/skeleton_Material"] = () => Named(new Material(), skeleton);
			}
			Animator.DefaultStateLengths["appear"] = 1f;
			Animator.DefaultStateLengths["out"] = 0.5f;
			Animator.DefaultStateLengths["success"] = 1f;
			Animator.DefaultStateLengths["failed"] = 1f;
		}

		/// <summary>
		/// The story player: the script engine and parser, the panel with two character roots,
		/// background, message, nameplate and screen effect (on the panel, so it reaches every
		/// image under it), and its own black, white and encounter fades.
		/// </summary>
		private static void AdventureMain()
		{
			GameObject panel = Root<AdventureMainPanel>("AdventureMainPanel");
			AdventureMainPanel main = panel.GetComponent<AdventureMainPanel>();
			Own<AdventureCharacterRoot>(main, "_characterRootLeft", "_characterRootRight");
			GameObject message = Child(panel, "MessageText");
			TextSending sending = message.AddComponent<TextSending>();
			Set(sending, "text", message.AddComponent<Text>());
			Set(main, "_messageText", sending);
			GameObject nameplate = Child(panel, "Nameplate");
			Set(main, "_characterNameplate", nameplate);
			Set(main, "_characterNameplateText", Child(nameplate, "NameText").AddComponent<Text>());
			AdventureScreenEffect effect = panel.AddComponent<AdventureScreenEffect>();
			Set(effect, "_effects", new List<AdventureScreenEffectItem> { new AdventureScreenEffectItem { effectId = "sepia", material = Named(new Material(), "sepia") } });

			GameObject fade = Root<AdventureFadeManager>("AdventureFadeManager");
			FadeController controller = fade.AddComponent<FadeController>();
			Set(controller, "_fadeAnimations", FadeAnimes(fade));

			Scene(Root<SceneAdventure>("SceneAdventure"), Root<AdventureEngine>("AdventureEngine"),
				Root<AdventureScriptParser>("AdventureScriptParser"), panel, fade);
		}

		/// <summary>
		/// A cut scene with its item component, and optionally one animation event at the end of
		/// one state.
		/// </summary>
		private static GameObject CutScene<T>(string name, string state = null, string animationEvent = null) where T : CutSceneItem
		{
			GameObject root = CutScenePrefab<T>(name);
			if (state != null)
			{
				root.GetComponent<Animator>().StateEvents[state] = new List<string> { animationEvent };
			}
			return root;
		}

		private static T Named<T>(T asset, string name) where T : UnityEngine.Object
		{
			asset.name = name;
			return asset;
		}
	}
}
