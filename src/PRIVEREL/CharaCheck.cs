/*
 * Gate checks run before a quest, arena match or purchase. Each check counts inventory in three
 * categories, or scans the equipment slots. On failure it plays a beep and starts a localized OK
 * dialog as a coroutine, then returns false right away without waiting for the dialog to close.
 */
using CalviVio;

using UnityEngine;
using System.Collections.Generic;

namespace PRIVEREL
{
	public class CharaCheck : SingletonMonoBehaviour<CharaCheck>
	{
		// インベントリの空心配要素をチェック クエスト（トレハンなど）挑戦前
		public bool checkInventory(SceneId sceneid)
		{
			bool			isLinkShopEnable = true;
			string			tempStrMess = string.Empty;
            string          sceneName = string.Empty;
            
            // Three categories, in this order: weapons, armor and accessories combined, and
            // consumables. The index j below picks the message id, so the order must match the
            // text ids.
            List<int>		countIventory = new List<int> { GameDataAccessor.GetItems(ItemType.Weapon).Count
                                                            , GameDataAccessor.GetItems(ItemType.Armor).Count + GameDataAccessor.GetItems(ItemType.Accessory).Count
															, GameDataAccessor.GetItems(ItemType.Consume).Count};

            // Only Quest and Arena get a scene name. Any other scene leaves it empty, and the
            // message is filled with that empty name.
            switch (sceneid)
            {
                case SceneId.Quest:

                    sceneName = MasterDataText.Instance.GetLocalizedText( ( TextId )202, ( LanguageColumnId )LanguageManager.Instance.Current );
                    
                    break;

                case SceneId.Arena:

                    sceneName = MasterDataText.Instance.GetLocalizedText( ( TextId )205, ( LanguageColumnId )LanguageManager.Instance.Current );

                    break;
            }

            for ( int j = 0; j < countIventory.Count; j++ )
			{
                // Reaching the limit exactly already blocks. Only the first full category is
                // reported; for example, if weapons are below the limit and armor plus accessories
                // are at it, j is 1 and id 1040001 is shown.
                if ( GameDataPlayer.inventoryMax <= countIventory[j] )
                {
                    isLinkShopEnable = false;
					//* 1040000 !**武器**の所持数が上限を超えているためクエストを開始できません。
					//* 1040001 !**防具・アクセサリー**の所持数が上限を超えているためクエストを開始できません。
					//* 1040002 !**消耗品・素材**の所持数が上限を超えているためクエストを開始できません。
					tempStrMess = MasterDataText.Instance.GetLocalizedText((TextId)(1040000 + j), (LanguageColumnId)LanguageManager.Instance.Current, sceneName );
					break;
				}
			}

			// ダイアログが有効な場合表示
			if (tempStrMess != string.Empty)
			{
				SoundManager.PlaySe( SeId.SE03_Beep );
				// The coroutine runs on this MonoBehaviour, so the dialog opens in the background
				// while false is returned at once.
				StartCoroutine( SimpleDialog.Instance.OpenRoutine( tempStrMess, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel ) );
			}

			return isLinkShopEnable;
		}

		// インベントリの空心配要素をチェック ショップ
		public bool checkInventoryInShop()
		{
			// Same check as checkInventory, but with the purchase messages, offset from 1040003.
			bool			isLinkShopEnable = true;
			string			tempStrMess = string.Empty;
			// Never assigned, so the purchase messages always get an empty scene name.
			string			sceneName = string.Empty;

			List<int> countIventory = new List<int> { GameDataAccessor.GetItems( ItemType.Weapon ).Count
													, GameDataAccessor.GetItems( ItemType.Armor ).Count + GameDataAccessor.GetItems( ItemType.Accessory ).Count
													, GameDataAccessor.GetItems( ItemType.Consume ).Count };

			for (int j = 0; j < countIventory.Count; j++)
			{
				if ( GameDataPlayer.inventoryMax <= countIventory[j] )
				{
					isLinkShopEnable = false;
					//* 1040003 !**武器**の所持数が上限を超えているためアイテムを購入できません。
					//* 1040004 !**防具・アクセサリー**の所持数が上限を超えているためアイテムを購入できません。
					//* 1040005 !**消耗品・素材**の所持数が上限を超えているためアイテムを購入できません。
					tempStrMess = MasterDataText.Instance.GetLocalizedText( ( TextId )(1040003 + j), ( LanguageColumnId )LanguageManager.Instance.Current, sceneName );
					break;
				}
			}

			// ダイアログが有効な場合表示
			if( tempStrMess != string.Empty )
			{
				SoundManager.PlaySe( SeId.SE03_Beep );
				StartCoroutine( SimpleDialog.Instance.OpenRoutine( tempStrMess, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel ) );
			}

			return isLinkShopEnable;
		}

		//武器が何も装備していなかったらエラー表示------------------------
		public bool checkNoneWeapon()
		{
			// Despite its name, this becomes true when at least one slot holds a weapon, and that
			// is the value returned.
			bool			isNoneWeapon = false;
			string			strMess = "";

			// Slots are numbered from 1 through slotNum inclusive. An itemId of 0 means the slot
			// is empty.
			for ( int i = 1; i <= GameDataManager.Instance.GameData.slotNum; i++ )
			{
				var s = GameDataEquipment.GetEquipmentSlot( i );

				if (s.itemId != 0 && s.itemType == ItemType.Weapon)
				{
					isNoneWeapon = true;
				}
			}

			// The dialog shows only when no weapon was found, so a false return always comes with
			// an on-screen message.
			if ( !isNoneWeapon )
			{
				//武器が何も装備されていません
				strMess = MasterDataText.Instance.GetLocalizedText( ( TextId )1040006, ( LanguageColumnId )LanguageManager.Instance.Current );
				SoundManager.PlaySe( SeId.SE03_Beep );
				StartCoroutine( SimpleDialog.Instance.OpenRoutine( strMess, DialogPanel.Type.OK, DialogPanel.Size.Normal, null, SeId.SE01_Decide, SeId.SE02_Cancel ) );
			}
			return isNoneWeapon;
		}
		//-----------------------------------------------------------------
	}
}
