/*
 * Asset names of the UI forms. They are compile-time constants, so they can also serve as switch
 * case labels and attribute arguments.
 */
namespace Game
{
    public class UINameConst
    {
        public const string LoadingUI = "U_LoadingUI";
        public const string BattleUI = "B_BattleUI";

        public const string ChapterUI = "U_ChapterUI";
        public const string LevelUI = "U_LevelUI";
        public const string StartUI = "U_StartUI";
        public const string SettingUI = "U_SettingUI";
        public const string SuccessUI = "U_SuccessUI";
        public const string PauseUI = "U_PauseUI";
        public const string FailureUI = "U_FailureUI";
        /// <summary>
        /// The value differs from the constant's name: BackgroundUI refers to the asset
        /// U_BackMainUI.
        /// </summary>
        public const string BackgroundUI = "U_BackMainUI";
        public const string SkinUI = "U_SkinUI";
        public const string WinUI = "U_WinUI";
        public const string TipMessageUI = "U_TipMessageUI";
    }
}
