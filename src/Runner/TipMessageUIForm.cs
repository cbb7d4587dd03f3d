using Game;
using TMPro;

namespace Runner
{
    /// <summary>
    /// Logic of the U_TipMessageUI form: shows the I2 term it is given, then closes itself after
    /// showTime seconds (real time).
    /// </summary>
    public class TipMessageUIForm : UGuiFormLogic
    {
        public TextMeshProUGUI mTipText;
        public float showTime = 2f;

        private float elapsed;

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            elapsed = 0;
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);
            WindowData data = (WindowData)userData;
            GameEntry.LocalizeComponent.SetLocalizeTerm(mTipText.gameObject, data.UserData.ToString());
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            elapsed += realElapseSeconds;
            if (elapsed >= showTime)
            {
                WindowManager.Instance.CloseTip(this);
            }
        }
    }
}
