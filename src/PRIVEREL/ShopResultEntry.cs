namespace PRIVEREL
{
	/// <summary>
	/// A row of a shop action's result table: whether the code means success, the code and its message.
	/// </summary>
	public class ShopResultEntry<T1, T2, T3>
	{
		public T1 success;
		public T2 code;
		public T3 text;

		public ShopResultEntry(T1 success, T2 code, T3 text)
		{
			this.success = success;
			this.code = code;
			this.text = text;
		}
	}
}
