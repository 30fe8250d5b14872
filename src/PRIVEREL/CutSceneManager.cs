/*
 * Loads cut scene prefabs from asset bundles on demand and keeps one instance of each, cached by
 * id under a shared panel, then plays named routines on them. AwakeSingleton must run first: it
 * creates the panel that every loaded scene is parented to and turns its touch guard off.
 * PlayAnimationRoutine loads a scene when it is not cached and then waits for that scene's
 * routine.
 */
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using CalviVio;
using UnityEngine;

namespace PRIVEREL
{
	public class CutSceneManager : SingletonMonoBehaviour<CutSceneManager>
	{
		private CutScenePanel _panel;

		private Dictionary<CutSceneId, CutSceneItem> _cutscenes = new Dictionary<CutSceneId, CutSceneItem>();

		public void AwakeSingleton()
		{
			GameObject panelPrefab = Resources.Load<GameObject>("CutScene");
			GameObject panelObject = Object.Instantiate(panelPrefab);
			panelObject.transform.SetParent(base.transform, false);
			_panel = panelObject.GetComponentInChildren<CutScenePanel>();
			_panel.SetTouchGuard(false);
		}

		public CutSceneItem GetCutSceneItem(CutSceneId cutsceneId)
		{
			// Returns null for ids that have not been loaded yet.
			if (_cutscenes.ContainsKey(cutsceneId))
			{
				return _cutscenes[cutsceneId];
			}
			return null;
		}

		public void SetTouchGuard(bool isActive)
		{
			_panel.SetTouchGuard(isActive);
		}

		public IEnumerator LoadRoutine(CutSceneId cutsceneId)
		{
			if (!_cutscenes.ContainsKey(cutsceneId))
			{
				string assetName = cutsceneId.ToString();
				// An id named ShopPowerUpItem, for example, loads asset "ShopPowerUpItem" from
				// bundle "prefabs/shoppowerupitem".
				string assetBundleName = "prefabs/" + assetName.ToLower();
				yield return StartCoroutine(SingletonMonoBehaviour<AssetLoader>.Instance.LoadAssetBundle<GameObject>(assetBundleName, assetName, delegate(GameObject prefab)
				{
					GameObject cutsceneObject = Object.Instantiate(prefab);
					cutsceneObject.transform.SetParent(_panel.rootObject.transform, false);
					CutSceneItem cutscene = cutsceneObject.GetComponentInChildren<CutSceneItem>();
					_cutscenes.Add(cutsceneId, cutscene);
				}));
				// With false, the bundle is unloaded but the scene instantiated from it stays.
				AssetBundleManager.UnloadAssetBundle(assetBundleName, false);
				yield return 0;
			}
		}

		public IEnumerator PlayAnimationRoutine(CutSceneId cutsceneId, string name)
		{
			if (!_cutscenes.ContainsKey(cutsceneId))
			{
				yield return StartCoroutine(LoadRoutine(cutsceneId));
			}
			// If loading did not add the id, this lookup throws KeyNotFoundException.
			CutSceneItem item = _cutscenes[cutsceneId];
			yield return StartCoroutine(item.PlayRoutine(name));
		}
	}
}
