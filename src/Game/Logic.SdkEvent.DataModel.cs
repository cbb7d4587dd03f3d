/*
 * Sends analytics to the SDK through GameEntry.Sdk. The property methods send a single value as a
 * string under a key from PropertyConst. The event methods build a new dictionary for each call,
 * keyed by EventParamConst strings, and send it under a fixed event name. Some values come from
 * Logic.GameLevel, so level data must be loaded and current before those calls.
 */
using System.Collections.Generic;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 管理SDK上报事件
        /// </summary>
        public static class SdkEvent
        {
            /// <summary>
            /// The property takes a string, so the count is converted with ToString.
            /// </summary>
            public static void SetStarProperty(int coin)
            {
                GameEntry.Sdk.SetUserProperty(PropertyConst.Star, coin.ToString());
            }

            public static void SetUserMaxLevel()
            {
                // Reads MaxLevelId, so GameLevel.Init must have run and MaxLevel must already be
                // updated, as SaveLevelInfo does before calling this.
                GameEntry.Sdk.SetUserProperty(PropertyConst.MaxLevel, Logic.GameLevel.MaxLevelId.ToString());
            }

            public static void SetCostStars(int coin)
            {
                GameEntry.Sdk.SetUserProperty(PropertyConst.CostStar, coin.ToString());
            }

            public static void EnterLevel(int levelId, bool isFirst, string from, bool isBoss, bool isPass, bool isPassChapter)
            {
                // Dictionary.Add throws on a repeated key. The keys used here are distinct, which
                // matters because several EventParamConst values are the same string "from".
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.IsFirst, isFirst);
                parms.Add(EventParamConst.LevelFrom, from);
                parms.Add(EventParamConst.LevelPass, isPass);
                parms.Add(EventParamConst.ChapterStatus, isPassChapter);
                parms.Add(EventParamConst.LevelProgress,"start");
                // The boolean is sent as the string "boss" or "normal", not as true or false.
                parms.Add(EventParamConst.LevelType,isBoss?"boss":"normal");
                GameEntry.Sdk.SendEvent("enter_level", parms);
            }

            /// <summary>
            /// Sent after a battle; the state value is "success" or "fail", taken from isSuccess.
            /// </summary>
            public static void CompleteLevel(int levelId, bool isFirst, bool isBoss, int RewardNum, bool isSuccess, int reviveNum)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.IsFirst, isFirst);
                parms.Add(EventParamConst.VideoRewardNum, RewardNum);
                parms.Add(EventParamConst.IsPass, isSuccess);
                parms.Add(EventParamConst.Revive, reviveNum);
                // The duration comes from GameLevel.BattleTime, so SetBattleTime must be called
                // before this event is sent.
                parms.Add(EventParamConst.Duration,Logic.GameLevel.BattleTime);
                parms.Add(EventParamConst.LevelProgress, isSuccess?"success":"fail");
                parms.Add(EventParamConst.LevelType, isBoss ? "boss" : "normal");
                GameEntry.Sdk.SendEvent("complete_level", parms);
            }

            public static void EndLevel(int levelId, string to)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.EndLevelTo, to);
                GameEntry.Sdk.SendEvent("level_end", parms);
            }


            /// <summary>
            /// Sends the interstitial play event; the click method below sends the same parameters
            /// under a different event name.
            /// </summary>
            public static void PlayInterstitial(int levelId,string from)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.InterstitialFrom, from);
                GameEntry.Sdk.SendEvent("play_interstitial", parms);

            }

            public static void PlayInterstitialButtonClick(int levelId, string from)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.InterstitialFrom, from);
                GameEntry.Sdk.SendEvent("interstitial_click", parms);

            }


            /// <summary>
            /// Sends the reward-video play event; PlayVideoButtonClick sends the same two
            /// parameters as "video_click".
            /// </summary>
            public static void PlayVideo(int levelId, string from)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.VideoFrom, from);
                GameEntry.Sdk.SendEvent("play_rewardvideo", parms);

            }

            public static void PlayVideoButtonClick(int levelId, string from)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add(EventParamConst.Level, levelId);
                parms.Add(EventParamConst.VideoFrom, from);
                GameEntry.Sdk.SendEvent("video_click", parms);
            }

            public static void NewDevice()
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                // The flag is sent as the string "true", not as a boolean.
                parms.Add("is_new", "true");
                GameEntry.Sdk.SendEvent("reg_newdevice", parms);
            }

            public static void StarGame()
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                // Like NewDevice, the value is the string "true".
                parms.Add("start", "true");
                GameEntry.Sdk.SendEvent("active_newsession", parms);
            }
        }
    }
}
