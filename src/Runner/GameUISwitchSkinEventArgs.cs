/*
 * Event with no payload that signals a skin switch. Listeners must read the current skin
 * themselves, for example through Logic.Skin.CurrentSkin.
 */
namespace Runner
{
    /// <summary>
    /// 游戏切换皮肤
    /// </summary>
    public class GameUISwitchSkinEventArgs : GameFramework.Event.GameEventArgs
    {
        /// <summary>
        /// 游戏切换皮肤编号
        /// </summary>
        public static readonly int EventId = typeof(GameUISwitchSkinEventArgs).GetHashCode();


        public GameUISwitchSkinEventArgs()
        {
        }


        /// <summary>
        /// 获取游戏切换皮肤编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }
}
