/*
 * Drives the main panel of the dungeon result screen. SetParameter must be called first: it stores
 * the area, dungeon and difficulty, passes the experience, coin and medal ranges to the parameter
 * view, and shows the localized dungeon name. AnimationRoutine then plays a clear star for each
 * difficulty whose quest status is Cleared for the stored area and dungeon, and ends with the
 * parameter panel's appear animation. Reward icons are clones of a hidden template, and the OK
 * button only forwards to a replaceable callback.
 */
using System.Collections;
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL
{
	/// <summary>
	/// ダンジョン結果のメインパネル
	/// </summary>
	public class DungeonResultMainPanel : SingletonMonoBehaviour<DungeonResultMainPanel>
	{
		[SerializeField]
		private DungeonResultParameterView _parameterView = null;

		/// <summary>
		/// Template for the reward icons. Start hides it, and it is cloned once for each item drop,
		/// with each clone placed under the template's own parent.
		/// </summary>
		[SerializeField]
		private DungeonResultRewardContent _dummyRewardItemContent = null;

		/// <summary>
		/// ダンジョン名テキスト
		/// </summary>
		[SerializeField]
		private Text _dungeonNameText = null;

		/// <summary>
		/// Clear-star animators for Normal, Hard and VeryHard, played by AnimationRoutine in that
		/// order.
		/// </summary>
		[SerializeField]
		private Animator _Star01Animator = null;

		[SerializeField]
		private Animator _Star02Animator = null;

		[SerializeField]
		private Animator _Star03Animator = null;

		[SerializeField]
		private Animator _parameterAnimator = null;

		/// <summary>
		/// エリアＩＤ
		/// </summary>
		private int _areaId = 1;

		/// <summary>
		/// ダンジョンＩＤ
		/// </summary>
		private int _dungeonId = 1;

		/// <summary>
		/// 難易度
		/// </summary>
		private Difficulty _difficulty = Difficulty.Normal;

		/// <summary>
		/// OK押下時のコールバック
		/// </summary>
		private System.Action _onTapOK = (() => {});
		public System.Action onTapOK { set { _onTapOK = value;}}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
			_dummyRewardItemContent.gameObject.SetActive(false);
		}

		public IEnumerator AnimationRoutine()
		{
			yield return(new WaitForSeconds(0.5f));

			// 難易度ごとのクリア星演出
			yield return(StartCoroutine(StarAnimationRoutine(_Star01Animator, Difficulty.Normal)));
			yield return(StartCoroutine(StarAnimationRoutine(_Star02Animator, Difficulty.Hard)));
			yield return(StartCoroutine(StarAnimationRoutine(_Star03Animator, Difficulty.VeryHard)));

			yield return(new WaitForSeconds(0.5f));

			_parameterAnimator.Play("appear");
			// Waits one frame after Play so the Animator has entered the appear state before
			// WaitForAnimation waits on layer 0.
			yield return(0);
			yield return(new WaitForAnimation(_parameterAnimator, 0));
			yield return(0);
		}

		/// <summary>
		/// Uses the stored _areaId and _dungeonId, which stay at 1 until SetParameter runs. A
		/// difficulty that is not Cleared ends at once and adds no delay to AnimationRoutine.
		/// </summary>
		public IEnumerator StarAnimationRoutine(Animator animator, Difficulty difficulty)
		{
			// クエストのステータス取得。
			QuestStatus status = GameDataQuest.GetQuestStatus(_areaId, _dungeonId, difficulty);
			
			if(QuestStatus.Cleared == status){

				animator.Play("appear");
				yield return(0);
				yield return(new WaitForAnimation(animator, 0));
			}
		}

		//------------------------------------------------------------------------------------------
		// メソッド
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// OKボタンが押された時のイベント。
		/// </summary>
		public void OnTapOK()
		{
			_onTapOK();
		}

		/// <summary>
		/// ダンジョン情報をセットする。
		/// </summary>
		/// <param name="dungeonId">ダンジョンId</param>
		/// <param name="difficulty">難易度</param>
		public void SetParameter(int areaId, int dungeonId, Difficulty difficulty, int totalPlayerExperienceFrom, int totalPlayerExperienceTo, int totalJobExperienceFrom, int totalJobExperienceTo, int coinCountFrom, int coinCountTo, int medalCountFrom, int medalCountTo)
		{
			_areaId = areaId;
			_dungeonId = dungeonId;
			_difficulty = difficulty;

			_parameterView.Setup(totalPlayerExperienceFrom, totalPlayerExperienceTo, totalJobExperienceFrom, totalJobExperienceTo, coinCountFrom, coinCountTo, medalCountFrom, medalCountTo);

			DungeonData dungeonData = Singleton<MasterDataDungeon>.Instance.GetDungeonData(_areaId, _dungeonId);

			_dungeonNameText.text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage((TextId)dungeonData.nameTextIndex);
		}

		public void AddRewardItemIcon(DungeonDropData dropdata)
		{
			// Returns without adding an icon when nothing dropped, and for coin or medal drops,
			// whose amounts have their own counters in the parameter view.
			if(false == dropdata.IsDrop() || dropdata.IsCoinDrop() || dropdata.IsMedalDrop()){
				return;
			}

			DungeonResultRewardContent instantiateRewardItemContent = Object.Instantiate<DungeonResultRewardContent>(_dummyRewardItemContent);
			instantiateRewardItemContent.gameObject.SetActive(true);
			// With worldPositionStays set to false, the clone keeps the template's local layout
			// values under the shared parent.
			instantiateRewardItemContent.transform.SetParent(_dummyRewardItemContent.transform.parent, false);

			// 報酬報酬アイテムごとのセットアップ
			instantiateRewardItemContent.Setup(dropdata.itemType, dropdata.itemValue);
		}

		/// <summary>
		/// Works like the overload above, but filters on the log's dropItemType and builds the icon
		/// from the log's dungeonDropData.
		/// </summary>
		public void AddRewardItemIcon(DungeonItemDropLog log)
		{
			if(log.dropItemType == DungeonDropItemType.Coin || log.dropItemType == DungeonDropItemType.Medal || log.dropItemType == DungeonDropItemType.None){
				return;
			}

			DungeonResultRewardContent instantiateRewardItemContent = Object.Instantiate<DungeonResultRewardContent>(_dummyRewardItemContent);
			instantiateRewardItemContent.gameObject.SetActive(true);
			instantiateRewardItemContent.transform.SetParent(_dummyRewardItemContent.transform.parent, false);

			// 報酬報酬アイテムごとのセットアップ
			instantiateRewardItemContent.Setup(log.dungeonDropData.itemType, log.dungeonDropData.itemValue);
		}
	}
}
