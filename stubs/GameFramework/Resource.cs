// Stand-in for GameFramework.Resource: load callbacks, their delegates and the load status.
namespace GameFramework.Resource
{
    public enum LoadResourceStatus
    {
        Success,
        NotExist,
        TypeError,
        AssetError
    }

    public delegate void InitResourcesCompleteCallback();

    public delegate void LoadAssetSuccessCallback(string assetName, object asset, float duration, object userData);

    public delegate void LoadAssetFailureCallback(string assetName, LoadResourceStatus status, string errorMessage, object userData);

    public delegate void LoadAssetUpdateCallback(string assetName, float progress, object userData);

    public sealed class LoadAssetCallbacks
    {
        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback, LoadAssetFailureCallback loadAssetFailureCallback)
            : this(loadAssetSuccessCallback, loadAssetFailureCallback, null)
        {
        }

        /// <summary>
        /// A null success callback is stored as given here; GameFramework's own LoadAssetCallbacks
        /// throws a GameFrameworkException when it is null.
        /// </summary>
        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback, LoadAssetFailureCallback loadAssetFailureCallback,
            LoadAssetUpdateCallback loadAssetUpdateCallback)
        {
            LoadAssetSuccessCallback = loadAssetSuccessCallback;
            LoadAssetFailureCallback = loadAssetFailureCallback;
            LoadAssetUpdateCallback = loadAssetUpdateCallback;
        }

        public LoadAssetSuccessCallback LoadAssetSuccessCallback { get; private set; }

        public LoadAssetFailureCallback LoadAssetFailureCallback { get; private set; }

        public LoadAssetUpdateCallback LoadAssetUpdateCallback { get; private set; }
    }
}
