// Stand-in for I2 Localization's LocalizationParamsManager: {[name]} values for every Localize.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LocalizationParamsManager : MonoBehaviour
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this)) LocalizationManager.ParamManagers.Add(this);
        }

        void OnDisable() { LocalizationManager.ParamManagers.Remove(this); }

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
