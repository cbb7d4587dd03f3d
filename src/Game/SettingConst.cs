/*
 * Language names for settings code, held in a fixed index order.
 */
namespace Game
{
    public class SettingConst
    {
        public static string[] languageStr = new string[] { "English", "Chinese", "Taiwan" };
    }
}
