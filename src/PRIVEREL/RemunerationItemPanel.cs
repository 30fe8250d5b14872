/*
 * Grants and shows the rewards for arena stages won since the last recorded win. LoadDataList must
 * run first to cache the master arena list. GetItemIndicate then collects the entries between the
 * stored win count and the newly cleared position. For each one it sets the banner, clones a
 * template row and grants the reward. Finally it raises the win count through ArenaMain. The
 * cloned rows and collected entries persist until GetItemDeleteUpdate destroys the rows and
 * empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;


namespace PRIVEREL
{
    public class RemunerationItemPanel : MonoBehaviour
    {
        [SerializeField]
        private GameObject DummyItem;
        /// <summary>
        /// Null until LoadDataList runs; indexed directly by win count.
        /// </summary>
        private List<ArenaData> ArenaList;
        /// <summary>
        /// Clones created by GetItemIndicate, kept so they can be destroyed when the panel closes.
        /// </summary>
        List<GameObject> DeleteList = new List<GameObject>();
        /// <summary>
        /// Accumulates across calls until GetItemDeleteUpdate clears it.
        /// </summary>
        List<ArenaData> GetArenaList = new List<ArenaData>();
        [SerializeField]
        private Image _imageBunnaer;
        public void LoadDataList()
        {
            ArenaList = Singleton<MasterDataArena>.Instance.GetArenaDataList();
        }
        public void GetItemIndicate()
        {
            GetPremunerationItem();
            foreach (var item in GetArenaList)
            {
                
                // The banner is one shared image, set from each reward in turn.
                PremunerationItemDec(item);
                var cloneContent = GameObject.Instantiate(DummyItem);
                cloneContent.transform.SetParent(DummyItem.transform.parent, false);
                cloneContent.gameObject.SetActive(true);
                GetItemDivide(DeleteList, item, cloneContent);
            }
            // Called after all grants, so the win count rises past every entry just rewarded.
            SingletonMonoBehaviour<ArenaMain>.Instance._SetWinoutNum();
            DummyItem.SetActive(false);
        }
        public void GetItemDivide(List<GameObject> DeleteList, ArenaData item, GameObject DummyContent)
        {
            // Id 9999 unlocks an equipment slot instead of granting an item. With any other type
            // it grants nothing, but the row is still queued for deletion.
            if (item.ItemID == 9999)
            {
                if (item.ItemType == (int)ItemType.Weapon)
                {
                    Singleton<GameDataManager>.Instance.IncreaceWeaponSlot();
                }
                else if (item.ItemType == (int)ItemType.Accessory)
                {
                    Singleton<GameDataManager>.Instance.IncreaceAccssorySlot();
                }
                DeleteList.Add(DummyContent);
                return;
            }
            // Medals are counted by id rather than added as items.
            if (item.ItemType == (int)ItemType.Medal)
            {
                DeleteList.Add(DummyContent);
                Singleton<GameDataManager>.Instance.IncreaceMedal(item.ItemID);
                return;
            }

            // Every path queues the row, so closing the panel removes all rows made here.
            DeleteList.Add(DummyContent);
            GameDataAccessor.AddItem((ItemType)item.ItemType, item.ItemID);
        }
        public void GetPremunerationItem()
        {
            Singleton<masterDataArenaInfo>.Instance._StageClearNum = Mathf.Clamp(Singleton<masterDataArenaInfo>.Instance._StageClearNum, 0, Singleton<masterDataArenaInfo>.Instance.GetStageNum());
            // A win count of 3, start 4 and 2 clears gives indices 3 and 4, the 4th and 5th list
            // entries. If the win count already reaches the bound, nothing is collected.
            for (int ListCount = Singleton<masterDataArenaInfo>.Instance._WinoutNum; ListCount < (SingletonMonoBehaviour<ArenaMain>.Instance.GetStartStageNum()
                        + Singleton<masterDataArenaInfo>.Instance._StageClearNum - 1); ListCount++)
            {
                addArenaGetItem(ArenaList[ListCount]);
            }
            return;
        }
        public void addArenaGetItem(ArenaData GetItem)
        {
            GetArenaList.Add(GetItem);
        }

        public void PremunerationDeleteItemUpdate()
        {
            if (DeleteList != null)
            {
                DeleteList.ForEach(x =>
                {
                    // Removed at once rather than at the end of the frame.
                    GameObject.DestroyImmediate(x.gameObject);
                    x = null;
                });
                DeleteList.Clear();
            }
        }
        public void GetItemDeleteUpdate()
        {
            if (GetArenaList != null)
            {
                GetArenaList.Clear();
            }
            PremunerationDeleteItemUpdate();
        }
        /// <summary>
        /// Sets the single banner image to the item's sprite and sizes it to the sprite's own pixel
        /// rect. The None/default branch leaves the sprite null; the banner then keeps its size.
        /// </summary>
        public void PremunerationItemDec(ArenaData AllItme)
        {
            var itemType = (ItemType)AllItme.ItemType;
            switch (itemType)
            {
                case ItemType.Weapon:
                    if (AllItme.ItemID == 9999)
                    {
                        _imageBunnaer.sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseWeaponFrame();
                    }
                    else
                    {
                        _imageBunnaer.sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponSprite(AllItme.ItemID);
                    }
                    break;
                case ItemType.Armor:
                    _imageBunnaer.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.GetArmorBannerSprite(AllItme.ItemID);
                    break;
                case ItemType.Accessory:
                    if (AllItme.ItemID == 9999)
                    {
                        _imageBunnaer.sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetLockReleaseAccessoryFrame();
                    }
                    else
                    {
                        _imageBunnaer.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.GetAccessoryBannerSprite(AllItme.ItemID);
                    }
                    break;

                case ItemType.Consume:
                    _imageBunnaer.sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(AllItme.ItemID);
                    break;
                case ItemType.Pet:
                    _imageBunnaer.sprite = SingletonMonoBehaviour<LocalResourceManager>.Instance.GetPetBannerSprite(AllItme.ItemID);
                    break;
                case ItemType.Medal:
                    _imageBunnaer.sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(12);
                    break;
                case ItemType.None:
                default:
                    _imageBunnaer.sprite = null;
                    break;
            }
            if (_imageBunnaer.sprite == null) return;
            var _size = _imageBunnaer.sprite.rect;
            Vector2 _Vsize = new Vector2(_size.width , _imageBunnaer.sprite.rect.height);
            _imageBunnaer.rectTransform.sizeDelta = _Vsize;
        }
        public Vector2 reSizeFrameBanner(Vector2 bannersize, Vector2 framesize)
        {
            // Scales by the frame's size relative to a 128 by 356 reference. For example, a banner
            // of (64, 100) in a frame of (256, 356) becomes (128, 100).
            bannersize.x = bannersize.x * (framesize.x / 128f);
            bannersize.y = bannersize.y * (framesize.y / 356f);
            return bannersize;
        }
    }
}
