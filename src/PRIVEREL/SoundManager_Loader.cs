/*
 * Loads extra audio controllers for each scene from asset bundles and tracks them by SE pack or
 * BGM id. SetSceneAudioController uses the current and previous scene to decide when to clear
 * everything and which packs and BGM to load. Each load routine finds bundle and asset names in a
 * fixed table, instantiates the prefab and registers it under the SoundManager object. An id that
 * is already registered is skipped. RemoveAllAdditionalController unloads clips, destroys every
 * registered controller and empties both dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CalviVio;
using PRIVEREL;
using AudioFramework;
using AssetBundles;

namespace PRIVEREL
{
	public partial class SoundManager :SingletonMonoBehaviour<SoundManager>
	{
		/// <summary>
		/// One controller object per id. Entries are added only by the Add methods and cleared only
		/// by RemoveAllAdditionalController.
		/// </summary>
		private Dictionary<SePackId, GameObject> additionalSePackControllerDict = new Dictionary<SePackId , GameObject>();
		private Dictionary<BgmId, GameObject> additionalBgmControllerDict = new Dictionary<BgmId , GameObject>();

		public   IEnumerator  SetSceneAudioController( SceneId currentId , SceneId prevId , SubSceneId subSceneId )
		{
			switch ( currentId ) {
			// Title always clears everything, then loads the Event SE pack and the Title BGM.
			case SceneId.Title: {
					RemoveAllAdditionalController();
					yield return LoadAACSePackRoutine( SePackId.Event );
					yield return LoadAACBgmRoutine( BgmId.Title );
				}
				break;
			case SceneId.Home:
			case SceneId.Quest:
			case SceneId.Character:
			case SceneId.Shop:
			case SceneId.Menu:
			case SceneId.Arena:
			case SceneId.Achivement: {
					// Only entry from outside this scene group reloads. Home to Shop keeps the
					// loaded controllers; Title to Home clears them and loads the Home pack and
					// BGM.
					if( prevId != SceneId.Home
						&& prevId != SceneId.Quest
						&& prevId != SceneId.Character
						&& prevId != SceneId.Menu
						&& prevId != SceneId.Arena
						&& prevId != SceneId.Shop
						&& prevId != SceneId.Achivement ){
						RemoveAllAdditionalController();
						yield return LoadAACSePackRoutine( SePackId.Home );
						yield return LoadAACBgmRoutine( BgmId.Home );
					}
				}
				break;
			case SceneId.Dungeon:
			case SceneId.DungeonResult:
			case SceneId.Battle: {
					// Same rule for the dungeon group. Entering it loads the Dungeon and Battle SE
					// packs. Arena BGM loads only for the BattleArena sub-scene, and other
					// sub-scenes load no BGM here.
					if( prevId != SceneId.Dungeon
						&& prevId != SceneId.Battle && prevId != SceneId.DungeonResult ){
						RemoveAllAdditionalController();
						yield return LoadAACSePackRoutine( SePackId.Dungeon );
						yield return LoadAACSePackRoutine( SePackId.Battle );
						switch( subSceneId ){
						case SubSceneId.BattleArena:{
								yield return LoadAACBgmRoutine( BgmId.ArenaBattle );
								yield return LoadAACBgmRoutine( BgmId.ArenaBoss );
							}
							break;
						}
					}
				}
				break;
			// Adventure keeps whatever is loaded.
			case SceneId.Adventure:
				break;
			default:
				// Any other scene clears all extra controllers and loads nothing.
				RemoveAllAdditionalController();
				break;
			}
			yield break;
		}

		public IEnumerator LoadAACSePackRoutine( string sePackName )
		{
			// Enum.Parse throws on an unparsable name, so the warning branch runs only for input
			// that maps to value 0.
			var sePackId = ( SePackId )System.Enum.Parse( typeof( SePackId ) , sePackName );
			if ( sePackId == 0 ) {
				Debug.LogWarning( "不正な SE PACK 名 - " + sePackName );
			} else {
				yield return StartCoroutine( LoadAACSePackRoutine( sePackId )  );
			}
			yield return 0;
		}

		public IEnumerator LoadAACSePackRoutine(  SePackId sePackId )
		{
			// A value of 0 loads nothing.
			if ( sePackId != 0 ) {
				if ( ExistAdditionalSePackController( sePackId ) == false ) {
					var locateDictionary = new[]
					{
						new { assetBundleName = "sound/AACSePackBattle" , assetName = "AACSePackBattle" , sePackId = SePackId.Battle } ,
						new { assetBundleName = "sound/AACSePackHome" , assetName = "AACSePackHome" , sePackId = SePackId.Home } ,
						new { assetBundleName = "sound/AACSePackDungeon" , assetName = "AACSePackDungeon" , sePackId = SePackId.Dungeon } ,
						new { assetBundleName = "sound/AACSePackEvent" , assetName = "AACSePackEvent" , sePackId = SePackId.Event } ,
					};

					// First throws InvalidOperationException when the id has no row in the table.
					var locateData = locateDictionary.Where( x => x.sePackId == sePackId).First();
					// Unity keeps asset bundle names in lower case, so the table name is
					// lowercased before loading.
					var assetBundleName = locateData.assetBundleName.ToLower( );
					var assetName = locateData.assetName;

					Debug.Log( string.Format( "<color=purple>LoadSePackAudioController {0} : {1} </color>" , assetBundleName , assetName ) );
					// Registration happens inside the callback, so nothing is recorded unless the
					// loader delivers the prefab.
					yield return SingletonMonoBehaviour<AssetLoader>.Instance.LoadAssetBundle<GameObject>( assetBundleName , assetName , ( prefab ) => {
						var acc = GameObject.Instantiate( prefab );
						AddAdditionalSePackController( sePackId , acc );
					}  );
				}
			}

			yield break;
		}

		public IEnumerator LoadAACBgmRoutine( string bgmName )
		{
			// As with SE packs, only input that parses to value 0 reaches the warning.
			var bgmId = ( BgmId )System.Enum.Parse( typeof( BgmId ) , bgmName );
			if ( bgmId == 0 ) {
				Debug.LogWarning( "不正なBGM名 - " + bgmName );
			} else {
				yield return StartCoroutine( LoadAACBgmRoutine( bgmId )  );
			}
			yield return 0;
		}

		public IEnumerator LoadAACBgmRoutine( BgmId bgmId )
		{
			if ( ExistAdditionalBgmController( bgmId ) == false ) {
				var locateDictionary = new[]
				{
					new { assetBundleName = "sound/AACBgmArenaBattleBoss" , assetName = "AACBgmArenaBattleBoss", bgmId = BgmId.ArenaBoss } ,
					new { assetBundleName = "sound/AACBgmArenaBattleNormal" , assetName = "AACBgmArenaBattleNormal", bgmId = BgmId.ArenaBattle } ,
					new { assetBundleName = "sound/AACBgmBattleBoss" , assetName = "AACBgmBattleBoss", bgmId = BgmId.BattleBoss } ,
					new { assetBundleName = "sound/AACBgmBattleBoss06" , assetName = "AACBgmBattleBoss06", bgmId = BgmId.BattleBoss06 } ,
					new { assetBundleName = "sound/AACBgmBattleBossFinal" , assetName = "AACBgmBattleBossFinal", bgmId = BgmId.BattleBossFinal } ,
					new { assetBundleName = "sound/AACBgmBattleNormal" , assetName = "AACBgmBattleNormal", bgmId = BgmId.BattleNormal } ,
					new { assetBundleName = "sound/AACBgmDungeon" , assetName = "AACBgmDungeon", bgmId = BgmId.Dungeon } ,
					new { assetBundleName = "sound/AACBgmDungeon06" , assetName = "AACBgmDungeon06", bgmId = BgmId.Dungeon06 } ,
					new { assetBundleName = "sound/AACBgmEnding" , assetName = "AACBgmEnding", bgmId = BgmId.Ending } ,
					new { assetBundleName = "sound/AACBgmHome" , assetName = "AACBgmHome", bgmId = BgmId.Home } ,
					new { assetBundleName = "sound/AACBgmTitle" , assetName = "AACBgmTitle", bgmId = BgmId.Title } 
				};
				// An id missing from this table makes First throw.
				var locateData = locateDictionary.Where( x => x.bgmId == bgmId ).First();
				var assetBundleName = locateData.assetBundleName.ToLower( );
				var assetName = locateData.assetName;

				Debug.Log( string.Format( "<color=purple>LoadSePackAudioController {0} : {1} </color>" , assetBundleName , assetName ) );
				yield return SingletonMonoBehaviour<AssetLoader>.Instance.LoadAssetBundle<GameObject>( assetBundleName , assetName  , ( prefab ) => {
					var acc = GameObject.Instantiate( prefab );
					AddAdditionalBgmController( bgmId , acc );
				}  );

				// The bundle is released after the load routine finishes. The instantiated
				// controller stays registered.
				AssetBundleManager.UnloadAssetBundle( assetBundleName );
			}
			yield break;
		}

		public static bool ExistAdditionalBgmController( BgmId bgmId )
		{
			var dict = Instance.additionalBgmControllerDict;
			return dict.ContainsKey( bgmId );
		}

		public static bool ExistAdditionalSePackController( SePackId sePackId )
		{
			var dict = Instance.additionalSePackControllerDict;
			return dict.ContainsKey( sePackId );
		}

		public static void AddAdditionalBgmController( BgmId bgmId , GameObject additional )
		{
			var dict = Instance.additionalBgmControllerDict;
			// On a repeated id the first object stays in the dictionary, but the new one is still
			// reparented below.
			if ( dict.ContainsKey( bgmId ) == false ) {
				dict.Add( bgmId , additional );
			}
			// The SoundManager calls DontDestroyOnLoad on itself, so child controllers survive
			// scene loads until removed.
			additional.transform.SetParent( Instance.gameObject.transform );
		}

		public static void AddAdditionalSePackController( SePackId sePackId , GameObject additional )
		{
			var dict = Instance.additionalSePackControllerDict;
			if ( dict.ContainsKey( sePackId ) == false ) {
				dict.Add( sePackId , additional );
			}
			additional.transform.SetParent( Instance.gameObject.transform );
		}

		/// <summary>
		/// 追加コントローラの除去
		/// </summary>
		public static void RemoveAudioController( AudioController controller )
		{
			// GetComponentInChildren can return null when the object holds no AudioController.
			if ( controller != null ) {
				// Clips are unloaded before the object is destroyed.
				controller.UnloadAllAudioClips();
				Destroy( controller.gameObject );
			}
		}

		/// <summary>
		/// 全追加コントローラの除去
		/// </summary>
		public static void RemoveAllAdditionalController()
		{
			if ( 0 < Instance.additionalBgmControllerDict.Count ) {
				foreach ( var obj in Instance.additionalBgmControllerDict.Values ) {
					var controller = obj.GetComponentInChildren<AudioController>();
					RemoveAudioController( controller );
				}
				// The dictionary is cleared after the loop, because changing it during foreach
				// would throw.
				Instance.additionalBgmControllerDict.Clear();
			}

			if ( 0 < Instance.additionalSePackControllerDict.Count ) {
				foreach ( var obj in Instance.additionalSePackControllerDict.Values ) {
					var controller = obj.GetComponentInChildren<AudioController>();
					RemoveAudioController( controller );
				}
				Instance.additionalSePackControllerDict.Clear();
			}

		}

	}
}
