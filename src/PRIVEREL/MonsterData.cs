/*
 * A plain value record for one monster: two int indices, a skeleton asset name, an int colour and
 * a boss flag, with no logic. Assigning it copies all five fields.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// モンスターデータ構造体.
	/// </summary>
	public struct MonsterData
	{
		//	============================================================
		//	MEMBERS
		//	============================================================
		public int			index;					//!モンスターはデータ構造体のインデックス.
		public int			nameTextIndex;			//!モンスターの名前のテキストデータインデックス.
		public string		skeleton;				//!モンスターの使用するスケルトンアニメーションのアセット名.
		public int			color;					//!モンスターの色.
		public bool			isBoss;					//!ボスかどうか.
	}
}
