// Stand-in for the AppC item store SDK (a billing service, not rebuilt). It answers unpaid: every item
// count is 0 until set, and only a test's own call sets one (the game's own decrement after granting
// stays as written). The store is not set up on this machine unless a test sets it up; the store view
// opens nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppC
{
	private static string _inquiryKey;

	/// <summary>
	/// Whether the store has been set up; only a test sets this.
	/// </summary>
	public static bool SetUp { get; set; }

	public static bool IsFinished()
	{
		return SetUp;
	}

	public static string GetInquiryKey()
	{
		return _inquiryKey ?? (_inquiryKey = Guid.NewGuid().ToString("N"));
	}

	public static class ItemStore
	{
		private static readonly Dictionary<string, int> Counts = new Dictionary<string, int>();

		public static void OpenItemStoreView()
		{
			Debug.Log("AppC: item store view opened (it shows nothing here)");
		}

		public static int GetItemCount(string groupId)
		{
			int count;
			return Counts.TryGetValue(groupId, out count) ? count : 0;
		}

		public static void SetItemCount(string groupId, int count)
		{
			Counts[groupId] = count;
		}
	}
}
