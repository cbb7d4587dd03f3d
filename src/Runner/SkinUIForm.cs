/*
 * Skin screen form that always opens its view on show, passing either the window's UserData or
 * null, and closes the view on close.
 */
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;


namespace Runner
{
    public class SkinUIForm:UGuiFormLogic
    {
        public SkinUIForm()
        {
        }

        public override void OnShowUI(object userData)
        {
            base.OnShowUI(userData);
            // A value that is not a WindowData makes the cast throw, while null takes the else
            // branch.
            WindowData data = (WindowData)userData;

            if (data != null)
            {
                m_View.OpenView(data.UserData);

            }
            else
            {
                m_View.OpenView(null);
                
            }
           
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            m_View.CloseView();
        }
        

    }
}
