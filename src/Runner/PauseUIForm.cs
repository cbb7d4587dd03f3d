/*
 * Pause screen form that opens its view with the window's UserData and closes the view when the
 * form closes.
 */
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class PauseUIForm:UGuiFormLogic
    {
        public PauseUIForm()
        {
        }

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        /// <summary>
        /// 打开UI
        /// </summary>
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);
            WindowData data = (WindowData)userData;

            // A null userData casts to null and skips OpenView, while a value that is not a
            // WindowData makes the cast throw.
            if (data != null)
            {
                m_View.OpenView(data.UserData);

            }
        }
        

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            m_View.CloseView();
        }
        

    }
}
