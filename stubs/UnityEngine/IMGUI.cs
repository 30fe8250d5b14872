// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that draws nothing but records texts and presses buttons.
using System;

namespace UnityEngine
{
	public enum ImagePosition
	{
		ImageLeft = 0,
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;
		public TextAnchor alignment;
		public ImagePosition imagePosition;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
			{
				fontSize = other.fontSize;
				fixedWidth = other.fixedWidth;
				fixedHeight = other.fixedHeight;
				alignment = other.alignment;
				imagePosition = other.imagePosition;
			}
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle();
		public GUIStyle horizontalScrollbarThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	public static class GUI
	{
		static GUISkin s_Skin;

		public static Color color { get; set; } = Color.white;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
				{
					s_Skin = ScriptableObject.CreateInstance<GUISkin>();
				}
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		internal static void ResetStatics()
		{
			s_Skin = null;
			color = Color.white;
		}

		// Every text shown is recorded for the host; a button is pressed when the host named it.
		internal static void Show(string text)
		{
			if (text != null)
			{
				EngineRuntime.GuiLabels.Add(text);
			}
		}

		internal static bool Press(string text)
		{
			Show(text);
			if (text == null || EngineRuntime.PressedGuiButton != text)
			{
				return false;
			}
			EngineRuntime.PressedGuiButton = null;
			return true;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Show(text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Press(text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Press(text);
		}

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			// The text comes back unchanged because no typing is simulated, while Unity returns
			// the string as the user edited it.
			return text;
		}

		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return text;
		}

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Press(text) ? !value : value;
		}

		// Each cell is a button: the one pressed becomes the selection.
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				if (GUI.Press(texts[i]))
				{
					result = i;
				}
			}
			return result;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			// The value is returned as given and never moves, since no dragging is simulated,
			// unlike Unity's slider, which follows the user's input.
			return value;
		}

		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Show(text);
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Show(text);
		}

		public static void EndVertical()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			// The position is returned unchanged because nothing is ever scrolled, whereas Unity
			// returns the position after the user's scrolling.
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}
}
