/*
 * Pairs the name U_SettingUI with the UI_Form format for the settings screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class SettingUIContext:UIContext
    {
        public SettingUIContext() : base("U_SettingUI", UIContext.UIFormat.UI_Form)
        {
        }
    }

}
