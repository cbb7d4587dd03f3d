/*
 * Start screen form that opens its view on show and closes it on close.
 */
using Game;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;


public class StartUIForm:UGuiFormLogic
{
    public StartUIForm()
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
        // When userData is null, the view receives 0 instead of a UserData value.
        m_View.OpenView(data == null ? 0 : data.UserData);
    }

    protected override void OnClose(object userData)
    {
        base.OnClose(userData);
        m_View.CloseView();
    }

    

}
