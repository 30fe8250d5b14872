/*
 * Runs the main menu scene. Start plays the home BGM, shows the main menu panel and logs the
 * stored counts of three item groups. Update keeps launching GetAccountingItem, which turns a
 * positive group count into granted weapons or armor after an OK dialog. The dialogflag field is
 * shared between those runs and the dialog callbacks, so at most one grant dialog is pending at a
 * time.
 */
using CalviVio;
using System.Collections;
using PRIVEREL;
using MideVan;
using UnityEngine;

namespace PRIVEREL {

public class SceneMenu : SceneBase
{
	/// <summary>
	/// Set when a grant dialog opens and cleared only in the OK branch of its callback; while it is
	/// set, GetAccountingItem skips every group.
	/// </summary>
	bool dialogflag;

	void awake()
	{
		

	}

    void Start()
    {

        SoundManager.PlayBgm(BgmId.Home);
        Debug.Log($" ---- {nameof(SceneMenu)}.Start");

        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("MainMenuObject");

		// アイテムストア
		int itemCount01 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_001");
		Debug.Log($"{"itemgroup_001"} item count -> {itemCount01}");
		int itemCount02 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_002");
		Debug.Log($"{"itemgroup_002"} item count -> {itemCount02}");
		int itemCount03 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_003");
		Debug.Log($"{"itemgroup_003"} item count -> {itemCount03}");
	}

    public void OnTapReturnButtonInAther()
    {
        SoundManager.PlaySe(SeId.SE02_Cancel);
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("MainMenuObject");
    }

	/// <summary>
	/// Starts a fresh GetAccountingItem coroutine each frame; each run checks dialogflag first, so
	/// only a run that finds it clear can open a dialog.
	/// </summary>
	private void Update()
	{

		// アイテムストア
		StartCoroutine(GetAccountingItem());
	}


	public IEnumerator GetAccountingItem()
	{
		// 配布する武器、防具を指定、1つづつ指定する
		int GetAccountweapon1 = 17;
		int GetAccountweapon2 = 38;
		int GetAccountweapon3 = 61;
		int GetAccountArmor1 = 14;
		// アイテム所持数
		int itemCount01 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_001");
		int itemCount02 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_002");
		int itemCount03 = ItemStoreManager.Instance.GetItemCountFromGroupID("itemgroup_003");

		GameData gamedata = Singleton<GameDataManager>.Instance.GameData;
		// Groups are tried in the order 001, 002, 003, and only the first with a positive count is
		// handled per run. For example, counts 0, 2, 1 grant group 002 now and group 003 on a
		// later frame once dialogflag clears.
		if (!dialogflag)
		{
			if (itemCount01 > 0)
			{
				// Set before the dialog opens, so coroutines started on the following frames see
				// it and skip while this dialog waits.
				dialogflag = true;
				System.Action<bool> callback = (isOK) =>
				{
					if (isOK)
					{
						int count = itemCount01;
						int add = 0;
						dialogflag = false;
						SoundManager.PlaySe(SeId.SE01_Decide);
						// One weapon is added per stored unit and add ends equal to itemCount01;
						// for example, 3 units add 3 weapons and write back 3 - 3 = 0.
						for (; count > 0; count--)
						{

							gamedata.AddItemData(ItemType.Weapon, GetAccountweapon1, 1);
							add++;
						}
						ItemStoreManager.Instance.SetItemCountFromGroupID("itemgroup_001", itemCount01 - add);

						Singleton<GameDataManager>.Instance.SaveGameDataNo(1);
						Singleton<GameDataManager>.Instance.SaveGameDataNo(2);
					}
				};
				var weaponname = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)Singleton<MasterDataWeapon>.Instance.GetWeaponData(GetAccountweapon1).nameTextIndex, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				// The message template takes the localized weapon name and the unit count as its
				// arguments.
				var message = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8715, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, weaponname, itemCount01);
				yield return StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel, callback));
			}
			else if (itemCount02 > 0)
			{
				dialogflag = true;
				System.Action<bool> callback = (isOK) =>
				{
				if (isOK)
					{
						int count = itemCount02;
						int add = 0;
						dialogflag = false;
						SoundManager.PlaySe(SeId.SE01_Decide);

						for (; count > 0; count--)
					{
						gamedata.AddItemData(ItemType.Weapon, GetAccountweapon2, 1);
						add++;
					}
					ItemStoreManager.Instance.SetItemCountFromGroupID("itemgroup_002", itemCount02 - add);

					Singleton<GameDataManager>.Instance.SaveGameDataNo(1);
						Singleton<GameDataManager>.Instance.SaveGameDataNo(2);
					}
				};
				var weaponname = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)Singleton<MasterDataWeapon>.Instance.GetWeaponData(GetAccountweapon2).nameTextIndex, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				var message = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8715, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, weaponname, itemCount02);
				yield return StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel, callback));
			}

			// 武器と防具セット
			else if (itemCount03 > 0)
			{
				dialogflag = true;
				System.Action<bool> callback = (isOK) =>
				{

					if (isOK)
					{

						int count = itemCount03;
						int add = 0;
						dialogflag = false;
						SoundManager.PlaySe(SeId.SE01_Decide);

						// Each unit of this group grants one weapon and one armor, so 2 units add
						// 2 of each; the message lists both names with the same count.
						for (; count > 0; count--)
						{
							gamedata.AddItemData(ItemType.Weapon, GetAccountweapon3, 1);
							gamedata.AddItemData(ItemType.Armor, GetAccountArmor1, 1);
							add++;
						}
						ItemStoreManager.Instance.SetItemCountFromGroupID("itemgroup_003", itemCount03 - add);

						Singleton<GameDataManager>.Instance.SaveGameDataNo(1);
						Singleton<GameDataManager>.Instance.SaveGameDataNo(2);
					}
				};
				var weaponname = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)Singleton<MasterDataWeapon>.Instance.GetWeaponData(GetAccountweapon3).nameTextIndex, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				var Armorname = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)Singleton<MasterDataArmor>.Instance.GetArmorData(GetAccountArmor1).nameTextIndex, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current);
				var message = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8716, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, weaponname, itemCount03, Armorname, itemCount03);
				yield return StartCoroutine(SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message,DialogPanel.Type.OK,DialogPanel.Size.Normal,null,SeId.SE01_Decide,SeId.SE02_Cancel,callback));
			}
		} 
		yield return 0;
	}
}

}
