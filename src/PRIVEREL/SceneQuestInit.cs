/*
 * Loads the QuestMain scene additively from the scene/questmain asset bundle during resource
 * loading.
 */
using System.Collections;
using UnityEngine;
using CalviVio;

namespace PRIVEREL {

public class SceneQuestInit : SceneBase
{
	public override IEnumerator LoadResourcesRoutine()
	{
		yield return StartCoroutine(SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/questmain", "QuestMain"));
	}
}

}
