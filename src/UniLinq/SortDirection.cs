/*
 * Internal sort order: Ascending is 0 and Descending is 1.
 */
namespace UniLinq
{
	internal enum SortDirection
	{
		Ascending,
		Descending,
	}
}
