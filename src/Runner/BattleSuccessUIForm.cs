/*
 * Success screen form that opens its view with the window's UserData and relays ad results to it.
 * The ad subscription lives from OnOpen to OnClose, and only LevelSuccess ad events reach the
 * view.
 */
using Game;
using GameFramework.Event;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class BattleSuccessUIForm:UGuiFormLogic
    {
        public BattleSuccessUIForm()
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
            // Paired with the Unsubscribe in OnClose, so the handler only runs while the form is
            // open.
            GameEntry.Event.Subscribe(AdEventArgs.EventId, OnAdMessage);
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);

            // userData must be a WindowData, or the cast throws.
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
            GameEntry.Event.Unsubscribe(AdEventArgs.EventId, OnAdMessage);
        }

        private void OnAdMessage(object sender, GameEventArgs e)
        {
            AdEventArgs ne = (AdEventArgs)e;
            // Other ad types are ignored, and m_View must be a BattleSuccessView or the cast
            // throws.
            if (ne.type == Game.Logic.Ad.AD_Type.LevelSuccess)
            {
                ((BattleSuccessView)m_View).OnAdResult(ne.isSuccess);
            }
        }

    }
}
