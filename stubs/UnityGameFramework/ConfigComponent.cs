// Stand-in for UnityGameFramework.Runtime.ConfigComponent: loads a config asset (nothing reads its values).
using GameFramework.Resource;

namespace UnityGameFramework.Runtime
{
    public sealed class ConfigComponent : GameFrameworkComponent
    {
        public void LoadConfig(string configName, string configAssetName, object userData)
        {
            EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(configAssetName, new LoadAssetCallbacks(
                (assetName, asset, duration, data) => eventComponent.Fire(this, new LoadConfigSuccessEventArgs(configName, userData)),
                (assetName, status, errorMessage, data) =>
                    eventComponent.Fire(this, new LoadConfigFailureEventArgs(configName, configAssetName, errorMessage, userData))));
        }
    }
}
