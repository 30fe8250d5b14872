/*
 * Wraps AssetBundleManager in coroutines on a singleton that persists across scenes. Init points
 * the manager at a per-platform bundle directory and waits for its initialization request. The
 * load methods start a manager request, wait for it, pass any loaded result to a callback and log
 * the elapsed real time. When the manager returns no request, a load method ends early without
 * calling a callback or logging.
 */
using System.Collections;
using UnityEngine;
using AssetBundles;
using System.Collections.Generic;
using System;
using System.Linq;
using CalviVio;

namespace PRIVEREL
{    
    //TestCode
    public class AssetLoader : SingletonMonoBehaviour<AssetLoader>
    {
#region define	
#endregion
        /// <summary>
        /// Keeps the loader alive across scene loads.
        /// </summary>
        void AwakeSingleton () 
        {
            DontDestroyOnLoad(this);
        }

        public IEnumerator Init() 
        {

            // Initialize AssetBundleManager and set the assetbundle source directory.
            AssetBundleManager.SetSourceAssetBundleDirectory("/AssetBundles/" + Utility.GetPlatformName() + "/");
            // Initialize may return no request, in which case there is nothing to wait on.
            var request = AssetBundleManager.Initialize();
            if (request != null)
                yield return StartCoroutine(request);
        }

        public void SetVariants(string[] variants)
        {
            // NOTE: AssetBundle Variant name with hyphens will be converted to underscores. (Unity does not allow hyphens in variant names.)
            AssetBundleManager.ActiveVariants = variants;
        }

        /// <summary>
        /// The manager is asked for a GameObject whatever T is, and the result is then read back as
        /// T.
        /// </summary>
        public IEnumerator LoadAssetBundle<T>(string assetBundleName, string assetName,Action<T> onFinished) where T : UnityEngine.Object
        {
            // realtimeSinceStartup ignores timeScale, so the logged time stays accurate while the
            // game is paused.
            var startTime = Time.realtimeSinceStartup;

            // Load asset from assetBundle.
            var request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject));
            if (request == null)
                yield break;

            yield return StartCoroutine(request);

            // Get the asset.
            var prefab = request.GetAsset<T>();
            // The callback gets whatever GetAsset returned, and the log line below reports whether
            // that was null.
            if(onFinished != null)
                onFinished(prefab);

            // Calculate and display the elapsed time.
            var elapsedTime = Time.realtimeSinceStartup - startTime;
            Debug.Log(assetName + (prefab == null ? " was not" : " was") + " loaded successfully in " + elapsedTime + " seconds");
        }

        /// <summary>
        /// Same flow as the overload above, except the caller chooses the asset type requested from
        /// the manager.
        /// </summary>
        public IEnumerator LoadAssetBundle<T>(string assetBundleName, string assetName, Type type , Action<T> onFinished) where T : UnityEngine.Object
        {
            var startTime = Time.realtimeSinceStartup;

            // Load asset from assetBundle.
            var request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, type);
            if (request == null)
                yield break;
            yield return StartCoroutine(request);

            // Get the asset.
            var prefab = request.GetAsset<T>();
            if(onFinished != null)
                onFinished(prefab);
            
            // Calculate and display the elapsed time.
            var elapsedTime = Time.realtimeSinceStartup - startTime;
            Debug.Log(assetName + (prefab == null ? " was not" : " was") + " loaded successfully in " + elapsedTime + " seconds");
        }

        /// <summary>
        /// Requests the asset as UnityEngine.Object, so an asset of any type loads (skeleton data,
        /// materials, textures).
        /// </summary>
        public IEnumerator LoadObject(string assetBundleName, string assetName, Action<UnityEngine.Object> onFinished)
        {
            yield return StartCoroutine(LoadAssetBundle<UnityEngine.Object>(assetBundleName, assetName, typeof(UnityEngine.Object), onFinished));
        }

        /// <summary>
        /// isAdditive is forwarded to the manager unchanged, and no callback is taken; the caller
        /// learns of completion when this coroutine ends.
        /// </summary>
        public IEnumerator LoadLevelAsync(string sceneAssetBundleName,string levelName, bool isAdditive) 
        {
            var startTime = Time.realtimeSinceStartup;
            // Load level from assetBundle.
            var request = AssetBundleManager.LoadLevelAsync(sceneAssetBundleName, levelName, isAdditive);
            if (request == null)
                yield break;
            yield return StartCoroutine(request);
            // Calculate and display the elapsed time.
            var elapsedTime = Time.realtimeSinceStartup - startTime;
            Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");
        }
        
        /// <summary>
        /// Loads the asset together with its sub-assets and passes on only those whose runtime type
        /// is exactly Sprite. Because the test is an exact type comparison, subclasses are left
        /// out. For a texture imported as several sprites, the result holds the sprites and drops
        /// the texture itself.
        /// </summary>
        public IEnumerator LoadMultipleSprite(string assetBundleName, string assetName,Action<UnityEngine.Object[]> onFinished)
        {
            var startTime = Time.realtimeSinceStartup;
            
            // Load asset from assetBundle.
            var request = AssetBundleManager.LoadAssetWithSubAssetsAsync(assetBundleName, assetName, typeof(UnityEngine.Object));
            if (request == null)
                yield break;
            
            yield return StartCoroutine(request);

            var objs = request.GetAssets();
            var loadSprites = new List<UnityEngine.Object>();
            for (int i = 0; i < objs.Length; i++)
            {
                if(objs[i].GetType() == typeof(UnityEngine.Sprite))
                    loadSprites.Add(objs[i] as Sprite);
            }
            
            // The callback receives an empty array when no sprites are found.
            if(onFinished != null)
                onFinished(loadSprites.ToArray());
            
            // Calculate and display the elapsed time.
            var elapsedTime = Time.realtimeSinceStartup - startTime;
            Debug.Log(assetName + (objs == null ? " was not" : " was") + " loaded successfully in " + elapsedTime + " seconds");
        }
    }
}
