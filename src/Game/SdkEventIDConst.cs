namespace Game
{
    /// <summary>
    /// Readonly fields, so each value is fixed when the type initializes and cannot be reassigned
    /// at run time.
    /// </summary>
    public class SdkEventIDConst
    {
        /// <summary>
        /// 进入关卡
        /// </summary>
        public static readonly string Enter_level = string.Empty;
        /// <summary>
        /// 通过关卡
        /// </summary>
        public static readonly string Complete_level = string.Empty;
        /// <summary>
        /// 播放奖励视频
        /// </summary>
        public static readonly string Play_RewardVideo = string.Empty;
        /// <summary>
        /// 播放插屏
        /// </summary>
        public static readonly string Play_Interstitial = string.Empty;
    }
}
