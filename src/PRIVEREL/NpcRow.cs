namespace PRIVEREL
{
	/// <summary>
	/// An NPC row: id and the file part of its skeleton bundle.
	/// </summary>
	public class NpcRow<T1, T2>
	{
		public T1 npcId;
		public T2 filename;

		public NpcRow(T1 npcId, T2 filename)
		{
			this.npcId = npcId;
			this.filename = filename;
		}
	}
}
