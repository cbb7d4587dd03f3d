/*
 * Holds reward-video state for the game in a single lazily created Ad object. The check methods
 * ask GameEntry.Sdk whether a reward video is ready and log when it is not. PlayAdVideo records
 * the requested AD_Type and then asks the SDK to show the ad, so AdType and AddRewardPlayCount
 * later see the type of the last requested video. The interstitial and video timestamps are public
 * fields that start at zero. The daily key is built from today's date, so each calendar day gets
 * its own key.
 */
using System;
using GameFramework;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 广告
        /// </summary>
        public class Ad
        {
            /// <summary>
            /// 广告类型
            /// </summary>
            public enum AD_Type
            {
                None=0,
                /// <summary>
                /// 关卡复活
                /// </summary>
                LevelRelive=1,
                /// <summary>
                /// 关卡翻倍
                /// </summary>
                LevelSuccess=2
            }
            /// <summary>
            /// 上一次插屏时间
            /// </summary>
            public float lastInterstitialTime;
            /// <summary>
            /// 上一次视频时间
            /// </summary>
            public float lastVideoTime;
            /// <summary>
            /// 视频抵消插屏
            /// </summary>
            public int VideoCounteractInterstitial;

            int Time_ShopFree;
            float Time_DelayRefreshShopFishId;

            /// <summary>
            /// 每日记录视频播放次数
            /// </summary>
            string ToDaySaveConstString = "__RewardVideoCount{0}";

            AD_Type _type = AD_Type.None;
            /// <summary>
            /// The setter discards its value, so _type changes only through PlayAdVideo.
            /// </summary>
            public AD_Type AdType { get { return _type; } private set { } }

            static Ad _instance = null;
            
            public static Ad instance
            {
                get
                {
                    // The object is built on the first read of instance, and every later read
                    // returns it; the private constructor leaves this as the only way to get an
                    // Ad.
                    if (_instance == null)
                    {
                        _instance = new Ad();
                    }
                    return _instance;
                }
            }
            private Ad()
            {
                // Logs the day string once, when the single instance is created.
                UnityGameFramework.Runtime.Log.Info("---------------------ToDay: {0}---------------------", RealDayTime());

                lastInterstitialTime = 0;
                lastVideoTime = 0;
            }
            /// <summary>
            /// 获取今天日期
            /// </summary>
            /// <returns></returns>
            string RealDayTime()
            {
                var now = DateTime.Today;
                // The parts are joined without padding or separators, so month 3 and day 7 yield
                // the year followed by "37".
                return string.Format("{0}{1}{2}",now.Year,now.Month,now.Day);
            }

            /// <summary>
            /// 刚刚打开游戏时间
            /// </summary>
            /// <returns></returns>
            float RealGameTime()
            {
                // The value is in seconds since the application started, and Unity's time scale
                // does not affect it.
                return UnityEngine.Time.realtimeSinceStartup;
            }
            #region 关卡广告
            /// <summary>
            /// 关卡胜利是否能获取福利
            /// </summary>
            /// <returns></returns>
            public bool CheckLevelSuccessVideoAd()
            {
                // A reward video counts as available only when the SDK reports one ready;
                // otherwise the method logs and returns false.
                if(!GameEntry.Sdk.IsRewardVideoReady())
                {
                    UnityGameFramework.Runtime.Log.Info("---------------------[激励广告]未准备好---------------------");
                    return false;
                }
                return true;
            }
            /// <summary>
            /// 关卡失败是否能获取福利
            /// </summary>
            /// <returns></returns>
            public bool CheckLevelReliveVideoAd()
            {
                // The check is the same as for the level-success video; a relive is offered only
                // when the SDK has a reward video ready.
                if (!GameEntry.Sdk.IsRewardVideoReady())
                {
                    UnityGameFramework.Runtime.Log.Info("---------------------[激励广告]未准备好---------------------");
                    return false;
                }
                return true;
            }
            #endregion

            /// <summary>
            /// 播放激励视频
            /// </summary>
            /// <param name="t"></param>
            public void PlayAdVideo(AD_Type t)
            {
                // The type is stored before the ad is requested, so code that runs after the video
                // reads the type of this request.
                _type = t;
                GameEntry.Sdk.ShowRewardAD();
            }
            /// <summary>
            /// 重置视频观看时间
            /// </summary>
            /// <param name="t"></param>
            public void ResetRewardVideoTime(AD_Type t)
            {
                switch (t)
                {
                    case AD_Type.LevelRelive:
                        break;
                    case AD_Type.LevelSuccess:
                        break;

                }
            }
            /// <summary>
            /// 增加观看激励视频次数
            /// </summary>
            public void AddRewardPlayCount()
            {
                // The key combines the format string with today's date string, for example
                // "__RewardVideoCount" followed by the day string.
                string todayCountKey = string.Format(ToDaySaveConstString, RealDayTime());

                // Passes the type recorded by the last PlayAdVideo call, not a type supplied by
                // the caller.
                ResetRewardVideoTime(_type);
            }
        }
    }
}
