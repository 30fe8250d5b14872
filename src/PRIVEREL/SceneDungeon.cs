/*
 * Drives the dungeon scene. LoadResourcesRoutine loads the map, monster skeleton data, the area's
 * battle background and three BGM tracks, then hooks DungeonMap's chip-enter and menu callbacks to
 * this scene. Entering a chip dispatches on the current gimmick. A goal gate asks to clear, a
 * monster starts a battle through DungeonEncounterData, and an untraced treasure runs a drop
 * routine that marks the drop picked up and refreshes the reward counters. The cleared flag is set
 * only on a confirmed goal or retire, and it decides whether UnloadResourcesRoutine releases
 * temporary resources.
 */
using System.Collections;
using UnityEngine;
using System;
using CalviVio;
using AssetBundles;

/// <summary>
/// Scene dungeon.
/// </summary>

namespace PRIVEREL
{
	public class SceneDungeon : SceneBase
	{
		/// <summary>
		/// Set only when the player confirms the goal or retiring; read by UnloadResourcesRoutine.
		/// </summary>
		bool cleared = false;
		
		private void Awake()
		{
		}
		
		private void Start()
		{
			Debug.Log( " ---- SceneDungeon.Start" );
		}
		
		/// <summary>
		/// Order matters here. The map loads before its callbacks are assigned, and the monster and
		/// background assets are registered with TemporaryResourceManager before StartScene plays
		/// the field BGM.
		/// </summary>
		public override IEnumerator LoadResourcesRoutine()
		{
			Debug.Log("SceneDungeon.LoadResourcesRoutine");

			// for bootstrap
			yield return StartCoroutine( LocalResourceManager.Instance.LoadBundleCommonSprite() );


			DungeonSetting setting = CalviVio.Singleton<DungeonSetting>.Instance;
			Debug.Log( "A:"+setting.areaId +" D:" +setting.dungeonId  +" D:"+setting.difficulty);
            yield return StartCoroutine( DungeonMap.Instance.LoadRoutine( setting.areaId, setting.dungeonId, setting.difficulty, setting.jobId, setting.fieldmapId ) );

			// Assigned only after LoadRoutine completes, so chip events reach OnEnterChipEvent and
			// the menu button reaches OnTapMenuButton.
			DungeonMap.Instance.onEnterChipEvent = OnEnterChipEvent;
			DungeonMap.Instance.onTapMenuButtonEvent = OnTapMenuButton;

			// Player初期化
			DungeonExplorer.Instance.Initialize();	

			Singleton<JobSkillStatus>.Instance.jobStatusUpdate();
            
			// 回収EnemyプリセットデータをTemporaryResourceManagerに生成してる。
			var monsterDataList = Singleton<MasterDataDungeon>.Instance.GetDungeonMonsterDataList(
				setting.areaId, setting.dungeonId, setting.difficulty, string.Empty );

			// For each listed monster, loads its Spine skeleton data, registers it under its
			// bundle name, then unloads the bundle. If a request cannot be created, yield break
			// ends the whole routine, skipping the background, BGM and tutorial steps.
			for( int i = 0; i < monsterDataList.Count; ++i )
			{
				var monsterId = monsterDataList[ i ].monsterId;
				var monsterData = Singleton<MasterDataMonster>.Instance.GetMonsterData( monsterId );
				var monsterAssetBundleName = Singleton<MasterDataMonster>.Instance.GetMonsterAssetBundleName( monsterData );
				// The same fixed asset name is looked up in every monster bundle.
				var monsterAssetName = "skeleton_SkeletonData";

				var request = AssetBundleManager.LoadAssetAsync( monsterAssetBundleName, monsterAssetName, typeof(ScriptableObject) );
				if( request == null )
					yield break;
				
				yield return StartCoroutine( request );
				var sda = request.GetAsset<Spine.Unity.SkeletonDataAsset>();
				
				// @Memo : これは、DungeonMapでデストロイされてる。
				TemporaryResourceManager.Instance.RegisterScriptableObject( monsterAssetBundleName, sda );
				
				// unload
				AssetBundleManager.UnloadAssetBundle( monsterAssetBundleName );
			}
			
			// load bg
			var area = (Area)setting.areaId;
			// The bundle name comes from the Area enum name. For example, a value named Forest
			// gives asset BattleBgForest in bundle texture/battlebgforest.
			string bgAssetName = "BattleBg" + area.ToString();
			string bgAssetBundleName = "texture/" + bgAssetName;
			bgAssetBundleName = bgAssetBundleName.ToLower();
			yield return StartCoroutine( AssetLoader.Instance.LoadAssetBundle<Texture2D>( bgAssetBundleName, bgAssetName, typeof(UnityEngine.Object), ( Texture2D tex ) => {
				// The sprite takes a fixed 852 by 753 pixel region from the texture's origin,
				// pivoted at its centre.
				Sprite sprite = Sprite.Create (tex, new Rect (0, 0, 852, 753  ), new Vector2 (0.5f, 0.5f));
				TemporaryResourceManager.Instance.RegisterObject( bgAssetBundleName, sprite );
			} ));
			// Unloaded only after the callback has registered the sprite.
			AssetBundleManager.UnloadAssetBundle( bgAssetBundleName );
			
			// BGM
			yield return StartCoroutine(
				SoundManager.Instance.LoadAACBgmRoutine(
				Singleton<DungeonSetting>.Instance.fieldBgmId
				)
			);

			yield return StartCoroutine(
				SoundManager.Instance.LoadAACBgmRoutine(
				Singleton<DungeonSetting>.Instance.battleBgmId
				)
				);
			
			yield return StartCoroutine(
				SoundManager.Instance.LoadAACBgmRoutine(
				Singleton<DungeonSetting>.Instance.bossBgmId
				)
				);

			// ---- tutorial
			if ( !Singleton<GameDataManager>.Instance.GameData.tutorialFinished )
			{
				// The tutorial dialog is started without being awaited, so loading finishes while
				// it is still open.
				var text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.TutorialDungeonMoving );
				StartCoroutine( CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( text, DialogPanel.Type.OK, DialogPanel.Size.Normal, null,
					SeId.SE01_Decide, SeId.SE02_Cancel, null ) );
			}
			
		}

		public override IEnumerator UnloadResourcesRoutine()
		{
			// Temporary resources survive leaving the scene unless the goal or retiring was
			// confirmed, for example while the player is in battle.
			if(cleared == true)
			{
                TemporaryResourceManager.Instance.UnloadAllResources();
			}
			yield break;
		}
		
		public override IEnumerator StartScene()
		{
			var setting = CalviVio.Singleton<DungeonSetting>.Instance;
			
			SoundManager.PlayBgm(setting.fieldBgmId);
			
			yield break;
		}

		/// <summary>
		/// Plays the decide sound and opens a yes/no retire dialog; only a yes answer marks the run
		/// cleared and changes to Home.
		/// </summary>
		void OnTapMenuButton()
		{
            Action<bool> onClose = (isOk) => {
                if(isOk)
                {
					// Retiring ends the run too, so the later unload releases temporary resources.
					cleared = true;
					SceneChanger.Instance.ChangeRequest( SceneId.Home, FadeId.Black, true, true, true );
                }};
            SoundManager.PlaySe(SeId.SE01_Decide);
			var text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.DungeonRetireConfirm);
			StartCoroutine(DungeonMap.Instance.OpenDialogRoutine(text,null,DialogPanel.Type.YesNo,onClose));
		}

		/// <summary>
		/// Here isTraced only stops a treasure chip's drop routine from running. A chip without a
		/// gimmick, or a gate other than the goal, reaches only the tutorial step.
		/// </summary>
		public void OnEnterChipEvent( bool isTraced )
		{
			var weaponSlot = CalviVio.Singleton<GameDataManager>.Instance.BattleSlots;
			Debug.Log( "OnEnterChipEvent" );
			
			var dungeonLog = CalviVio.Singleton<DungeonLog>.Instance;
			var gimmick = CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.GetCurrentDungeonGimmick();
			
			if( gimmick != null ){

				switch (gimmick.gimmickType) {
				case DungeonGimmickType.Gate:

					if ( gimmick.chipId == DungeonChipId.GimmickGoal ) {
						Debug.Log( "             --      マップチップ：ゴール    --");

						Action< bool > onClose = (isOk) =>
						{
							if(isOk){
								cleared = true;
								DungeonClearProcess();
							}
						};

						SoundManager.PlaySe(SeId.SE10_DungeonClear);

						TextId localTextId = TextId.DungeonClearConfirm;
						LanguageColumnId colomnNum = (LanguageColumnId)(LanguageManager.Instance.Current);
						


						StartCoroutine( 
							DungeonMap.Instance.OpenDialogRoutine( Singleton<MasterDataText>.Instance.GetLocalizedText( localTextId,colomnNum )
						                                    , null, DialogPanel.Type.YesNo, onClose) );
					}

					break;

				case DungeonGimmickType.Monster:
					Debug.Log( "             --      マップチップ：モンスター    --");
					EncountProcess();
					break;

				case DungeonGimmickType.Tresure:
					Debug.Log( "             --      マップチップ：宝箱    --");
					if ( !isTraced )
						StartCoroutine( ItemDropRoutine() );

					break;
				}
			}


			// The first chip entered while the tutorial is unfinished marks it finished and shows
			// the follow-up message, whatever the chip held.
			if ( !Singleton<GameDataManager>.Instance.GameData.tutorialFinished )
			{
				Singleton<GameDataManager>.Instance.GameData.tutorialFinished = true;
				var text = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.TutorialDungeonMovingFinish );
				StartCoroutine( DungeonMap.Instance.OpenDialogRoutine( text, null, DialogPanel.Type.OK ) );
			}
		}

		/// <summary>
		/// Expects a battle record at the current chip, since GetDungeonBattleLog gives null when
		/// none exists. Records already marked encountered are skipped, so a fought battle does not
		/// start again. A monster whose type is "boss" gets the boss sound, the boss BGM and the
		/// boss start event. Others go straight to battle with the encounter fade.
		/// </summary>
		public void EncountProcess()
		{
			var preEventId = string.Empty;
			
			var dungeonLog = CalviVio.Singleton<DungeonLog>.Instance;
			
			// 戦闘のイベント抽選
			var battleLog = dungeonLog.GetDungeonBattleLog (dungeonLog.currentChipX, dungeonLog.currentChipY);

			if ( ! battleLog.isEncount ) {
				// The battle scene takes its encounter from DungeonEncounterData, so every field
				// is filled before the scene change.
				CalviVio.Singleton<DungeonEncounterData>.Instance.battleLog = battleLog;
				CalviVio.Singleton<DungeonEncounterData>.Instance.monsterId = battleLog.monster.monsterId;
				CalviVio.Singleton<DungeonEncounterData>.Instance.chipId = battleLog.chipId;
				CalviVio.Singleton<DungeonEncounterData>.Instance.monsterData = battleLog.monster;
				CalviVio.Singleton<DungeonEncounterData>.Instance.dropData = battleLog.drop;


				if ( battleLog.monster.monsterType == "boss" ) {
					SoundManager.PlaySe(SeId.SE09_EncountBoss);
					CalviVio.Singleton<DungeonEncounterData>.Instance.bgmId = Singleton<DungeonSetting>.Instance.bossBgmId;
					preEventId = CalviVio.Singleton<DungeonSetting>.Instance.bossStartEventId;
				} else {
					SoundManager.PlaySe(SeId.SE08_Encount);
					CalviVio.Singleton<DungeonEncounterData>.Instance.bgmId = Singleton<DungeonSetting>.Instance.battleBgmId;
				}

				// The map enters its event state and the BGM fades out over one second before the
				// scene change is requested.
				DungeonMap.Instance.ChangeState(DungeonMap.State.Event);
				SoundManager.StopBgm(1f);


				// プレイシーン変更イベント
				if ( !string.IsNullOrEmpty( preEventId ) ) {
					// 前イベント
					SceneAdventure.ChangeAdventureScene( preEventId, SceneId.Battle, FadeId.Black, true, SubSceneId.BattleNormal );
				} else {
					SceneChanger.Instance.ChangeRequest( SceneId.Battle, FadeId.Encount, true, true, true );
				}
			}
		}

		/// <summary>
		/// Goes straight to the result scene when no end event is set; otherwise it goes through
		/// the adventure scene first.
		/// </summary>
		public void DungeonClearProcess()
		{
			var dungeonSetting = CalviVio.Singleton<DungeonSetting>.Instance;
			
			if ( string.IsNullOrEmpty( dungeonSetting.dungeonEndEvnetId ) )
			{
				SceneChanger.Instance.ChangeRequest( SceneId.DungeonResult, FadeId.Black, true, true, true );
			} else {
				SceneAdventure.ChangeAdventureScene( dungeonSetting.dungeonEndEvnetId, SceneId.DungeonResult, FadeId.Black, true );
			}
		}

		/// <summary>
		/// Shows the chest at the current chip and expects a drop record there. A None type shows
		/// the empty message, and an already picked-up drop shows the already-opened message.
		/// Otherwise it plays the gold or item cut scene with a dialog, and closing the dialog
		/// plays the out animation and updates the counters. OpenTresure runs at the end of every
		/// branch.
		/// </summary>
		public IEnumerator ItemDropRoutine()
		{
			var dungeonLog = CalviVio.Singleton<DungeonLog>.Instance;
			var itemDropLog = dungeonLog.GetDungeonItemDropLog( dungeonLog.currentChipX, dungeonLog.currentChipY );

			CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.ChangeState(DungeonMap.State.Event);

			if( itemDropLog.dropItemType != DungeonDropItemType.None )
			{
				if (itemDropLog.isPickup == false) {

					var itemName = GetDropItemName (itemDropLog);

					// Set before the dialog opens, so the counters refreshed on close already
					// include this drop and a later visit shows the already-opened message.
					itemDropLog.isPickup = true;


					Action< bool > onClose;
					if (itemDropLog.dropItemType == DungeonDropItemType.Coin) {

						//コイン

						TextId localTextId = TextId.DungeonItemGet;
						LanguageColumnId colomnNum = (LanguageColumnId)(LanguageManager.Instance.Current);

						yield return StartCoroutine( 
							CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.LoadRoutine( CutSceneId.DungeonDropGold ) );
                        
						yield return StartCoroutine( 
							CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.DungeonDropGold, "appear" ) );

						// Closing the dialog starts the out animation without the dialog routine
						// waiting for it.
						onClose = (isOK) => StartCoroutine( ItemDropAnimationEndRoutine (CutSceneId.DungeonDropGold));

						yield return StartCoroutine
							( 
								CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.OpenDialogRoutine
								( 
									Singleton<MasterDataText>.Instance.GetLocalizedText( localTextId, colomnNum, itemName)
									, new Vector3( 0, -128, 0 ), DialogPanel.Type.OK,onClose
								) 
							);




					} else {

						//アイテム

						TextId localTextId = TextId.DungeonItemGet;
						LanguageColumnId colomnNum = (LanguageColumnId)(LanguageManager.Instance.Current);

						yield return StartCoroutine( 
							CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.LoadRoutine( CutSceneId.DungeonDropItem ) );

						CutSceneItem cutSceneItem = 
							CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.GetCutSceneItem( CutSceneId.DungeonDropItem );

						// The banner sprite is chosen by the drop's item type and its itemValue.
						Sprite sprite = 
							CalviVio.SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBannerSprite(
								itemDropLog.GetItemType(), itemDropLog.dungeonDropData.itemValue);

						cutSceneItem.ChangeSprite( "ItemImage", sprite);

						yield return StartCoroutine( 
							CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.DungeonDropItem, "appear" ) );

						onClose = (isOK) => StartCoroutine( ItemDropAnimationEndRoutine (CutSceneId.DungeonDropItem));


						yield return StartCoroutine
								( 
                    				CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.OpenDialogRoutine
									( 
										Singleton<MasterDataText>.Instance.GetLocalizedText( localTextId, colomnNum, itemName)
                    					, new Vector3( 0, -128, 0 ), DialogPanel.Type.OK,onClose
												)
									);
                        
						Debug.Log("h");
					}


				}
				else
				{
					TextId localTextId = TextId.DungeonTresureAlreadyOpened;
					LanguageColumnId colomnNum = (LanguageColumnId)(LanguageManager.Instance.Current);

					yield return StartCoroutine
						( CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.OpenDialogRoutine( 
							Singleton<MasterDataText>.Instance.GetLocalizedText( localTextId, colomnNum )
							, null, DialogPanel.Type.OK ) );
				}

			} 
			else
			{
				TextId localTextId = TextId.DungeonTresureEmpty;
				LanguageColumnId colomnNum = (LanguageColumnId)(LanguageManager.Instance.Current);

				yield return StartCoroutine
					( CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.OpenDialogRoutine( Singleton<MasterDataText>.Instance.GetLocalizedText( localTextId, colomnNum )
						, null, DialogPanel.Type.OK ) );
			}

			CalviVio.SingletonMonoBehaviour<DungeonMap>.Instance.OpenTresure();
		}


		/// <summary>
		/// Waits for the out animation plus 0.8 seconds, then recomputes the treasure and coin
		/// totals from DungeonLog and writes them to the main panel.
		/// </summary>
		IEnumerator ItemDropAnimationEndRoutine(CutSceneId cutsceneId)
		{

			yield return StartCoroutine( 
				CalviVio.SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( cutsceneId, "out" ) );

			yield return new WaitForSeconds(0.8f);

			//下の画面入れ替え
			int tresureCount = CalviVio.Singleton<DungeonLog>.Instance.GetRewardTresureCount ();
			int rewardCoin = CalviVio.Singleton<DungeonLog>.Instance.GetRewardCoinCount ();
			CalviVio.SingletonMonoBehaviour<DungeonMainPanel>.Instance.SetTextRewardCoinCounter (rewardCoin);
			CalviVio.SingletonMonoBehaviour<DungeonMainPanel>.Instance.SetTextRewardTresureCounter (tresureCount);

		}

		public void Update()
		{
		}

		/// <summary>
		/// Weapon, Armor, Accessory and Consume fall through to one master-data lookup by item type
		/// and itemValue. Coin and Medal use localized text formatted with itemValue. Any other
		/// type keeps the default name.
		/// </summary>
		public string GetDropItemName (DungeonItemDropLog itemDropLog)
		{
			Debug.Log ("GetDropItemName : "+itemDropLog.dropItemType);

			DungeonDropData targetDropData = itemDropLog.dungeonDropData;

			var itemName = "アイテム";

			ItemType itemType =  itemDropLog.GetItemType ();

			switch (itemDropLog.dropItemType) {
			case DungeonDropItemType.Weapon :

			case DungeonDropItemType.Armor :

			case DungeonDropItemType.Accessory :
				
			case DungeonDropItemType.Consume :
				var data = MasterDataUtility.GetItemBaseData( itemType, targetDropData.itemValue );
				itemName = data.itemName;
				break;
				
			case DungeonDropItemType.Coin:
				
				itemName = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.DungeonCoinName, (LanguageColumnId)(LanguageManager.Instance.Current), targetDropData.itemValue);
				break;
				
			case DungeonDropItemType.Medal:
				itemName = Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.DungeonMedalName, (LanguageColumnId)(LanguageManager.Instance.Current), targetDropData.itemValue);
				break;

			}

			return itemName;

		}


	}
}
