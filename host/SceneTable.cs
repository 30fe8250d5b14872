using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using AssetBundles;
using AudioFramework;
using PRIVEREL;

namespace Host
{
	/// <summary>
	/// The scenes and prefabs the game loads by name: their root objects and component types, and
	/// only what the code cannot run without. Null serialized references are filled as Unity's
	/// loader would from a scene (see Fill). Each area of the game adds its scenes and prefabs in its
	/// own file (SceneTable.Area.cs).
	/// </summary>
	public static partial class SceneTable
	{
		private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Func<GameObject>> ResourcePrefabs = new Dictionary<string, Func<GameObject>>
		{
			{ "CutScene", CutSceneRoot },
		};

		/// <summary>
		/// Bundle assets by "bundle/asset": prefabs, and typed blank art where the code asks for any
		/// type.
		/// </summary>
		private static readonly Dictionary<string, Func<UnityEngine.Object>> Prefabs = new Dictionary<string, Func<UnityEngine.Object>>
		{
			{ "prefabs/simpledialog/SimpleDialog", SimpleDialogPrefab },
			{ "sound/aacsepackevent/AACSePackEvent", () => AudioPack("AACSePackEvent", "EventSE", Enum.GetNames(typeof(SeId)).Where(x => x.StartsWith("ESE")).ToArray()) },
			{ "sound/aacbgmtitle/AACBgmTitle", () => AudioPack("AACBgmTitle", "BGM", "Title") },
			{ "sound/aacbgmhome/AACBgmHome", () => AudioPack("AACBgmHome", "BGM", "Home", "Arena") },
		};

		public static void Install()
		{
			Scenes["AppBoot"] = () => Scene(Root<SceneAppBoot>("SceneAppBoot"));
			Scenes["Resident"] = Resident;
			Scenes["Logo"] = Logo;
			Scenes["Title"] = () => Scene(Root<SceneTitleInit>("SceneTitleInit"));
			Scenes["TitleMain"] = () => Scene(Root<SceneTitle>("SceneTitle"), Root<TitleMainPanel>("TitleMainPanel"));
			InstallHome();
			InstallAdventure();
			InstallQuest();
			InstallBattle();
			InstallArena();
			InstallCharacter();
			InstallShop();
			InstallAchivement();
			InstallSamples();
			EngineRuntime.SceneTable = Scenes;
			EngineRuntime.ResourceTable = path =>
			{
				Func<GameObject> prefab;
				return ResourcePrefabs.TryGetValue(path, out prefab) ? prefab() : null;
			};
			AssetBundleManager.AssetTable = (bundle, asset) =>
			{
				Func<UnityEngine.Object> prefab;
				return Prefabs.TryGetValue(bundle + "/" + asset, out prefab) ? prefab() : null;
			};
			Animator.DefaultStateLengths["fadein"] = 0.5f;
			Animator.DefaultStateLengths["fadeout"] = 0.5f;
			Animator.DefaultStateLengths["visible"] = 0.1f;
			Animator.DefaultStateLengths["open"] = 0.25f;
			Animator.DefaultStateLengths["close"] = 0.25f;
			Animator.DefaultStateLengths["action"] = 3f;
		}

		static partial void InstallHome();
		static partial void InstallAdventure();
		static partial void InstallQuest();
		static partial void InstallBattle();
		static partial void InstallArena();
		static partial void InstallCharacter();
		static partial void InstallShop();
		static partial void InstallAchivement();
		static partial void InstallSamples();

		private static void Resident()
		{
			GameObject sound = Root<SoundManager>("SoundManager");
			AddAudioController(sound, "SystemSE", Enum.GetNames(typeof(SeId)).Where(x => x.StartsWith("SE")).ToArray());

			GameObject fade = Root<FadeManager>("FadeManager");
			Set(fade.GetComponent<FadeManager>(), "fadeAnimations", FadeAnimes(fade));

			Scene(Root<SceneChanger>("SceneChanger"), Root<AssetLoader>("AssetLoader"), Root<Progress>("Progress"), sound, fade,
				Root<ResidentResourceManager>("ResidentResourceManager"), Root<CutSceneManager>("CutSceneManager"));
		}

		private static void Logo()
		{
			GameObject logo = Root<SceneLogo>("SceneLogo");
			Set(logo.GetComponent<SceneLogo>(), "_displayTime", 2f);
			Scene(logo, Root<LogoMainPanel>("LogoMainPanel"));
		}

		/// <summary>
		/// The black, white and encounter fades, each a child with its animator.
		/// </summary>
		private static List<FadeAnime> FadeAnimes(GameObject parent)
		{
			List<FadeAnime> fades = new List<FadeAnime>();
			foreach (FadeId fadeId in new[] { FadeId.Black, FadeId.White, FadeId.Encount })
			{
				GameObject child = Child(parent, "Fade" + fadeId);
				FadeAnime anime = child.AddComponent<FadeAnime>();
				Set(anime, "_fadeId", fadeId);
				Set(anime, "_animator", child.AddComponent<Animator>());
				fades.Add(anime);
			}
			return fades;
		}

		private static GameObject SimpleDialogPrefab()
		{
			GameObject root = EngineRuntime.CreatePrefab("SimpleDialog");
			root.AddComponent<SimpleDialog>();
			GameObject panel = Child(root, "DialogPanel");
			Set(panel.AddComponent<DialogPanel>(), "_animator", AnimatorWithEvents(panel));
			Fill(root);
			return root;
		}

		private static GameObject CutSceneRoot()
		{
			GameObject root = EngineRuntime.CreatePrefab("CutScene");
			Child(root, "CutScenePanel").AddComponent<CutScenePanel>();
			Fill(root);
			return root;
		}

		/// <summary>
		/// A cut scene with its item and animator; build adds what Fill would not make as the
		/// scene has it.
		/// </summary>
		private static GameObject CutScenePrefab<T>(string name, Action<T> build = null) where T : CutSceneItem
		{
			GameObject root = EngineRuntime.CreatePrefab(name);
			T item = root.AddComponent<T>();
			Set(item, "_animator", AnimatorWithEvents(root));
			build?.Invoke(item);
			Fill(root);
			return root;
		}

		/// <summary>
		/// An animator whose open and close states end with DialogPanel's animation events.
		/// </summary>
		private static Animator AnimatorWithEvents(GameObject gameObject)
		{
			Animator animator = gameObject.AddComponent<Animator>();
			animator.StateEvents["open"] = new List<string> { "OnCompleteOpen" };
			animator.StateEvents["close"] = new List<string> { "OnCompleteClose" };
			return animator;
		}

		private static GameObject AudioPack(string name, string category, params string[] audioIds)
		{
			GameObject root = EngineRuntime.CreatePrefab(name);
			AddAudioController(root, category, audioIds);
			return root;
		}

		private static void AddAudioController(GameObject gameObject, string category, string[] audioIds)
		{
			AudioController controller = gameObject.AddComponent<AudioController>();
			controller.AudioCategories.Add(new AudioCategory { Name = category, AudioItems = audioIds.Select(x => new AudioItem { Name = x }).ToList() });
		}

		private static GameObject Root<T>(string name) where T : Component
		{
			GameObject gameObject = new GameObject(name);
			gameObject.AddComponent<T>();
			return gameObject;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>
		/// Gives each of the fields a child of its own, named after it, with a new component of
		/// type T (Fill would point every field of one game type at one component).
		/// </summary>
		private static void Own<T>(Component owner, params string[] fields) where T : Component
		{
			foreach (string field in fields)
			{
				Set(owner, field, Child(owner.gameObject, field).AddComponent<T>());
			}
		}

		/// <summary>
		/// A panel the code shows and hides, on a child named after its field, with its texts
		/// inside it.
		/// </summary>
		private static void Panel(Component owner, string panel, params string[] texts)
		{
			GameObject child = Child(owner.gameObject, panel);
			Set(owner, panel, child);
			foreach (string text in texts)
			{
				Set(owner, text, Child(child, text).AddComponent<Text>());
			}
		}

		private static void Scene(params GameObject[] roots)
		{
			Fill(roots);
		}

		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// Fills each null serialized reference of every component under root: a game component
		/// already under root is pointed at; otherwise a child named after the field carries a new
		/// component of the field's type (a bare child for GameObject, a blank asset for Sprite and
		/// the like), filled in turn.
		/// </summary>
		private static void Fill(params GameObject[] roots)
		{
			foreach (GameObject root in roots)
			{
				Fill(roots, root, 0);
			}
		}

		private static void Fill(GameObject[] roots, GameObject gameObject, int depth)
		{
			foreach (Component component in gameObject.GetComponents<Component>())
			{
				for (Type type = component.GetType(); IsGameType(type); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
						if (serialized && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && (field.GetValue(component) as UnityEngine.Object) == null)
						{
							field.SetValue(component, Create(roots, gameObject, field, depth));
						}
					}
				}
			}
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Fill(roots, gameObject.transform.GetChild(i).gameObject, depth);
			}
		}

		private static UnityEngine.Object Create(GameObject[] roots, GameObject owner, FieldInfo field, int depth)
		{
			Type type = field.FieldType;
			if (type == typeof(GameObject))
			{
				return Child(owner, field.Name);
			}
			if (type == typeof(Transform) || type == typeof(RectTransform))
			{
				GameObject child = Child(owner, field.Name);
				return type == typeof(RectTransform) ? child.AddComponent<RectTransform>() : child.transform;
			}
			if (!typeof(Component).IsAssignableFrom(type))
			{
				UnityEngine.Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				return asset;
			}
			if (type.IsAbstract || depth > 8)
			{
				return null;
			}
			if (IsGameType(type))
			{
				Component existing = roots.Select(x => x.GetComponentInChildren(type, true)).FirstOrDefault(x => x != null);
				if (existing != null)
				{
					return existing;
				}
			}
			GameObject holder = Child(owner, field.Name);
			Component created = holder.AddComponent(type);
			Fill(roots, holder, depth + 1);
			return created;
		}

		private static bool IsGameType(Type type)
		{
			return type != null && type.Assembly == typeof(SceneBase).Assembly && !(type.Namespace ?? "").StartsWith("UnityEngine");
		}
	}
}
