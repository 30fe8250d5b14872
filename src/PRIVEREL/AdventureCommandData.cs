/*
 * Holds one adventure command entirely as strings: an id, five numbered parameter type/value
 * pairs, and its text in five languages.
 */
using UnityEngine;

namespace PRIVEREL
{
	/// <summary>
	/// 冒険コマンドデータ.
	/// </summary>
	public struct AdventureCommandData
	{
		public string	commandId;
		public string	paramType01;
		public string	paramValue01;
		public string	paramType02;
		public string	paramValue02;
		public string	paramType03;
		public string	paramValue03;
		public string	paramType04;
		public string	paramValue04;
		public string	paramType05;
		public string	paramValue05;
		/// <summary>
		/// The language order here differs from the Language enum.
		/// </summary>
		public string	textJp;
		public string	textEn;
		public string	textKo;
		public string	textZhCn;
		public string	textZhTw;
	}
}
