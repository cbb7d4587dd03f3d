// Stand-in for I2 Localization's Localize component: shows its term's translation on the object's text.
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public string Term
        {
            get { return mTerm; }
            set { mTerm = value; OnLocalize(); }
        }

        void OnEnable()
        {
            if (!LocalizationManager.Localizes.Contains(this)) LocalizationManager.Localizes.Add(this);
            OnLocalize();
        }

        void OnDisable() { LocalizationManager.Localizes.Remove(this); }

        /// <summary>
        /// Sets the TextMeshProUGUI (else the Text) on this object to the translation, the term itself
        /// when it has none, with each {[name]} replaced by that parameter's value where one is set.
        /// </summary>
        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(mTerm)) return;
            string text = LocalizationManager.GetTranslation(mTerm) ?? mTerm;
            text = Regex.Replace(text, @"\{\[(\w+)\]\}",
                m => LocalizationManager.GetParameterValue(m.Groups[1].Value, gameObject) ?? m.Value);
            TMPro.TextMeshProUGUI tmp = GetComponent<TMPro.TextMeshProUGUI>();
            if (tmp != null) { tmp.text = text; return; }
            UnityEngine.UI.Text label = GetComponent<UnityEngine.UI.Text>();
            if (label != null) label.text = text;
        }
    }
}
