/*
 * Battle screen form that opens its view with the window's UserData and relays battle events to
 * it. From OnOpen to OnClose it listens for battle state changes and star counts, passing each one
 * to the matching BattleView method.
 */
using Game;
using GameFramework.Event;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class BattleUIForm:UGuiFormLogic
    {
        public BattleUIForm()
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
            // Both subscriptions are undone in OnClose, so events only reach the view while the
            // form is open.
            GameEntry.Event.Subscribe(GameBattleStateEventArgs.EventId, OnBattleStateMessage);
            GameEntry.Event.Subscribe(GameBattleToUIStarNumberEventArgs.EventId, OnBattleStarMessage);
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);

            // userData must be a WindowData, or the cast throws InvalidCastException.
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
            GameEntry.Event.Unsubscribe(GameBattleStateEventArgs.EventId, OnBattleStateMessage);
            GameEntry.Event.Unsubscribe(GameBattleToUIStarNumberEventArgs.EventId, OnBattleStarMessage);
        }

        private void OnBattleStarMessage(object sender, GameEventArgs e)
        {
            // The event must be a GameBattleToUIStarNumberEventArgs and m_View must be a
            // BattleView, or the casts throw.
            GameBattleToUIStarNumberEventArgs ne = (GameBattleToUIStarNumberEventArgs)e;
            ((BattleView)m_View).OnBattleStarChange(ne.StarNumber);
        }

        private void OnBattleStateMessage(object sender, GameEventArgs e)
        {
            // The battle state and its data are passed through to the view unchanged.
            GameBattleStateEventArgs ne = (GameBattleStateEventArgs)e;
            ((BattleView)m_View).OnBattleState(ne.battleState, ne.data);
        }
        
        
    }
}
