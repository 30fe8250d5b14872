/*
 * Sets up a Spine character portrait for one participant in an adventure scene. LoadRoutine
 * records the index, type string and id, resolves a localized name, waits for the matching asset
 * bundle to load, then assigns the skeleton data and starts the "standby" animation. The
 * "character", "monster" and "npc" types each use their own lookup; any other string leaves the
 * graphic untouched and keeps the previous name.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

namespace PRIVEREL
{
    public class AdventureCharacter : MonoBehaviour
    {
        [SerializeField]
        private SkeletonGraphic _skeletonGraphic;

        private int _characterIndex;
        /// <summary>
        /// Stays empty until LoadRoutine runs; the characterName setter can also overwrite it.
        /// </summary>
        private string _characterType = string.Empty;
        private int _characterId;
        private string _characterName = string.Empty;

        public SkeletonGraphic skeletonGraphic { get { return _skeletonGraphic; } }

        public int characterIndex { get { return _characterIndex; } }
        public string characterType { get { return _characterType; } }
        public int characterId { get { return _characterId; } }
        public string characterName
        {
            get { return _characterName; }
            set { _characterName = value; }
        }

        /// <summary>
        /// Callers must run this as a coroutine and wait for it before they use skeletonGraphic,
        /// because the skeleton data is assigned only after the bundle load has finished.
        /// </summary>
        public IEnumerator LoadRoutine(int index, string type, int id)
        {
            LanguageColumnId language = (LanguageColumnId)LanguageManager.Instance.Current;
            SkeletonDataAsset skeletonDataAsset = null;
            Material skeletonMaterial = null;

            _characterIndex = index;

            _characterType = type;

            _characterId = id;

            switch (_characterType)
            {
                case "character":
                    {
                        JobData jobData = MasterDataJobParameter.Instance.GetJobData((Job)id);
                        _characterName = MasterDataText.Instance.GetLocalizedText(jobData.nameTextIndex, language);

                        var namedata = LocalAssetbundleManager.Instance.GetSpineCharacterNameData((Job)jobData.jobId);

                        // The bundle must finish loading before GetResource can return the
                        // skeleton asset.
                        yield return StartCoroutine(LocalAssetbundleManager.Instance.LoadSpineCharacterRoutine(namedata));
                        skeletonDataAsset = LocalAssetbundleManager.Instance.GetResource<SkeletonDataAsset>(namedata, "skeleton_SkeletonData");
                    }

                    _skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
                    _skeletonGraphic.startingAnimation = "standby";
                    _skeletonGraphic.enabled = true;
                    // Initialize(true) rebuilds the skeleton from the data asset that was just
                    // set, so the new character and starting animation take effect.
                    _skeletonGraphic.Initialize(true);
                    _skeletonGraphic.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;

                case "monster":
                    {
                        MonsterData monsterData = MasterDataMonster.Instance.GetMonsterData(id);
                        _characterName = MasterDataText.Instance.GetLocalizedText(monsterData.nameTextIndex, language);

                        var namedata = LocalAssetbundleManager.Instance.GetMonsterNameData(monsterData.index);
                        yield return StartCoroutine(LocalAssetbundleManager.Instance.LoadSpineCharacterRoutine(namedata));
                        skeletonDataAsset = LocalAssetbundleManager.Instance.GetResource<SkeletonDataAsset>(namedata, "skeleton_SkeletonData");
                    }

                    _skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
                    _skeletonGraphic.startingAnimation = "standby";
                    _skeletonGraphic.initialSkinName = "default";
                    _skeletonGraphic.enabled = true;
                    _skeletonGraphic.Initialize(true);
                    // The negative X scale mirrors monsters, so they face the opposite way from
                    // characters and NPCs, at the same half size.
                    _skeletonGraphic.transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
                    break;

                case "npc":
                    {
                        // NPCs get no name text; the name stays empty unless the setter assigns
                        // one.
                        _characterName = string.Empty;

                        var namedata = LocalAssetbundleManager.Instance.GetNpcNameData(id);
                        yield return StartCoroutine(LocalAssetbundleManager.Instance.LoadSpineCharacterRoutine(namedata));
                        // NPC bundles are queried with an empty resource name, unlike the named
                        // lookup used for characters and monsters.
                        skeletonDataAsset = LocalAssetbundleManager.Instance.GetResource<SkeletonDataAsset>(namedata, string.Empty);
                    }

                    _skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
                    _skeletonGraphic.startingAnimation = "standby";
                    _skeletonGraphic.initialSkinName = "default";
                    _skeletonGraphic.enabled = true;
                    _skeletonGraphic.Initialize(true);
                    _skeletonGraphic.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
            }

            yield return null;
        }
    }
}
