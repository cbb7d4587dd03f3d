// Stand-in for I2 Localization's LocalizationParamsManager: {[name]} values for the Localize on its
// object, and for every Localize once registered as a global manager.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LocalizationParamsManager : MonoBehaviour
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public bool _IsGlobalManager;

        void OnEnable()
        {
            if (_IsGlobalManager) DoAutoRegister();
        }

        void OnDisable() { LocalizationManager.ParamManagers.Remove(this); }

        public void DoAutoRegister()
        {
            if (LocalizationManager.ParamManagers.Contains(this)) return;
            LocalizationManager.ParamManagers.Add(this);
            LocalizationManager.LocalizeAll();
        }

        public string GetParameterValue(string Param)
        {
            return values.TryGetValue(Param, out string value) ? value : null;
        }

        public void SetParameterValue(string ParamName, string ParamValue)
        {
            values[ParamName] = ParamValue;
            LocalizationManager.LocalizeAll();
        }
    }
}
