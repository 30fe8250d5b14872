namespace PRIVEREL
{
	/// <summary>
	/// 状態異常のI/F.
	/// </summary>
	public interface IStatusAilment
	{
		/// 状態異常発生時.
		void Happened(CharacterBase character);
		/// Update時.
		bool Update(CharacterBase character, float deltaTime);
		/// 終了時.
		void Finished(CharacterBase character);

		/// スタート.
		void Start();
		/// ストップ.
		void Stop();
		/// リセット.
		void Reset(float start);
		/// リセット.
		void Reset(float start, float duration);

		/// 状態異常処理が終わったか.
		bool IsFinished();
	}
}
