/*
 * Settings form that opens its view on show and closes it on close.
 */
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class SettingUIForm:UGuiFormLogic
    {
        public SettingUIForm()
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
            // Unlike the other forms, this view receives userData itself rather than the UserData
            // of a WindowData.
            m_View.OpenView(userData);
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            m_View.CloseView();
        }
        

    }
}
