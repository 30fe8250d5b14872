/*
 * A collapsible FAQ entry: setUp stores the title, answer and answer length, and each tap toggles
 * between closed and open, sizing the layout element and answer panel from an estimated line
 * count.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL {
public class MenuFAQButton : MonoBehaviour {

	enum FileStateFlag{
		Close,			//閉じた状態
		Close_move,		//閉じるのモーション中
		Open,			//開いている状態
		Open_move,		//開くのモーション中
	}

	[SerializeField] int AnserRng;					//回答の文字数
	[SerializeField] Text _FAQTitleText;			//タイトルのテキスト
	[SerializeField] Text _FAQAnsText;				//回答のテキスト

	[SerializeField] GameObject FAQAnsPanel;		//回答パネルのオブジェクト
	[SerializeField] RectTransform PanelRect;		//回答パネルのレクト
	[SerializeField] LayoutElement ButtonLE;		//タイトルボタンのレイアウトエレメント
	[SerializeField] public SpriteRenderer Panel_SpriteRender;	//パネルのスプライトレンダラー

	private FileStateFlag FileState = FileStateFlag.Close;

	public int AnserHeight = 50;


	public void setUp(string Title, string Ans){
		_FAQTitleText.text = Title;
		if(Ans != null){
			_FAQAnsText.text = Ans;
			AnserRng = Ans.Length;

		}
	}

	/// <summary>
	/// Fills any layout references left empty in the inspector from this object or from the answer
	/// panel.
	/// </summary>
	public void Start() {
		if(PanelRect == null){
			PanelRect = FAQAnsPanel.GetComponent<RectTransform>();
		}
		if(ButtonLE == null){
			ButtonLE = gameObject.GetComponent<LayoutElement>();
		}
		if(Panel_SpriteRender == null){
			Panel_SpriteRender = gameObject.GetComponent<SpriteRenderer>();
		}
	}

	public void FAQButtonON(){
		SoundManager.PlaySe(SeId.SE01_Decide);
		if(FileState == FileStateFlag.Close){
			FileState = FileStateFlag.Open;
			//文字数計算・文字の入ったレクトの設定・エレメントの設定
			ButtonLE.preferredHeight = 250+ (AnserHeight * LineSizeSet(AnserRng));
			PanelRect.sizeDelta = new Vector2(542f,100+ (AnserHeight * LineSizeSet(AnserRng)));

		} else if(FileState == FileStateFlag.Open){
			FileState = FileStateFlag.Close;
			ButtonLE.preferredHeight = 150;
			PanelRect.sizeDelta = new Vector2(0,0);
		}
	}

	/// <summary>
	/// Estimates wrapped lines as length over characters per line plus one: 23 per line for
	/// English, 14 for any other language; an empty answer still counts as one line.
	/// </summary>
	int LineSizeSet(int anseRng)
	{
		int returnrng = 0;
		LanguageColumnId lan = (LanguageColumnId)Singleton<LanguageManager>.Instance.Current;
		switch(lan)
		{

		case LanguageColumnId.English:
			returnrng= anseRng / 23 +1; //英語
			break;

		default:
			returnrng= anseRng / 14 +1; //日本語
			break;

		}

		return returnrng;
	}
}
}
