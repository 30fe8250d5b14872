/*
 * Return button for the option panel: plays the cancel sound and asks PanelManager to show the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using PelteLor;

namespace PRIVEREL {
public class MenuOPtion : MonoBehaviour {

    //OptionからMenuに移動
    public void OnTapReturnButtonInAther() {
        //選択音
        SoundManager.PlaySe(SeId.SE02_Cancel);
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest("MainMenuObject");
    }
}
}
