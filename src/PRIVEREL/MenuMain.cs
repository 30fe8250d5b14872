/*
 * Main menu button handlers: most switch panels through PanelManager by object name with a decide
 * sound, the home button changes scene with a black fade, and the policy button opens an external
 * page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviVio;

namespace PRIVEREL {
public class MenuMain : SingletonMonoBehaviour<MenuMain> {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	//MenuからFAQに移動
	public void OnTapFAQButtonInMenu()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("FAQObject");
	}
	
	//Home
	public void OnTapHomeButtonInMenu()
	{
		SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest(SceneId.Home, FadeId.Black);
	}
	
	//MenuからOptionに移動
	public void OnTapOptionButtonInMenu()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("OptionObject");
		// Load copies the stored volumes into MenuSound's sliders; without it, MenuSound's Update
		// would push whatever the sliders hold into the volume settings.
		SingletonMonoBehaviour<MenuSound>.Instance.Load ();
	}
	
	//MenuからFriendに移動
	public void OnTapFriendButtonInMenu()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("FriendObject");
	}

	//規約ページ
	public void OnTapPolicyButtonInMenu()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		// Opens the terms page outside the app through Application.OpenURL rather than switching
		// panels.
		Application.OpenURL("http://www.evvitec.example/kiyaku");
	}

	//QAページ
	public void OnTapDevelopButtonInMenu()
	{
		//選択音
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("DevelopObject");
	}
	
	//アチーブメントディスプレイ
	public void OnTapAchivementButtonInMenu()
	{
		SoundManager.PlaySe(SeId.SE01_Decide);
		SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("AchivementDisp");
	}

}
}
