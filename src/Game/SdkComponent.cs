/*
 * Framework component that serves as the game-facing SDK facade. Awake creates a CustomSdkService
 * bound to this component's GameObject, and the public methods forward ad, analytics,
 * notification, payment and exception calls to it. Analytics helpers turn key/value pairs into a
 * JSON object string with LitJson before sending. The lower-case on* methods are public entry
 * points for SDK results; the reward-video ones fire an AdEventArgs carrying the current ad type
 * and a success flag. onConfigData reads product ids from config JSON and requests those products
 * from the service.
 */
using UnityGameFramework.Runtime;
using UnityEngine;
using GameFramework.Event;
using System.Collections.Generic;
using LitJson;
using System;

namespace Game
{
    public class SdkComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Assigned in Awake; any call made before Awake finds it null.
        /// </summary>
        ISdkService sdkService;

        EventComponent mEventComponent;

        protected override void Awake()
        {
            base.Awake();
            // Passing this component's GameObject makes its name the listener registered with the
            // Android activity.
            sdkService = new CustomSdkService(gameObject);
        }



        private void Start()
        {
            mEventComponent = GameEntry.Event;
        }



        public void UseTestServer()
        {
        }



        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public void ShowInterstitialAD()
        {
            if (sdkService != null)
            {
                sdkService.ShowInterstitialAD();
            }
        }
        /// <summary>
        /// 显示奖励广告
        /// </summary>
        public void ShowRewardAD()
        {
            if (sdkService != null)
            {
                sdkService.ShowRewardVideo();
            }
        }
        public bool IsInterstitialReady()
        {
            // With no service, false is returned, which is the same answer as an ad that is not
            // ready.
            if (sdkService != null)
            {
                return sdkService.IsInterstitialReady();
            }

            return false;
        }

        public bool IsRewardVideoReady()
        {
            if (sdkService != null)
            {
                return sdkService.IsRewardVideoReady();
            }

            return false;
        }



        /// <summary>
        /// 设置用户属性
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void SetUserProperty(string key, string val)
        {
            sdkService.SetUserProperty(key, val);
        }

        /// <summary>
        /// 上报单个事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void SendEvent(string eventName, string key, object val)
        {
            // Builds a one-member JSON object; for example, key "level" with val 3 gives
            // {"level":3}, which is sent under eventName.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(key, val);
            string json = JsonMapper.ToJson(param);
            sdkService.SendEvent(eventName, json);
        }

        /// <summary>
        /// 上报2个事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="key1"></param>
        /// <param name="val1"></param>
        public void SendEvent(string eventName, string key, object val, string key1, object val1)
        {
            // Dictionary.Add throws ArgumentException if key and key1 are equal and
            // ArgumentNullException if either is null, so both keys must be distinct and non-null.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(key, val);
            param.Add(key1, val1);
            string json = JsonMapper.ToJson(param);
            sdkService.SendEvent(eventName, json);
        }

        /// <summary>
        /// 上报3个事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="key1"></param>
        /// <param name="val1"></param>
        /// <param name="key2"></param>
        /// <param name="val2"></param>
        public void SendEvent(string eventName, string key, object val, string key1, object val1, string key2, object val2)
        {
            // Same as the two-pair overload, but with three pairs; all three keys must differ.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(key, val);
            param.Add(key1, val1);
            param.Add(key2, val2);
            string json = JsonMapper.ToJson(param);
            sdkService.SendEvent(eventName, json);
        }
        public void SendEvent(string eventName, Dictionary<string, object> param)
        {
            // Serialises the caller's dictionary as it stands, with every entry written as a
            // member of one JSON object.
            string json = JsonMapper.ToJson(param);
            sdkService.SendEvent(eventName, json);
        }




        /// <summary>
        /// h5发起购买
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public void pay(string id, string name)
        {
            // Builds the purchase request as a JSON object of string values and sends it as a
            // non-subscription purchase. "time" holds only the seconds part of the local clock, 0
            // to 59.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("productId", id);
            data.Add("time", System.DateTime.Now.Second.ToString());
            data.Add("name", name);
            data.Add("groupIndex", "0");
            data.Add("xx", "xxxxxxxxxxxxx");
            sdkService.PayForProduct(JsonMapper.ToJson(data), false);
        }


        public void onInterstitialCompleted()
        {

        }

        public void onRewardVideoReady()
        {

        }

        /// <summary>
        /// Reports success by firing AdEventArgs with true and the ad type read from
        /// Logic.Ad.instance at callback time.
        /// </summary>
        public void onRewardVideoADCompleted()
        {
            //奖励发放
            GameEntry.Event.Fire(this, new AdEventArgs(Logic.Ad.instance.AdType, true));
        }

        /// <summary>
        /// Fires the same event type with false, so listeners tell success from failure by the flag
        /// and not by the event class.
        /// </summary>
        public void onRewardVideoADLoadFailed()
        {
            GameEntry.Event.Fire(this, new AdEventArgs(Logic.Ad.instance.AdType, false));
        }

        public void onBannerLoaded()
        {

        }

        public void onConfigCompleted()
        {

        }

        public void onPaySucces(string json)
        {
        }

        public void onPayonPayFailed(string json)
        {
        }

        public void onPayCancel()
        {
        }

        public void onConfigData(string json)
        {
            
            // Expects an object with an inAppProductInfo member. For example,
            // [{"payId":"a"},{"payId":"b"}] yields storeIDs {"a","b"} in array order, which are
            // requested with an empty subscription list. If the member is not an array, nothing is
            // requested.
            JsonData data = JsonMapper.ToObject(json);
            JsonData productArray = data["inAppProductInfo"];
            if (productArray.IsArray)
            {
                int count = productArray.Count;
                string[] storeIDs = new string[count];
                for (int i = 0; i < count; i++)
                {
                    JsonData Itemdata = productArray[i];
                    string id = (string)Itemdata["payId"];
                    storeIDs[i] = id;
                }
                sdkService.RequestProducts(storeIDs, new string[] { });
            }
            else
            {
                return;
            }

        }

        public void onRequestProducts(string json)
        {
            // Logs the raw product reply before parsing it.
            Log.Info("--------------------> RequestProducts : {0} <--------------------", json);
            JsonData data = JsonMapper.ToObject(json);
        }

        public void onQuerySubsProducts(string json)
        {
  
        }

        public void onQuerySubsProducts()
        {
          
        }

        public void onOrderUploadedFailed()
        {

        }

        /// <summary>
        /// 打开消息推送开关
        /// </summary>
        public void EnableNotification()
        {
            Log.Info("--------------------> EnableNotification <--------------------");
            sdkService.EnableNotification();
        }

        /// <summary>
        /// 关闭消息推送开关
        /// </summary>
        public void DisEnableNotification()
        {
            Log.Info("--------------------> DisEnableNotification <--------------------");
            sdkService.DisEnableNotification();
        }

        /// <summary>
        /// 上报异常信息
        /// </summary>
        /// <param name="exception"></param>
        public void SendException(string exception)
        {
            // Entry point used by GameEntry's log and unhandled-exception handlers.
            sdkService.SendException(exception);
        }

    }
}
