using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PRIVEREL;
using Spine.Unity;

namespace Host
{
	/// <summary>
	/// The character screen (Character, CharacterMain).
	/// </summary>
	public static partial class SceneTable
	{
		static partial void InstallCharacter()
		{
			Scenes["Character"] = () => Scene(Root<SceneCharacterInit>("SceneCharacterInit"));
			Scenes["CharacterMain"] = CharacterMain;
		}

		private static Sprite Banner(string name)
		{
			return Sprite.Create(new Texture2D(128, 356) { name = name }, new Rect(0, 0, 128, 356), Vector2.zero);
		}

		/// <summary>
		/// The panels PanelManager switches by name (top, equipment list, pet), the tutorial over
		/// them, the scene and the panel manager.
		/// </summary>
		private static void CharacterMain()
		{
			GameObject equipment = Root<CharacterEquipmentPanel>("CharacterEquipmentPanel");
			equipment.AddComponent<PanelBase>();
			CharacterEquipmentPanel equipmentPanel = equipment.GetComponent<CharacterEquipmentPanel>();
			GameObject contents = Child(equipment, "ContentSize");
			Set(equipmentPanel, "ContentSize", contents.AddComponent<RectTransform>());
			// The list scrolls its contents up and down (the panel recycles rows as they move).
			ScrollRect scroll = Child(equipment, "EquipmentScroll").AddComponent<ScrollRect>();
			Set(scroll, "m_Content", contents.GetComponent<RectTransform>());
			Set(scroll, "m_Horizontal", false);
			Set(equipmentPanel, "EquipmentScroll", scroll);
			CharacterEquipmentContent template = Child(contents, "EquipmentContent").AddComponent<CharacterEquipmentContent>();
			Panel(template, "_ItemRare", "_ItemRareText");
			Panel(template, "_itemlevelPanel", "_itemLevelText");
			Panel(template, "_itemStatusPanel", "_itemStatusText");
			Set(equipmentPanel, "_templateContent", template);
			CharacterEquipmentDetailPanel detail = Child(equipment, "CharacterEquipmentDetailPanel").AddComponent<CharacterEquipmentDetailPanel>();
			Panel(detail, "RareStar", "RareStarText");
			Set(equipmentPanel, "_itemDetailPanel", detail);
			Set(equipmentPanel, "_titleItems", new[] { ItemType.Weapon, ItemType.Armor, ItemType.Accessory }
				.Select(x => new CharacterEquipmentTitleItem { itemType = x, titleSprite = Banner("Title" + x) }).ToList());

			GameObject pet = Root<CharacterPetPanel>("CharacterPetPanel");
			pet.AddComponent<PanelBase>();

			GameObject tutorial = Root<CharacterTutorialPanel>("CharacterTutorialPanel");
			Panel(tutorial.GetComponent<CharacterTutorialPanel>(), "TutrialPanel", "TutrialText");

			Scene(Root<SceneCharacter>("SceneCharacter"), Root<PanelManager>("PanelManager"), CharacterTop(), equipment, pet, tutorial);
		}

		/// <summary>
		/// Parameters, the character, the equipment tiles (weapon slots 1-5, armor, accessory slots
		/// 1-4, pets 1-7), the job view, the job skill list (levels 1-9) and the job panel with
		/// one entry per job, each open from the area of the same number.
		/// </summary>
		private static GameObject CharacterTop()
		{
			GameObject top = Root<CharacterTopPanel>("CharacterTopPanel");
			top.AddComponent<PanelBase>();
			CharacterTopPanel panel = top.GetComponent<CharacterTopPanel>();
			GameObject list = Child(top, "EquipmentList");
			Set(panel, "_scrollContent", list.AddComponent<RectTransform>());
			List<CharacterTopEquipmentContent> tiles = new List<CharacterTopEquipmentContent>();
			foreach (ItemType type in new[] { ItemType.Weapon, ItemType.Armor, ItemType.Accessory, ItemType.Pet })
			{
				int count = type == ItemType.Weapon ? 5 : type == ItemType.Armor ? 1 : type == ItemType.Accessory ? 4 : 7;
				for (int i = 1; i <= count; i++)
				{
					tiles.Add(TopTile(list, type == ItemType.Armor ? "Armor" : type.ToString() + i, type, i));
				}
			}
			Set(panel, "_contents", tiles);

			GameObject view = Child(top, "CharacterView");
			Set(view.AddComponent<CharacterView>(), "_character", JobCharacter(view));
			Child(top, "CharacterJobView").AddComponent<CharacterJobView>();

			GameObject skills = Child(top, "JobSKLlistPanel");
			Set(skills.AddComponent<JobSKLlistPanel>(), "_Skillist", Enumerable.Range(1, 9).Select(n =>
			{
				JobSkill skill = Child(skills, "Skill" + n).AddComponent<JobSkill>();
				skill.JobSkillName = Child(skill.gameObject, "Skill" + n + "Name").AddComponent<Text>();
				Set(skill, "StarIcon", Child(skill.gameObject, "Skill" + n + "Star"));
				return skill;
			}).ToList());

			GameObject jobPanel = Child(top, "CharacterJobPanel");
			GameObject jobList = Child(jobPanel, "JobSelectList");
			jobPanel.AddComponent<CharacterJobPanel>()._characterjobPanel = jobList;
			Set(jobList.AddComponent<CharacterJobSelectList>(), "CharaSelectList", Enum.GetValues(typeof(Job)).Cast<Job>().Where(x => x != Job.Max).Select(job =>
			{
				GameObject entry = Child(jobList, job.ToString());
				CharacterSelectJob select = entry.AddComponent<CharacterSelectJob>();
				select._jobType = job;
				select.releaseStage = (int)job + 1;
				Set(select, "_SelectJobPanel", JobCharacter(entry));
				return select;
			}).ToList());
			return top;
		}

		/// <summary>
		/// A tile with its button on it, and its rarity and level texts inside their panels.
		/// </summary>
		private static CharacterTopEquipmentContent TopTile(GameObject parent, string name, ItemType type, int index)
		{
			GameObject tile = Child(parent, name);
			CharacterTopEquipmentContent content = tile.AddComponent<CharacterTopEquipmentContent>();
			Set(content, "_index", index);
			Set(content, "_itemType", type);
			Set(content, "_button", tile.AddComponent<Button>());
			GameObject rare = Child(tile, name + "Rare");
			Set(content, "_itemRare", rare);
			Set(content, "_itemRareText", Child(rare, name + "RareText").AddComponent<Text>());
			GameObject level = Child(tile, name + "LevelPanel");
			Set(content, "_itemlevelPanel", level);
			Set(content, "_itemLevelText", Child(level, name + "Level").AddComponent<Text>());
			return content;
		}

		/// <summary>
		/// A job's Spine character: CaracterJob drives the SkeletonGraphic on its own object.
		/// </summary>
		private static CaracterJob JobCharacter(GameObject parent)
		{
			GameObject character = Child(parent, "Character");
			character.AddComponent<SkeletonGraphic>();
			return character.AddComponent<CaracterJob>();
		}
	}
}
