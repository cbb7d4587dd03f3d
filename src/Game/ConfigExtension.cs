/*
 * Extension method that loads a config by name alone. Null or empty names are rejected with a
 * warning before the framework ConfigComponent is asked to load anything.
 */
using GameFramework;
using UnityGameFramework.Runtime;

namespace Game
{
    public static class ConfigExtension
    {
        public static void LoadConfig(this ConfigComponent configComponent, string configName, object userData = null)
        {
            if (string.IsNullOrEmpty(configName))
            {
                Log.Warning("Config name is invalid.");
                return;
            }

            // The name is passed both as the config's name and, through
            // Utility.Asset.GetConfigAsset, as the source of its asset path.
            configComponent.LoadConfig(configName, Utility.Asset.GetConfigAsset(configName), userData);
        }
    }
}
