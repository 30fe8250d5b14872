// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built from the host's table.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	internal sealed class SceneData
	{
		static int s_NextHandle = 1;
		public readonly int handle = s_NextHandle++;
		public readonly string name;
		public readonly bool isAsset;
		public bool isLoaded;

		public SceneData(string name, bool isAsset)
		{
			this.name = name;
			this.isAsset = isAsset;
		}
	}

	public struct Scene
	{
		readonly SceneData m_Data;

		internal Scene(SceneData data)
		{
			m_Data = data;
		}

		internal SceneData Data
		{
			get { return m_Data; }
		}

		public int handle
		{
			get { return m_Data != null ? m_Data.handle : 0; }
		}

		public string name
		{
			get { return m_Data != null ? m_Data.name : null; }
		}

		public bool isLoaded
		{
			get { return m_Data != null && m_Data.isLoaded; }
		}

		public bool IsValid()
		{
			return m_Data != null && !m_Data.isAsset;
		}

		public GameObject[] GetRootGameObjects()
		{
			if (m_Data == null || !m_Data.isLoaded)
			{
				return new GameObject[0];
			}
			return EngineRuntime.RootsOf(m_Data).ToArray();
		}

		public override bool Equals(object other)
		{
			return other is Scene s && s.m_Data == m_Data;
		}

		public override int GetHashCode()
		{
			return handle;
		}
	}

	public static class SceneManager
	{
		sealed class Op
		{
			public AsyncOperation op;
			public string name;
			public bool unload;
			public LoadSceneMode mode;
			public SceneData target;
		}

		static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<Op> s_Ops = new List<Op>();
		static SceneData s_Active;
		static SceneData s_DontDestroy;
		static SceneData s_BuildTarget;
		static bool s_ActiveIsImplicit;


		internal static void ResetAll()
		{
			s_Loaded.Clear();
			s_Ops.Clear();
			s_Active = null;
			s_DontDestroy = null;
			s_BuildTarget = null;
			s_ActiveIsImplicit = false;
		}

		internal static SceneData DontDestroyScene
		{
			get
			{
				if (s_DontDestroy == null)
				{
					s_DontDestroy = new SceneData("DontDestroyOnLoad", false);
					s_DontDestroy.isLoaded = true;
				}
				return s_DontDestroy;
			}
		}

		internal static SceneData SceneForNewObject()
		{
			if (s_BuildTarget != null)
			{
				return s_BuildTarget;
			}
			if (s_Active == null)
			{
				s_Active = new SceneData("Untitled", false);
				s_Active.isLoaded = true;
				s_Loaded.Add(s_Active);
				s_ActiveIsImplicit = true;
			}
			return s_Active;
		}

		public static bool SetActiveScene(Scene scene)
		{
			SceneData d = scene.Data;
			if (d == null || !d.isLoaded || d.isAsset || d == s_DontDestroy)
			{
				return false;
			}
			s_Active = d;
			s_ActiveIsImplicit = false;
			return true;
		}

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData d in s_Loaded)
			{
				if (d.name == name)
				{
					return new Scene(d);
				}
			}
			return new Scene(null);
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		// As in Unity, the load completes at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null || EngineRuntime.SceneTable == null || !EngineRuntime.SceneTable.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
				return null;
			}
			Op op = new Op { op = new AsyncOperation(), name = sceneName, mode = mode };
			s_Ops.Add(op);
			return op.op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return UnloadSceneAsync(GetSceneByName(sceneName));
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			SceneData d = scene.Data;
			// Unity refuses to unload the last loaded scene, but this stub accepts it. Unload then
			// sets s_Active to null until another scene is loaded or SceneForNewObject creates an
			// Untitled one.
			if (d == null || !d.isLoaded || d == s_DontDestroy)
			{
				Debug.LogError("Scene to unload is invalid");
				return null;
			}
			Op op = new Op { op = new AsyncOperation(), name = d.name, unload = true, target = d };
			s_Ops.Add(op);
			return op.op;
		}

		// Called at the start of each frame: completes the requests made before it.
		internal static void ProcessPending()
		{
			if (s_Ops.Count == 0)
			{
				return;
			}
			Op[] ops = s_Ops.ToArray();
			s_Ops.Clear();
			foreach (Op op in ops)
			{
				if (!op.op.allowSceneActivation && !op.unload)
				{
					s_Ops.Add(op);
					continue;
				}
				if (op.unload)
				{
					Unload(op.target);
				}
				else
				{
					Load(op.name, op.mode);
				}
				op.op.Complete();
			}
		}

		static void Unload(SceneData d)
		{
			if (!d.isLoaded)
			{
				return;
			}
			EngineRuntime.DestroyScene(d);
			d.isLoaded = false;
			s_Loaded.Remove(d);
			if (s_Active == d)
			{
				s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : null;
			}
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData old in s_Loaded.ToArray())
				{
					Unload(old);
				}
			}
			SceneData d = new SceneData(name, false);
			d.isLoaded = true;
			s_Loaded.Add(d);
			if (mode == LoadSceneMode.Single || s_Active == null || s_ActiveIsImplicit)
			{
				s_Active = d;
				s_ActiveIsImplicit = false;
			}
			SceneData prevTarget = s_BuildTarget;
			s_BuildTarget = d;
			EngineRuntime.BeginBuild();
			try
			{
				EngineRuntime.SceneTable[name]?.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_BuildTarget = prevTarget;
				EngineRuntime.EndBuild();
			}
		}
	}
}
