/*
 * Win screen form that plays the show animation and later hands the stored window data to the
 * success screen.
 */
using Game;
using GameFramework.Event;
using System;
using UnityEngine;
using static Game.Logic;
using UnityEngine.UI;
using DG.Tweening;
using Runner;
using UnityGameFramework.Runtime;
using Log = UnityGameFramework.Runtime.Log;
using GameEntry = Game.GameEntry;

public class WinUIForm : UGuiFormLogic
{

    private System.Object data;
    public Animator winAnimator;
    public WinUIForm()
    {
    }

    public override void OnShowUI(object userData)
    {
        base.OnShowUI(userData);
        WindowData windowData = (WindowData)userData;
        if (windowData != null)
        {
            // When userData is null, data keeps the value from the previous show.
            data= windowData.UserData;
        }



        DRSkin drSkin = GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(Skin.CurrentSkin);


        winAnimator.SetTrigger("show");

    }

    private void WinAnimationCallback()
    {
        Log.Info("Success");
        // Opens the success screen with the data saved in OnShowUI, then closes this U_WinUI
        // message box.
        WindowManager.Instance.Push(new BattleSuccessUIContext(), data);
        WindowManager.Instance.CloseMessageBox("U_WinUI");
    }

}
