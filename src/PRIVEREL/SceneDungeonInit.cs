/*
 * Loads the DungeonMain scene additively from an asset bundle while resources load, then hands
 * StartScene to that loaded scene's own StartScene.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    public class SceneDungeonInit : SceneBase
	{
		public override IEnumerator LoadResourcesRoutine()
		{
			// シーントランズによって、先にロードしておかなければならないシーンに非同期ではあるが、先にロードしておく
			yield return StartCoroutine(
				SceneChanger.Instance.LoadSceneAdditiveFromAssetBundle( "scene/dungeonmain", "DungeonMain" )
			);
		}
		
		public override IEnumerator StartScene()
		{
			yield return StartCoroutine( SceneChanger.AdditiveScenes["DungeonMain"].StartScene() );
		}
	}
}
