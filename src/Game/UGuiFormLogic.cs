using UI.MVCFramework;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace Game
{
    /// <summary>
    /// Base of the game's forms. A form is visible while the Canvas on its root is enabled;
    /// ChangeToHideLayer hides it without closing it, and OnShowUI shows it again. A form opened
    /// for preloading starts hidden.
    /// </summary>
    public abstract class UGuiFormLogic : UIFormLogic
    {
        protected ViewBase m_View;
        protected Canvas m_CachedCanvas;
        protected int OriginalDepth;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            m_View = GetComponentInChildren<ViewBase>(true);
            m_CachedCanvas = GetComponent<Canvas>();
            if (m_CachedCanvas == null)
            {
                m_CachedCanvas = gameObject.AddComponent<Canvas>();
            }
            OriginalDepth = m_CachedCanvas.sortingOrder;
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            WindowData data = userData as WindowData;
            m_CachedCanvas.enabled = data == null || data.model != BehaviorModel.PreloadModel;
        }

        protected override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
            m_CachedCanvas.overrideSorting = true;
            m_CachedCanvas.sortingOrder = OriginalDepth + uiGroupDepth * 100 + depthInUIGroup;
        }

        public virtual void OnShowUI(object userData)
        {
            m_CachedCanvas.enabled = true;
        }

        public virtual void HideUI()
        {
        }

        public void ChangeToHideLayer()
        {
            m_CachedCanvas.enabled = false;
            HideUI();
        }
    }
}
