/*
 * Background form that treats opening as showing and keeps its canvas sorted at its own
 * OriginalDepth rather than the group depth.
 */
using Game;
using GameFramework.Event;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Runner
{
    public class BackgroundUIForm : UGuiFormLogic
    {

        public BackgroundUIForm()
        {
            
        }
        
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            OnShowUI(userData);
        }

        protected override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
            // The sorting order is always OriginalDepth, whatever depth the group assigns.
            m_CachedCanvas.overrideSorting = true;
            m_CachedCanvas.sortingOrder = OriginalDepth;
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);
            // userData must be non-null, and its text must name a ProcedureState member, or
            // Enum.Parse throws.
            System.Enum.Parse(typeof(ProcedureState),userData.ToString());
        }
    }
}
