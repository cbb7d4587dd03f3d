/*
 * Declares the SDK contracts only, with no behaviour. Ads, payments and analytics each get their
 * own interface, and ISdkService joins them with listener, notification and exception members so
 * one object can serve them all.
 */
namespace Game
{
    public interface IAdSdkService
    {
        void ShowInterstitialAD();
        void ShowRewardVideo();
        bool IsInterstitialReady();
        bool IsRewardVideoReady();
        /// <summary>
        /// The position is passed as a plain string whose meaning the implementation defines.
        /// </summary>
        void ShowBottomADBannar(string pos);
        void HiddenBottomADBannar();
        void ShowNativeADBannar(string pos);
        void HiddenNativeADBannar();
        void ShowInGameAD(string param);
        void HiddenInGameAD();
        void HideAllADs();
        void UseTestServer();
        void AddTestDevice(string deviceId);
    }

    public interface IPaySdkService
    {
        string GetPayConfig();
        void RequestProducts(string[] list, string[] subsList);
        void QuerySubsProducts(string[] list);
        void SupportSubs();
        void PayForProduct(string pInfo, bool subs);
        void ConsumePurchase(string purchaseData, bool subs);
    }

    public interface IAnalyticsSdkService
    {
        void SetUserId(string id);
        void SetUserProperty(string key, string value);
        void SendEvent(string key, string json);
        /// <summary>
        /// The price is a double paired with a currency code, and any extra data travels as a JSON
        /// string.
        /// </summary>
        void SendPurchaseEvent(double price, string currencyCode, string json);
    }

    /// <summary>
    /// The whole SDK: ads, payments, analytics, notifications and crash reports.
    /// </summary>
    public interface ISdkService : IAdSdkService, IPaySdkService, IAnalyticsSdkService
    {
        /// <summary>
        /// Takes the listener object's name as a string, not a GameObject reference.
        /// </summary>
        void SetListenerGameObject(string gameobject);
        void EnableNotification();
        void DisEnableNotification();
        void SendException(string exception);
    }
}
