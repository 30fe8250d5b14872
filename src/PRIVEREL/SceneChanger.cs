using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using AssetBundles;
using CalviVio;

namespace PRIVEREL
{
	/// <summary>
	/// Changes from one SceneId scene to the next: fade out, progress, the old scene's
	/// UnloadResourcesRoutine and unload (with its additive scenes), load, audio packs, the new
	/// scene's LoadResourcesRoutine, fade in, then StartScene. Lives in Resident.
	/// </summary>
	public class SceneChanger : SingletonMonoBehaviour<SceneChanger>
	{
		/// <summary>
		/// Content scenes loaded by the current scene's Init, by scene name.
		/// </summary>
		public static Dictionary<string, SceneBase> AdditiveScenes = new Dictionary<string, SceneBase>();

		private List<string> _additiveBundles = new List<string>();
		private List<object> _args = new List<object>();
		private SceneId _currentSceneId = SceneId.AppBoot;
		private SceneBase _currentScene;
		private bool _changing;

		/// <summary>
		/// Arguments for the next scene; the receiver clears them.
		/// </summary>
		public IEnumerable<object> SceneChangeArgs
		{
			get { return _args; }
		}

		public void SetArgs(object[] args)
		{
			_args.AddRange(args);
		}

		public void ClearArgs()
		{
			_args.Clear();
		}

		public void ChangeRequest(SceneId sceneId, SubSceneId subSceneId)
		{
			ChangeRequest(sceneId, FadeId.Black, true, true, true, null, subSceneId);
		}

		/// <summary>
		/// Ignored, returning false, while another change is running. destroyPrevAssets unloads the
		/// bundles of the old scene's additive scenes; the audio packs follow
		/// SoundManager.SetSceneAudioController.
		/// </summary>
		public bool ChangeRequest(SceneId sceneId, FadeId fadeId = FadeId.Black, bool showProgress = true, bool destroyPrevAssets = true, bool destroyPrevAudios = true, object[] args = null, SubSceneId subSceneId = SubSceneId.None)
		{
			if (_changing)
			{
				Debug.LogWarning("SceneChanger: " + sceneId + " requested while a change is running");
				return false;
			}
			_changing = true;
			if (args != null)
			{
				SetArgs(args);
			}
			StartCoroutine(ChangeRoutine(sceneId, fadeId, showProgress, destroyPrevAssets, subSceneId));
			return true;
		}

		private IEnumerator ChangeRoutine(SceneId sceneId, FadeId fadeId, bool showProgress, bool destroyPrevAssets, SubSceneId subSceneId)
		{
			if (fadeId != FadeId.None)
			{
				FadeManager.Instance.SetFadeAnime(fadeId);
				yield return StartCoroutine(FadeManager.Instance.FadeOut());
			}
			if (showProgress)
			{
				yield return StartCoroutine(Progress.Instance.ActivateRoutine());
			}

			foreach (SceneBase additive in new List<SceneBase>(AdditiveScenes.Values))
			{
				yield return StartCoroutine(additive.UnloadResourcesRoutine());
			}
			if (_currentScene != null)
			{
				yield return StartCoroutine(_currentScene.UnloadResourcesRoutine());
			}
			foreach (string sceneName in new List<string>(AdditiveScenes.Keys))
			{
				yield return SceneManager.UnloadSceneAsync(sceneName);
			}
			AdditiveScenes.Clear();
			if (destroyPrevAssets)
			{
				_additiveBundles.ForEach(x => AssetBundleManager.UnloadAssetBundle(x));
			}
			_additiveBundles.Clear();
			SceneId prevSceneId = _currentSceneId;
			yield return SceneManager.UnloadSceneAsync(prevSceneId.ToString());

			yield return SceneManager.LoadSceneAsync(sceneId.ToString(), LoadSceneMode.Additive);
			Scene scene = SceneManager.GetSceneByName(sceneId.ToString());
			SceneManager.SetActiveScene(scene);
			_currentSceneId = sceneId;
			_currentScene = FindSceneBase(scene);

			// The audio packs come before LoadResourcesRoutine, which may add packs of its own.
			yield return StartCoroutine(SoundManager.Instance.SetSceneAudioController(sceneId, prevSceneId, subSceneId));
			if (_currentScene != null)
			{
				yield return StartCoroutine(_currentScene.LoadResourcesRoutine());
			}

			if (showProgress)
			{
				yield return StartCoroutine(Progress.Instance.DeActivateRoutine());
			}
			if (fadeId != FadeId.None)
			{
				yield return StartCoroutine(FadeManager.Instance.FadeIn());
			}

			// A scene may request the next change from StartScene, so the change is over first.
			_changing = false;
			if (_currentScene != null)
			{
				_currentScene.StartCoroutine(_currentScene.StartScene());
			}
		}

		/// <summary>
		/// Loads a content scene from its bundle on top of the current one and runs its
		/// LoadResourcesRoutine; StartScene is forwarded by the current scene.
		/// </summary>
		public IEnumerator LoadSceneAdditiveFromAssetBundle(string assetBundleName, string sceneName)
		{
			yield return StartCoroutine(AssetLoader.Instance.LoadLevelAsync(assetBundleName, sceneName, true));
			SceneBase sceneBase = FindSceneBase(SceneManager.GetSceneByName(sceneName));
			AdditiveScenes[sceneName] = sceneBase;
			_additiveBundles.Add(assetBundleName);
			yield return StartCoroutine(sceneBase.LoadResourcesRoutine());
		}

		private static SceneBase FindSceneBase(Scene scene)
		{
			if (!scene.IsValid())
			{
				return null;
			}
			foreach (GameObject root in scene.GetRootGameObjects())
			{
				SceneBase sceneBase = root.GetComponentInChildren<SceneBase>(true);
				if (sceneBase != null)
				{
					return sceneBase;
				}
			}
			return null;
		}
	}
}
