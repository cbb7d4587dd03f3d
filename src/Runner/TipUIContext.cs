using Game;

namespace Runner
{
    public class TipUIContext : UIContext
    {
        /// <summary>
        /// Registers the tip under "U_TipMessageUI" as a message-format window.
        /// </summary>
        public TipUIContext() : base("U_TipMessageUI", UIContext.UIFormat.UI_Message)
        {
        }
    }
}
