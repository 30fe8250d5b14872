/*
 * Runs the evolve shop action, which spends money and uses up a source item for a chance to
 * replace a base item with one of the next rarity. EvolveItem checks, in order, that a rate table
 * exists for the base item's rarity, that the base item can evolve, that the source suits it, and
 * that money covers the price. Any failed check returns an error result before game data changes.
 * Otherwise a roll against the table's success rate decides the outcome, money and the source item
 * are spent either way, and on success LotteryEvolvedItem makes a weighted pick of the
 * replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class ShopEvolveSystem
	{
		public enum ResultCodeEvolve
		{
			UnknownError,
			EvolveSuccess,
			EvolveFailed,
			ShortageOfMoney,
			CannotEvolveItem,
			EvolveSourceItemUnavailable,
		}

		/// <summary>
		/// Shared result shape: a code, an error flag that starts as true, and a message that
		/// starts empty.
		/// </summary>
		public abstract class ActionResult<T>
		{
			public T code;

			public bool isError = true;

			public string message = string.Empty;
		}

		/// <summary>
		/// On each call, Setup reads the type and id of both items from the current game data by
		/// guid and maps the code to an error flag and a localized message. Each of the six codes
		/// has one table row, so First always matches. The constructor starts at UnknownError, and
		/// the two roll outcomes carry no message and are not errors.
		/// </summary>
		public class EvolvedItemResult : ShopEvolveSystem.ActionResult<ShopEvolveSystem.ResultCodeEvolve>
		{
			public int baseItemId;

			public int sourceItemId;

			public Item evolvedItem = default(Item);

			public string baseItemGuid = string.Empty;

			public ItemType baseItemType = ItemType.None;

			public string sourceItemGuid = string.Empty;

			public ItemType sourceItemType = ItemType.None;

			public EvolvedItemResult(string baseItemGuid, string sourceItemGuid)
			{
				this.baseItemGuid = baseItemGuid;
				this.sourceItemGuid = sourceItemGuid;
				this.Setup(ShopEvolveSystem.ResultCodeEvolve.UnknownError);
			}

			public void Setup(ShopEvolveSystem.ResultCodeEvolve code)
			{
				GameData gameData = Singleton<GameDataManager>.Instance.GameData;
				Item baseItem = Singleton<GameDataManager>.Instance.GetItem(this.baseItemGuid);
				Item sourceItem = Singleton<GameDataManager>.Instance.GetItem(this.sourceItemGuid);
				ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(baseItem.GetItemType(), baseItem.id);
				this.baseItemType = baseItem.GetItemType();
				this.baseItemId = baseItem.id;
				this.sourceItemType = sourceItem.GetItemType();
				this.sourceItemId = sourceItem.id;
				EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>[] source = new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>[]
				{
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(true, ShopEvolveSystem.ResultCodeEvolve.UnknownError, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopUnknownError)),
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(false, ShopEvolveSystem.ResultCodeEvolve.EvolveSuccess, string.Empty),
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(false, ShopEvolveSystem.ResultCodeEvolve.EvolveFailed, string.Empty),
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(true, ShopEvolveSystem.ResultCodeEvolve.ShortageOfMoney, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopShortageOfMoney)),
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(true, ShopEvolveSystem.ResultCodeEvolve.CannotEvolveItem, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopCannotEvolveItem)),
					new EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string>(true, ShopEvolveSystem.ResultCodeEvolve.EvolveSourceItemUnavailable, Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopEvolveSourceItemUnavailable))
				};
				EvolveResultEntry<bool, ShopEvolveSystem.ResultCodeEvolve, string> entry = source.Where(x => x.code == code).First();
				this.code = entry.code;
				this.isError = entry.isError;
				this.message = entry.text;
			}
		}

		public static ShopEvolveSystem.EvolvedItemResult EvolveItem(string baseItemGuid, string sourceItemGuid)
		{
			GameData gameData = Singleton<GameDataManager>.Instance.GameData;
			Item baseItem = Singleton<GameDataManager>.Instance.GetItem(baseItemGuid);
			Item sourceItem = Singleton<GameDataManager>.Instance.GetItem(sourceItemGuid);
			ItemBaseData itemBaseData = MasterDataUtility.GetItemBaseData(baseItem.GetItemType(), baseItem.id);
			ShopEvolveSystem.EvolvedItemResult evolvedItemResult = new ShopEvolveSystem.EvolvedItemResult(baseItemGuid, sourceItemGuid);
			// The rate table is picked by the base item's current rarity and supplies both the
			// success percentage and the price.
			EvolveRateTableData evolveRateTableData = Singleton<MasterDataEvolve>.Instance.GetEvolveRateTableData(itemBaseData.rarity);
			// The roll is taken before the checks so it can be logged next to the success rate,
			// but it only matters once every check passes.
			float roll = UnityEngine.Random.Range(0f, 100f);
			if (evolveRateTableData != null)
			{
				Debug.Log(string.Format("EvolveItem Check : random value = {0}%, success rate = {1}%", roll, evolveRateTableData.successRate), null);
			}
			bool succeeded = false;
			if (evolveRateTableData == null)
			{
				Debug.Log("EvolveItem -> 進化情報が存在しないようです", null);
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.CannotEvolveItem);
				return evolvedItemResult;
			}
			if (!GameDataEquipment.IsEvolveItem(baseItemGuid))
			{
				Debug.Log("EvolveItem -> このアイテムは進化できないようです", null);
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.CannotEvolveItem);
				return evolvedItemResult;
			}
			if (!GameDataEquipment.IsSuitableEvolveSource(baseItemGuid, sourceItemGuid))
			{
				Debug.Log("EvolveItem -> 素材のアイテムが適切ではないようです", null);
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.EvolveSourceItemUnavailable);
				return evolvedItemResult;
			}
			// The comparison is strict, so money equal to the price is enough.
			if (gameData.money < evolveRateTableData.price)
			{
				Debug.Log("EvolveItem -> お金が足りません", null);
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.ShortageOfMoney);
				return evolvedItemResult;
			}
			// Example: with a success rate of 30, a roll of 12.5 succeeds and a roll of 45.0
			// fails. Setup is called here, before the deletions below, because it reads both items
			// from the game data by guid.
			if (roll < evolveRateTableData.successRate)
			{
				Debug.Log("EvolveItem -> 成功率判定OK", null);
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.EvolveSuccess);
				evolvedItemResult.isError = false;
				succeeded = true;
			}
			else
			{
				evolvedItemResult.Setup(ShopEvolveSystem.ResultCodeEvolve.EvolveFailed);
				evolvedItemResult.isError = false;
			}
			// From here on, both outcomes cost the price and use up the source item; only success
			// touches the base item.
			GameDataAchivement._achivementEvolutionAdd();
			Singleton<GameDataManager>.Instance.DecreaseMoney(evolveRateTableData.price);
			Singleton<GameDataManager>.Instance.DeleteItem(sourceItem.guid);
			if (succeeded)
			{
				// The equipment slot is read before the base item is deleted, because it is looked
				// up by that item's guid.
				bool equipped = GameDataEquipment.IsEquipment(baseItemGuid);
				int equipmentSlotIndexFromGuid = GameDataEquipment.GetEquipmentSlotIndexFromGuid(baseItem.guid);
				Singleton<GameDataManager>.Instance.DeleteItem(baseItem.guid);
				// The replacement is drawn from the base item's category at one rarity above its
				// own; for example, a rarity 3 item draws from the rarity 4 table.
				EvolveItemTableData evolveItemTableData = ShopEvolveSystem.LotteryEvolvedItem(baseItem.GetItemType(), baseItem.id, itemBaseData.rarity + 1);
				evolvedItemResult.evolvedItem = GameDataAccessor.AddItem(evolveItemTableData.itemType, evolveItemTableData.itemId);
				// The new item moves into the slot that held the base item only when the slot
				// index is greater than zero.
				if (0 < equipmentSlotIndexFromGuid)
				{
					GameDataEquipment.ChangeItemSlot(equipmentSlotIndexFromGuid, evolvedItemResult.evolvedItem);
				}
			}
			// Every path that reaches here saves to slots 1 and 2, whether the roll succeeded or
			// failed.
			Singleton<GameDataManager>.Instance.SaveGameDataNo(1);
			Singleton<GameDataManager>.Instance.SaveGameDataNo(2);
			return evolvedItemResult;
		}

		/// <summary>
		/// Weighted pick: each entry's rate is its weight, and a roll between 0 and the total is
		/// compared against the running sum. Example: rates 10, 30 and 60 give a total of 100; a
		/// roll of 35 passes 10 and stops at 40, so the second entry is returned. Returns null when
		/// the category has no entries at the target rarity.
		/// </summary>
		public static EvolveItemTableData LotteryEvolvedItem(ItemType itemType, int itemId, int targetRarity)
		{
			Debug.Log("DungeonLotterySystem.LotteryEvolvedItem", null);
			EvolveItemCategory evolveItemCategory = GameDataEquipment.GetEvolveItemCategory(itemType, itemId);
			List<EvolveItemTableData> list = Singleton<MasterDataEvolve>.Instance.GetEvolveItemTableData(evolveItemCategory, targetRarity);
			if (list == null || list.Count == 0)
			{
				return null;
			}
			float totalRate = list.Sum(x => x.rate);
			float roll = UnityEngine.Random.Range(0f, totalRate);
			float runningRate = 0f;
			foreach (EvolveItemTableData current in list)
			{
				runningRate += current.rate;
				if (roll <= runningRate)
				{
					return current;
				}
			}
			return null;
		}
	}
}
