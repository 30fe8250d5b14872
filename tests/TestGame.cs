using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Host;
using PRIVEREL;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// One run of the game as the host does it, in a fresh persistent data folder, with the log
	/// kept. Reboot starts again on the same folder, as a second launch of the app.
	/// </summary>
	public sealed class TestGame : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "priverel-test-" + Guid.NewGuid().ToString("N"));
		public readonly List<string> Log = new List<string>();
		private readonly SystemLanguage _language;

		public TestGame(SystemLanguage language = SystemLanguage.Japanese)
		{
			_language = language;
			Application.logMessageReceived += OnLog;
		}

		public void Boot(string scene = null)
		{
			ForgetGameSingletons();
			EngineRuntime.SystemLanguage = _language;
			new GameHost().Boot(DataPath, scene);
		}

		/// <summary>
		/// Boots and runs until the Logo scene has started.
		/// </summary>
		public void BootToLogo()
		{
			Boot();
			RunUntil(() => UnityEngine.Object.FindObjectOfType<SceneLogo>() != null);
		}

		public void BootToTitle()
		{
			BootToLogo();
			RunUntil(() => UnityEngine.Object.FindObjectOfType<TitleMainPanel>() != null && !SceneChangerIsBusy());
		}

		public static bool SceneChangerIsBusy()
		{
			return (bool)typeof(SceneChanger).GetField("_changing", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SceneChanger.Instance);
		}

		public static bool IsLoaded(string scene)
		{
			return SceneManager.GetSceneByName(scene).isLoaded;
		}

		public void RunUntil(Func<bool> condition, float maxSeconds = 30f)
		{
			for (int frame = 0; frame < maxSeconds * 60f; frame++)
			{
				if (condition())
				{
					return;
				}
				EngineRuntime.Step();
			}
			Assert.Fail("condition not met within " + maxSeconds + " s");
		}

		/// <summary>
		/// The plain-class singletons (game data, master data, language) live for the process, as
		/// they do for an app launch; each test run starts without them.
		/// </summary>
		private static void ForgetGameSingletons()
		{
			foreach (Type type in typeof(SceneBase).Assembly.GetTypes())
			{
				Type baseType = type.BaseType;
				if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(CalviVio.Singleton<>) && !type.ContainsGenericParameters)
				{
					baseType.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				}
			}
			SceneChanger.AdditiveScenes.Clear();
		}

		private void OnLog(string condition, string stackTrace, LogType type)
		{
			Log.Add(type + ": " + condition);
		}

		public void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
