/*
 * Prepares the home scene by touching three master data singletons so they are created and cached,
 * loading the HomeMain scene additively from an asset bundle, and then handing StartScene to that
 * scene.
 */
using System.Collections;

namespace PRIVEREL
{
	public class SceneHomeInit : SceneBase
	{
		public override IEnumerator LoadResourcesRoutine()
		{
			// キャッシュしているだけなのでマネージャとして追加
			MasterDataMonster   masterDataMonster = CalviVio.Singleton<MasterDataMonster>.Instance;
			MasterDataWeapon    masterDataWeapon = CalviVio.Singleton<MasterDataWeapon>.Instance;
			MasterDataJobParameter   masterDataJobParam = CalviVio.Singleton<MasterDataJobParameter>.Instance;
			yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/homemain", "HomeMain"));
		}

		public override IEnumerator StartScene()
		{
			yield return StartCoroutine(SceneChanger.AdditiveScenes["HomeMain"].StartScene());

			yield break;
		}
	}
}
