/*
 * Describes the U_TipMessageUI tip form, opened in the UI_Message format.
 */
using Game;

namespace Runner
{
    public class TipUIContext : UIContext
    {
        public TipUIContext() : base("U_TipMessageUI", UIContext.UIFormat.UI_Message)
        {
        }
    }
}
