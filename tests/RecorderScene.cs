using System.Collections;
using System.Collections.Generic;
using PRIVEREL;

namespace Tests
{
	/// <summary>
	/// A scene root for a scene the tests add to the table: records what SceneChanger runs on it,
	/// and takes its arguments as a receiver does.
	/// </summary>
	public class RecorderScene : SceneBase
	{
		public static readonly List<string> Calls = new List<string>();

		public override IEnumerator LoadResourcesRoutine()
		{
			Calls.Add("load title=" + TestGame.IsLoaded("TitleMain") + " resident=" + TestGame.IsLoaded("Resident") + " args=" + string.Join(",", SceneChanger.Instance.SceneChangeArgs));
			SceneChanger.Instance.ClearArgs();
			yield return 0;
			Calls.Add("loaded");
		}

		public override IEnumerator StartScene()
		{
			Calls.Add("start");
			yield break;
		}

		public static void AddToTable(string sceneName)
		{
			Calls.Clear();
			UnityEngine.EngineRuntime.SceneTable[sceneName] = () => new UnityEngine.GameObject("Scene" + sceneName).AddComponent<RecorderScene>();
		}
	}
}
