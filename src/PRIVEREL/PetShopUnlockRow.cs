namespace PRIVEREL
{
	/// <summary>
	/// A pet-shop unlock row: the arena rank it stands for and the arena wins it needs.
	/// </summary>
	public class PetShopUnlockRow<T1, T2>
	{
		public T2 needWinCount;

		public PetShopUnlockRow(T1 rank, T2 needWinCount)
		{
			this.needWinCount = needWinCount;
		}
	}
}
