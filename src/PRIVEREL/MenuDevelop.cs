/*
 * Handlers for the developer page buttons: a store button that opens the item store or shows an OK
 * dialog, and buttons that ask PanelManager to switch panels by object name with a decide or
 * cancel sound.
 */
using System;
using UnityEngine;
using CalviVio;

namespace PRIVEREL {
public class MenuDevelop : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	//課金ボタン
	public void OnTapStoreButton()
	{
			// The store opens only once ItemStoreManager's IsFinished returns true; otherwise the
			// player gets a localized OK dialog, started as a coroutine on this component.
			if(SingletonMonoBehaviour<MideVan.ItemStoreManager>.Instance.IsFinished()) {
				SingletonMonoBehaviour<MideVan.ItemStoreManager>.Instance.OpenStore();
			} else {
				string message = Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage( TextId.CommonNotPlatform );
				StartCoroutine
				(
					SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine
					(
						message
						, DialogPanel.Type.OK
						, DialogPanel.Size.Normal
						, null
						, SeId.SE01_Decide, SeId.SE02_Cancel, null
					)
				);
			}
	}


	//MainMenuへ戻る
	public void OnTapReturnButtonInAther()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE02_Cancel);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("MainMenuObject");
	}



	//QAの法規制ボタン
	public void OnTapLawButtonInDevelop()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("LawObject");
	}

	//QAの開発者ページへ
	public void OnTapDevelopButtonInLaw()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE02_Cancel);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("DevelopObject");
	}
}
}
