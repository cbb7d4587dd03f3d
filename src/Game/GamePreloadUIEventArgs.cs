/*
 * Event that reports whether preloading the UI succeeded. The result is a flag set once in the
 * constructor. Every instance shares one id taken from the type's hash code.
 */
namespace Game
{
    /// <summary>
    /// 预加载UI事件
    /// </summary>
    public class GamePreloadUIEventArgs : GameFramework.Event.GameEventArgs
    {
        /// <summary>
        /// 预加载UI事件编号。
        /// </summary>
        public static readonly int EventId = typeof(GamePreloadUIEventArgs).GetHashCode();

        /// <summary>
        /// 预加载UI是否成功
        /// </summary>
        public bool IsSuccess { get; private set; }

        /// <summary>
        /// 创建预加载UI事件。
        /// </summary>
        public GamePreloadUIEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        /// <summary>
        /// 获取预加载UI事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        /// <summary>
        /// Clear leaves IsSuccess as it is, and nothing here resets it.
        /// </summary>
        public override void Clear()
        {
        }
    }
}
