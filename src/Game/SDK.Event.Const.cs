/*
 * String keys for the analytics sent by Logic.SdkEvent. PropertyConst names user properties, and
 * EventParamConst names event parameters.
 */
namespace Game
{
    public class PropertyConst
    {
        public static readonly string Star = "star";
        public static readonly string MaxLevel = "user_level";
        public static readonly string CostStar = "star_consumed";
    }

    public class EventParamConst
    {
        public static readonly string Level = "level";
        public static readonly string IsFirst = "is_first";
        /// <summary>
        /// LevelFrom, VideoFrom and InterstitialFrom all map to "from". Each event dictionary uses
        /// only one of them, so Dictionary.Add never sees the key twice.
        /// </summary>
        public static readonly string LevelFrom = "from";
        public static readonly string LevelType = "levelType";
        public static readonly string LevelProgress = "state";
        public static readonly string LevelPass = "isLevelPass";
        public static readonly string ChapterStatus = "isChapterPass";
        public static readonly string VideoRewardNum = "video_number";
        public static readonly string Power = "power";
        public static readonly string IsPass = "is_pass";
        public static readonly string Revive = "revive";
        public static readonly string Duration = "duration";
        public static readonly string VideoFrom = "from";
        public static readonly string InterstitialFrom = "from";
        public static readonly string EndLevelTo = "to";
    }
}
