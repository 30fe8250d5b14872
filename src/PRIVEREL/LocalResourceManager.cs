/*
 * Supplies item banner and frame sprites for UI and caches Resources loads. Load<T> caches
 * successful Resources.Load results by path in a dictionary, and GetResource reads that cache
 * without loading. Banner sprites for armor, pets and accessories come from sprite sheets that
 * LoadBundleCommonSprite pulls from asset bundles into arrays. Weapon, consumable and frame
 * sprites are requested from ResidentResourceManager. LoadBundleCommonSprite must finish before
 * the armor, pet or accessory getters are used, since those arrays are null until then. The
 * ItemType overloads map to the same lookups as the BannerType ones, and SetScaleBanner sets a
 * per-type scale on a RectTransform.
 */
using CalviVio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIVEREL
{

    public class LocalResourceManager : SingletonMonoBehaviour<LocalResourceManager>
    {
        /// <summary>
        /// Keyed by the exact path string. Failed loads are not stored, so they are tried again on
        /// every call.
        /// </summary>
        private Dictionary<string, Object> _resources = new Dictionary<string, Object>();

        //アーマーのコモンスプライト
        private Sprite[] petCommonSprites;
        /// <summary>
        /// Indexed directly by accessory id and sized to the highest id. The armor and pet arrays
        /// differ: they keep sheet order and are read at id minus one.
        /// </summary>
        private Sprite[] accessoryCommonSprites;
        private Sprite[] armorCommonSprites;
        // 武器以外の額縁スプライト
        private Sprite[] frameCommonSprites;

        /// <summary>
        /// 読み込み済みでキャッシュしているリソースを取得
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public T GetResource<T>(string filepath) where T : Object
        {
            // Never loads; an uncached path, or a cached object of another type, gives null.
            if (_resources.ContainsKey(filepath) == false)
            {
                return null;
            }

            return _resources[filepath] as T;
        }

        /// <summary>
        /// リソースを読み込む (キャッシュしてある場合は、それを返す)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public T Load<T>(string path) where T : Object
        {
            Debug.Log("LocalResourceManager.Load -> " + path + " <" + typeof(T) + ">");

            // A cached path returns the stored object even when T differs from the type first
            // loaded; the as cast then gives null, and no new load is tried.
            if (_resources.ContainsKey(path))
            {
                return _resources[path] as T;
            }
            else
            {
                var item = Resources.Load<T>(path);

                // A failed load logs a warning and returns null without caching it.
                if (item == null)
                {
                    Debug.LogWarning("LocalResourceManager.Load : リソース読み込みに失敗 -> " + path);
                }
                else
                {
                    _resources.Add(path, item);
                }
                return item;
            }
        }

        /// <summary>
        /// Sprite version of Load
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Sprite LoadSprite(string path)
        {
            // Shares Load's cache, so a path already loaded as a Sprite is returned without
            // another Resources.Load.
            return this.Load<Sprite>(path);
        }

        /// <summary>
        /// 渡されたItemTypeから、それに対応したItemバナー（画像）を返す
        /// </summary>
        /// <param name="type">ItemType（Enum）</param>
        /// <param name="itemId">描きこみたいItemId</param>
        /// <returns>Itemバナー</returns>		
        public Sprite LoadBannerSprite(ItemType type, int itemId)
        {
            BannerType btype = BannerType.None;
            // This mapping matches GetBannerTypeFromItemType. An unmapped type logs a warning and
            // becomes None, which the BannerType overload turns into a null sprite.
            switch (type)
            {
                case ItemType.Weapon:
                    btype = BannerType.Weapon;
                    break;
                case ItemType.Armor:
                    btype = BannerType.Armor;
                    break;
                case ItemType.Accessory:
                    btype = BannerType.Accessory;
                    break;
                case ItemType.Consume:
                    btype = BannerType.Item;
                    break;
                case ItemType.Pet:
                    btype = BannerType.Pet;
                    break;
                case ItemType.Medal:
                    btype = BannerType.Medal;
                    break;
                default:
                    Debug.LogWarning("対応されていない種類 : " + type);
                    break;
            }
            // Delegating keeps both overloads on the same sprite lookups.
            return this.LoadBannerSprite(btype, itemId);
        }

        /// <summary>
        /// 渡されたバナータイプと、描きたいIDから、それに対応したItemバナーを返す
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public Sprite LoadBannerSprite(BannerType type, int itemId)
        {
            Sprite sprite = null;
            // Weapon and Item sprites come from ResidentResourceManager. Armor, Accessory and Pet
            // come from this class's arrays, which LoadBundleCommonSprite must have filled. None
            // and unlisted types give null.
            switch (type)
            {
                case BannerType.Weapon:
                    sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponSprite(itemId);
                    break;
                case BannerType.Armor:
                    sprite = this.GetArmorBannerSprite(itemId);
                    break;
                case BannerType.Accessory:
                    sprite = this.GetAccessoryBannerSprite(itemId);
                    break;
                case BannerType.Item:
                    sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(itemId);
                    break;
                case BannerType.Pet:
                    sprite = this.GetPetBannerSprite(itemId);
                    break;
                case BannerType.Medal:
                    // Medal ignores itemId and always asks for consumable banner 12.
                    sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemBannerSprite(12);
                    break;
                default:
                    break;
            }
            return sprite;
        }

        /// <summary>
        /// バナーの後ろの額縁を取ってくる
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public Sprite LoadFrameSprite(ItemType type, int itemId)
        {
            Sprite sprite = null;
            // Every type other than Weapon and Consume, including Accessory, Pet and Medal, falls
            // through to the armor frame.
            switch (type)
            {
                case ItemType.Weapon:
                    sprite = this.LoadWeaponFrameSprite(itemId);
                    break;
                case ItemType.Consume:
                    sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemFrame();
                    break;
                case ItemType.Armor:
                    sprite = this.GetArmorFrameBannerSprite();
                    break;
                default:
                    sprite = this.GetArmorFrameBannerSprite();
                    break;
            }
            return sprite;
        }

        /// <summary>
        /// バナーの後ろの額縁（アイテムと一緒）を取ってくる
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public Sprite LoadFrameSprite(BannerType type, int itemId)
        {
            Sprite sprite = null;
            // Mirrors the ItemType overload: every type other than Weapon and Item gets the armor
            // frame.
            switch (type)
            {
                case BannerType.Weapon:
                    sprite = this.LoadWeaponFrameSprite(itemId);
                    break;
                case BannerType.Item:
                    sprite = SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetConsumeItemFrame();
                    break;
                case BannerType.Armor:
                    sprite = this.GetArmorFrameBannerSprite();
                    break;
                default:
                    sprite = this.GetArmorFrameBannerSprite();
                    break;
            }
            return sprite;
        }

        /// <summary>
        /// ItemTypeから、BannerTypeを返す関数
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public BannerType GetBannerTypeFromItemType(ItemType itemType)
        {
            // Unmapped types log and return None, which gives a null banner in LoadBannerSprite.
            switch (itemType)
            {
                case ItemType.Weapon:
                    return BannerType.Weapon;
                case ItemType.Armor:
                    return BannerType.Armor;
                case ItemType.Accessory:
                    return BannerType.Accessory;
                case ItemType.Consume:
                    return BannerType.Item;
                case ItemType.Pet:
                    return BannerType.Pet;
                case ItemType.Medal:
                    return BannerType.Medal;
                default:
                    Debug.Log("取得に失敗:" + itemType);
                    return BannerType.None;
            }
        }

        /// <summary>
        /// WeaponIDからタイプ見て写真を貼る
        /// </summary>
        /// <param name="weaponId"></param>
        /// <returns></returns>
        public Sprite LoadWeaponFrameSprite(int weaponId)
        {
            // Id 0 skips the master data lookup and shows the armor frame; any other id picks the
            // frame for that weapon's type.
            if (weaponId != 0)
            {
                var weaponData = Singleton<MasterDataWeapon>.Instance.GetWeaponData(weaponId);
                //装備可能な武器の場合、対して額縁を出す
                return SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetWeaponFrame(weaponData.type);
            }
            else
            {
                return this.GetArmorFrameBannerSprite();
            }
        }

        /// <summary>
        /// 特定のサイズを合わせたい場合は、ここを上書き
        /// </summary>
        /// <param name="SetObject"></param>
        /// <param name="Btype"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public RectTransform SetScaleBanner(RectTransform SetObject, BannerType Btype, int id)
        {
            // Weapon banners use the per-weapon size from SetScaleSize, and Item banners a fixed
            // 0.8. The Vector2 converts to a Vector3 with z set to 0.
            switch (Btype)
            {
                case BannerType.Weapon:
                    SetObject.localScale = this.SetScaleSize(id);
                    break;
                case BannerType.Item:
                    SetObject.localScale = new Vector2(0.8f, 0.8f);
                    break;
                default:
                    SetObject.localScale = new Vector2(1f, 1f);
                    break;
            }
            return SetObject;
        }

        /// <summary>
        /// ItemTypeから判断するやつ
        /// </summary>
        /// <param name="SetObject"></param>
        /// <param name="Btype"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public RectTransform SetScaleBanner(RectTransform SetObject, ItemType Btype, int id)
        {
            // Only weapons are scaled here, so Consume stays at 1, whereas the BannerType overload
            // gives Item 0.8.
            switch (Btype)
            {
                case ItemType.Weapon:
                    SetObject.localScale = this.SetScaleSize(id);
                    break;
                default:
                    SetObject.localScale = new Vector2(1f, 1f);
                    break;
            }
            return SetObject;
        }

        public Vector2 SetScaleSize(int id)
        {
            Vector2 retVector2 = new Vector2();
            var data = new WeaponData();
            // Id 0 returns (1, 1) without reading master data.
            if (id != 0)
            {
                data = Singleton<MasterDataWeapon>.Instance.GetWeaponData(id);
            }
            else
            {
                retVector2 = new Vector2(1f, 1f);
                return retVector2;
            }
            // type is an int compared against WeaponType values: Sword gives 0.8, Axe 0.9, and
            // every other type 1.
            switch (data.type)
            {
                case (int)WeaponType.Sword:
                    retVector2 = new Vector2(0.8f, 0.8f);
                    break;
                case (int)WeaponType.Axe:
                    retVector2 = new Vector2(0.9f, 0.9f);
                    break;
                default:
                    retVector2 = new Vector2(1f, 1f);
                    break;
            }
            return retVector2;
        }

        /// <summary>
        /// These wrappers follow the same index rules as the Get...BannerSprite methods they call.
        /// </summary>
        public Sprite LoadArmorBannerSprite(int armorId)
        {
            return this.GetArmorBannerSprite(armorId);
        }

        public Sprite LoadAccessoryBannerSprite(int accessoryId)
        {
            return this.GetAccessoryBannerSprite(accessoryId);
        }

        public Sprite LoadPetBannerSprite(int petId)
        {
            return this.GetPetBannerSprite(petId);
        }

        /// <summary>
        /// 武器以外のSprite 絵文字スプライトが入ってるとこ
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadBundleCommonSprite()
        {
            // Each yielded IEnumerator runs as a nested coroutine, so armor, pets and accessories
            // load one after another, and this finishes only after all three.
            yield return this.LoadArmorCommonSprites();
            yield return this.LoadPetCommonSprites();
            yield return this.LoadAccessoryCommonSprites();
            Debug.Log("武器以外のスプライトデータ読み込み完了");
        }

        /// <summary>
        /// 防具すべてのバナーをロードしておく（readableでなくなるので注意）
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadArmorCommonSprites()
        {
            // The array keeps the sheet's order, and GetArmorBannerSprite reads element armorId
            // minus one, so position in the sheet decides which id gets which sprite.
            yield return this.StartCoroutine(AssetLoader.Instance.LoadMultipleSprite(
                "texture/armors",
                "armors", loadData =>
                {
                    this.armorCommonSprites = new Sprite[loadData.Length];
                    for (int i = 0; i < loadData.Length; ++i)
                    {
                        this.armorCommonSprites[i] = loadData[i] as Sprite;
                    }
                }));
            // The sprites have been copied into the array before the bundle is unloaded.
            AssetBundles.AssetBundleManager.UnloadAssetBundle("texture/armors", isUnloadForceRefCount: false);
            yield break;
        }

        /// <summary>
        /// アクセサリー用スプライトをロードしてLocalResourceManagerにキャッシュしておく
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadAccessoryCommonSprites()
        {
            Sprite[] Accessories01 = null;
            // maxID ends as the highest id found in the first sheet and sizes the lookup array.
            int maxID = 0;

            string path = string.Empty;//バナーをロードするパス
            string name = string.Empty;//バナーをロードする名前
            path = "texture/accessories";
            name = "accessories00";

            yield return this.StartCoroutine(AssetLoader.Instance.LoadMultipleSprite(path,
                name, loadData =>
                {
                    // This temporary array holds the first sheet so its sprites can be placed by
                    // id once maxID is known.
                    Accessories01 = new Sprite[loadData.Length];
                    for (int i = 0; i < loadData.Length; ++i)
                    {
                        var sprite = loadData[i] as Sprite;
                        Accessories01[i] = sprite;

                        var spriteName = sprite.name;
                        // Sprite names must be "Accessory" followed by an integer, so
                        // "Accessory12" gives id 12; any other name makes int.Parse throw
                        // FormatException.
                        var id = int.Parse(spriteName.Replace("Accessory", string.Empty));
                        if (maxID < id)
                        {
                            maxID = id;
                        }
                    }
                }));
            AssetBundles.AssetBundleManager.UnloadAssetBundle(path, isUnloadForceRefCount: false);

            // Sized from the highest id in the first sheet; the second sheet grows it below.
            this.accessoryCommonSprites = new Sprite[maxID + 1];
            // Each sprite goes to the index equal to its id, so ids 1, 2 and 5 give an array of
            // six with slots 0, 3 and 4 null.
            for (int i = 0; i < Accessories01.Length; ++i)
            {
                var sprite = Accessories01[i];
                var spriteName = sprite.name;
                var id = int.Parse(spriteName.Replace("Accessory", string.Empty));
                this.accessoryCommonSprites[id] = sprite;
            }


            // The second sheet comes from the same bundle path under a different asset name.
            name = "accessories01";
            yield return this.StartCoroutine(AssetLoader.Instance.LoadMultipleSprite(path,
            name, loadData =>
            {
                for (int i = 0; i < loadData.Length; ++i)
                {
                    var sprite = loadData[i] as Sprite;
                    var spriteName = sprite.name;
                    var id = int.Parse(spriteName.Replace("Accessory", string.Empty));
                    // The array grows for ids above the first sheet's highest. A sprite whose id
                    // is also in the first sheet overwrites the earlier one.
                    if (this.accessoryCommonSprites.Length <= id) System.Array.Resize(ref this.accessoryCommonSprites, id + 1);
                    // Placing by id lets GetAccessoryBannerSprite read index accessoryId directly.
                    this.accessoryCommonSprites[id] = loadData[i] as Sprite;
                }
            }));
            AssetBundles.AssetBundleManager.UnloadAssetBundle(path, isUnloadForceRefCount: false);

            yield break;
        }

        /// <summary>
        /// ペット用スプライトをロードしてLocalResourceManagerにキャッシュしておく
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadPetCommonSprites()
        {
            yield return this.StartCoroutine(AssetLoader.Instance.LoadMultipleSprite(
                "texture/pets",
                "pets", loadData =>
                {
                    // Like armor, pets keep sheet order and are read at petId minus one.
                    this.petCommonSprites = new Sprite[loadData.Length];
                    for (int i = 0; i < loadData.Length; ++i)
                    {
                        this.petCommonSprites[i] = loadData[i] as Sprite;
                    }
                }));
            AssetBundles.AssetBundleManager.UnloadAssetBundle("texture/pets", isUnloadForceRefCount: false);

            yield break;
        }

        public Sprite GetArmorBannerSprite(int armorId)
        {
            // armorId 1 reads element 0. Id 0, or an id past the sheet, throws
            // IndexOutOfRangeException; calling before LoadArmorCommonSprites has filled the array
            // throws NullReferenceException.
            return this.armorCommonSprites[armorId - 1];
        }

        public Sprite GetAccessoryBannerSprite(int accessoryId)
        {
            // Read at accessoryId itself; an id inside the range with no sprite in either sheet
            // gives null.
            return this.accessoryCommonSprites[accessoryId];
        }

        public Sprite GetPetBannerSprite(int petId)
        {
            // Same rule as armor: petId 1 is element 0.
            return this.petCommonSprites[petId - 1];
        }

        public Sprite GetArmorFrameBannerSprite()
        {
            // Frames come from ResidentResourceManager, not from this class's arrays.
            return SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetArmorFrame();
        }

        public Sprite GetNonSetBannerSprite()
        {
            // Returns the locked frame from ResidentResourceManager for slots with nothing set.
            return SingletonMonoBehaviour<ResidentResourceManager>.Instance.GetArmorLockedFrame();
        }

    }

}
