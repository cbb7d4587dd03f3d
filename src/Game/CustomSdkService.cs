/*
 * Bridges the game's SDK interfaces to an Android activity through Unity's Java interop. The
 * constructor captures the Unity player's current activity once and registers a GameObject name
 * with it as the listener. Each implemented method then forwards to a named Java method on that
 * activity. Most forwarding methods check the activity reference for null first, so nothing is
 * called in that case and readiness queries return false.
 */
using UnityGameFramework.Runtime;
using UnityEngine;
using LitJson;
using System;
using I2.Loc;
using UnityEngine.SocialPlatforms;

namespace Game
{
    public class CustomSdkService : ISdkService, IAdSdkService, IPaySdkService, IAnalyticsSdkService
    {
        /// <summary>
        /// Handle to the Unity player's current Android activity; every Java call in this class
        /// goes through it.
        /// </summary>
        AndroidJavaObject sdkController;


        /// <summary>
        /// The activity must be captured before the listener is registered, because
        /// SetListenerGameObject does nothing while sdkController is null.
        /// </summary>
        public CustomSdkService(GameObject gameObject)
        {
            Log.Info("初始化SDK............................");
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Unity类
            sdkController = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");  //获取Unity中的ActivityUnityPlayerActivity
            SetListenerGameObject(gameObject.name);
        }

        /// <summary>
        /// Takes a GameObject name, not the object itself, and passes it to the activity's
        /// setListenerObject method.
        /// </summary>
        public void SetListenerGameObject(string gameobject)
        {
            if (sdkController != null)
            {
                sdkController.Call("setListenerObject", gameobject);
            }
        }

        /// <summary>
        /// 插屏广告
        /// </summary>
        public void ShowInterstitialAD()
        {
            if (sdkController != null)
            {
                sdkController.Call("showAD");
            }
        }
        /// <summary>
        /// 激励视频
        /// </summary>

        public void ShowRewardVideo()
        {
            if (sdkController != null)
            {
                sdkController.Call("showRewardAd");
            }
        }
        /// <summary>
        /// 使用测试服务器
        /// </summary>
        public void UseTestServer()
        {
            if (sdkController != null)
            {
                sdkController.Call("useTestServer");
            }
        }
        /// <summary>
        /// 设置一个为在测试设备
        /// </summary>
        /// <param name="deviceId"></param>
        public void AddTestDevice(string deviceId)
        {
        }
        /// <summary>
        /// 插屏广告是否准备好
        /// </summary>
        /// <returns></returns>
        public bool IsInterstitialReady()
        {
            if (sdkController != null)
            {
                // Asks the Java side through its isRewardInterstitial method; to the caller, a
                // false from Java looks the same as a missing activity.
                return sdkController.Call<bool>("isRewardInterstitial");
            }
            return false;
        }


        /// <summary>
        /// 视频是否准备好
        /// </summary>
        /// <returns></returns>
        public bool IsRewardVideoReady()
        {
            if (sdkController != null)
            {
                // Answered by the activity's isRewardVideo method; false when no activity
                // reference exists.
                return sdkController.Call<bool>("isRewardVideo");
            }
            return false;
        }

        public void ShowBottomADBannar(string pos)
        {
        }

    

        public void HiddenBottomADBannar()
        {
        }

        public void ShowNativeADBannar(string pos)
        {
        }

        public void HiddenNativeADBannar()
        {
        }

        public void ShowInGameAD(string param)
        {
        }

        public void HiddenInGameAD()
        {
        }

        public void HideAllADs()
        {
        }

        public string GetPayConfig()
        {
            // Returns the string produced by the activity's getPayConfig method unchanged; no
            // parsing happens here.
            String payConfig = sdkController.Call<string>("getPayConfig");
            return payConfig;
        }

        public void RequestProducts(string[] list,string[] subsList)
        {
        }

        public void QuerySubsProducts(string[] list)
        {
        }

        public void SupportSubs()
        {
        }

        public void PayForProduct(string pInfo, bool subs)
        {
        }
        /// <summary>
        /// 模拟补单
        /// </summary>
        /// <param name="purchaseData"></param>
        public void ConsumePurchase(string purchaseData, bool subs)
        {
        }

        public void SetUserId(string id)
        {
            if (sdkController != null)
            {
                sdkController.Call("setUser", id);
            }
        }

        public void SetUserProperty(string key,string value)
        {
            if (sdkController != null)
            {
                sdkController.Call("setUserProperty", key, value);
            }
        }

        public void SendEvent(string key, string json)
        {
            if (sdkController != null)
            {
                // The payload arrives already serialised as JSON (SdkComponent builds it with
                // LitJson) and is passed through unchanged with the event key.
                sdkController.Call("sendEvent", key, json);
            }
        }
        //有时统计购买需要单独统计
        public void SendPurchaseEvent(double price, string currencyCode,string json)
        {
        }

        private string CreateUserId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// 打开推送开关
        /// </summary>
        public void EnableNotification()
        {
            if (sdkController != null)
            {
                // Push notifications are switched on by the activity's openNotify method;
                // DisEnableNotification below pairs with closeNotify.
                sdkController.Call("openNotify");
            }
        }
        /// <summary>
        /// 关闭推送开关
        /// </summary>
        public void DisEnableNotification()
        {
            if (sdkController != null)
            {
                sdkController.Call("closeNotify");
            }
        }

        /// <summary>
        /// 上报异常信息
        /// </summary>
        public void SendException(string exception)
        {
            if (sdkController != null)
            {
                // Receives the three-line type/message/stack report built by GameEntry's log and
                // exception handlers, and passes it to sendException.
                sdkController.Call("sendException", exception);
            }
        }

    }
}
