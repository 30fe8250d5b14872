/*
 * Builds the reward list for one arena contest by cloning a template row under the template's own
 * parent for each matching arena entry. The clones are kept so that DeleteList can destroy them
 * later.
 */
using System.Collections.Generic;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class RemunerationPanel : MonoBehaviour
	{
		[SerializeField]
		/// ダミー報酬表示リスト
		private ArenaRemunerationText	DummyRemuneration		;

		/// <summary>
		/// 表示用報酬リスト
		/// </summary>
		private List<ArenaRemunerationText>	_DispRemunerationList	= new List<ArenaRemunerationText>()	;

		public void Start()
		{
		}

		/// <summary>
		/// 表示リスト削除
		/// </summary>
		public void DeleteList() {
			// ArenaRemunerationUpdate only appends rows, so call this first or the rows from the
			// previous contest stay on screen.
			_DispRemunerationList.ForEach(x => { DestroyImmediate(x.gameObject); x = null; });
			_DispRemunerationList.Clear();
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void ArenaRemunerationUpdate(int ContestName = 0)
		{
			//表示ランキング数を取得
			int			_DispNum	= Singleton<masterDataArenaInfo>.Instance._WinoutNum		;

			//アリーナランキングのデータを取得
			List<ArenaData>			ArenaList	= Singleton<MasterDataArena>.Instance.GetArenaDataList();

			// The template is visible only while it is being cloned. It is hidden again at the
			// end, so only the clones show.
			DummyRemuneration.gameObject.SetActive(true);

			foreach (ArenaData data in ArenaList) {
				if (ContestName == data.ArenaRankID) {
					ArenaRemunerationText	remunerationText	= Instantiate(DummyRemuneration);
					remunerationText.gameObject.SetActive(true);
					// Passing false keeps the clone's local layout values when it moves under the
					// template's parent.
					remunerationText.transform.SetParent(DummyRemuneration.transform.parent, false);

					remunerationText.SetUp(_DispNum, data.ArenaID.ToString(), data.ItemType, data.ItemTypeName, data.ItemID);

					_DispRemunerationList.Add(remunerationText);
				}
                // The rank counts down for every arena entry, not only the matching ones. With
                // _WinoutNum 3, the entries get 3, 2 and 1 in list order, whatever contest each
                // belongs to.
                _DispNum--;
			}

			DummyRemuneration.gameObject.SetActive(false);
		}
	}
}
