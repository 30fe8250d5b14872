/*
 * A singleton component that forwards item store requests to AppC. It opens the store view,
 * reports whether AppC has finished, and reads or sets item counts by group ID.
 */
using UnityEngine;
using MideVan;
using CalviVio;

namespace MideVan
{
	public class ItemStoreManager : CalviVio.SingletonMonoBehaviour<ItemStoreManager>
	{
		public void AwakeSingleton ()
		{
			Debug.Log("ItemStoreManager AwakeSingleton");
			// Keeps this object alive across scene loads.
			GameObject.DontDestroyOnLoad(gameObject);
		}

		public void OpenStore ()
		{
			Debug.Log("ItemStoreManager OpenStore");

			// In the Windows or macOS editor, it logs a warning that the item store cannot be
			// checked in the editor, and returns without opening the store.
			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.WindowsEditor )
			{
				Debug.LogWarning("UnityEditor上でアイテムストアの確認はできません");
				return;
			}

			AppC.ItemStore.OpenItemStoreView();
		}

		public bool IsFinished ()
		{
			return AppC.IsFinished();
		}

		public int GetItemCountFromGroupID (string groupID)
		{
			return AppC.ItemStore.GetItemCount(groupID);
		}

		public void SetItemCountFromGroupID (string groupID, int amount)
		{
			AppC.ItemStore.SetItemCount(groupID, amount);
		}
	}
}
