/*
 * String constants shared by UI and sound code: UI group names, sound group names, and a path
 * format whose {0} takes a name, so "Main" gives Assets/Game/Sources/UI/Generate/Main.asset.
 */
namespace Game
{
    public class GameConst
    {
        /// <summary>
        /// UI组名
        /// </summary>
        public const string UI = "ui";
        public const string Pop = "pop";
        /// <summary>
        /// 头部信息栏
        /// </summary>
        public const string ResourceBar = "resourceBar";
        public const string Loading = "loading";

        public const string Msg = "msg";


        /// <summary>
        /// 保存所有UI的地址信息
        /// </summary>
        public static string ResourceInfosFilePath = "Assets/Game/Sources/UI/Generate/{0}.asset";



        /// <summary>
        /// 音效组名
        /// </summary>
        public const string Sound_Music = "Music";
        public const string Sound_Sound = "UISound";
        public const string Sound_Battle = "Battle";


    }
}
