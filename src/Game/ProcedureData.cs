/*
 * Startup step that initializes the saved game data, applies the saved language and sound
 * settings, and then moves straight to ProcedurePreload.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityGameFramework.Runtime;

namespace Game
{
    public class ProcedureData : ProcedureBase
    {
        public ProcedureData()
        {
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            // Runs first, before the settings below are read.
            Runner.GameSaveData.Instance.Init();
            InitLanguage();
            InitSoundSettings();
            ChangeState(procedureOwner, typeof(ProcedurePreload));
        }

        private void InitLanguage()
        {
            I2.Loc.LocalizationManager.CurrentLanguage = SettingConst.languageStr[Logic.Setting.Language];
        }

        private void InitSoundSettings()
        {
            // The battle and sound groups both follow IsSound; only the music group follows
            // IsMusic.
            GameEntry.Sound.Mute(GameConst.Sound_Battle, Logic.Setting.IsSound);
            GameEntry.Sound.Mute(GameConst.Sound_Sound, Logic.Setting.IsSound);
            GameEntry.Sound.Mute(GameConst.Sound_Music, Logic.Setting.IsMusic);
        }
    }
}
