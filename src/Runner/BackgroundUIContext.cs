/*
 * Gives the base UI context this form's asset name and format.
 */
namespace Runner
{
    public class BackgroundUIContext : Game.UIContext
    {
        public BackgroundUIContext() : base("U_BackMainUI", UIFormat.UI_Form) {}
    }
}
