using UnityEngine;
using System.Collections;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン結果シーン初期化クラス
	/// </summary>
	public class SceneDungeonResultInit : SceneBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SceneDungeonResultInit() : base()
		{
		}

		/// <summary>
		/// リソース読込のコルーチン
		/// </summary>
		/// <returns>コルーチン IEnumerator</returns>
		public override IEnumerator LoadResourcesRoutine()
		{
			//ダンジョン結果シーン。
			yield return(StartCoroutine(SingletonMonoBehaviour<SceneChanger>.Instance.LoadSceneAdditiveFromAssetBundle("scene/dungeonresultmain", "DungeonResultMain")));
		}
	}
}
