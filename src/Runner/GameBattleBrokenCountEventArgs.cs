/*
 * Event with no payload that signals a broken count in battle. Every instance shares one id from
 * the type's hash code.
 */
namespace Runner
{
    public class GameBattleBrokenCountEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(GameBattleBrokenCountEventArgs).GetHashCode();

        public GameBattleBrokenCountEventArgs()
        {
        }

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
