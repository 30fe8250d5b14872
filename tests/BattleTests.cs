/*
 * Runs whole battles through a TestGame. Each test boots to the title and fills the encounter and
 * save singletons. It then requests the Battle scene and acts by calling SceneBattle handlers by
 * name while advancing engine time. Because DungeonEncounterData, DungeonPlayerStatus and
 * GameDataManager outlive a scene, StartNextBattle can begin a second battle in the same game,
 * which is how settings kept between battles are checked. Private state is read through
 * reflection. A scene change away from the battle shows up in RecorderScene.Calls once that
 * scene's name has been added with AddToTable.
 */
using System;
using System.Linq;
using System.Reflection;
using AssetBundles;
using CalviVio;
using Host;
using PRIVEREL;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleTests
	{
		/// <summary>
		/// A level-1 slime with one knife, as the dungeon's master data rows give it.
		/// </summary>
		private static DungeonMonsterData Slime(int hitpoint = 200)
		{
			// Each call builds a new row, so a test can change weaponLevel01, experience or gold
			// on its own copy without touching another battle's monster.
			return new DungeonMonsterData { monsterId = 1, level = 1, hitpoint = hitpoint, battlePoint = 10, strength = 1, defence = 4, agility = 5,
				weaponId01 = 1, weaponLevel01 = 1, weaponId02 = 0, weaponId03 = 0, aiType = 1, tolerance = "", monsterType = "monster", experience = 100 };
		}

		/// <summary>
		/// Boots to the title, then starts a battle as SceneDungeon does: player status, encounter
		/// data and the monster's skeleton registered, Battle requested; runs until it has started.
		/// </summary>
		private static void StartBattle(TestGame game, DungeonMonsterData monster, Action setup = null)
		{
			game.BootToTitle();
			// The setup runs after the title has loaded and before the battle is requested, so
			// slots or pets it adds are already in the save the battle reads.
			setup?.Invoke();
			StartNextBattle(game, monster);
		}

		/// <summary>
		/// Sets every encounter value again on each call, so it also works on a game that has just
		/// finished a battle.
		/// </summary>
		private static void StartNextBattle(TestGame game, DungeonMonsterData monster)
		{
			JobSkillStatus.Instance.jobStatusUpdate();
			DungeonSetting.Instance.areaId = 1;
			// The tests assume the player enters each battle with 100 HP.
			DungeonPlayerStatus.Instance.currentHp = 100;
			DungeonEncounterData encounter = DungeonEncounterData.Instance;
			// A fresh log per battle means a later isEncount check reflects only this battle.
			encounter.battleLog = new DungeonBattleLog();
			encounter.monsterData = monster;
			// No drop by default; WinWithDrop replaces this before the winning throw.
			encounter.dropData = new DungeonDropData { itemType = DungeonDropItemType.None };
			encounter.bgmId = BgmId.BattleNormal;
			// The bundle name comes from the monster master row looked up by monsterId, not from
			// the DungeonMonsterData passed in.
			string bundle = MasterDataMonster.Instance.GetMonsterAssetBundleName(MasterDataMonster.Instance.GetMonsterData(monster.monsterId));
			TemporaryResourceManager.Instance.RegisterScriptableObject(bundle, AssetBundleManager.LoadAssetAsync(bundle, "skeleton_SkeletonData", typeof(ScriptableObject)).GetAsset<SkeletonDataAsset>());
			SceneChanger.Instance.ChangeRequest(SceneId.Battle, FadeId.Encount, true, true, true);
			// The order matters: FindObjectOfType is checked before GameManager.Instance is read,
			// and && stops early, so Field is never called on a manager that does not exist yet.
			game.RunUntil(() => !TestGame.SceneChangerIsBusy() && UnityEngine.Object.FindObjectOfType<GameManager>() != null && Field<bool>(GameManager.Instance, "started"));
		}

		private static T Field<T>(object target, string name)
		{
			// GetField returns null for a missing name, so a misspelt field ends in a
			// NullReferenceException; a wrong T fails the cast. Private fields declared only on a
			// base class are not found.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// Read from GameManager.Instance on every use, so after StartNextBattle these refer to the
		/// new battle's characters.
		/// </summary>
		private static CharacterBase Player { get { return GameManager.Instance.Player; } }
		private static CharacterBase Enemy { get { return GameManager.Instance.Enemy; } }

		private static void Call(string method)
		{
			new GameHost().Call("SceneBattle", method);
		}

		/// <summary>
		/// Puts a weapon or consumable into a battle slot (1-based), opening slots up to it.
		/// </summary>
		private static void Slot(int slot, Item item)
		{
			// Opens one slot per call until slotNum reaches the target; for slot 5 with slotNum 3
			// that is two increases. Saving afterwards puts the change in the save the battle
			// loads.
			while (GameDataManager.Instance.GameData.slotNum < slot)
			{
				GameDataManager.Instance.IncreaceWeaponSlot();
			}
			GameDataEquipment.ChangeItemSlot(slot, item);
			GameDataManager.Instance.SaveGameData();
		}

		[Fact]
		public void DungeonBattleThrowsHitsByTheFormulaHealsFromASlotAndTheMonsterThrowsByItsAi()
		{
			using (TestGame game = new TestGame())
			{
				// The consumable sits in slot 4, which the battle addresses as index 3
				// (OnClickWeapon03, Slots[3]).
				StartBattle(game, Slime(), () => Slot(4, GameDataManager.Instance.AddComsumeItemData(3, 3)));
				// With the monster's AI off, nothing but the player's own actions changes the
				// values checked below.
				Enemy.AutoMode = false;

				Call("OnClickWeapon00");
				Assert.Equal(Player.Param.maxBp - 5f, Player.Param.bp, 0);
				Assert.True(Player.IsRecasting(0));
				// 1.5 s lets the knife reach the monster; once it lands, ThrownWeapons is empty
				// again.
				EngineRuntime.Run(1.5f);
				// (strength 10 + attack 10 - defence 4 / 2) x level 1/1.
				Assert.Equal(200f - 18f, Enemy.Param.hp);
				Assert.Empty(Player.ThrownWeapons);

				// Known parameters (HP 50, BP 0 of 20) make the consumable's effect readable: HP
				// 50 to 70, BP 0 to 10, poison cleared, count 3 to 2.
				Player.Param = new CharacterParameter { hp = 50, maxHp = 100, bp = 0, maxBp = 20, level = 1, strength = 10, defence = 5, agility = 5, tolerances = new bool[4] };
				Player.SetBadStatus(BadStatus.Poison, true);
				Call("OnClickWeapon03");
				Assert.Equal(70f, Player.Param.hp);
				Assert.Equal(10f, Player.Param.bp, 0);
				Assert.False(Player.IsEnableBadStatus(BadStatus.Poison));
				Assert.Equal(2, Player.Slots[3].GetParameter(Item.ItemParamaterIndexConsumeNum));
				// Each gauge follows its own side's value: HP 70/100, BP 10/20, monster HP 182/200, BP 10/10.
				BattleUi ui = BattleUi.Instance;
				// Mask widths are rounded before comparing; 70/100 giving 70 and 10/20 giving 50
				// means a full gauge is 100 wide.
				Assert.Equal(new[] { 70, 50, 91, 100 }, new[] { ui.HpGauge, ui.BpGauge, ui.MonsterHpGauge, ui.MonsterBpGauge }.Select(x => (int)Math.Round(Field<RectTransform>(x, "_mask").sizeDelta.x)));

				Enemy.AutoMode = true;
				// With the AI back on, 5 s is enough for the monster to throw and hit.
				EngineRuntime.Run(5f);
				Assert.True(Player.Param.hp < 70f);
			}
		}
	
		[Fact]
		public void TwoKnivesMeetingClashOnceAndTheStrongerFliesOnWithTheDifference()
		{
			using (TestGame game = new TestGame())
			{
				// 2000 HP keeps the knives from ending the battle before the clash is measured.
				DungeonMonsterData slime = Slime(2000);
				// The monster's knife at level 2: durability 12 against the player's 10.
				slime.weaponLevel01 = 2;
				StartBattle(game, slime);
				Enemy.AutoMode = false;
				Call("OnClickWeapon00");
				// UseItem(0) throws the monster's knife directly while its AI stays off.
				Assert.True(Enemy.UseItem(0));
				// One step puts both knives in flight, so each ThrownWeapons list holds exactly
				// one and Single does not throw.
				EngineRuntime.Step();
				WeaponBase player = Player.ThrownWeapons.Single();
				WeaponBase enemy = Enemy.ThrownWeapons.Single();
				game.RunUntil(() => !player.Throwing, 1f);
				// Each loses the other's durability once: 10 - 12 and 12 - 10.
				Assert.Equal(-2, player.Param.durability);
				Assert.Equal(2, enemy.Param.durability);
				// The monster's knife, left with durability 2, keeps flying after the clash.
				Assert.True(enemy.Throwing);
			}
		}

		[Fact]
		public void AutoLetsThePlayerThrowAndSpeedDoublesTimeBothKeptForTheNextBattle()
		{
			using (TestGame game = new TestGame())
			{
				StartBattle(game, Slime(2000));
				Enemy.AutoMode = false;
				// Both toggles are written to DungeonPlayerStatus, which the next battle reads.
				Call("OnClickAutoButton");
				Call("OnClickBattleSpeedButton");
				Assert.True(DungeonPlayerStatus.Instance.battleAuto && DungeonPlayerStatus.Instance.battleFast);
				EngineRuntime.Run(2f);
				Assert.True(Enemy.Param.hp < 2000f);
				// gameTimeScale 2 is the doubled speed.
				Assert.Equal(2f, Field<float>(GameManager.Instance, "gameTimeScale"));

				// A second battle in the same game must come up with auto on and the same time
				// scale.
				StartNextBattle(game, Slime(2000));
				Assert.True(Player.AutoMode);
				Assert.Equal(2f, Field<float>(GameManager.Instance, "gameTimeScale"));
			}
		}

		[Fact]
		public void WeaponSkillRollsByLevelAndItsAilmentTicksBlocksAndExpires()
		{
			using (TestGame game = new TestGame())
			{
				StartBattle(game, Slime(2000), () =>
				{
					// The same weapon 5 at two levels: level 5 in slot 4, level 9 in slot 5.
					Slot(4, GameDataManager.Instance.AddWeaponData(5, 5));
					Slot(5, GameDataManager.Instance.AddWeaponData(5, 9));
				});
				Enemy.AutoMode = false;
				Call("OnClickWeapon00");
				EngineRuntime.Run(0.1f);
				Assert.Single(Player.ThrownWeapons);
				EngineRuntime.Run(1.5f);
				// Lv5: skill A, a double throw.
				Call("OnClickWeapon03");
				// 0.3 s is enough for both projectiles of the double throw to be in flight.
				EngineRuntime.Run(0.3f);
				Assert.Equal(2, Player.ThrownWeapons.Count);
				EngineRuntime.Run(1.5f);
				// Lv9: skill B, poison.
				Call("OnClickWeapon04");
				EngineRuntime.Run(1.5f);
				Assert.True(Enemy.IsEnableBadStatus(BadStatus.Poison));
				float hp = Enemy.Param.hp;
				// 5.1 s of poison takes exactly 100 HP from the monster; after 55 s more the
				// poison has run out.
				EngineRuntime.Run(5.1f);
				Assert.Equal(hp - 100f, Enemy.Param.hp);
				EngineRuntime.Run(55f);
				Assert.False(Enemy.IsEnableBadStatus(BadStatus.Poison));

				Player.SetBadStatus(BadStatus.SealSkill, true);
				Player.SetBadStatus(BadStatus.Paralysis, true);
				// Paralysis blocks UseItem; it clears within 15.1 s while the skill seal stays.
				Assert.False(Player.UseItem(1));
				EngineRuntime.Run(15.1f);
				Assert.False(Player.IsEnableBadStatus(BadStatus.Paralysis));
				Call("OnClickWeapon04");
				EngineRuntime.Run(1.5f);
				// Sealed: the Lv9 weapon's poison does not fire.
				Assert.False(Enemy.IsEnableBadStatus(BadStatus.Poison));
				EngineRuntime.Run(15f);
				// The seal has also cleared by now, 30.2 s after both were set.
				Assert.False(Player.IsEnableBadStatus(BadStatus.SealSkill));

				Enemy.SetBadStatus(BadStatus.Death, true);
				// The Death status alone sets HP to zero, and the wait ends once the monster is
				// marked Defeated.
				Assert.True(Enemy.IsHpZero());
				game.RunUntil(() => Enemy.Defeated);
			}
		}

		[Fact]
		public void EachMonsterOfTheFirstDungeonThrowsTheWeaponsOfItsRowAndTheBatPoisons()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// Normal monster and boss rows of area 1, dungeon 1, joined; Single throws if a
				// monsterId is missing or repeated.
				DungeonMonsterData[] rows = MasterDataDungeon.Instance.GetDungeonMonsterDataList(1, 1, Difficulty.Normal, "monster")
					.Concat(MasterDataDungeon.Instance.GetDungeonMonsterDataList(1, 1, Difficulty.Normal, "boss")).ToArray();
				StartNextBattle(game, rows.Single(x => x.monsterId == 1));
				// Slot ids are compared in order, so the weapons must appear in the row's order.
				Assert.Equal(new[] { 1 }, Enemy.Slots.Select(x => x.id));
				StartNextBattle(game, rows.Single(x => x.monsterId == 2));
				Assert.Equal(new[] { 1, 24, 47 }, Enemy.Slots.Select(x => x.id));

				// The bat's second weapon is weapon 5 at level 9: skill B poisons what it hits.
				StartNextBattle(game, rows.Single(x => x.monsterId == 3));
				Assert.Equal(new[] { 1, 5 }, Enemy.Slots.Select(x => x.id));
				Enemy.AutoMode = false;
				// Index 1 is the bat's second weapon, thrown directly with the AI off.
				Assert.True(Enemy.UseItem(1));
				EngineRuntime.Run(1.5f);
				Assert.True(Player.IsEnableBadStatus(BadStatus.Poison));
			}
		}

		[Fact]
		public void EveryUnlockedPetActsAtItsInterval()
		{
			using (TestGame game = new TestGame())
			{
				StartBattle(game, Slime(2000), () =>
				{
					GameDataManager.Instance.AddPet(PetId.Mummy);
					GameDataManager.Instance.AddPet(PetId.Unicorn);
				});
				Enemy.AutoMode = false;
				// HP 10 leaves room for a heal to show.
				Player.Param = new CharacterParameter { hp = 10, maxHp = 100, bp = 20, maxBp = 20, level = 1, strength = 10, defence = 5, agility = 5, tolerances = new bool[4] };
				// The healer's skill (heal the owner) made certain.
				Pet healer = Field<System.Collections.Generic.List<Pet>>(GameManager.Instance, "petList")[1];
				healer.GetType().GetField("skillProb", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(healer, 100);
				// 2.9 s is just short of the attacker's 3 s interval, so neither side has changed
				// yet.
				EngineRuntime.Run(2.9f);
				Assert.Equal(2000f, Enemy.Param.hp);
				Assert.Equal(10f, Player.Param.hp);
				// The attacker (every 3 s) has hit, the healer (every 4 s) has healed.
				EngineRuntime.Run(1.6f);
				Assert.True(Enemy.Param.hp < 2000f);
				Assert.True(Player.Param.hp > 10f);
			}
		}

		[Fact]
		public void WinAddsExperiencePlaysTheLevelUpRefillsAndReturnsToTheDungeon()
		{
			using (TestGame game = new TestGame())
			{
				// A 10 HP slime dies to one knife; the consumable has a count of 1.
				StartBattle(game, Slime(10), () => Slot(4, GameDataManager.Instance.AddComsumeItemData(3, 1)));
				RecorderScene.AddToTable("Dungeon");
				Enemy.AutoMode = false;
				// The consumable is used before the winning throw, so its count reaches zero
				// within this battle.
				Call("OnClickWeapon03");
				Call("OnClickWeapon00");
				// The wait ends when the Dungeon scene, registered just before, records a call.
				game.RunUntil(() => RecorderScene.Calls.Count > 0);
				// The slime's 100 experience takes a level 1 player to level 2, and HP is refilled
				// to the new maximum.
				Assert.Equal(2, GameDataPlayer.GetPlayerLevelData().level);
				Assert.True(DungeonPlayerStatus.Instance.maxHp > 100f);
				Assert.Equal(DungeonPlayerStatus.Instance.maxHp, DungeonPlayerStatus.Instance.currentHp);
				Assert.True(DungeonEncounterData.Instance.battleLog.isEncount);
				Assert.Contains(game.Log, x => x.Contains("LevelUp"));
				// The used-up consumable left its slot.
				Assert.Equal("empty", GameDataManager.Instance.GameData.slotsGuid[3]);
			}
		}

		[Fact]
		public void AWonDropRaisesItsCountersBeforeTheBattleLeaves()
		{
			using (TestGame game = new TestGame())
			{
				DungeonMonsterData slime = Slime(10);
				// No experience keeps a level-up out of the way of the drop counters.
				slime.experience = 0;
				slime.gold = 5;
				StartBattle(game, slime);
				RecorderScene.AddToTable("Dungeon");
				// 2 coins with the monster's 5 gold (Win01), then weapon 2 with the gold (Win02).
				WinWithDrop(game, DungeonDropItemType.Coin, "coinText: 7");
				StartNextBattle(game, slime);
				WinWithDrop(game, DungeonDropItemType.Weapon, "dropItemText: 1", "coinText: 5");
			}
		}

		private static void WinWithDrop(TestGame game, DungeonDropItemType drop, params string[] counters)
		{
			// itemValue 2 is the amount dropped: 2 coins or weapon 2.
			DungeonEncounterData.Instance.dropData = new DungeonDropData { itemType = drop, itemValue = 2 };
			// Cleared so the wait for "start" only sees this battle's leave.
			RecorderScene.Calls.Clear();
			Enemy.AutoMode = false;
			Call("OnClickWeapon00");
			// new GameHost().Show() runs once per check, so each poll tests a fresh snapshot, and
			// every counter line must be shown in the same snapshot.
			game.RunUntil(() => counters.All(new GameHost().Show().Contains));
			game.RunUntil(() => RecorderScene.Calls.Contains("start"));
		}

		[Fact]
		public void LoseShowsTheTipsDialogAndYesGoesToTheShop()
		{
			using (TestGame game = new TestGame())
			{
				StartBattle(game, Slime());
				RecorderScene.AddToTable("Shop");
				// HP 1 with the monster's AI still on makes the loss quick; 60 is passed as the
				// second argument of the wait.
				Player.Param = new CharacterParameter { hp = 1, maxHp = 100, bp = 20, maxBp = 20, level = 1, strength = 10, defence = 5, agility = 5, tolerances = new bool[4] };
				game.RunUntil(() => BattleUiDialog("tipsDialog").gameObject.activeInHierarchy, 60f);
				EngineRuntime.Run(0.5f);
				Assert.Contains(game.Log, x => x.Contains("Lose..."));
				// OK on the tips dialog leads to the Shop scene, registered above.
				BattleUiDialog("tipsDialog").OnTapButtonOK();
				game.RunUntil(() => RecorderScene.Calls.Count > 0);
			}
		}

		[Fact]
		public void MenuQuitPausesAndYesSavesTheConsumablesAndReturnsHome()
		{
			using (TestGame game = new TestGame())
			{
				Item item = default(Item);
				// The assignment inside the setup keeps the consumable so its saved count can be
				// checked after leaving.
				StartBattle(game, Slime(), () => Slot(4, item = GameDataManager.Instance.AddComsumeItemData(3, 3)));
				RecorderScene.AddToTable("Home");
				Call("OnClickWeapon03");
				Call("OnClickMenuButton");
				float hp = Player.Param.hp;
				// The open menu pauses the battle: 3 s pass with the monster's AI on and HP is
				// unchanged.
				EngineRuntime.Run(3f);
				Assert.Equal(hp, Player.Param.hp);
				new GameHost().Call("DialogPanel", "OnTapButtonOK");
				game.RunUntil(() => RecorderScene.Calls.Count > 0);
				// The count 3 to 2 from the one use is what the save holds after quitting home.
				Assert.Equal(2, GameDataManager.Instance.GetItem(item.guid).GetParameter(Item.ItemParamaterIndexConsumeNum));
			}
		}

		private static DialogPanel BattleUiDialog(string name)
		{
			// Reads the named private DialogPanel field of BattleUi.
			return Field<DialogPanel>(BattleUi.Instance, name);
		}

		[Fact]
		public void DamageRecastAndBpFollowTheirFormulas()
		{
			using (TestGame game = new TestGame())
			{
				StartBattle(game, Slime(2000));
				Enemy.AutoMode = false;
				CharacterParameter enemy = Enemy.Param;
				// Level ratio (attacker / defender) clamped to 0.5..1.5: (10 + 10 - 4 / 2) x 0.5.
				enemy.level = 10;
				// The changed copy is written back through Param before each Hurt.
				Enemy.Param = enemy;
				// Attacker level 1 against defender level 10 gives 0.1, clamped up to 0.5: (10 +
				// 10 - 2) x 0.5 = 9.
				Assert.Equal(9f, Enemy.Hurt(10, 10, 1f));
				enemy.level = 1;
				enemy.defence = 1000;
				Enemy.Param = enemy;
				// Defence 1000 would make the damage negative; the result still comes out at 1.
				Assert.Equal(1f, Enemy.Hurt(10, 10, 1f));
				// 30 = (10 + 10) x 1.5, so with the last argument true the defence of 1000 does
				// not count.
				Assert.Equal(30f, Enemy.Hurt(10, 10, 1.5f, true));

				// Recast 1000 / (time 40 x agility 10) = 2.5 s.
				Call("OnClickWeapon00");
				// Checked on both sides of the 2.5 s recast: still recasting at 2.4 s, done by 2.6
				// s.
				EngineRuntime.Run(2.4f);
				Assert.True(Player.IsRecasting(0));
				EngineRuntime.Run(0.2f);
				Assert.False(Player.IsRecasting(0));

				// BP: maxBp x maxBp^0.25 x 5 % a second: 16 x 2 x 0.05 = 1.6.
				Player.Param = new CharacterParameter { hp = 100, maxHp = 100, bp = 0, maxBp = 16, level = 1, strength = 10, defence = 5, agility = 5, tolerances = new bool[4] };
				EngineRuntime.Run(1f);
				Assert.Equal(1.6f, Player.Param.bp, 1);
			}
		}

		[Fact]
		public void TutorialBattleRunsItsSevenDialogsAndTheScriptedThrowThenPlaysPrologueEnd()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToTitle();
				// Only tolerance is set on the monster row before the story runs into the battle.
				DungeonEncounterData.Instance.monsterData = new DungeonMonsterData { tolerance = "" };
				DungeonEncounterData.Instance.battleLog = new DungeonBattleLog();
				GameHost host = new GameHost();
				// Tapping the title leads to the story panel; skipping it starts the tutorial
				// battle.
				host.Call("TitleMainPanel", "OnTapScreen");
				game.RunUntil(() => UnityEngine.Object.FindObjectOfType<AdventureMainPanel>() != null && !TestGame.SceneChangerIsBusy());
				host.Call("AdventureMainPanel", "OnTapSkipButton");
				game.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameManager>() != null && Field<bool>(GameManager.Instance, "started"));
				// An empty step taps the screen to advance a dialog; any other step calls that
				// SceneBattle handler. Each waits 2 s first.
				string[] steps = { "", "OnClickWeapon00", "", "", "OnClickWeapon01", "", "" };
				foreach (string step in steps)
				{
					EngineRuntime.Run(2f);
					if (step == "")
					{
						host.Call("BattleUi", "OnTouchScreen");
					}
					else
					{
						Call(step);
					}
				}
				SceneBattle battle = UnityEngine.Object.FindObjectOfType<SceneBattle>();
				Assert.Equal(6, Field<int>(battle, "tutorialStep"));
				// Every poll throws slots 0 and 2 until the scripted throw moves the tutorial to
				// step 7.
				game.RunUntil(() =>
				{
					Call("OnClickWeapon00");
					Call("OnClickWeapon02");
					return Field<int>(battle, "tutorialStep") == 7;
				});
				// Home is registered before the last tap, because the prologue-end story that
				// follows leads there.
				RecorderScene.AddToTable("Home");
				EngineRuntime.Run(1f);
				host.Call("BattleUi", "OnTouchScreen");
				game.RunUntil(() => UnityEngine.Object.FindObjectOfType<AdventureMainPanel>() != null && !TestGame.SceneChangerIsBusy());
				Assert.Contains(game.Log, x => x.Contains("prologue_end"));
				host.Call("AdventureMainPanel", "OnTapSkipButton");
				game.RunUntil(() => RecorderScene.Calls.Count > 0);
			}
		}
}
}
