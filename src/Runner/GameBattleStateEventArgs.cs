/*
 * Event carrying a battle state and an untyped data object. Handlers must cast data to whatever
 * that state's sender supplies, and it may be null.
 */
using GameFramework.Event;

namespace Runner
{
    public class GameBattleStateEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GameBattleStateEventArgs).GetHashCode();

        public GameBattleStateEventArgs(BattleConst.BattleState state, object _data)
        {
            battleState = state;
            data = _data;
        }
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public BattleConst.BattleState battleState { get; private set; }
        public object data { get; private set; }

        public override void Clear()
        {

        }

    }
}
