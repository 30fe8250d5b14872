namespace PRIVEREL
{
	/// <summary>
	/// エフェクトID.
	/// </summary>
	public enum EffectID
	{
		/// ヒット.
		Hit,
	}
}
