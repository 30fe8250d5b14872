using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AssetBundles;
using PRIVEREL;

namespace Host
{
	/// <summary>
	/// The shop: the Shop scene (SceneShopInit), the ShopMain scene it loads from its bundle (the
	/// main panel, the shelf with its detail views, the evolve panels, the tips panel) and the
	/// sprite sheets LocalResourceManager reads (armors, pets, accessories) for every screen with
	/// item tiles.
	/// </summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// The detail view of each shelf content type (ShopShelfPanel.SetItemDetail finds them by type).
		/// </summary>
		private static readonly Dictionary<ShopContentType, Type> ShopDetails = new Dictionary<ShopContentType, Type>
		{
			{ ShopContentType.Weapon, typeof(ShopShelfItemDetailWeapon) },
			{ ShopContentType.Armor, typeof(ShopShelfItemDetailArmor) },
			{ ShopContentType.Accessory, typeof(ShopShelfItemDetailAccessory) },
			{ ShopContentType.Item, typeof(ShopShelfItemDetailItem) },
			{ ShopContentType.BlacksmithWeapon, typeof(ShopShelfItemDetailBlacksmithWeapon) },
			{ ShopContentType.BlacksmithArmor, typeof(ShopShelfItemDetailBlacksmithArmor) },
			{ ShopContentType.BlacksmithEvolve, typeof(ShopShelfItemDetailBlacksmithEvolve) },
			{ ShopContentType.BlacksmithEvolveSource, typeof(ShopShelfItemDetailBlacksmithEvolveSource) },
			{ ShopContentType.Pawn, typeof(ShopShelfItemDetailPawn) },
			{ ShopContentType.Barter, typeof(ShopShelfItemDetailBarter) },
			{ ShopContentType.PetBuy, typeof(ShopShelfItemDetailPetBuy) },
			{ ShopContentType.PetPowerUp, typeof(ShopShelfItemDetailPetPowerUp) },
		};

		static partial void InstallShop()
		{
			Scenes["Shop"] = () => Scene(Root<SceneShopInit>("SceneShopInit"));
			Scenes["ShopMain"] = ShopMain;
			AssetBundleManager.SubAssetTable = SpriteSheet;
		}

		private static void ShopMain()
		{
			GameObject shelf = Root<ShopShelfPanel>("ShopShelfPanel");
			ShopShelfPanel panel = shelf.GetComponent<ShopShelfPanel>();
			// Each shelf's tip text is ShopTutorial* (1020001 + shelf - 1).
			List<ShopShelfParts> parts = new List<ShopShelfParts>();
			for (ShopShelfType type = ShopShelfType.Weapon; type < ShopShelfType.MAX; type++)
			{
				ShopShelfParts part = new ShopShelfParts();
				Set(part, "_shopShelfType", type);
				Set(part, "_tutorialTextId", (TextId)(1020000 + (int)type));
				parts.Add(part);
			}
			Set(panel, "_shopParts", parts);
			List<ShopShelfItemDetail> details = new List<ShopShelfItemDetail>();
			foreach (KeyValuePair<ShopContentType, Type> pair in ShopDetails)
			{
				ShopShelfItemDetail detail = (ShopShelfItemDetail)Child(shelf, pair.Value.Name).AddComponent(pair.Value);
				Set(detail, "_shopContentType", pair.Key);
				Own<ShopShelfRarityStar>(detail, "_rarityStar");
				details.Add(detail);
			}
			Set(panel, "_shopShelfItemDetails", details);
			ShopShelfContent content = Child(shelf, "_dummyContent").AddComponent<ShopShelfContent>();
			Panel(content, "_itemLevelPanel", "_itemLevelText");
			Panel(content, "_Star", "_StarText");
			Set(panel, "_dummyContent", content);
			// The sort button's label is its child.
			GameObject sort = Child(shelf, "ShopSortButton");
			Set(panel, "ShopSortButton", sort.AddComponent<Button>());
			Set(panel, "ShopButton", Child(sort, "ShopButton").AddComponent<Text>());

			GameObject tips = Root<ShopTutrialPanel>("ShopTutrialPanel");
			Panel(tips.GetComponent<ShopTutrialPanel>(), "TutrialPanel", "TutrialText");

			GameObject[] panels = { Root<ShopMainPanel>("ShopMainPanel"), shelf, Root<ShopEvolvePanel>("ShopEvolvePanel"),
				Root<ShopEvolveSuccessPanel>("ShopEvolveSuccessPanel"), Root<ShopEvolveFailedPanel>("ShopEvolveFailedPanel") };
			foreach (GameObject p in panels)
			{
				p.AddComponent<PanelBase>();
			}
			Scene(panels.Concat(new[] { Root<SceneShop>("SceneShop"), tips }).ToArray());
		}

		/// <summary>
		/// The multi-sprite sheets of LocalResourceManager: armors and pets by position (id - 1),
		/// accessories by the number in the sprite name, over two sheets.
		/// </summary>
		private static UnityEngine.Object[] SpriteSheet(string bundle, string asset)
		{
			switch (bundle + "/" + asset)
			{
				case "texture/armors/armors":
					return Sprites("Armor", 1, 30);
				case "texture/pets/pets":
					return Sprites("Pet", 1, 7);
				case "texture/accessories/accessories00":
					return Sprites("Accessory", 0, 20);
				case "texture/accessories/accessories01":
					return Sprites("Accessory", 20, 20);
				default:
					return null;
			}
		}

		private static UnityEngine.Object[] Sprites(string prefix, int first, int count)
		{
			return Enumerable.Range(first, count).Select(i => new Sprite { name = prefix + i }).ToArray<UnityEngine.Object>();
		}
	}
}
