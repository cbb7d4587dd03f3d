/*
 * Settings screen. Other code wires up its buttons, and its labels show the music, sound and
 * language choices through localization terms. Each On...Change method swaps a label's term to
 * match the given state, and OnLanguageChange also switches the active I2 Localization language.
 * Loading, opening and closing are announced through Publish.
 */
using UI.MVCFramework;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using Game;
using I2.Loc;

namespace Runner
{
    public class SettingViewInitEvent : ViewInitBaseEvent
    {
        public SettingViewInitEvent(SettingView view) : base(view)
        {
        }
    }
    public class SettingViewOpenEvent : ViewOpenBaseEvent
    {
        public SettingViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    public class SettingView : ViewBase
    {
        public Button mMusicButton;
        public Button mSoundButton;
        public Button mLanguageButton;
        public Button mBackButton;
        public TextMeshProUGUI mMusicText;
        public TextMeshProUGUI mSoundText;
        public TextMeshProUGUI mLanguageText;
        

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new SettingViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new SettingViewOpenEvent(true, userdata));
        }

        public override void CloseView()
        {
            Publish(new SettingViewOpenEvent(false, null));
        }

        public void OnMusicChange(bool isOn)
        {
            // One term is used when music is on and the other when it is off, so the label text
            // comes from the localization tables, not from this code.
            string term = isOn ? "Set_Musickai" : "Set_Musicguan";
            GameEntry.LocalizeComponent.SetLocalizeTerm(mMusicText.gameObject, term);
        }

        public void OnSoundChange(bool isOn)
        {
            string term = isOn ? "Set_soundkai" : "Set_soundguan";
            GameEntry.LocalizeComponent.SetLocalizeTerm(mSoundText.gameObject, term);
        }

        /// <summary>
        /// language is an index: 0, 1 and 2 each pick a label term, and the same index selects the
        /// language name from SettingConst.languageStr.
        /// </summary>
        public void OnLanguageChange(int language)
        {
            string translate = string.Empty;
            if (language == 0)
            {
                translate = "SZ_YW";
            }
            else if (language == 1)
            {
                translate = "SZ_JTZW";
            }
            else if (language == 2)
            {
                translate = "SZ_FTZW";
            }
            GameEntry.LocalizeComponent.SetLocalizeTerm(mLanguageText.gameObject, translate);
            // Sets I2 Localization's current language to the entry for this index.
            LocalizationManager.CurrentLanguage = SettingConst.languageStr[language];
        }
    }

}
