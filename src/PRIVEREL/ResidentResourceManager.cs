/*
 * Holds assets that are loaded once and then read through getters, as one shared singleton
 * component. Each Load method is a coroutine that loads its assets one after another through
 * AssetLoader, and each load's callback writes into a field, an array slot or a dictionary. Until
 * that callback has run, the matching getter returns null; the dictionary getters also return null
 * for an id that was never loaded. The sprite lists come from the weapon and item master data, so
 * that data has to be ready before LoadWeaponSprites or LoadConsumeCommonItemSprites runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;
using CalviVio;
using Spine.Unity;

namespace PRIVEREL
{
	/// <summary>
	/// Resources loaded once at boot and kept for the whole run: the font, the player's job
	/// skeletons, weapon and consume item sprites, item and armor frames, the simple dialog prefab.
	/// </summary>
	public class ResidentResourceManager : SingletonMonoBehaviour<ResidentResourceManager>
	{
		private Font _fontData;
		/// <summary>
		/// One slot per job, indexed by the job's int value.
		/// </summary>
		private SkeletonDataAsset[] _jobSkeletons = new SkeletonDataAsset[(int)Job.Max];
		private Dictionary<int, Sprite> _weaponSprites = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _consumeItemSprites = new Dictionary<int, Sprite>();
		private Dictionary<int, Sprite> _consumeItemBannerSprites = new Dictionary<int, Sprite>();
		/// <summary>
		/// One frame per weapon type, index 0 to 3.
		/// </summary>
		private Sprite[] _weaponFrames = new Sprite[4];
		private Sprite _consumeItemFrame;
		private Sprite _lockReleaseWeaponFrame;
		private Sprite _lockReleaseAccessoryFrame;
		private Sprite _armorFrame;
		private Sprite _armorLockedFrame;

		public Font FontData
		{
			get { return _fontData; }
		}

		public IEnumerator LoadFontData(string assetBundleName, string assetName)
		{
			yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<Font>(assetBundleName, assetName, typeof(Font), x => _fontData = x));
		}

		/// <summary>
		/// Unloads only the bundle, "fonts/" plus the lowercased name; _fontData keeps its
		/// reference.
		/// </summary>
		public void UnloadFontData(string assetName)
		{
			AssetBundleManager.UnloadAssetBundle("fonts/" + assetName.ToLower());
		}

		public IEnumerator LoadPlayerJobSkelton()
		{
			for (int job = 0; job < (int)Job.Max; job++)
			{
				// The for variable is shared by all passes, so its value is copied for the
				// callback.
				int index = job;
				// A job's enum name is lowercased and given "battle": job X loads
				// "spineuniqueskeleton/xbattle".
				string assetBundleName = "spineuniqueskeleton/" + ((Job)job).ToString().ToLower() + "battle";
				yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<SkeletonDataAsset>(assetBundleName, "skeleton_SkeletonData", typeof(SkeletonDataAsset), x => _jobSkeletons[index] = x));
			}
		}

		public IEnumerator LoadItemFrameSprite()
		{
			for (int type = 0; type < _weaponFrames.Length; type++)
			{
				int index = type;
				// Names FrameWeapon00 to FrameWeapon03.
				yield return LoadSprite("texture/frames", "FrameWeapon" + type.ToString("D2"), x => _weaponFrames[index] = x);
			}
			yield return LoadSprite("texture/frames", "FrameItem", x => _consumeItemFrame = x);
			yield return LoadSprite("texture/frames", "FrameLockReleaseWeapon", x => _lockReleaseWeaponFrame = x);
			yield return LoadSprite("texture/frames", "FrameLockReleaseAccessory", x => _lockReleaseAccessoryFrame = x);
		}

		public IEnumerator LoadArmorFrameSprite()
		{
			yield return LoadSprite("texture/frames", "FrameArmor", x => _armorFrame = x);
			yield return LoadSprite("texture/frames", "FrameArmorLocked", x => _armorLockedFrame = x);
		}

		/// <summary>
		/// One sprite per weapon of the master data, by spriteId.
		/// </summary>
		public IEnumerator LoadWeaponSprites()
		{
			foreach (WeaponData weapon in MasterDataWeapon.Instance.GetWeaponDataList())
			{
				int spriteId = weapon.spriteId;
				// D3 pads: spriteId 7 loads "Weapon007"; weapons that share a spriteId load it
				// again and overwrite the same entry.
				yield return LoadSprite("texture/weapons", "Weapon" + spriteId.ToString("D3"), x => _weaponSprites[spriteId] = x);
			}
		}

		/// <summary>
		/// The icon and the banner of every consume item of the master data, by itemId.
		/// </summary>
		public IEnumerator LoadConsumeCommonItemSprites()
		{
			foreach (ItemData item in MasterDataItem.Instance.GetItemDataList())
			{
				int itemId = item.itemId;
				// itemId 12 loads "Item012" and then "ItemBanner012".
				yield return LoadSprite("texture/items", "Item" + itemId.ToString("D3"), x => _consumeItemSprites[itemId] = x);
				yield return LoadSprite("texture/items", "ItemBanner" + itemId.ToString("D3"), x => _consumeItemBannerSprites[itemId] = x);
			}
		}

		public IEnumerator LoadSimpleDialogPrefab(Action<GameObject> onLoaded)
		{
			// The prefab goes only to the caller's callback and is not kept here.
			yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<GameObject>("prefabs/simpledialog", "SimpleDialog", onLoaded));
		}

		private IEnumerator LoadSprite(string assetBundleName, string assetName, Action<Sprite> onLoaded)
		{
			yield return StartCoroutine(AssetLoader.Instance.LoadAssetBundle<Sprite>(assetBundleName, assetName, typeof(Sprite), onLoaded));
		}

		public SkeletonDataAsset GetJobSkeletonDataAsset(int job)
		{
			// No range check: a job outside 0 to Job.Max - 1 throws, and an unloaded slot gives
			// null.
			return _jobSkeletons[job];
		}

		public Sprite GetWeaponSprite(int spriteId)
		{
			Sprite sprite;
			// A missing id leaves sprite null.
			_weaponSprites.TryGetValue(spriteId, out sprite);
			return sprite;
		}

		public Sprite GetComsumeItemSprite(int itemId)
		{
			Sprite sprite;
			_consumeItemSprites.TryGetValue(itemId, out sprite);
			return sprite;
		}

		public Sprite GetConsumeItemBannerSprite(int itemId)
		{
			Sprite sprite;
			_consumeItemBannerSprites.TryGetValue(itemId, out sprite);
			return sprite;
		}

		public Sprite GetWeaponFrame(int weaponType)
		{
			// weaponType outside 0 to 3 throws.
			return _weaponFrames[weaponType];
		}

		public Sprite GetConsumeItemFrame()
		{
			return _consumeItemFrame;
		}

		public Sprite GetLockReleaseWeaponFrame()
		{
			return _lockReleaseWeaponFrame;
		}

		public Sprite GetLockReleaseAccessoryFrame()
		{
			return _lockReleaseAccessoryFrame;
		}

		public Sprite GetArmorFrame()
		{
			return _armorFrame;
		}

		public Sprite GetArmorLockedFrame()
		{
			return _armorLockedFrame;
		}
	}
}
