using System.Collections.Generic;
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// プールデータ構造体.
	/// </summary>
	public struct PoolManageData
	{
		// プール用ルートオブジェクト.
		public GameObject		poolRoot;

		// プールの子オブジェ.
		public GameObject		baseObject;

		// プーリングオブジェクトたち.
		public List<GameObject>	poolingObjects;
	}
}
