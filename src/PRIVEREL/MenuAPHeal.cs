/*
 * Keeps a two-position slider, its label and the saved AP notification flag in step: Start sets
 * the slider from the flag, then every frame the slider position decides the label and rewrites
 * the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;
using PelteLor;

namespace PRIVEREL {
public class MenuAPHeal : MonoBehaviour {

	[SerializeField]
	private Slider  APHealSlider;				//AP回復通知オンオフのスライダー

	[SerializeField]
	private Text    APHealText;					//AP回復通知オンオフのテキスト

	
	// Use this for initialization
	void Start () {
		// APスライダー最新版から反映
		APHealSlider.value = Singleton<GameDataManager>.Instance.GameData.APLocalPushFlag ? 0 : 1;
	}
	
	// Update is called once per frame
	void Update () {
		
		// APスライダー
		if( APHealSlider.value == 0 )
		{
			// Slider at 0 means the flag is on; any other value, such as 1, turns it off.
			APHealText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8108, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current );
			Singleton<GameDataManager>.Instance.GameData.APLocalPushFlag = true;
		}
		else
		{
			APHealText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)8109, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current );
			Singleton<GameDataManager>.Instance.GameData.APLocalPushFlag = false;
		}
	}
}
}
