/*
 * Boots the app: it sets the frame rate and touch input, loads saved game data and adds the
 * Resident scene. It then initializes asset loading, language and shared sprites one step after
 * another before requesting the logo scene. Each step is awaited, so later steps can rely on the
 * earlier ones having finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL
{
	public class SceneAppBoot : SceneBase
	{
		public override IEnumerator LoadResourcesRoutine()
		{
			Debug.Log("SceneAppBoot.LoadResourcesRoutine");
			// Nothing to preload; yields one frame.
			yield return 0;
		}

		IEnumerator Start()
		{
			Debug.Log("Boot!!");

			Application.targetFrameRate = 60;
			Input.multiTouchEnabled = false;
			// Loaded before the Resident scene, so saved data is in place for everything
			// initialized after it.
			Singleton<GameDataManager>.Instance.LoadGameData(false); 

			var asyncOp = SceneManager.LoadSceneAsync("Resident", LoadSceneMode.Additive);
			yield return asyncOp;

			// レジデントのヒエラルキーが作成された後に要求を出す
			yield return StartCoroutine(SingletonMonoBehaviour<AssetLoader>.Instance.Init());

			// この時点で AssetLoader が使えるので AssetVariants を設定する(ローカライズされたテキストファイルを読むため)
			var lang = Singleton<GameDataManager>.Instance.GetDeviceLanguage();
			SingletonMonoBehaviour<AssetLoader>.Instance.SetVariants(Singleton<LanguageManager>.Instance.GetLanguageVariants(lang));
			yield return StartCoroutine(Singleton<LanguageManager>.Instance.Init(lang, SingletonMonoBehaviour<SceneChanger>.Instance));

			// Loaded before any scene change, so later scenes can read these through
			// ResidentResourceManager, as the arena reward banners do.
			yield return StartCoroutine(SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadPlayerJobSkelton());
			yield return StartCoroutine(SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadItemFrameSprite());
			yield return StartCoroutine (SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadWeaponSprites());
			yield return StartCoroutine (SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadConsumeCommonItemSprites());
			yield return StartCoroutine(SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadArmorFrameSprite());
			yield return StartCoroutine(SingletonMonoBehaviour<ResidentResourceManager>.Instance.LoadSimpleDialogPrefab((prefab) => {
				// The clone is placed at the sibling index that Progress currently has.
				var progressIndex = SingletonMonoBehaviour<Progress>.Instance.transform.GetSiblingIndex();
				var clone = GameObject.Instantiate(prefab);
				clone.transform.position = Vector3.zero;
				clone.transform.localScale = Vector3.one;
				clone.transform.SetSiblingIndex(progressIndex);
			}));

			// Requested only after every resource step above has finished.
			SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(
				SceneId.Logo, FadeId.White, false, true, true);
				yield return 0;
		}
	}
}
