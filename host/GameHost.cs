using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalviVio;
using PRIVEREL;

namespace Host
{
	/// <summary>
	/// Does Unity's part for one run: paths, packed resources, the scene table, the first scene,
	/// then frames and input on command.
	/// </summary>
	public class GameHost
	{
		/// <summary>
		/// The Assets folder of the checkout (Unity's Application.dataPath).
		/// </summary>
		public static string FindAssetsPath()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "MasterData")))
					{
						return Path.Combine(dir.FullName, "Assets");
					}
				}
			}
			throw new DirectoryNotFoundException("Assets/MasterData not found above " + AppContext.BaseDirectory);
		}

		public void Boot(string persistentDataPath, string scene = null, int randomSeed = 0)
		{
			EngineRuntime.Reset(persistentDataPath, FindAssetsPath(), randomSeed);
			SceneTable.Install();
			PackResources();
			if (scene == null)
			{
				SceneManager.LoadScene("AppBoot");
			}
			else
			{
				SceneManager.LoadScene(scene);
				SceneManager.LoadScene("Resident", LoadSceneMode.Additive);
			}
			EngineRuntime.Step();
			if (scene != null)
			{
				SingletonMonoBehaviour<SceneChanger>.Instance.StartCoroutine(LanguageAsAtBoot());
			}
		}

		/// <summary>
		/// What boot sets up in Resident besides its objects: the device language's asset
		/// variants and texts (SceneAppBoot.Start).
		/// </summary>
		private static IEnumerator LanguageAsAtBoot()
		{
			int lang = Singleton<GameDataManager>.Instance.GetDeviceLanguage();
			SingletonMonoBehaviour<AssetLoader>.Instance.SetVariants(Singleton<LanguageManager>.Instance.GetLanguageVariants(lang));
			yield return Singleton<LanguageManager>.Instance.Init(lang, SingletonMonoBehaviour<SceneChanger>.Instance);
		}

		/// <summary>
		/// As Unity's editor does: every plain master book in Assets/MasterData and every story
		/// script in Assets/Adventure becomes an encrypted TextAsset under Assets/Resources; the
		/// Tiled maps of Assets/DungeonMap go plain to Resources/DungeonMap. The build date file
		/// (written relative to the project folder, the editor's working folder) and the list of
		/// the bundles the scene table serves go to their Resources folders.
		/// </summary>
		public static void PackResources()
		{
			string workingFolder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.dataPath));
			try
			{
				BuildDateGenerator.GenerateBuildDataFile();
			}
			finally
			{
				Directory.SetCurrentDirectory(workingFolder);
			}
			LocalFileSystem.SaveToAssetDatabase(AssetBundleListUtility.ResourcesDirectory.Substring("Assets/".Length) + "/assetlist.json", SceneTable.AssetList());
			foreach (string folder in new[] { "MasterData", "Adventure" })
			{
				foreach (string path in Directory.GetFiles(Path.Combine(Application.dataPath, folder), "*.json"))
				{
					LocalFileSystem.SaveToAssetDatabase("Resources/" + Path.GetFileNameWithoutExtension(path) + ".bytes", File.ReadAllText(path), true);
				}
			}
			foreach (string path in Directory.GetFiles(Path.Combine(Application.dataPath, "DungeonMap"), "*.json"))
			{
				LocalFileSystem.SaveToAssetDatabase("Resources/DungeonMap/" + Path.GetFileName(path), File.ReadAllText(path));
			}
		}

		public void Execute(string line)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			switch (words[0])
			{
				case "wait":
					EngineRuntime.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "call":
					object result = Call(words[1], words[2], words.Skip(3).ToArray());
					if (result != null)
					{
						Console.WriteLine("= " + result);
					}
					break;
				case "tap":
					Tap(words[1]);
					break;
				case "drag":
					Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
					break;
				case "gui":
					EngineRuntime.PressedGuiButton = line.Substring(line.IndexOf("gui", StringComparison.Ordinal) + 3).Trim();
					EngineRuntime.Step();
					break;
				case "show":
					Show().ForEach(Console.WriteLine);
					break;
				default:
					throw new ArgumentException("unknown command: " + words[0]);
			}
		}

		/// <summary>
		/// Calls a public method on the active component of that type, as a wired Button would
		/// (with no argument or one), then runs a frame.
		/// </summary>
		public object Call(string typeName, string methodName, params string[] args)
		{
			if (args.Length > 1)
			{
				throw new ArgumentException("a wired Button passes no argument or one");
			}
			Component component = Find(typeName);
			MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
			object result = method.Invoke(component, values);
			EngineRuntime.Step();
			return result;
		}

		public void Tap(string typeName)
		{
			Component component = Find(typeName);
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = component.transform.position;
			foreach (IPointerClickHandler handler in component.GetComponents<IPointerClickHandler>())
			{
				handler.OnPointerClick(data);
			}
			EngineRuntime.Step();
		}

		/// <summary>
		/// Pointer down, a drag over a few frames, pointer up, with the given screen deltas.
		/// </summary>
		public void Drag(string typeName, float dx, float dy)
		{
			const int steps = 5;
			Component component = Find(typeName);
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = component.transform.position;
			data.pressPosition = data.position;
			component.GetComponents<IPointerDownHandler>().ToList().ForEach(x => x.OnPointerDown(data));
			EngineRuntime.Step();
			for (int i = 0; i < steps; i++)
			{
				data.delta = new Vector2(dx / steps, dy / steps);
				data.position += data.delta;
				component.GetComponents<IDragHandler>().ToList().ForEach(x => x.OnDrag(data));
				EngineRuntime.Step();
			}
			component.GetComponents<IPointerUpHandler>().ToList().ForEach(x => x.OnPointerUp(data));
			EngineRuntime.Step();
		}

		/// <summary>
		/// Every active Text with its text, in hierarchy (drawing) order, then the IMGUI labels of
		/// the last frame.
		/// </summary>
		public List<string> Show()
		{
			List<string> lines = InHierarchyOrder(UnityEngine.Object.FindObjectsOfType<Text>()).Select(x => x.gameObject.name + ": " + x.text).ToList();
			lines.AddRange(EngineRuntime.GuiLabels.Select(x => "gui: " + x));
			return lines;
		}

		/// <summary>
		/// The active component of that type; "Type@Name" picks the one on the object of that name,
		/// "Type#N" the N-th (from 0, in order of creation).
		/// </summary>
		public static Component Find(string typeName)
		{
			string[] parts = typeName.Split('@', '#');
			Type type = typeof(Component).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
			if (type == null)
			{
				throw new ArgumentException("no component type " + parts[0]);
			}
			IEnumerable<Component> found = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>();
			Component component = parts.Length == 1 ? found.FirstOrDefault()
				: typeName.Contains('@') ? found.FirstOrDefault(x => x.gameObject.name == parts[1]) : found.ElementAtOrDefault(int.Parse(parts[1]));
			if (component == null)
			{
				throw new ArgumentException("no active " + typeName);
			}
			return component;
		}

		/// <summary>
		/// Roots in the order found, then each tree depth first by sibling index, as drawn.
		/// </summary>
		private static IEnumerable<T> InHierarchyOrder<T>(IEnumerable<T> components) where T : Component
		{
			List<T> list = components.ToList();
			List<Transform> roots = list.Select(x => x.transform.root).Distinct().ToList();
			return list.OrderBy(x => roots.IndexOf(x.transform.root)).ThenBy(x => SiblingPath(x.transform), StringComparer.Ordinal);
		}

		private static string SiblingPath(Transform transform)
		{
			return transform.parent == null ? "" : SiblingPath(transform.parent) + transform.GetSiblingIndex().ToString("D5");
		}

		private static object Parse(string text, Type type)
		{
			if (type.IsEnum)
			{
				return Enum.Parse(type, text);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return Find(text);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
