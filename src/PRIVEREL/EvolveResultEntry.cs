namespace PRIVEREL
{
	/// <summary>
	/// A row of the evolve result table: whether the code is an error, the code and its message.
	/// </summary>
	public class EvolveResultEntry<T1, T2, T3>
	{
		public T1 isError;
		public T2 code;
		public T3 text;

		public EvolveResultEntry(T1 isError, T2 code, T3 text)
		{
			this.isError = isError;
			this.code = code;
			this.text = text;
		}
	}
}
