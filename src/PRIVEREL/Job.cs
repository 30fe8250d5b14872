using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// ジョブID.
	/// </summary>
	public enum Job
	{
		/// <summary>
		/// Order gives the job ids; Max is the count of jobs.
		/// </summary>
		Adventurer,// アドベンチャラー.
		Dancer,	// ダンサー.
		Pirate,	// 海賊.
		Princess,// 王女.
		Samurai,	//	浪士.
		Knight,	//	騎士.

		Max
	}
}
