namespace PRIVEREL
{
	/// <summary>
	/// ポップアップの種類.
	/// </summary>
	public enum PopUpType
	{
		/// <summary>
		/// Kind of number shown in a popup.
		/// </summary>
		Damage,
		HealHp,
		HealBp,
	}
}
