/*
 * Level screen form whose only step opens the view with the window's UserData, so userData must be
 * a non-null WindowData.
 */
using DG.Tweening;
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Runner
{
    public class LevelUIForm:UGuiFormLogic
    {
        public LevelUIForm()
        {
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);
            WindowData data = (WindowData)userData;
            
            m_View.OpenView(data.UserData);
        }
    }
}
