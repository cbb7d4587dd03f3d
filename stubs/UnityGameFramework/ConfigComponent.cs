// Stand-in for UnityGameFramework.Runtime.ConfigComponent: loads "name<TAB>value" text configs.
using System.Collections.Generic;
using GameFramework.Resource;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class ConfigComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, string> m_Configs = new Dictionary<string, string>();

        public void LoadConfig(string configName, string configAssetName, object userData)
        {
            EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(configAssetName, new LoadAssetCallbacks(
                (assetName, asset, duration, data) =>
                {
                    foreach (string line in ((TextAsset)asset).text.Split('\n'))
                    {
                        string[] columns = line.TrimEnd('\r').Split('\t');
                        if (columns.Length >= 2 && !columns[0].StartsWith("#"))
                        {
                            m_Configs[columns[0]] = columns[1];
                        }
                    }
                    eventComponent.Fire(this, new LoadConfigSuccessEventArgs(configName, configAssetName, userData));
                },
                (assetName, status, errorMessage, data) =>
                    eventComponent.Fire(this, new LoadConfigFailureEventArgs(configName, configAssetName, errorMessage, userData))));
        }
    }
}
