/*
 * Holds sound, music and language settings loaded once from GameSaveData by InitSetting. The
 * setters change the loaded Data_Setting, apply the change to GameEntry.Sound or the localization
 * manager right away, and leave saving to Save. Every member reads dataSetting, so InitSetting
 * must run first.
 */
using GameFramework.Sound;
using Runner;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 管理设置相关：音效，音乐
        /// </summary>
        public static class Setting
        {
            private static bool isInit = false;
            private static Data_Setting dataSetting = null;

            /// <summary>
            /// True when the stored value is below 1, and the setters pass this value as the mute
            /// flag. SetSound(true) stores 1, so IsSound becomes false and both groups are unmuted;
            /// SetSound(false) stores 0 and mutes them.
            /// </summary>
            public static bool IsSound { get { return dataSetting.Sound < 1; } }
            public static bool IsMusic { get { return dataSetting.Music < 1; } }

            public static int Language { get { return dataSetting.Language; } }

            public static void SetSound(bool isOn)
            {
                dataSetting.Sound = isOn ? 1 : 0;
                GameEntry.Sound.Mute(GameConst.Sound_Sound, IsSound);
                GameEntry.Sound.Mute(GameConst.Sound_Battle, IsSound);
            }
            public static void SetMusic(bool isOn)
            {
                dataSetting.Music = isOn ? 1 : 0;
                // Music works the same way: SetMusic(true) stores 1, IsMusic becomes false, and
                // the music group is unmuted.
                GameEntry.Sound.Mute(GameConst.Sound_Music, IsMusic);
            }

            public static void SetLanguage(int language)
            {
                dataSetting.Language = language;
                // The value is stored before it is used as an index, so it must be a valid index
                // into languageStr, or the lookup fails after the stored value has already
                // changed.
                I2.Loc.LocalizationManager.CurrentLanguage = SettingConst.languageStr[dataSetting.Language];
            }
            /// <summary>
            /// 初始化设置系统
            /// </summary>
            public static void InitSetting()
            {
                // Repeat calls return early, so settings are read from save data only once.
                if (isInit) {    return;  }
               
                dataSetting = GameSaveData.Instance.GetSetting();
                isInit = true;

            }

            public static void Save()
            {
                // Before InitSetting there is no data to write, so Save does nothing.
                if (isInit)
                {
                    GameSaveData.Instance.SaveSetting(dataSetting);
                }
            }


        }
    }
}
