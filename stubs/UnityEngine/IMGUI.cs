// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that draws nothing but records texts and presses buttons.
using System;

namespace UnityEngine
{
	public enum ImagePosition
	{
		ImageLeft = 0,
		ImageAbove = 1,
		ImageOnly = 2,
		TextOnly = 3,
	}

	public sealed class GUIStyle
	{
		public string name = "";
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
				name = other.name;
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
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle textField = new GUIStyle { name = "textfield" };
		public GUIStyle textArea = new GUIStyle { name = "textarea" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle toggle = new GUIStyle { name = "toggle" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle horizontalScrollbar = new GUIStyle { name = "horizontalscrollbar" };
		public GUIStyle horizontalScrollbarThumb = new GUIStyle { name = "horizontalscrollbarthumb" };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle verticalScrollbarThumb = new GUIStyle { name = "verticalscrollbarthumb" };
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

		public static void Label(Rect position, string text)
		{
			Show(text);
		}

		public static bool Button(Rect position, string text)
		{
			return Press(text);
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
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Show(text);
		}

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

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return text;
		}

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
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
			return value;
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Show(text);
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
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
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}
}
