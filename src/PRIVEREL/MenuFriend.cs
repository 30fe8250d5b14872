/*
 * Share buttons that each play a sound and ask, in a localized Yes/No dialog, whether to open an
 * external app or site; the URL opens only if the player confirms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL {

public class MenuFriend : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
		//FriendからSNSに移動
		public void OnTapLineButton()//line
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			OpenSiteDialog( Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8216, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current ), "line://msg/" );
		}
		
		public void OnTapTwitterButton()//twitter
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			OpenSiteDialog( Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8215, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current ), "https://twitter.com/" );
		}
		
		public void OnTapFaceBooksButton()//face
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			OpenSiteDialog( Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8218, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current ), "https://ja-jp.facebook.com/" );
		}
		
		public void OnTapMailerButton()//mail
		{
			SoundManager.PlaySe(SeId.SE01_Decide);
			OpenSiteDialog( Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8217, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current ), "mailto:" );
		}
		
		//MainMenuへ戻る
		public void OnTapReturnButtonInAther()
		{
			//選択音
			SoundManager.PlaySe(SeId.SE02_Cancel);
			// Same return route as the other menu panels: cancel sound, then switch to the main
			// menu object.
			SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("MainMenuObject");
		}

	/// <summary>
	/// Binds the URL into a callback so the dialog routine only has to report yes or no; the
	/// default type here is YesNo, unlike the routine's OK default.
	/// </summary>
	private void OpenSiteDialog(string message, string url, DialogPanel.Type dialogType = DialogPanel.Type.YesNo)
	{
		System.Action<bool> callback = isOk =>
		{
			if(isOk)
			{
				Application.OpenURL(url);
			}
		};
		StartCoroutine(OpensiteDialogRoutine(message, url, dialogType, callback));
	}

	private IEnumerator OpensiteDialogRoutine(string message, string url, DialogPanel.Type dialogType = DialogPanel.Type.OK, System.Action<bool> onClose = null)
	{

		// Wraps onClose in a null check, so the dialog is handed an action even when the caller
		// passes none.
		System.Action<bool> act = isOK => {
			if(onClose != null)
			{
				onClose(isOK);
			}
		};

		// Yielding on the inner coroutine keeps this routine running until SimpleDialog's routine
		// ends.
		yield return StartCoroutine
		(
			SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
			(
				message
				, dialogType
				, DialogPanel.Size.Normal
				, null
				, SeId.SE01_Decide, SeId.SE02_Cancel, act
			)
		);
	}
	}
}
