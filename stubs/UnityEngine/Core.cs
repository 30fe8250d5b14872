// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, PlayerPrefs, Screen, Input, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0f, value); }
		}

		public static float deltaTime
		{
			get { return (1f / 60f) * s_TimeScale; }
		}

		public static float time
		{
			get { return (float)EngineRuntime.s_Time; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)EngineRuntime.s_UnscaledTime; }
		}

		public static int frameCount
		{
			get { return EngineRuntime.s_FrameCount; }
		}
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Debug
	{
		// A development build when the host says so (EngineRuntime.DevelopmentBuild).
		public static bool isDebugBuild
		{
			get { return EngineRuntime.DevelopmentBuild; }
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message, null);
		}

		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message, null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, null);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.ToString());
		}

		static void Write(LogType type, object message, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			switch (type)
			{
				case LogType.Log:
					Console.Out.WriteLine(text);
					break;
				case LogType.Warning:
					Console.Error.WriteLine("Warning: " + text);
					break;
				case LogType.Exception:
					Console.Error.WriteLine(stack ?? text);
					break;
				default:
					Console.Error.WriteLine("Error: " + text);
					break;
			}
			Application.RaiseLog(text, stack ?? "", type);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		Android = 11,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}

	public static class Application
	{
		internal static string s_PersistentDataPath = "";
		internal static string s_DataPath = "";

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stack, LogType type)
		{
			logMessageReceived?.Invoke(condition, stack, type);
		}

		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
		}

		public static string dataPath
		{
			get { return s_DataPath; }
		}

		public static string streamingAssetsPath
		{
			get { return s_DataPath + "/StreamingAssets"; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return EngineRuntime.SystemLanguage; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			EngineRuntime.OpenedUrls.Add(url);
		}
	}

	// Kept in persistentDataPath/playerprefs.txt: one "type<TAB>key<TAB>value" line per key.
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> s_Data;

		internal static void Unload()
		{
			s_Data = null;
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath ?? "", "playerprefs.txt"); }
		}

		static Dictionary<string, KeyValuePair<char, string>> Data
		{
			get
			{
				if (s_Data != null)
				{
					return s_Data;
				}
				s_Data = new Dictionary<string, KeyValuePair<char, string>>();
				string path = FilePath;
				if (!string.IsNullOrEmpty(Application.persistentDataPath) && File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3 && parts[0].Length == 1)
						{
							s_Data[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
						}
					}
				}
				return s_Data;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, char type, string value)
		{
			Data[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}

		static bool TryGet(string key, char type, out string value)
		{
			value = null;
			if (key != null && Data.TryGetValue(key, out KeyValuePair<char, string> v) && v.Key == type)
			{
				value = v.Value;
				return true;
			}
			return false;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue)
		{
			return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void Save()
		{
			if (string.IsNullOrEmpty(Application.persistentDataPath))
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> p in Data)
			{
				sb.Append(p.Value.Key).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }
		public static ScreenOrientation orientation { get; set; }

		static Screen()
		{
			ResetDefaults();
		}

		internal static void ResetDefaults()
		{
			width = 1080;
			height = 1920;
			dpi = 320f;
			orientation = ScreenOrientation.Portrait;
		}
	}

	// No device input: touches and keys arrive through the EventSystems interfaces instead.
	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
	}

	// ---- attributes ----

	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;
		internal Type m_Type1;
		internal Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}

		public AddComponentMenu(string menuName, int order)
		{
		}
	}
}
