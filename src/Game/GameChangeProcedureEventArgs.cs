/*
 * Event fired when the game's procedure flow changes. It carries the new ProcedureState and an
 * optional object with extra data. The protected setters let subclasses change both values. Clear
 * resets nothing, so an instance keeps what the constructor set.
 */
namespace Game
{
    /// <summary>
    /// 改变了Procedure流程事件。
    /// </summary>
    public class GameChangeProcedureEventArgs : GameFramework.Event.GameEventArgs
    {
        /// <summary>
        /// 改变了Prcedure流程事件编号。
        /// </summary>
        public static readonly int EventId = typeof(GameChangeProcedureEventArgs).GetHashCode();

        /// <summary>
        /// 创建改变了Prcedure流程事件。
        /// </summary>
        public GameChangeProcedureEventArgs(ProcedureState _state,object d = null)
        {
            state = _state;
            // data is null when the caller leaves out the second argument, so handlers must allow
            // for a missing payload.
            data = d;
        }

        /// <summary>
        /// 流程状态
        /// </summary>
        public ProcedureState state
        {
            get;
            // The setter is protected rather than private, so a derived event type can assign the
            // state after construction.
            protected set;
        }

        /// <summary>
        /// 额外数据
        /// </summary>
        public object data
        {
            get;
            protected set;
        }
        /// <summary>
        /// 获取改变了Prcedure流程事件编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        /// <summary>
        /// 清理改变了Prcedure流程事件。
        /// </summary>
        public override void Clear()
        {
        }
    }
}
