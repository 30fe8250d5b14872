// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
namespace PRIVEREL
{
	public static class LotteryUtility
	{
		public static int GetRandomIndex(int[] rates)
		{
			throw new System.NotImplementedException();
		}
	}
}
