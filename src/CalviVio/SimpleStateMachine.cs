/// <summary>
/// シンプルな実装のステートマシンです.
/// </summary>

using System;
using System.Collections.Generic;


namespace CalviVio
{
	/// <summary>
	/// Simple state machine.
	/// 指定した初期化/更新/解放メソッドを処理するクラスです.
	/// </summary>
	public class SimpleStateMachine<T>
	{
		/// <summary>
		/// The state table.
		/// 各ステートの情報を保持するレコードです.
		/// </summary>
		private Dictionary<T, State> _stateTable = new Dictionary<T, State>();


		/// <summary>
		/// The current state.
		/// 現在のステート.
		/// </summary>
		private State _currentState = default(State);


		/// <summary>
		/// Not reset by Clear, so it keeps the last key after the table is emptied.
		/// </summary>
		private T _currentStateKey = default(T);


		public T currentStateKey { get { return this._currentStateKey; } }


		/// <summary>
		/// Initializes a new instance of the <see cref="CalviVio.SimpleStateMachine`1"/> class.
		/// コンストラクタです.
		/// </summary>
		public SimpleStateMachine() {}


		/// <summary>
		/// Add the specified key, onInitialize, onUpdate and onExit.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="onInitialize">On initialize.</param>
		/// <param name="onUpdate">On update.</param>
		/// <param name="onExit">On exit.</param>
		public void Add(T key, Action onInitialize = null, Action onUpdate = null, Action onExit = null)
		{
			// Dictionary.Add throws if the key was already added.
			this._stateTable.Add(key, new State(onInitialize, onUpdate, onExit));
		}


		/// <summary>
		/// Switchs the state.
		/// ステートを切り替えます.
		/// </summary>
		/// <param name="key">Key.</param>
		public void SetState(T key)
		{
			// The old state's exit runs before the new one initialises, even when setting the same
			// key again.
			if(this._currentState != null)
			{
				this._currentState.Exit();
			}

			this._currentStateKey = key;
			// Throws KeyNotFoundException for an unregistered key, after the old state has already
			// exited and the key has changed.
			this._currentState = this._stateTable[key];
			this._currentState.Initialize();
		}


		/// <summary>
		/// Update this instance.
		/// 更新メソッドです.
		/// </summary>
		public void Update()
		{
			// Does nothing until SetState has been called, and after Clear.
			if(this._currentState == null) return;

			this._currentState.Update();
		}


		public void Clear()
		{
			this._stateTable.Clear();
			// Clear drops the current state without calling its exit callback.
			this._currentState = null;
		}


		/// <summary>
		/// State.
		/// 各ステートの情報を保持する内部クラスです.
		/// 初期化/更新/解放メソッドを保持します.
		/// </summary>
		private class State
		{
			/// <summary>
			/// The onInitialize method.
			/// 初期化のメソッド.
			/// </summary>
			private readonly Action _onInitialize = () => { };


			/// <summary>
			/// The onUpdate method.
			/// 更新のメソッド.
			/// </summary>
			private readonly Action _onUpdate = () => { };


			/// <summary>
			/// The onExit method.
			/// 解放のメソッド.
			/// </summary>
			private readonly Action _onExit = () => { };


			/// <summary>
			/// Initializes a new instance of the <see cref="CalviVio.SimpleStateMachine`1+State"/> class.
			/// </summary>
			/// <param name="onInitialize">On initialize.</param>
			/// <param name="onUpdate">On update.</param>
			/// <param name="onExit">On exit.</param>
			public State(Action onInitialize = null, Action onUpdate = null, Action onExit = null)
			{
				// Null callbacks become no-ops so Initialize, Update and Exit never need null
				// checks.
				this._onInitialize = onInitialize ?? (() => { });
				this._onUpdate = onUpdate ?? (() => { });
				this._onExit = onExit ?? (() => { });
			}


			/// <summary>
			/// Initialize this instance.
			/// </summary>
			public void Initialize()
			{
				this._onInitialize();
			}

		
			/// <summary>
			/// Update this instance.
			/// </summary>
			public void Update()
			{
				this._onUpdate();
			}


			/// <summary>
			/// Exit this instance.
			/// </summary>
			public void Exit()
			{
				this._onExit();
			}
		}
	}
}
