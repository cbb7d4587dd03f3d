/*
 * Failure screen form that opens its view with the window's UserData and closes the view on both
 * hide and close.
 */
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class BattleFailureUIForm:UGuiFormLogic
    {
        public BattleFailureUIForm()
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

            // userData must be a WindowData. Another type throws InvalidCastException, and null
            // makes data.UserData throw NullReferenceException.
            WindowData data = (WindowData)userData;
            
            m_View.OpenView(data.UserData);
        }
        
        public override void HideUI()
        {
            base.HideUI();
            m_View.CloseView();
        }
        

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            m_View.CloseView();
        }

    }
}
