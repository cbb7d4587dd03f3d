/*
 * Event carrying a flag that turns the battle scene filter on or off. The flag is a public field
 * set in the constructor.
 */
namespace Runner
{
    /// <summary>
    /// 驱动战斗移动景色滤镜
    /// </summary>
    public class GameBattleScreenEffectEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(GameBattleScreenEffectEventArgs).GetHashCode();
        public bool IsTrigger;

        public GameBattleScreenEffectEventArgs(bool isTrigger)
        {
            IsTrigger = isTrigger;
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
