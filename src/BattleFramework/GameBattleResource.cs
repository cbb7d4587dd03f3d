/*
 * Caches loaded Unity assets by name and preloads a queue of them one at a time through the
 * framework's resource manager. Callers queue names with AddPreloadAsset, then call
 * StartPreLoadAsset with progress and complete callbacks; the load callbacks put each finished
 * asset into the cache and start the next load until the queue is empty. Lookups, single unloads
 * and the full unload all work on the same dictionary, and one shared instance is reached through
 * the static BattleResource field.
 */
using System;
using System.Collections.Generic;
using Game;
using GameFramework.Resource;
using UnityEngine;
using Object = System.Object;

namespace BattleFramework
{
    public class GameBattleResource
    {
        /// <summary>
        /// The single instance; the private constructor keeps other code from making more.
        /// </summary>
        public static GameBattleResource BattleResource = new GameBattleResource();

        /// <summary>
        /// 所有关卡数据
        /// </summary>
        public List<GameBattleXmlData.LevelXmlData> levelDatas = new List<GameBattleXmlData.LevelXmlData>();

        /// <summary>
        /// Keyed by the loaded object's own name, not by the path given to LoadAsset, so lookups
        /// and the skip check in PreloadAsset match only when the two are the same.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> mAssetDict = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Queue length captured when preloading starts; the progress formula divides by it.
        /// </summary>
        private int maxPreloadCount;

        private Queue<string> mPreloadAssetQueue = new Queue<string>();
        private OnPreloadComplete onPreloadComplete;
        private OnPreloadProgress onPreloadProgress;

        private GameBattleResource()
        {
        }

        public void AddPreloadAsset(string asset)
        {
            //只有是新的资源才可以加入预加载队列
            if (!mPreloadAssetQueue.Contains(asset)) mPreloadAssetQueue.Enqueue(asset);
        }

        /// <summary>
        /// Replaces any earlier callbacks; names queued after this call are still loaded by the
        /// chain but are not counted in the total.
        /// </summary>
        public void StartPreLoadAsset(OnPreloadProgress onProgress, OnPreloadComplete onComplete)
        {
            onPreloadProgress = onProgress;
            onPreloadComplete = onComplete;
            maxPreloadCount = mPreloadAssetQueue.Count;
            PreloadAsset();
        }

        /// <summary>
        /// Loads one asset at a time: each success or failure starts the next, and an empty
        /// queue fires the complete callback.
        /// </summary>
        private void PreloadAsset()
        {
            if (mPreloadAssetQueue.Count > 0)
            {
                string assetName = mPreloadAssetQueue.Dequeue();
                // A name already cached is skipped by calling PreloadAsset again directly, so a
                // run of cached names recurses once per name.
                if (!HasAsset(assetName))
                    LoadAsset(assetName);
                else
                    PreloadAsset(); //如果已经加载过这个资源,就跳过再加载对个资源
            }
            else //资源加载完成
            {
                if (onPreloadComplete != null)
                {
                    onPreloadComplete();
                }
            }
        }

        #region 关卡资源加载和释放

        public void UnloadAllLevel()
        {
            // Unloads each cached asset through the resource manager, skipping null entries, and
            // clears the dictionary only after the loop, since removing keys inside the foreach
            // would throw.
            foreach (string assetName in mAssetDict.Keys)
                if (HasAsset(assetName))
                {
                    UnityEngine.Object obj = mAssetDict[assetName];
                    if (obj != null)
                    {
                        GameEntry.Resource.UnloadAsset(obj);
                    }
                }

            mAssetDict.Clear();
        }

        public void LoadAsset(string prefabPath)
        {
            // Both the success and failure callbacks lead back to PreloadAsset, so even a direct
            // call to this method advances the preload queue and, when the queue is empty, fires
            // the complete callback.
            GameEntry.Resource.LoadAsset(prefabPath,
                new LoadAssetCallbacks(LoadAssetSuccess, LoadAssetFailure, LoadAssetUpdate));
        }

        /// <summary>
        /// A failure is logged and the chain goes on to the next asset, so the complete callback is
        /// still raised.
        /// </summary>
        private void LoadAssetFailure(string assetName, LoadResourceStatus status, String errorMessage, object userData)
        {
            UnityGameFramework.Runtime.Log.Error(assetName);
            PreloadAsset();
        }

        private void LoadAssetSuccess(string assetName, object asset, float duration, object userdata)
        {
            UnityEngine.Object obj = (UnityEngine.Object) asset;
            // The direct cast throws if the loaded asset is not a UnityEngine.Object.
            AddAsset(obj.name, obj);
            PreloadAsset();
            //一个预制体加载完成时,进行下一个预制体的加载
        }

        public void LoadAssetUpdate(string assetName, float progress, object userData)
        {
            UnityGameFramework.Runtime.Log.Info(string.Format("{0}----{1}", assetName, progress));
            int remainCount = mPreloadAssetQueue.Count;
            if (onPreloadProgress != null)
            {
                // Finished items plus the current item's fraction, over the total; the current item
                // is already out of the queue. Example: 4 total, 2 left in the queue, current at 0.5
                // gives (4 - 2 - 1 + 0.5) / 4 = 0.375.
                float progressPercent = (maxPreloadCount - remainCount - 1 + progress) / maxPreloadCount;
                onPreloadProgress(progressPercent);
            }
        }

        /// <summary>
        /// On a duplicate name the first cached object stays and the new one is not stored.
        /// </summary>
        private void AddAsset(String assetName, UnityEngine.Object obj)
        {
            if (!HasAsset(assetName))
            {
                mAssetDict.Add(assetName, obj);
            }
        }

        public UnityEngine.Object GetAsset(String assetName)
        {
            if (HasAsset(assetName))
            {
                return mAssetDict[assetName];
            }

            return null;
        }

        public T GetAsset<T>(string assetName) where T : UnityEngine.Object
        {
            if (HasAsset(assetName))
            {
                // Returns null when the cached object is not a T, as well as when the name is
                // missing.
                return mAssetDict[assetName] as T;
            }

            return default(T);
        }

        public void UnloadAsset(string assetName)
        {
            if (HasAsset(assetName))
            {
                // Unloads through the resource manager before dropping the entry; names not in the
                // cache are ignored.
                UnityEngine.Object obj = mAssetDict[assetName];
                GameEntry.Resource.UnloadAsset(obj);
                mAssetDict.Remove(assetName);
            }
        }

        public bool HasAsset(string assetName)
        {
            return mAssetDict.ContainsKey(assetName);
        }

        #endregion

        public delegate void OnPreloadComplete();

        public delegate void OnPreloadProgress(float progress);
    }
}
