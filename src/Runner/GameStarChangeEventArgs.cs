/*
 * Event with no payload that marks a change in the star or coin count. Logic.GameCoin.UpdateCoin
 * fires it after saving, so listeners read the new count themselves.
 */
namespace Runner
{
    /// <summary>
    /// 游戏星星数发生改变
    /// </summary>
    public class GameStarChangeEventArgs : GameFramework.Event.GameEventArgs
    {
        /// <summary>
        /// 游戏星星编号
        /// </summary>
        public static readonly int EventId = typeof(GameStarChangeEventArgs).GetHashCode();


        public GameStarChangeEventArgs()
        {
        }


        /// <summary>
        /// 获取游戏星星编号。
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
