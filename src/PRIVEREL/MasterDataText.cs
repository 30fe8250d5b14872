/*
 * Loads localized UI text from the "MasterDataText" JSON master into a table keyed by text index,
 * with one string per language column, and answers lookups by index and language. The constructor
 * copies the resource to persistent storage, reads it back and fills the table. Every lookup
 * overload ends in the int/LanguageColumnId version, which returns an empty string on an unknown
 * index or language. The params overloads then apply string.Format only when text was found and
 * arguments were given.
 */
using System.Collections.Generic;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class MasterDataText :Singleton<MasterDataText> {

		/// <summary>
		/// UI texts named by their index.
		/// </summary>
		public enum TextType {
			UiText_1079 = 1079,
		}

		/// <summary>
		/// Keyed by row index. Each array holds jpn, eng, chnHan, chnKan, kor in that order, so the
		/// LanguageColumnId value cast to int is the array position.
		/// </summary>
		private Dictionary<int, string[] > texts = new Dictionary<int, string[] >( );

		public MasterDataText( )
		{
			LocalFileSystem.FileCopyResourcesToPersistentDataRoutine( "MasterDataText" );
			string jsonText = LocalFileSystem.LoadFromPersistentDataPath( "MasterDataText" , true );
			var data = ExcelJsonLoader.LoadFromJson<List<TextData >>( jsonText , "texts" );
			var cnt = data.Count;
			for ( var index = 0 ; index < cnt ; index++ ) {
				var text = data[index];
				var t = new string[]
				{
					text.jpn, text.eng, text.chnHan, text.chnKan, text.kor
				};
				// Dictionary.Add throws on a repeated index, so a duplicate row in the JSON aborts
				// construction.
				texts.Add( text.index , t );
			}
		}


		public string GetLocalizedTextFromCurrentLanguage( TextId textId , params object[] args )
		{
			return GetLocalizedText( textId , ( LanguageColumnId )Singleton<LanguageManager>.Instance.Current , args ); ;
		}

		public string GetLocalizedText( int index , LanguageColumnId language )
		{
			var idx = (int)language ;

			if ( !texts.ContainsKey( index ) ) {
				Debug.LogWarning( "存在しないインデックスが指定されました。 index:" + index + ", language:"  + language ); ;
				return string.Empty;
			}
			// A language of -1, or a position past the array end (for example 5 with five
			// columns), logs a warning and yields an empty string.
			if ( idx == -1 || texts[index].Length <= idx  ) {
				Debug.LogWarning( "存在しない言語IDが指定されました。 index:" + index + ", language:" + language ); ;
				return string.Empty;
			}
			return texts[index][idx] ;
		}

		public string GetLocalizedText( TextType textType , LanguageColumnId language )
		{
			return GetLocalizedText( (int)textType , language );
		}

		public string GetLocalizedText( TextId textId , LanguageColumnId language )
		{
			var id = (int)textId;
			return GetLocalizedText( id , language );
		}

		public string GetLocalizedText( TextId textId , Language language , params object[] args )
		{
			return GetLocalizedText( textId , (LanguageColumnId)language , args );
		}

		public string GetLocalizedText( TextId textId , LanguageColumnId language , params object[] args )
		{
			var ret = GetLocalizedText( textId , language );
			// Without arguments the raw text is returned, braces included.
			if ( !string.IsNullOrEmpty( ret ) && 0 < args.Length ) {
				ret = string.Format( ret , args );
			}
			return ret;
		}
	}
}
