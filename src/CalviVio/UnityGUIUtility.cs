// ============================================================================
/// <summary>
/// ユーティリティクラス.
/// OnGuiで生成できるUIのラッパークラスです
/// </summary>
// ============================================================================
using System.Collections.Generic;
using UnityEngine;


namespace CalviVio
{
	/// <summary>
	/// Static helpers around IMGUI layout calls. Each drawing method copies a skin style through
	/// CreateGUIStyle, then calls the matching GUILayout control, so they are meant to be called
	/// from OnGUI.
	/// </summary>
	public class UnityGUIUtility
	{
		/*===========================
			パブリック変数
		===========================*/
		public const int FontSizeXL = 64;
		/// <summary>
		/// Pixel sizes for GUIStyle.fontSize, and FontSize is the default for the drawing methods.
		/// </summary>
		public const int FontSizeL = 40;
		public const int FontSize = 28;
		public const int FontSizeS = 20;
		public const int FontSizeXS = 12;
		
		
		/// <summary>
		/// スクリーン幅の取得
		/// </summary>
		/// <returns>The width.</returns>
		/// <param name="rate">Rate.</param>
		public static float GetScreenWidth(float rate)
		{
			// rate is a fraction of the screen width: 0.5 on a screen 1080 pixels wide gives 540.
			return Screen.width * rate;
		}
		
		
		/// <summary>
		/// スクリーン高さの取得
		/// </summary>
		/// <returns>The height.</returns>
		/// <param name="rate">Rate.</param>
		public static float GetScreenHeight(float rate)
		{
			return Screen.height * rate;
		}
		
		
		/// <summary>
		/// コントローラー色情報の変更
		/// </summary>
		/// <param name="color">Color.</param>
		public static void SetColor(Color color)
		{
			// GUI.color tints everything drawn after it until it is set again.
			GUI.color = color;
		}


		/*===========================
			スタイルの取得
		===========================*/
		/// <summary>
		/// GUIStyleの変更処理を一つにまとめました
		/// </summary>
		public static GUIStyle CreateGUIStyle(GUIStyle skin, int fontSize = FontSize, float width = 0.0f, float height = 0.0f)
		{
			// The copy keeps size changes off the shared skin style.
			GUIStyle style = new GUIStyle(skin);

			// Zero keeps the skin value for each of the three settings. Width and height are
			// screen fractions, so a width of 0.25 on an 800-pixel screen fixes the width at 200.
			if(fontSize != 0)
			{
				style.fontSize = fontSize;
			}
			if(width != 0.0f)
			{
				style.fixedWidth = GetScreenWidth(width);
			}
			if(height != 0.0f)
			{
				style.fixedHeight = GetScreenHeight(height);
			}
			
			return style;
		}


		/*===========================
			Labelの描画
		===========================*/
		/// <summary>
		/// ラベル描写
		/// </summary>
		/// <returns>The label.</returns>
		/// <param name="text">Text.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static void DrawLabel(string text, int fontSize = FontSize, float width = 0.0f , float height = 0.0f)
		{
			GUIStyle labelStyle = CreateGUIStyle(GUI.skin.label, fontSize, width, height);
			GUILayout.Label(text, labelStyle);
		}

		
		/// <summary>
		/// int型テキストボックスの描画
		/// </summary>
		/// <param name="inputValue">Input value.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static int DrawIntField(int inputValue, int fontSize = FontSize, float width = 0.0f , float height = 0.0f)
		{
			GUIStyle textStyle = CreateGUIStyle(GUI.skin.button, fontSize, width, height);
			
			int newIntValue = 0;
			
			// The field shows the current value and returns whatever text it holds this frame.
			string newStr = GUILayout.TextField(inputValue.ToString(), textStyle);
			
			// Input that does not parse, such as "12a", returns the previous value, so on the next
			// frame the field shows the last valid number again.
			if(int.TryParse(newStr, out newIntValue))
			{
				return newIntValue;
			}
			else
			{
				return inputValue;
			}
		}
		
		
		/// <summary>
		/// float型テキストボックスの描画
		/// </summary>
		/// <param name="number">Number.</param>
		/// <param name="defaultNumber">Default number.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static float DrawFloatField(float number, float defaultNumber, int fontSize = FontSize, float width = 0.0f , float height = 0.0f)
		{
			float newNumber = defaultNumber;
			
			// An empty field comes back as "0.0" through DrawTextField, and that parses to 0.
			string tempString = DrawTextField(number.ToString(), "0.0", fontSize, width, height);
			
			// Text that cannot be parsed returns defaultNumber, not the number that was shown.
			if(float.TryParse(tempString, out newNumber))
			{
				return newNumber;
			}
			else
			{
				return defaultNumber;
			}
		}
		
		
		/// <summary>
		/// テキストボックスの描画
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="defaultText">Default text.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static string DrawTextField(string text, string defaultText, int fontSize = FontSize, float width = 0.0f , float height = 0.0f)
		{
			GUIStyle textStyle = CreateGUIStyle(GUI.skin.button, fontSize, width, height);
			
			string newText = GUILayout.TextField(text, textStyle);
			
			// An emptied field returns defaultText, so the caller's string is never empty unless
			// defaultText is.
			return string.IsNullOrEmpty(newText)?defaultText:newText;
		}
		
		
		/// <summary>
		/// テキストエリアの描画
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="defaultText">Default text.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static string DrawTextArea(string text, string defaultText, int fontSize = FontSize, float width = 0.0f , float height = 0.0f)
		{
			GUIStyle textStyle = CreateGUIStyle(GUI.skin.textArea, fontSize, width, height);
			
			string newText = GUILayout.TextArea(text, textStyle);
			
			return string.IsNullOrEmpty(newText)?defaultText:newText;
		}


		/*===========================
			Buttonの描画
		===========================*/
		/// <summary>
		/// ボタン描写
		/// </summary>
		/// <returns><c>true</c>, if button was drawn, <c>false</c> otherwise.</returns>
		/// <param name="text">Text.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="style">Style.</param>
		public static bool DrawButton(string text, int fontSize = FontSize, float width = 0.0f , float height = 0.1f, GUIStyle style = null)
		{
			// The default height of 0.1 makes buttons one tenth of the screen height.
			style = style != null? style : GUI.skin.button;
			
			GUIStyle buttonStyle = CreateGUIStyle(style, fontSize, width, height);
			return GUILayout.Button(text, buttonStyle);
		}

		
		/// <summary>
		/// セレクターグリッドの描写
		/// </summary>
		/// <param name="select">Select.</param>
		/// <param name="list">List.</param>
		/// <param name="xCount">X count.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="width">Width.</param>
		public static int DrawSelectionGrid(int select, List<string> list, int xCount = 1, int fontSize = FontSize, float width = 0.0f)
		{
			// No height is passed, so only the width and font size change. The list is copied into
			// an array for the call.
			GUIStyle selectionGridStyle = CreateGUIStyle(GUI.skin.button, fontSize, width);
			return GUILayout.SelectionGrid(select, list.ToArray(), xCount, selectionGridStyle);
		}

		
		/*===========================
			Groupの描画
		===========================*/
		/// <summary>
		/// 縦方向のグループ開始
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static void BeginVertical(string title = "", float width = 0.0f, float height = 0.0f)
		{
			// A titled group uses the window style and an untitled one uses the box style. A font
			// size of 0 leaves the skin font alone.
			GUIStyle style = GUI.skin.window;
			if(title == string.Empty)
			{
				style = GUI.skin.box;
			}
			GUIStyle groupStyle = CreateGUIStyle(style, 0, width, height);
			GUILayout.BeginVertical(title, groupStyle);
		}

		
		/// <summary>
		/// 縦方向のグループ終了
		/// </summary>
		public static void EndVertical()
		{
			// Closes the group opened by BeginVertical, and calls must be paired.
			GUILayout.EndVertical();
		}
		
		
		/// <summary>
		/// 横方向のグループ開始
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static void BeginHorizontal(string title = "", float width = 0.0f, float height = 0.0f)
		{
			GUIStyle style = GUI.skin.window;
			if(title == string.Empty)
			{
				style = GUI.skin.box;
			}
			
			GUIStyle groupStyle = CreateGUIStyle(style, 0, width, height);
			GUILayout.BeginHorizontal(title, groupStyle);
		}
		
		
		/// <summary>
		/// 横書き方向のグループ終了
		/// </summary>
		public static void EndHorizontal()
		{
			GUILayout.EndHorizontal();
		}
		
		
		/*===========================
			Toggle関数の描画
		===========================*/
		public static bool DrawToggle(bool isCheck, string text, int fontSize = FontSize, float width = 0.0f, float height = 0.1f)
		{
			// These writes change the shared skin toggle style itself, so they affect every toggle
			// drawn afterwards. Zeroing the fixed sizes leaves CreateGUIStyle's width and height
			// as the only fixed sizes.
			GUI.skin.toggle.alignment = TextAnchor.MiddleLeft;
			GUI.skin.toggle.imagePosition = ImagePosition.ImageLeft;
			GUI.skin.toggle.fixedWidth = 0.0f;
			GUI.skin.toggle.fixedHeight = 0.0f;
			GUIStyle toggleStyle = CreateGUIStyle(GUI.skin.toggle, fontSize, width, height);
			
			return GUILayout.Toggle(isCheck, text, toggleStyle);
		}


		/*===========================
			ScrollView
		===========================*/
		public static Vector2 beginScrollView(Vector2 scroll, float barSize = 0.05f)
		{
			// Scrollbar sizes are also written to the shared skin. With barSize 0.05 on a
			// 1080×1920 screen, the vertical bar is 54 pixels wide and the horizontal bar 96
			// pixels tall.
			GUI.skin.verticalScrollbar.fixedWidth = GetScreenWidth(barSize);
			GUI.skin.verticalScrollbarThumb.fixedWidth = GetScreenWidth(barSize);
			
			GUI.skin.horizontalScrollbar.fixedHeight = GetScreenHeight(barSize);
			GUI.skin.horizontalScrollbarThumb.fixedHeight = GetScreenHeight(barSize);
			
			// Returns the new scroll position. The caller stores it, passes it back on the next
			// frame and closes the view with EndScrollView.
			return GUILayout.BeginScrollView(scroll);
		}
		
		
		public static void EndScrollView()
		{
			GUILayout.EndScrollView();
		}
		
		
		/*===========================
			Slider
		===========================*/
		public static float DrawSliderBar(float val, float min, float max, float width = 0.0f, float height = 0.1f)
		{
			// The height fraction sets the track and thumb height on the shared skin, and the
			// thumb width is fixed at a tenth of the screen width.
			GUI.skin.horizontalSlider.fixedHeight =  GetScreenHeight(height);
			GUI.skin.horizontalSliderThumb.fixedWidth = GetScreenWidth(0.1f);
			GUI.skin.horizontalSliderThumb.fixedHeight =  GetScreenHeight(height);

			// Returns val as moved by the user, held between min and max.
			return GUILayout.HorizontalSlider(val, min, max);
		}
	}
}
