using GameFramework.Sound;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 管理声音
        /// </summary>
        public static class Sound
        {
            /// <summary>
            /// -1 means no UI music started. PlayUIMusic starts the music once, and StopUIMusic
            /// stops it and clears the id so the next call starts it again.
            /// </summary>
            static int soundId = -1;

            public static void PlayUIMusic()
            {
                if (soundId == -1)
                {
                    soundId = GameSoundManager.Instance.PlayMusic(BattleConst.Sound_Effect_UI_BGM);
                }
            }

            public static void StopUIMusic()
            {
                GameSoundManager.Instance.CloseSound(soundId);
                soundId = -1;
            }
        }
    }
}
