/*
 * Loads the battle background for a dungeon area and shows it behind the result screen. The
 * coroutine looks up the area's asset bundle name data, waits for the local asset bundle manager
 * to load that bundle, and then takes a Sprite from it.
 */
using System.Collections;
using CalviVio;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン結果背景表示パネルクラス
	/// </summary>
	public class DungeonResultBackgroundPanel : SingletonMonoBehaviour<DungeonResultBackgroundPanel>
	{
		/// <summary>
		/// 背景画像
		/// </summary>
		[SerializeField]
		private Image _backgroundImage;

		//------------------------------------------------------------------------------------------
		// メソッド
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// 指定したエリアの背景画像を読み込むコルーチン。
		/// </summary>
		/// <param name="areaId">エリアID</param>
		public IEnumerator LoadBackgroundRoutine(int areaId)
		{
			// Waits one frame before starting the lookup.
			yield return (0);

			LocalAsseetBundleNameData namedata = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetBattleBackgroundNameData(areaId);
			yield return (StartCoroutine(SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.LoadBattleBackgroundRoutine(namedata)));
			// This runs only after the nested load coroutine has finished, because that coroutine
			// is yielded on above. The asset name is passed as string.Empty.
			_backgroundImage.sprite = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetResource<Sprite>(namedata, string.Empty);
		}
	}
}
