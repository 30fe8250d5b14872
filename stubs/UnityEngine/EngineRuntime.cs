// Stand-in for the Unity engine (UnityEngine): the non-Unity driver (frame loop, scenes, object registry).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineRuntime
	{
		public static Dictionary<string, Action> SceneTable = new Dictionary<string, Action>();
		public static Func<string, Object> ResourceTable;
		public static SystemLanguage SystemLanguage = LanguageFromCulture(CultureInfo.CurrentUICulture);
		public static List<string> OpenedUrls = new List<string>();
		public static string PressedGuiButton;
		public static bool DevelopmentBuild;
		public static List<string> GuiLabels = new List<string>();

		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static int s_FrameCount;

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Behaviour> s_Unstarted = new List<Behaviour>();
		static readonly List<Behaviour> s_Pending = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, double>> s_ToDestroy = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<long> s_Contacts = new HashSet<long>();
		static int s_BuildDepth;
		static bool s_InStep;

		internal static SceneData s_AssetScene = new SceneData("(prefab assets)", true);

		// ---- driver ----

		public static void Reset(string persistentDataPath, string dataPath, int randomSeed)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				MarkDestroyed(go);
			}
			s_GameObjects.Clear();
			s_Components.Clear();
			s_Unstarted.Clear();
			s_Pending.Clear();
			s_ToDestroy.Clear();
			s_Contacts.Clear();
			Coroutines.s_All.Clear();
			s_BuildDepth = 0;
			s_InStep = false;
			s_AssetScene = new SceneData("(prefab assets)", true);
			SceneManager.ResetAll();
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FrameCount = 0;
			Time.timeScale = 1f;
			Random.InitState(randomSeed);
			OpenedUrls = new List<string>();
			GuiLabels = new List<string>();
			PressedGuiButton = null;
			Application.s_PersistentDataPath = persistentDataPath;
			Application.s_DataPath = dataPath;
			if (!string.IsNullOrEmpty(persistentDataPath))
			{
				Directory.CreateDirectory(persistentDataPath);
			}
			PlayerPrefs.Unload();
			EventSystems.EventSystem.ResetStatics();
			GUI.ResetStatics();
			Screen.ResetDefaults();
			Application.targetFrameRate = -1;
		}

		public static void Step()
		{
			if (s_InStep)
			{
				throw new InvalidOperationException("EngineRuntime.Step is not re-entrant");
			}
			s_InStep = true;
			try
			{
				SceneManager.ProcessPending();
				RunStarts();
				Each(Phase("Update"), b => Messages.Call(b, "Update"));
				Coroutines.Resume(false);
				Animator.AdvanceAll(CurrentAnimators());
				CheckTriggers();
				Each(Phase("LateUpdate"), b => Messages.Call(b, "LateUpdate"));
				GuiLabels.Clear();
				Each(Phase("OnGUI"), b => Messages.Call(b, "OnGUI"));
				Coroutines.Resume(true);
				ProcessDestroys();
				Compact();
				s_Time += Time.deltaTime;
				s_UnscaledTime += 1.0 / 60.0;
				s_FrameCount++;
			}
			finally
			{
				s_InStep = false;
			}
		}

		public static void Run(float seconds)
		{
			double end = s_Time + seconds;
			int guard = 0;
			do
			{
				Step();
				if (Time.timeScale <= 0f && ++guard > 60 * 60)
				{
					break;
				}
			}
			while (s_Time < end - 1e-6);
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Scene = s_AssetScene;
			return go;
		}

		public static void BeginBuild()
		{
			s_BuildDepth++;
		}

		public static void EndBuild()
		{
			if (s_BuildDepth <= 0)
			{
				return;
			}
			if (--s_BuildDepth > 0)
			{
				return;
			}
			while (s_Pending.Count > 0)
			{
				Behaviour[] batch = s_Pending.ToArray();
				s_Pending.Clear();
				foreach (Behaviour b in batch)
				{
					b.m_Pending = false;
				}
				foreach (Behaviour b in batch)
				{
					b.RefreshState();
				}
			}
		}

		// ---- registry ----

		internal static void RegisterGameObject(GameObject go)
		{
			go.m_Scene = SceneManager.SceneForNewObject();
			s_GameObjects.Add(go);
			s_Components.Add(go.m_Transform);
		}

		internal static void RegisterComponent(Component c)
		{
			s_Components.Add(c);
			if (c is Behaviour b && s_BuildDepth > 0)
			{
				b.m_Pending = true;
				s_Pending.Add(b);
			}
		}

		internal static object CreateComponentInstance(Type type, GameObject go)
		{
			return Activator.CreateInstance(type, true);
		}

		internal static void AddUnstarted(Behaviour b)
		{
			s_Unstarted.Add(b);
		}

		// Live components of the type on active objects of loaded scenes (Behaviours also enabled), in creation order.
		internal static IEnumerable<Object> FindLive(Type type)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_GameObjects.ToArray())
				{
					if (go.IsLive && go.activeInHierarchy)
					{
						yield return go;
					}
				}
				yield break;
			}
			foreach (Component c in s_Components.ToArray())
			{
				if (c.m_Destroyed || !type.IsInstanceOfType(c))
				{
					continue;
				}
				GameObject go = c.m_GameObject;
				if (!go.IsLive || !go.activeInHierarchy)
				{
					continue;
				}
				if (c is Behaviour b && !b.m_Enabled)
				{
					continue;
				}
				yield return c;
			}
			if (type == typeof(Object))
			{
				foreach (GameObject go in s_GameObjects.ToArray())
				{
					if (go.IsLive && go.activeInHierarchy)
					{
						yield return go;
					}
				}
			}
		}

		// After an object's active state or parent changed: Awake/OnEnable/OnDisable for its subtree.
		internal static void RefreshTree(GameObject go, bool deactivated)
		{
			List<Behaviour> list = new List<Behaviour>();
			CollectBehaviours(go, list);
			if (deactivated)
			{
				foreach (Behaviour b in list)
				{
					if (b is MonoBehaviour mb && !b.m_GameObject.activeInHierarchy)
					{
						Coroutines.StopAllOf(mb);
					}
				}
			}
			foreach (Behaviour b in list)
			{
				b.RefreshState();
			}
		}

		static void CollectBehaviours(GameObject go, List<Behaviour> list)
		{
			foreach (Component c in go.m_Components)
			{
				if (c is Behaviour b && !c.m_Destroyed)
				{
					list.Add(b);
				}
			}
			foreach (Transform t in go.m_Transform.m_Children)
			{
				CollectBehaviours(t.m_GameObject, list);
			}
		}

		// ---- frame phases ----

		static void RunStarts()
		{
			while (s_Unstarted.Count > 0)
			{
				Behaviour[] batch = s_Unstarted.ToArray();
				s_Unstarted.Clear();
				foreach (Behaviour b in batch)
				{
					if (b.m_Started || b.m_Destroyed)
					{
						continue;
					}
					if (!b.m_EnabledState)
					{
						continue;
					}
					b.m_Started = true;
					Messages.Call(b, "Start");
				}
			}
		}

		static List<Behaviour> Phase(string message)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component c in s_Components)
			{
				if (c is MonoBehaviour b && b.m_Started && b.m_EnabledState && !b.m_Destroyed && Messages.Has(b, message))
				{
					list.Add(b);
				}
			}
			return list;
		}

		static void Each(List<Behaviour> list, Action<Behaviour> action)
		{
			foreach (Behaviour b in list)
			{
				if (b.m_EnabledState && !b.m_Destroyed)
				{
					action(b);
				}
			}
		}

		static List<Animator> CurrentAnimators()
		{
			List<Animator> list = new List<Animator>();
			foreach (Component c in s_Components)
			{
				if (c is Animator a && a.m_EnabledState && !a.m_Destroyed)
				{
					list.Add(a);
				}
			}
			return list;
		}

		static void CheckTriggers()
		{
			List<Collider2D> cols = new List<Collider2D>();
			foreach (Component c in s_Components)
			{
				if (c is Collider2D col && col.m_EnabledState && !col.m_Destroyed)
				{
					cols.Add(col);
				}
			}
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < cols.Count; i++)
			{
				Bounds bi = cols[i].bounds;
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if ((!a.isTrigger && !b.isTrigger) || a.m_GameObject == b.m_GameObject)
					{
						continue;
					}
					if (!Overlap2D(bi, b.bounds))
					{
						continue;
					}
					long key = PairKey(a, b);
					now.Add(key);
					if (!s_Contacts.Contains(key))
					{
						entered.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
					}
				}
			}
			s_Contacts.Clear();
			s_Contacts.UnionWith(now);
			foreach (KeyValuePair<Collider2D, Collider2D> p in entered)
			{
				SendTrigger(p.Key, p.Value);
				SendTrigger(p.Value, p.Key);
			}
		}

		static bool Overlap2D(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}

		static long PairKey(Object a, Object b)
		{
			long x = a.m_InstanceId, y = b.m_InstanceId;
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		static void SendTrigger(Collider2D self, Collider2D other)
		{
			if (self.m_Destroyed || other.m_Destroyed || !self.m_GameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in self.m_GameObject.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.m_EnabledState && !mb.m_Destroyed)
				{
					Messages.Call(mb, "OnTriggerEnter2D", other);
				}
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_ToDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + delay));
		}

		static void ProcessDestroys()
		{
			if (s_ToDestroy.Count == 0)
			{
				return;
			}
			KeyValuePair<Object, double>[] list = s_ToDestroy.ToArray();
			s_ToDestroy.Clear();
			foreach (KeyValuePair<Object, double> p in list)
			{
				if (p.Value <= s_Time + 1e-6)
				{
					DestroyNow(p.Key);
				}
				else
				{
					s_ToDestroy.Add(p);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
			{
				return;
			}
			if (obj is Transform t)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (obj is Component c)
			{
				DestroyComponent(c);
				return;
			}
			if (!(obj is GameObject go))
			{
				obj.m_Destroyed = true;
				return;
			}
			List<Behaviour> list = new List<Behaviour>();
			CollectBehaviours(go, list);
			foreach (Behaviour b in list)
			{
				if (b is MonoBehaviour mb)
				{
					Coroutines.StopAllOf(mb);
				}
				if (b.m_EnabledState && !b.m_Destroyed)
				{
					b.m_EnabledState = false;
					b.OnEngineDisable();
					Messages.Call(b, "OnDisable");
				}
			}
			foreach (Behaviour b in list)
			{
				if (b.m_Awoken && !b.m_Destroyed)
				{
					Messages.Call(b, "OnDestroy");
				}
			}
			if (go.m_Destroyed)
			{
				return;
			}
			Transform tr = go.m_Transform;
			if (tr.m_Parent != null)
			{
				tr.m_Parent.m_Children.Remove(tr);
			}
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				if (c is MonoBehaviour mb)
				{
					Coroutines.StopAllOf(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				MarkDestroyed(child.m_GameObject);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b is MonoBehaviour mb)
				{
					Coroutines.StopAllOf(mb);
				}
				if (b.m_EnabledState)
				{
					b.m_EnabledState = false;
					b.OnEngineDisable();
					Messages.Call(b, "OnDisable");
				}
				if (b.m_Awoken && !b.m_Destroyed)
				{
					Messages.Call(b, "OnDestroy");
				}
			}
			c.m_Destroyed = true;
			if (c.m_GameObject != null)
			{
				c.m_GameObject.m_Components.Remove(c);
			}
		}

		static void Compact()
		{
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
		}

		// ---- scenes ----

		internal static void DestroyScene(SceneData scene)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene == scene)
				{
					DestroyNow(go);
				}
			}
		}

		internal static void MoveToDontDestroyOnLoad(GameObject root)
		{
			if (root.m_Scene == null || root.m_Scene.isAsset)
			{
				return;
			}
			root.m_Scene = SceneManager.DontDestroyScene;
		}

		internal static List<GameObject> RootsOf(SceneData scene)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene == scene)
				{
					list.Add(go);
				}
			}
			return list;
		}

		static SystemLanguage LanguageFromCulture(CultureInfo c)
		{
			string n = c.Name;
			if (n.StartsWith("ja"))
			{
				return SystemLanguage.Japanese;
			}
			if (n.StartsWith("en"))
			{
				return SystemLanguage.English;
			}
			if (n.StartsWith("ko"))
			{
				return SystemLanguage.Korean;
			}
			if (n.StartsWith("zh-Hans") || n == "zh-CN" || n == "zh-SG")
			{
				return SystemLanguage.ChineseSimplified;
			}
			if (n.StartsWith("zh-Hant") || n == "zh-TW" || n == "zh-HK" || n == "zh-MO")
			{
				return SystemLanguage.ChineseTraditional;
			}
			if (n.StartsWith("zh"))
			{
				return SystemLanguage.Chinese;
			}
			return SystemLanguage.Unknown;
		}
	}
}
