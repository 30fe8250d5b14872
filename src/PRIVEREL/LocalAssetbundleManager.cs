/*
 * Keeps objects taken from asset bundles in an in-memory list so they stay usable after the bundle
 * is unloaded. The Get...NameData methods build a LocalAsseetBundleNameData (a bundle name plus
 * asset names) for a battle background, dungeon unit, job, monster or NPC. The load coroutines
 * hand it to LoadAssetBundle or LoadMultipleSpriteAssetBundle, which fetch the assets through
 * AssetLoader, append a LocalAsseetBundle entry for each, and unload the bundle. GetResource,
 * GetLocalAsseetBundle and GetQuestBannerNameData then read entries back from that list by bundle
 * name and, for the first two, by asset name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{

    /// <summary>
    /// Several methods treat assetNames[0] as the default asset, so an empty list makes them throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public class LocalAsseetBundleNameData
    {
        public string assetBundleName = string.Empty;
        public List<string> assetNames = new List<string>();
    }

    /// <summary>
    /// A single-asset load fills unityObject; a sprite-sheet load leaves it null and fills
    /// unityObjects instead.
    /// </summary>
    public class LocalAsseetBundle
    {
        public UnityEngine.Object unityObject;
        public string assetBundleName = string.Empty;
        public string assetName = string.Empty;
        public List<UnityEngine.Object> unityObjects = new List<UnityEngine.Object>();
    }

    public class LocalAssetbundleManager : CalviVio.SingletonMonoBehaviour<LocalAssetbundleManager>
    {
        /// <summary>
        /// Entries are only ever added, so loading the same asset twice leaves two entries and Find
        /// returns the earlier one.
        /// </summary>
        private List<LocalAsseetBundle> _resources = new List<LocalAsseetBundle>();

        public T GetResource<T>(LocalAsseetBundleNameData namedata, string assetName = "") where T : UnityEngine.Object
        {
            // An empty assetName falls back to the first listed asset.
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = namedata.assetNames[0];
            }

            var data = this._resources.Find(x => x.assetBundleName == namedata.assetBundleName && x.assetName == assetName);
            if (data == null)
            {
                return null;
            }
            // The as cast yields null on a type mismatch: after LoadBattleBackgroundRoutine the
            // entry holds a Sprite, so asking for Texture2D returns null.
            return data.unityObject as T;
        }

        public LocalAsseetBundle GetLocalAsseetBundle(string assetBundleName, string assetName)
        {
            return this._resources.Find(x => x.assetBundleName == assetBundleName && x.assetName == assetName);
        }

        public bool ExistLocalAsseetBundle(string assetBundleName, string assetName)
        {
            return this._resources.Any(x => x.assetBundleName == assetBundleName && x.assetName == assetName);
        }

        public IEnumerator LoadAssetBundle(LocalAsseetBundleNameData namedata)
        {
            string assetBundleName = namedata.assetBundleName;

            foreach (var assetName in namedata.assetNames)
            {
                // The entry is named from this per-iteration copy, so each callback records the
                // asset it was started for.
                string localAssetName = assetName;
                // Assets load one after another, and an entry is added only if AssetLoader invokes
                // the callback.
                yield return base.StartCoroutine(AssetLoader.Instance.LoadObject(assetBundleName, assetName, unityObject =>
                {
                    var data = new LocalAsseetBundle();
                    data.assetBundleName = assetBundleName;
                    data.assetName = localAssetName;
                    data.unityObject = unityObject;
                    this._resources.Add(data);
                }));

                // ローカルで持つので、メモリ解放
                AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
            }
        }

        public IEnumerator LoadMultipleSpriteAssetBundle(LocalAsseetBundleNameData namedata)
        {
            // 基本的に１つのアセットバンドルにつき、１つのアセット名しかないのを前提に作っている
            // そうでないものが発見されたらこの処理を検討する必要がある

            // キャッシュにあったらロード済み
            var assetBundleName = namedata.assetBundleName;
            var assetName = namedata.assetNames[0];

            // The cache test matches on bundle name alone, so once any entry for this bundle
            // exists, a second call returns without loading.
            if (this._resources.Any(x => x.assetBundleName == namedata.assetBundleName) == true)
            {
                yield break;
            }

            yield return base.StartCoroutine(AssetLoader.Instance.LoadMultipleSprite(assetBundleName, assetName, loadData =>
            {
                var data = new LocalAsseetBundle();
                data.assetBundleName = assetBundleName;
                data.assetName = assetName;

                for (int i = 0; i < loadData.Length; ++i)
                {
                    // A non-Sprite object is stored as null, keeping unityObjects the same length
                    // as loadData.
                    var sprite = loadData[i] as UnityEngine.Sprite;
                    data.unityObjects.Add(sprite);
                }
                this._resources.Add(data);

            }));

            // ローカルで持つので、メモリ解放
            AssetBundleManager.UnloadAssetBundle(assetBundleName, isUnloadForceRefCount: false);
        }

        public LocalAsseetBundleNameData GetBattleBackgroundNameData(int areaId)
        {
            // The enum name builds both names, and only the bundle name is lowercased: Area.Forest
            // gives bundle "texture/battlebgforest" and asset "BattleBgForest".
            Area area = (Area)areaId;
            var namedata = new LocalAsseetBundleNameData();
            namedata.assetBundleName = string.Format("texture/BattleBg{0}", area.ToString()).ToLower();
            string assetName = string.Format("BattleBg{0}", area.ToString());
            namedata.assetNames.Add(assetName);
            return namedata;
        }

        public IEnumerator LoadBattleBackgroundRoutine(LocalAsseetBundleNameData namedata)
        {
            Debug.Log(string.Format("LoadBattleBackgroundRoutine"));

            // An entry already present means the texture was loaded and converted, so nothing is
            // done.
            if (this.ExistLocalAsseetBundle(namedata.assetBundleName, namedata.assetNames[0]) == true)
            {
                yield break;
            }

            yield return base.StartCoroutine(this.LoadAssetBundle(namedata));
            // This lookup depends on LoadAssetBundle having added the entry for the first asset
            // name.
            var lab = this.GetLocalAsseetBundle(namedata.assetBundleName, namedata.assetNames[0]);

            // 戦闘背景用処理
            var tex = lab.unityObject as UnityEngine.Texture2D;
            if (tex != null)
            {
                // The sprite covers a fixed 1024 by 1024 rect from the texture's corner with a
                // centered pivot, so the texture must be at least that size. The Sprite replaces
                // the texture in the same entry, so later reads and the check above see the
                // Sprite.
                var bgSprite = UnityEngine.Sprite.Create(tex, new UnityEngine.Rect(0, 0, 1024, 1024), new UnityEngine.Vector2(0.5f, 0.5f));
                lab.unityObject = bgSprite;
            }
        }

        public IEnumerator LoadQuestBannersRoutine()
        {
            var namedata01 = new LocalAsseetBundleNameData();
            namedata01.assetBundleName = "texture/questbanner01";
            namedata01.assetNames.Add("QuestBanner01");

            var namedata02 = new LocalAsseetBundleNameData();
            namedata02.assetBundleName = "texture/questbanner02";
            namedata02.assetNames.Add("QuestBanner02");

            // Each sheet is skipped if already cached, so calling this again does no loading.
            yield return base.StartCoroutine(this.LoadMultipleSpriteAssetBundle(namedata01));
            yield return base.StartCoroutine(this.LoadMultipleSpriteAssetBundle(namedata02));

            // Waits one more frame before finishing.
            yield return 0;
        }

        public UnityEngine.Sprite GetQuestBannerNameData(Area areaId)
        {
            Debug.Log(string.Format("GetQuestBannerNameData <{0}>", areaId));

            // アセットバンドル名、スプライト名、ローカルアセットバンドルのオブジェクト名
            var Item = new QuestBannerRow<Area, string, string, string>[]{
                new QuestBannerRow<Area, string, string, string>(Area.Forest, "texture/questbanner01", "QuestBanner01", "QuestBanner01"),
                new QuestBannerRow<Area, string, string, string>(Area.Beach, "texture/questbanner01", "QuestBanner01", "QuestBanner02"),
                new QuestBannerRow<Area, string, string, string>(Area.Ruin, "texture/questbanner01", "QuestBanner01", "QuestBanner03"),
                new QuestBannerRow<Area, string, string, string>(Area.Mountain, "texture/questbanner01", "QuestBanner01", "QuestBanner04"),
                new QuestBannerRow<Area, string, string, string>(Area.Cave, "texture/questbanner02", "QuestBanner02", "QuestBanner05"),
                new QuestBannerRow<Area, string, string, string>(Area.Volcano, "texture/questbanner02", "QuestBanner02", "QuestBanner06"),
            };

            // First throws InvalidOperationException for an area with no row in the table.
            var item = Item.Where(x => x.areaId == areaId).First();

            UnityEngine.Sprite sprite = null;
            // The sheet entry is found by bundle name only, so Area.Cave looks in
            // "texture/questbanner02". Null is returned when LoadQuestBannersRoutine has not
            // loaded that sheet.
            var lab = this._resources.Find(x => x.assetBundleName == item.assetbundlename);
            if (lab != null)
            {
                // Sprites inside the sheet are matched by name, giving null when none matches.
                sprite = lab.unityObjects.Find(x => x.name == item.spriteName) as UnityEngine.Sprite;
            }
            return sprite;
        }

        public LocalAsseetBundleNameData GetDungeonCharacterNameData(int characterId, Direction direction)
        {
            // Only builds the name data; nothing is loaded here.
            Debug.Log(string.Format("LoadDungeonCharacterRoutine <{0} : {1}>", characterId, direction));

            var Item = new DungeonUnitRow<Direction, string>[]{
                new DungeonUnitRow<Direction, string>(Direction.Up, string.Format("spineuniqueskeleton/dungeon_unit_{0:D3}_01", characterId)),
                new DungeonUnitRow<Direction, string>(Direction.Right, string.Format("spineuniqueskeleton/dungeon_unit_{0:D3}_02", characterId)),
                new DungeonUnitRow<Direction, string>(Direction.Down, string.Format("spineuniqueskeleton/dungeon_unit_{0:D3}_03", characterId)),
                new DungeonUnitRow<Direction, string>(Direction.Left, string.Format("spineuniqueskeleton/dungeon_unit_{0:D3}_04", characterId)),
            };
            // Each direction maps to its own bundle: characterId 7 facing Left gives
            // "spineuniqueskeleton/dungeon_unit_007_04", since D3 pads to three digits. First
            // throws InvalidOperationException for any other direction.
            var item = Item.Where(x => x.direction == direction).First();

            var namedata = new LocalAsseetBundleNameData();
            namedata.assetBundleName = item.assetbundlename;
            // Only the skeleton data is listed here, whereas the job, monster and NPC name data
            // also list the material.
            namedata.assetNames.Add("skeleton_SkeletonData");
            return namedata;
        }

        public IEnumerator LoadDungeonCharacterRoutine(LocalAsseetBundleNameData namedata)
        {
            Debug.Log(string.Format("LoadDungeonCharacterRoutine <{0}>", namedata.assetBundleName));

            // There is no cache check, so each call appends a fresh set of entries.
            yield return base.StartCoroutine(this.LoadAssetBundle(namedata));
        }

        public LocalAsseetBundleNameData GetSpineCharacterNameData(Job jobId)
        {
            var jobData = Singleton<MasterDataJobParameter>.Instance.GetJobData(jobId);
            // The bundle name is the Job enum name plus "battle", lowercased.
            string assetBundleName = string.Format("spineuniqueskeleton/{0}battle", jobId.ToString());
            var namedata = new LocalAsseetBundleNameData();
            namedata.assetBundleName = assetBundleName.ToLower();
            // Assets load in list order, skeleton data before material.
            namedata.assetNames.Add("skeleton_SkeletonData");
            namedata.assetNames.Add("skeleton_Material");
            return namedata;
        }

        public LocalAsseetBundleNameData GetMonsterNameData(int monsterId)
        {
            var namedata = new LocalAsseetBundleNameData();
            var monsterData = Singleton<MasterDataMonster>.Instance.GetMonsterData(monsterId);
            // The bundle name comes from the monster master data rather than being built from the
            // id.
            namedata.assetBundleName = Singleton<MasterDataMonster>.Instance.GetMonsterAssetBundleName(monsterData);
            namedata.assetNames.Add("skeleton_SkeletonData");
            namedata.assetNames.Add("skeleton_Material");
            return namedata;
        }

        public LocalAsseetBundleNameData GetNpcNameData(int npcId)
        {
            var fileName = string.Empty;
            var Item = new NpcRow<int, string>[]{
                new NpcRow<int, string>(1, "guard"),        // 見張り兵
                new NpcRow<int, string>(2, "bluebirdchick"),// セア
            };
            // An id missing from the table leaves fileName empty, giving bundle name
            // "spineuniqueskeleton/"; id 2 gives "spineuniqueskeleton/bluebirdchick".
            if (Item.Any(x => x.npcId == npcId) == true)
            {
                fileName = Item.Where(x => x.npcId == npcId).First().filename;
            }
            var namedata = new LocalAsseetBundleNameData();
            namedata.assetBundleName = "spineuniqueskeleton/" + fileName;
            namedata.assetNames.Add("skeleton_SkeletonData");
            namedata.assetNames.Add("skeleton_Material");
            return namedata;
        }

        public IEnumerator LoadSpineCharacterRoutine(LocalAsseetBundleNameData namedata)
        {
            Debug.Log(string.Format("LoadSpineCharacterRoutine <{0}>", namedata.assetBundleName));

            // Like the dungeon routine, this appends new entries on every call.
            yield return base.StartCoroutine(this.LoadAssetBundle(namedata));
        }
    }

}
