/*
 * Registers the battle scene builders and their asset factories in SceneTable's Scenes and Prefabs
 * tables, and sets the shared Spine animation list and animator state lengths used for battle
 * skeletons and states. Scenes["BattleMain"] runs BattleMain, which builds the GameManager with
 * both characters, the pet and projectile prefabs, the pet positions and four hidden animations,
 * then the BattleUi, the EffectManager and the pools, and passes every root to Scene. Each private
 * helper builds one kind of child and returns the piece that BattleMain stores in a field through
 * Set. The table entries are lambdas, so nothing is built until an entry is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PRIVEREL;
using Spine;
using Spine.Unity;

namespace Host
{
	/// <summary>
	/// The battle: Battle and BattleMain (player on the right, monster on the left, pets, the
	/// thrown weapon, pet shot, damage number and effect prefabs, gauges, the five slot buttons,
	/// dialogs and the start, end, number and level-up animations), its music, pet sprites, monster
	/// skeletons and the animations every battle skeleton has.
	/// </summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// Only fills tables and static defaults; the scene lambdas build new objects each time
		/// they are invoked, not here.
		/// </summary>
		static partial void InstallBattle()
		{
			// "Battle" is only the init root; the full scene is built by BattleMain under
			// "BattleMain".
			Scenes["Battle"] = () => Scene(Root<SceneBattleInit>("SceneBattleInit"));
			Scenes["BattleMain"] = BattleMain;
			foreach (string bgm in new[] { "BattleNormal", "BattleBoss" })
			{
				// For "BattleNormal" the key is "sound/aacbgmbattlenormal/AACBgmBattleNormal" and
				// the pack is AudioPack("AACBgmBattleNormal", "BGM", "BattleNormal"); the foreach
				// variable is new per pass, so each lambda keeps its own name.
				Prefabs["sound/aacbgm" + bgm.ToLower() + "/AACBgm" + bgm] = () => AudioPack("AACBgm" + bgm, "BGM", bgm);
			}
			// One item per JingleId name under "Jingle", so a member added to JingleId gets its
			// item here with no other change.
			Prefabs["sound/aacsepackbattle/AACSePackBattle"] = () => AudioPack("AACSePackBattle", "Jingle", Enum.GetNames(typeof(JingleId)));
			// Every lookup of this key makes a new empty SkeletonDataAsset named "golem01".
			Prefabs["spineuniqueskeleton/golem01/skeleton_SkeletonData"] = () => Named(ScriptableObject.CreateInstance<SkeletonDataAsset>(), "golem01");

			// Every battle skeleton: the throw is released at the "attack" event of "attack".
			SkeletonDataAsset.DefaultAnimations = new List<Spine.Animation>
			{
				SpineAnimation(CharacterBase.AttackAnimationName, 0.5f, new Spine.Event { Data = new EventData { name = CharacterBase.AttackEventName }, Time = 0.2f }),
				SpineAnimation(CharacterBase.IdleAnimationName, 1f),
				SpineAnimation(CharacterBase.DamageAnimationName, 0.4f),
				SpineAnimation(Player.WinAnimationName, 1f),
				SpineAnimation(Player.LoseAnimationName, 1f),
			};
			// Lengths are in seconds and keyed by animator state name.
			Animator.DefaultStateLengths["BattleStart"] = 1f;
			Animator.DefaultStateLengths["BattleEndWin00"] = 1.5f;
			// With one drop or two, the win lasts as long as GameManager.PlayDropItemAnimation:
			// 0.666 s, then each drop's cut scene (loaded, appear 1 s, out 0.5 s) before its counter.
			Animator.DefaultStateLengths["BattleEndWin01"] = 2.5f;
			// Worked against the comment above: one drop takes 0.666 + 1 + 0.5 = 2.166 s plus
			// loading, under 2.5 s; two drops 0.666 + 2 × 1.5 = 3.666 s plus loading, under 4 s.
			Animator.DefaultStateLengths["BattleEndWin02"] = 4f;
			Animator.DefaultStateLengths["BattleEndLose"] = 1.5f;
			Animator.DefaultStateLengths["BattleNumberDisplay"] = 1f;
			Animator.DefaultStateLengths["LevelUp"] = 1.5f;
			// The hit effect's play state, used by the EffectPlayer built in BattleMain.
			Animator.DefaultStateLengths[EffectPlayer.PlayStateName] = 0.3f;
		}

		/// <summary>
		/// Builds an animation with one EventTimeline holding the given events; with no events the
		/// params array is empty and the timeline is still added.
		/// </summary>
		private static Spine.Animation SpineAnimation(string name, float duration, params Spine.Event[] events)
		{
			Spine.Animation animation = new Spine.Animation { name = name, duration = duration };
			animation.timelines.Add(new EventTimeline { Events = events });
			return animation;
		}

		private static void BattleMain()
		{
			// The characters, pet root and animations below are children of this GameManager
			// object.
			GameObject game = Root<GameManager>("GameManager");
			GameManager manager = game.GetComponent<GameManager>();
			// The player sits at x = 20 and the enemy at x = -20; Character uses the sign of x to
			// pick the side its throw points face.
			Set(manager, "player", Character<PRIVEREL.Player>(game, "Player", new Vector3(20f, 0f, 0f)));
			Set(manager, "enemy", Character<Monster>(game, "Enemy", new Vector3(-20f, 0f, 0f)));
			// Weapons carry the "Weapon" tag, while pet shots stay "Untagged", so the two can be
			// told apart by tag.
			Set(manager, "weaponPrefab", Thrown<WeaponBase>("Weapon", "Weapon"));
			Set(manager, "petProjectilePrefab", Thrown<PetProjectile>("PetProjectile", "Untagged"));
			// The pet prefab's sprite is on a child named "Sprite", not on the root.
			GameObject pet = EngineRuntime.CreatePrefab("Pet");
			Set(pet.AddComponent<Pet>(), "sprite", Child(pet, "Sprite").AddComponent<SpriteRenderer>());
			Set(manager, "petPrefab", pet);
			GameObject petRoot = Child(game, "PetPositionRoot");
			// The root sits at (26, 6), to the right of the player at x = 20.
			petRoot.transform.localPosition = new Vector3(26f, 6f, 0f);
			Set(manager, "petPositionRoot", petRoot.transform);
			// Seven positions 1.5 apart along the root's x: PetPosition1 at 0 through PetPosition7
			// at 9, so 26 to 35 in the GameManager's space.
			Set(manager, "petPositions", Enumerable.Range(0, 7).Select(i => Positioned(petRoot, "PetPosition" + (i + 1), new Vector3(i * 1.5f, 0f, 0f))).ToArray());
			// Animated leaves each of these four children inactive.
			Set(manager, "startAnimation", Animated<BattleStartAnimation>(game, "BattleStartAnimation"));
			Set(manager, "endAnimation", Animated<BattleEndAnimation>(game, "BattleEndAnimation"));
			Set(manager, "numberAnimation", Animated<BattleNumberAnimation>(game, "BattleNumberAnimation"));
			Set(manager, "levelUpAnimation", Animated<LevelUpAnimation>(game, "LevelUpAnimation"));

			GameObject ui = Root<BattleUi>("BattleUi");
			BattleUi battleUi = ui.GetComponent<BattleUi>();
			GameObject damageText = EngineRuntime.CreatePrefab("DamageText");
			damageText.AddComponent<RectTransform>();
			// The Text is on the same object as DamageText, beside the RectTransform added above.
			Set(damageText.AddComponent<DamageText>(), "damageText", damageText.AddComponent<Text>());
			// The key is used exactly as written here.
			Set(battleUi, "damegeTextPrefab", damageText);
			// Five buttons named WeaponButton00 to WeaponButton04, each with its own four frame
			// sprites.
			Set(battleUi, "weaponButtons", Enumerable.Range(0, 5).Select(i => SlotButton(ui, i)).ToArray());
			Own<RectMaskGauge>(battleUi, "hpGauge", "bpGauge", "monsterHpGauge", "monsterBpGauge");
			Own<EnemyWeaponTrail>(battleUi, "knifeTrail", "swordTrail", "axeTrail");
			// Names have no padding: BattleSpeedState0 and BattleSpeedState1; ButtonBlock runs 0
			// to 8.
			Set(battleUi, "battleSpeedState", Images(ui, "BattleSpeedState", 2));
			Set(battleUi, "autoBattleMode", Images(ui, "AutoBattleMode", 2));
			Set(battleUi, "buttonBlocks", Images(ui, "ButtonBlock", 9));
			// Three fresh sprites, named and ordered Poison, SealSkill, Paralysis.
			Set(battleUi, "statusAilmentSprites", new[] { "Poison", "SealSkill", "Paralysis" }.Select(x => Named(new Sprite(), x)).ToArray());
			// Dialog returns both dialogs inactive.
			Set(battleUi, "tutorialDialog", Dialog(ui, "TutorialDialog"));
			Set(battleUi, "tipsDialog", Dialog(ui, "TipsDialog"));

			GameObject effects = Root<EffectManager>("EffectManager");
			GameObject hit = EngineRuntime.CreatePrefab("EffectHit");
			// The Animator is on the same object as the EffectPlayer; its play state uses the 0.3
			// s default set in InstallBattle.
			Set(hit.AddComponent<EffectPlayer>(), "anim", hit.AddComponent<Animator>());
			Set(effects.GetComponent<EffectManager>(), "effectPrefabs", new[] { hit.GetComponent<EffectPlayer>() });

			// The init root comes first, followed by the game, UI, effects and the four pools.
			Scene(Root<SceneBattle>("SceneBattle"), game, ui, effects, Root<WeaponPool>("WeaponPool"), Root<PetProjectilePool>("PetProjectilePool"),
				Root<DamageTextPool>("DamageTextPool"), Root<EnemyWeaponTrailPool>("EnemyWeaponTrailPool"));
		}

		/// <summary>
		/// A battle character: Spine skeleton, a box that thrown weapons hit, its shadow, and throw
		/// start points by WeaponType (Knife, Sword, Axe, Special) rising above it.
		/// </summary>
		private static T Character<T>(GameObject parent, string tag, Vector3 position) where T : CharacterBase
		{
			// The child is named after the type, e.g. "Monster" for the enemy.
			GameObject chara = Child(parent, typeof(T).Name);
			// Called with "Player" or "Enemy".
			chara.tag = tag;
			chara.transform.localPosition = position;
			SkeletonAnimation skeleton = chara.AddComponent<SkeletonAnimation>();
			// The skeleton starts on the idle animation and, with loop set, repeats it.
			Set(skeleton, "_animationName", CharacterBase.IdleAnimationName);
			skeleton.loop = true;
			// A 4 × 6 box centred on the character.
			chara.AddComponent<BoxCollider2D>().size = new Vector2(4f, 6f);
			T character = chara.AddComponent<T>();
			Set(character, "shadow", Child(chara, "Shadow").AddComponent<SpriteRenderer>());
			// The player at x = 20 gets -1, so its throw points sit at x = -2, toward the enemy on
			// the left; the enemy at -20 gets +1; x = 0 also gives +1.
			float side = position.x > 0f ? -1f : 1f;
			// Four points, ThrowStart0 at (2·side, 1) up to ThrowStart3 at (2·side, 4), one per
			// WeaponType in order.
			Set(character, "throwStartTransforms", Enumerable.Range(0, 4).Select(i => Positioned(chara, "ThrowStart" + i, new Vector3(side * 2f, 1f + i, 0f))).ToArray());
			return character;
		}

		/// <summary>
		/// A thrown object prefab: its sprite on a child (the root is moved, turned and scaled) and
		/// a trigger box.
		/// </summary>
		private static GameObject Thrown<T>(string name, string tag) where T : MonoBehaviour
		{
			GameObject root = EngineRuntime.CreatePrefab(name);
			root.tag = tag;
			// The same trigger box is handed to the component as "collider" below.
			BoxCollider2D box = root.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			T thrown = root.AddComponent<T>();
			Set(thrown, "sprite", Child(root, "Sprite").AddComponent<SpriteRenderer>());
			Set(thrown, "collider", box);
			return root;
		}

		private static Transform Positioned(GameObject parent, string name, Vector3 position)
		{
			Transform child = Child(parent, name).transform;
			child.localPosition = position;
			return child;
		}

		/// <summary>
		/// The child is made inactive before T and its Animator are added, so the animation stays
		/// hidden until something activates it.
		/// </summary>
		private static T Animated<T>(GameObject parent, string name) where T : MonoBehaviour
		{
			GameObject child = Child(parent, name);
			child.SetActive(false);
			T component = child.AddComponent<T>();
			Set(component, "anim", child.AddComponent<Animator>());
			return component;
		}

		private static WeaponButtonRecast SlotButton(GameObject parent, int index)
		{
			// D2 pads the index: 3 gives "WeaponButton03".
			GameObject child = Child(parent, "WeaponButton" + index.ToString("D2"));
			WeaponButtonRecast button = child.AddComponent<WeaponButtonRecast>();
			// Frames in the order Knife, Sword, Axe, Special, named FrameKnife to FrameSpecial.
			Set(button, "weaponFrames", new[] { "Knife", "Sword", "Axe", "Special" }.Select(x => Named(new Sprite(), "Frame" + x)).ToArray());
			return button;
		}

		private static Image[] Images(GameObject parent, string name, int count)
		{
			return Enumerable.Range(0, count).Select(i => Child(parent, name + i).AddComponent<Image>()).ToArray();
		}

		private static DialogPanel Dialog(GameObject parent, string name)
		{
			GameObject child = Child(parent, name);
			DialogPanel dialog = child.AddComponent<DialogPanel>();
			// Unlike Animated, the child is deactivated only after the component and animator are
			// set.
			Set(dialog, "_animator", AnimatorWithEvents(child));
			child.SetActive(false);
			return dialog;
		}
	}
}
