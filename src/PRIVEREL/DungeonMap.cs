/*
 * Drives the dungeon map view through a small state machine (Idle, Move, Event) that is updated
 * every frame. The map's root transform scrolls toward the current chip coordinates, which live in
 * the shared DungeonLog singleton. Drag and tap input is accepted only in Idle: a long enough drag
 * steps the current chip and enters Move. Move returns to Idle once the map settles, then fires
 * the enter-chip callback. LoadRoutine must run before anything else. It loads the map and
 * character, fills the log once with chest contents and battle entries, restores the visuals of
 * opened gimmicks, places the map, and only then registers the states. Dialogs hold the machine in
 * Event until they close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DevelopPrefs;
using CalviVio;
using System;

namespace PRIVEREL {
	/// <summary>
	/// ダンジョンマップの移動・表示の管理クラス.
	/// </summary>
	public class DungeonMap : SingletonMonoBehaviour<DungeonMap> {

		private int _areaId;
		private int _dungeonId;
		private Difficulty _difficulty;

		/// <summary>
		/// Extra offset added to the scroll target while a drag is in progress. It is reset on
		/// pointer up and on every move request, so the map eases back to the chip centre.
		/// </summary>
		private Vector3 _scrollVector = Vector3.zero;

		/// <summary>
		/// Set by the loader callback in LoadRoutine. Its width and height bound the minimap
		/// refresh loop, so UpdateMinimapProgress cannot run before loading has finished.
		/// </summary>
		private TiledMapProjectData _projectData;

		/*====================================================================
		/// Seri
		====================================================================*/

		// State
		private SimpleStateMachine<State> _stateMachine = new SimpleStateMachine<State>();
		public enum State {
			Idle,
			Move,
			Drag,
			Event,
		}

		/// <summary>
		/// Every input handler returns early unless the state is Idle, so setting any other state
		/// here blocks dragging, stepping and the menu button.
		/// </summary>
		public void ChangeState(State state) {
			_stateMachine.SetState(state);
		}

		/*====================================================================
		/// 挙動
		====================================================================*/

		/// <summary>
		/// マップチップに応じたイベントを表示.
		/// </summary>
		private Action<bool> _onEnterChipEvent = (isTraced) => { };
		/// <summary>
		/// Setter only. The callback receives true when the chip's event had already been opened
		/// before this visit, and false on the first visit.
		/// </summary>
		public Action<bool> onEnterChipEvent {
			set {
				_onEnterChipEvent = value;
			}
		}

		/// <summary>
		/// メニュー表示用イベントを表示.
		/// </summary>
		private Action _onTapMenuButtonEvent = () => { };
		public Action onTapMenuButtonEvent {
			set {
				_onTapMenuButtonEvent = value;
			}
		}

		/*====================================================================
		/// ライフサイクル
		====================================================================*/


		public void AwakeSingleton() {
			// Every other method reads _dungeonLog, so this cache must be set before LoadRoutine
			// or any input handler runs.
			_dungeonLog = CalviVio.Singleton<DungeonLog>.Instance;
		}

		/// <summary>
		/// Called last in LoadRoutine, after the log, the project data and the start position
		/// exist, because the Idle delegates refresh the minimap and scroll toward the current
		/// chip.
		/// </summary>
		public void Initialize() {
			_stateMachine.Add(
				State.Idle,
				() => {
					UpdateMinimapProgress();
				},
				() => {
					ScrollDungeon();
				},
				null
			);

			_stateMachine.Add(
				State.Move,
				() => {
					
				},
				() => {
					ScrollDungeon();
					Vector3 position = GetChipPosition(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
					Transform rootTransform = DungeonLoader.Instance.rootTransform;
					// Lerping by 0.2 per call never lands exactly on the target, so arrival is
					// tested against a 2-unit threshold. Example: a 640-unit step shrinks to 640 ×
					// 0.8^n, which falls below 2 after 26 updates.
					if (Vector3.Distance(rootTransform.localPosition, position) < 2) {
						Debug.Log("change state to idle...");
						// The state returns to Idle before the chip event fires. A dialog opened
						// from the callback sets Event through OpenDialogRoutine, and that must
						// not be overwritten afterwards.
						this._stateMachine.SetState(State.Idle);

						CheckMapChipEvent();
					}
				},
				null
			);
			
			_stateMachine.Add(
				State.Event,
				() => {
					
				},
				() => {
				},
				null
			);
			
			_stateMachine.SetState(State.Idle);
		}

		/// <summary>
		/// 現在位置のマップ情報を“踏んだ状態“にする.
		/// </summary>
		private void CheckMapChipEvent() {
			// The callback receives the flag as it was before this visit, and only then is the
			// flag set. The first arrival passes false; later arrivals pass true.
			var chipLog = _dungeonLog.GetDungeonTraceLog(_dungeonLog.currentChipX, _dungeonLog.currentChipY);

			_onEnterChipEvent(chipLog.isEventOpen);
			chipLog.isEventOpen = true;

			UpdateMinimapProgress();
		}

		private void Update() {
			// Unity calls Update once per frame, and forwarding it here is what runs the per-state
			// scroll and arrival checks.
			_stateMachine.Update();
		}

		/*====================================================================
		/// バトル中のパラメータ
		====================================================================*/
		private DungeonLog _dungeonLog;
		
		/*====================================================================
		/// ローダー
		====================================================================*/


		public System.Collections.IEnumerator LoadRoutine(int areaId, int dungeonId, Difficulty difficulty, Job jobId, int fieldmapId) {
			// Fixed order: load the map, load the character, fill the log, restore gimmick
			// visuals, place the map, then start the state machine.
			this._areaId = areaId;
			this._dungeonId = dungeonId;
			this._difficulty = difficulty;
			// Waits for the loader to finish. The callback keeps the project data that the minimap
			// loop needs.
			yield return StartCoroutine(
				DungeonLoader.Instance.Load(
					areaId, 
					dungeonId, 
					difficulty, 
					fieldmapId,
				    delegate (TiledMapProjectData data) {
						_projectData = data;
					}));
			yield return StartCoroutine(DungeonUnit.Instance.LoadRoutine(jobId, DungeonLoader.Instance.rootTransformCharacter));
			// Must come after the load, because it walks the loader's gimmickObjects and reads the
			// start tile from its project data.
			this.InitializeLog(areaId, dungeonId, difficulty);

			// Reopens chests and hides monster icons whose events the log already marks as opened,
			// for example when the log survives into another load.
			UpdateGimmickStatus();

			SetStartPosition(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
            Initialize();
		}

		private void InitializeLog(int areaId, int dungeonId, Difficulty difficulty) {
			// The log is a singleton that outlives this load. Once it is initialized, its
			// position, chest contents and battles are kept, and nothing is re-rolled.
			if (_dungeonLog.initialized) {
				return;
			}
			_dungeonLog.Reset();

			var position = GetStartPosition();
			_dungeonLog.currentChipX = (int)position.x;
			_dungeonLog.currentChipY = (int)position.y;

			/// 宝箱はいくらかコモン
			/// :. ここでレートを決めておこう
			_dungeonLog.rewardUpRate = DungeonRewardSystem.LotteryRewardUpRate();

			// Common chests get random contents rolled per chest. They are marked non-rare with no
			// master-data index.
			foreach (var gimmick in DungeonLoader.Instance.gimmickObjects) {
				if (gimmick.chipId != DungeonChipId.GimmickTresureCommon) {
					continue;
				}
				var dropData = DungeonDropSystem.LotteryRandomTresure(areaId, dungeonId, difficulty);
				var dropLog = new DungeonItemDropLog();
				dropLog.chipX = gimmick.chipX;
				dropLog.chipY = gimmick.chipY;
				dropLog.rareDropItem = false;
				dropLog.dropItemIndex = -1;
				dropLog.dropItemType = dropData.itemType;
				dropLog.dungeonDropData = dropData;
				_dungeonLog.dropItems.Add(dropLog);
			}

			// Rare chests map their chip id to a category name. The name, together with
			// gimmickValue, selects a master-data entry, and that entry's index is stored. The
			// default branch's continue skips every other chip and moves on to the next gimmick.
			foreach (var gimmick in DungeonLoader.Instance.gimmickObjects) {

				var prize = string.Empty;
				switch (gimmick.chipId) {
					case DungeonChipId.GimmickTresureWeapon:	prize = "Weapon"; 	break;
					case DungeonChipId.GimmickTresureArmor:		prize = "Armor";	break;
					case DungeonChipId.GimmickTresureAccessory:	prize = "Accessory"; break;
					case DungeonChipId.GimmickTresureCoin:		prize = "Coin";		break;
					case DungeonChipId.GimmickTresureItem:		prize = "Consume"; 	break;
					case DungeonChipId.GimmickTresureMedal:		prize = "Medal";	break;
					default:
						continue;
				}
				var dropPrize = CalviVio.Singleton<MasterDataDungeon>.Instance.GetDungeonRareDropData(areaId, dungeonId, difficulty, prize, gimmick.gimmickValue);
				var dropData = DungeonDropSystem.CreateDungeonDropData(areaId, dungeonId, difficulty, gimmick.chipId, dropPrize.itemValue);

				/// 宝箱の中身は、ここで入れてしまおう
				var dropLog = new DungeonItemDropLog();
				dropLog.chipX = gimmick.chipX;
				dropLog.chipY = gimmick.chipY;
				dropLog.rareDropItem = true;
				dropLog.dropItemIndex = dropPrize.itemIndex;
				dropLog.dropItemType = dropData.itemType;
				dropLog.dungeonDropData = dropData;
				_dungeonLog.dropItems.Add(dropLog);
			}
			
			// Monsters and bosses get their battle entries built up front. The two create calls
			// take the position and area arguments in different orders.
			foreach (var gimmick in DungeonLoader.Instance.gimmickObjects) {
				if (gimmick.chipId == DungeonChipId.GimmickMonster) {
					/// 通常エリア
					var battleLog = DungeonEncountSystem.CreateMonsterBattleLog(
                        gimmick.chipId, gimmick.chipX, gimmick.chipY, 
                        areaId, dungeonId, difficulty);
                    _dungeonLog.battleLogs.Add(battleLog);
				} else if (gimmick.chipId == DungeonChipId.GimmickBoss) {
			        /// ボス
			        var battleLog = DungeonEncountSystem.CreateBossBattleLog(
                        gimmick.chipId, areaId, dungeonId, difficulty, gimmick.chipX, gimmick.chipY);
                    _dungeonLog.battleLogs.Add(battleLog);
				}
			}

			// Set last, so the flag is only raised after all three passes have filled the log.
			_dungeonLog.initialized = true;
		}

		/// <summary>
		/// Only gimmicks whose trace entry has isEventOpen are touched. Treasure switches to image
		/// index 1 and monster icons are hidden; other gimmick types are left as they are.
		/// </summary>
		private void UpdateGimmickStatus() {
			
			foreach (var gimmick in DungeonLoader.Instance.gimmickObjects) {
				var traceLog = _dungeonLog.GetDungeonTraceLog(gimmick.chipX, gimmick.chipY);
				if (!traceLog.isEventOpen) {
					continue;
				}
				switch (gimmick.gimmickType) {
				case DungeonGimmickType.Tresure:
					gimmick.SetImageIndex(1);
					break;
				case DungeonGimmickType.Monster:
					gimmick.imageIcon.gameObject.SetActive(false);
					break;
				}
			}
		}

		/// <summary>
		/// Marks the current chip as seen. It then walks every cell of the width × height grid and
		/// shows each minimap icon according to its own flag, skipping cells that have no minimap
		/// chip. Finally it shifts the minimap so the current chip lines up.
		/// </summary>
		private void UpdateMinimapProgress() {
			var traceLog = _dungeonLog.GetDungeonTraceLog(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
			traceLog.isMinimapOpen = true;

			// ミニマップ更新
			for (var i = 0; i < _projectData.width; i++) {
				for (var j = 0; j < _projectData.height; j++) {
					var minimapTraceLog = _dungeonLog.GetDungeonTraceLog(i, j);
					var chip = DungeonLoader.Instance.GetDungeonMinimapChip(i, j);
					if (chip != null) {
						chip.imageIcon.gameObject.SetActive(minimapTraceLog.isMinimapOpen);
					}
				}
			}

			// ミニマップオフセット更新
			var minimapOffsetPosition = GetMinimapOffsetPosition(DungeonLoader.Instance.minimapSize);
			var rootTransform = DungeonLoader.Instance.rootTransformMinimap;
			rootTransform.localPosition = minimapOffsetPosition;
		}

		/// <summary>
		/// Example: chip (3,2) with a minimap size of (32,32) gives (-96,64). X is negated so the
		/// minimap moves left as the player moves right. Y stays positive because chip rows count
		/// downward.
		/// </summary>
		public Vector3 GetMinimapOffsetPosition(Vector3 minimapSize) {
			var offsetPosition = Vector3.zero;
			offsetPosition.x = _dungeonLog.currentChipX * -minimapSize.x;
			offsetPosition.y = _dungeonLog.currentChipY * minimapSize.y;
			return offsetPosition;
		}

		/// <summary>
		/// Writes the coordinates to the log and snaps the map there directly, with no lerp.
		/// </summary>
		private void SetStartPosition(int chipX, int chipY) {
			_dungeonLog.currentChipX = chipX;
			_dungeonLog.currentChipY = chipY;

			var startPosition = GetChipPosition(chipX, chipY);
			var rootTransform = DungeonLoader.Instance.rootTransform;
			rootTransform.localPosition = startPosition;
		}

		/// <summary>
		/// ドラッグ操作（ダンジョンスクロール処理）.
		/// </summary>
		public void DragPosition(MapGestureData data) {
			if (_stateMachine.currentStateKey != State.Idle) {
				return;
			}

			if (data.dragDirection == InputDirection.None) {
				return;
			}
			var chip = DungeonLoader.Instance.GetDungeonChip(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
			// The drag direction is reversed before the chip's allowed exits are checked, because
			// dragging the map one way moves the player the other way.
			var reverseDirection = MapController.ReverseDirection(data.dragDirection);
			if (!chip.IsMoveDirection(reverseDirection)) {
				return;
			}
			// Each case keeps only the component along the move axis and clamps its sign, so the
			// map can follow the finger only toward the chosen exit. Example for Up: a drag y of
			// 300 gives 0, and a drag y of -300 gives -300.
			switch (reverseDirection) {
			case InputDirection.Up:
				// 左右には動かない
				this._scrollVector.x = 0;
				this._scrollVector.y = Mathf.Min(data.dragVector.y, 0);
				DungeonUnit.Instance.ChangeDirection(Direction.Up);
				break;
			case InputDirection.Down:
				// 左右には動かない
				this._scrollVector.x = 0;
				this._scrollVector.y = Mathf.Max(data.dragVector.y, 0);				
				DungeonUnit.Instance.ChangeDirection(Direction.Down);
				break;
			case InputDirection.Left:
				// 上下には動かない
				this._scrollVector.x = Mathf.Max(data.dragVector.x, 0);					
				DungeonUnit.Instance.ChangeDirection(Direction.Left);
				this._scrollVector.y = 0;				
				break;
			case InputDirection.Right:
				// 上下には動かない
				this._scrollVector.x = Mathf.Min(data.dragVector.x, 0);
				DungeonUnit.Instance.ChangeDirection(Direction.Right);
				this._scrollVector.y = 0;				
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// On release, the drag commits one step only if it went more than 256 units along its
		/// axis. Otherwise the offset is cleared and the map eases back.
		/// </summary>
		public void OnPointerUp(MapGestureData data) {
			if (_stateMachine.currentStateKey != State.Idle) {
				return;
			}
			if (data.dragDirection == InputDirection.None) {
				_scrollVector = Vector3.zero;
				return;
			}

			var reverseDirection = MapController.ReverseDirection(data.dragDirection);
			if (data.dragDirection == InputDirection.Up || data.dragDirection == InputDirection.Down) {
				// Example: a vertical offset of 300 requests a move, while 200 does not.
				if (256 < Mathf.Abs(_scrollVector.y)) {
					ChangePositionRequest(reverseDirection);
				}
			} else if (data.dragDirection == InputDirection.Left || data.dragDirection == InputDirection.Right) {
				if (256 < Mathf.Abs(_scrollVector.x)) {
					ChangePositionRequest(reverseDirection);
				}
			}

			_scrollVector = Vector3.zero;
		}

		/// <summary>
		/// Public, so it can also step the player without a drag. Up lowers Y and Down raises it,
		/// because rows count downward. The Move state then scrolls the map to the new chip.
		/// </summary>
		public void ChangePositionRequest(InputDirection direction) {
			if (_stateMachine.currentStateKey != State.Idle) {
				return;
			}

			Debug.Log("ChangePositionRequest : " + _stateMachine.currentStateKey);

			_scrollVector = Vector3.zero;
			
			var chip = DungeonLoader.Instance.GetDungeonChip(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
			if (chip.IsMoveDirection(direction)) {
				
				SoundManager.PlaySe(SeId.SE06_Footstep);
				_stateMachine.SetState(State.Move);
				
				switch (direction) {
				case InputDirection.Up:
					DungeonUnit.Instance.ChangeDirection(Direction.Up);
					_dungeonLog.currentChipY -= 1;
					break;
				case InputDirection.Right:
					DungeonUnit.Instance.ChangeDirection(Direction.Right);
					_dungeonLog.currentChipX += 1;
					break;
				case InputDirection.Down:
					DungeonUnit.Instance.ChangeDirection(Direction.Down);
					_dungeonLog.currentChipY += 1;
					break;
				case InputDirection.Left: 
					DungeonUnit.Instance.ChangeDirection(Direction.Left);
					_dungeonLog.currentChipX -= 1;
					break;
				}

				// The minimap is revealed as soon as the step is requested, before the scroll
				// finishes.
				UpdateMinimapProgress();
			}
		}

		private void ScrollDungeon() {
			// The target is the chip position plus any drag offset. Each call moves 20% of the
			// remaining distance.
			var position = this.GetChipPosition(this._dungeonLog.currentChipX, this._dungeonLog.currentChipY) + this._scrollVector;
			
			Transform rootTransform = DungeonLoader.Instance.rootTransform;
			rootTransform.localPosition = Vector3.Lerp(rootTransform.localPosition, position, 0.2f);
		}

		/// <summary>
		/// The result is built from the log's current chip coordinates at 640 units per chip, with
		/// x negated. Example: current chip (2,1) gives (-1280,640).
		/// </summary>
		public Vector3 GetChipPosition(int x, int y) {
			Vector3 position = Vector3.zero;
			position.x = _dungeonLog.currentChipX * -640;
			position.y = _dungeonLog.currentChipY * 640;
			return position;
		}

		/// <summary>
		/// Returns null while the map is more than 8 units from the current chip, for example
		/// mid-scroll. Otherwise it returns the loader's chip.
		/// </summary>
		public DungeonChip GetCurrentDungeonChip() {
			DungeonChip result = null;
			Vector3 position = GetChipPosition(_dungeonLog.currentChipX, _dungeonLog.currentChipY);

			
			Transform rootTransform = DungeonLoader.Instance.rootTransform;

			float distance = Vector3.Distance(rootTransform.localPosition, position);
			const float EPSILON = 8f;
			if (distance <= EPSILON) {
				result = DungeonLoader.Instance.GetDungeonChip(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
			}
			return result;
		}
		
		public DungeonGimmick GetCurrentDungeonGimmick() {
			return DungeonLoader.Instance.GetDungeonGimmick(_dungeonLog.currentChipX, _dungeonLog.currentChipY);
		}
		
		/// <summary>
		/// Like SetStartPosition, it snaps the map with no lerp, using the same 640-unit spacing
		/// written inline.
		/// </summary>
		public void SetCurrentPosition(int chipX, int chipY) {
			_dungeonLog.currentChipX = chipX;
			_dungeonLog.currentChipY = chipY;
			var rootTransform =DungeonLoader.Instance.rootTransform;
			rootTransform.localPosition = new Vector3(chipX * -640, chipY * 640, 0);
		}

		/// <summary>
		/// The gimmick layer is a flat row-major list. Example: width 10 and index 23 give chip
		/// (3,2). If the layer has no start tile, IndexOf returns -1, which gives (-1,0).
		/// </summary>
		public Vector3 GetStartPosition() {
			var startPosition = Vector3.zero;

			var projectData = DungeonLoader.Instance.projectData;
			var layerData = projectData.GetTiledMapLayerData("gimmick");
			var startIndex = layerData.data.IndexOf((int)DungeonChipId.GimmickStart);
			startPosition.x = startIndex % layerData.width;
			startPosition.y = startIndex / layerData.width;
			return startPosition;
		}

		/// <summary>
		/// Changes only the visual: a treasure gimmick on the current chip switches to image index
		/// 1. The log is not touched.
		/// </summary>
		public void OpenTresure() {
			Debug.Log("--- DungeonMap.OpenTresure ---");


			var gimmick = GetCurrentDungeonGimmick();
			if (gimmick != null) {
				Debug.Log(string.Format("■ Tresure... ChipID:{0} gimmickType:{1} gimmickValue:{2}",
					gimmick.chipId, gimmick.gimmickType, gimmick.gimmickValue));
				if (gimmick.gimmickType == DungeonGimmickType.Tresure) {
					gimmick.SetImageIndex(1);
				}
			}
		}
		
		
		/// <summary>
		/// メニュー画面へ戻る.
		/// </summary>
		public void OnTapMenuButton() {
			if (_stateMachine.currentStateKey != State.Idle) {
				return;
			}
			_onTapMenuButtonEvent();
		}


		

		/// <summary>
		/// Holds the machine in Event while the dialog is open, so all input is ignored. The close
		/// wrapper returns to Idle before calling onClose, so onClose may change the state again.
		/// </summary>
		public IEnumerator OpenDialogRoutine(string message, 
				Vector3? offsetPosition = null, 
				DialogPanel.Type dialogType = DialogPanel.Type.OK,
				Action<bool> onClose = null) {
			Action<bool> act = (bool isOK) => {
				this._stateMachine.SetState(State.Idle);
				if (onClose != null) {
					onClose(isOK);
				}
			};
			this._stateMachine.SetState(State.Event);
            yield return StartCoroutine(CalviVio.SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine(message, dialogType, DialogPanel.Size.Normal, offsetPosition, SeId.SE01_Decide, SeId.SE02_Cancel, act));
		}
	}
}
