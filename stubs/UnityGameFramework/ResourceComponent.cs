// Stand-in for UnityGameFramework.Runtime.ResourceComponent: loads assets from the project's files
// (asset paths like "Assets/Game/..." resolved against the parent of Application.dataPath).
using System;
using System.Collections.Generic;
using System.IO;
using GameFramework.Resource;
using UnityEngine;
using UnityEngine.U2D;

namespace UnityGameFramework.Runtime
{
    public sealed class ResourceComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, UnityEngine.Object> m_Loaded = new Dictionary<string, UnityEngine.Object>();
        private List<Action> m_Pending = new List<Action>();

        /// <summary>Calls back on the next tick.</summary>
        public void InitResources(InitResourcesCompleteCallback initResourcesCompleteCallback)
        {
            m_Pending.Add(() => initResourcesCompleteCallback());
        }

        /// <summary>Loads on the next tick, then calls the success or the failure callback.</summary>
        public void LoadAsset(string assetName, LoadAssetCallbacks loadAssetCallbacks)
        {
            // There are no argument checks here: the framework throws at once for an empty asset
            // name or null callbacks, while null callbacks here fail only when the tick runs.
            m_Pending.Add(() =>
            {
                string errorMessage;
                LoadResourceStatus status;
                UnityEngine.Object asset = Load(assetName, out status, out errorMessage);
                if (asset == null)
                {
                    if (loadAssetCallbacks.LoadAssetFailureCallback == null)
                    {
                        throw new InvalidOperationException(errorMessage);
                    }
                    loadAssetCallbacks.LoadAssetFailureCallback(assetName, status, errorMessage, null);
                    return;
                }
                if (loadAssetCallbacks.LoadAssetUpdateCallback != null)
                {
                    loadAssetCallbacks.LoadAssetUpdateCallback(assetName, 1f, null);
                }
                // The duration is always 0 here, not the load time the framework measures.
                loadAssetCallbacks.LoadAssetSuccessCallback(assetName, asset, 0f, null);
            });
        }

        public void UnloadAsset(object asset)
        {
            foreach (KeyValuePair<string, UnityEngine.Object> item in new List<KeyValuePair<string, UnityEngine.Object>>(m_Loaded))
            {
                if (ReferenceEquals(item.Value, asset))
                {
                    // This only forgets the cached entry; the framework unspawns the asset from
                    // its asset object pool.
                    m_Loaded.Remove(item.Key);
                }
            }
        }

        // Runs the requests made before this tick; requests made by their callbacks wait a tick.
        internal void Tick()
        {
            List<Action> pending = m_Pending;
            m_Pending = new List<Action>();
            foreach (Action action in pending)
            {
                action();
            }
        }

        private UnityEngine.Object Load(string assetName, out LoadResourceStatus status, out string errorMessage)
        {
            status = LoadResourceStatus.Success;
            errorMessage = null;
            UnityEngine.Object asset;
            if (m_Loaded.TryGetValue(assetName, out asset))
            {
                return asset;
            }
            string path = Path.Combine(Path.GetDirectoryName(Application.dataPath), assetName);
            if (!File.Exists(path))
            {
                status = LoadResourceStatus.NotExist;
                errorMessage = string.Format("Can not load asset '{0}': no file '{1}'.", assetName, path);
                return null;
            }
            string name = Path.GetFileNameWithoutExtension(path);
            try
            {
                switch (Path.GetExtension(path).ToLowerInvariant())
                {
                    case ".prefab":
                        asset = PrefabDescription.Load(name, File.ReadAllText(path));
                        break;
                    case ".txt":
                    case ".xml":
                        asset = new TextAsset(File.ReadAllText(path));
                        break;
                    case ".spriteatlas":
                        // An empty atlas with no sprites, unlike one the framework loads.
                        asset = new SpriteAtlas();
                        break;
                    default:
                        status = LoadResourceStatus.TypeError;
                        errorMessage = string.Format("Can not load asset '{0}': unknown asset type.", assetName);
                        return null;
                }
            }
            catch (Exception exception)
            {
                status = LoadResourceStatus.AssetError;
                errorMessage = string.Format("Can not load asset '{0}': {1}", assetName, exception);
                return null;
            }
            asset.name = name;
            m_Loaded[assetName] = asset;
            return asset;
        }
    }
}
