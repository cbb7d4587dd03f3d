/*
 * Pause screen with continue, levels and restart buttons for other code to wire up; it announces
 * loading, opening and closing through Publish. OnQuitUI lets a caller run a completion callback
 * after a delay.
 */
using System;
using System.Collections;
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Runner
{
    public class PauseViewInitEvnet : ViewInitBaseEvent
    {
        public PauseViewInitEvnet(PauseView view) : base(view)
        {
        }
    }

    public class PauseViewOpenEvent : ViewOpenBaseEvent
    {
        public PauseViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    public class PauseView : ViewBase
    {
        public Button mContinueButton;
        public Button mLevelsButton;
        public Button mRestartButton;
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new PauseViewInitEvnet(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new PauseViewOpenEvent(true, userdata));
        }

        public override void CloseView()
        {
            Publish(new PauseViewOpenEvent(false, null));
        }

        public void OnQuitUI(float time, Action quitComplete)
        {
            StartCoroutine(WaitForComplete(time, quitComplete));
        }

        IEnumerator WaitForComplete(float time, Action complete)
        {
            // WaitForSeconds follows Time.timeScale, unlike the realtime waits used by the click
            // handlers in the other views; a null callback just ends the coroutine.
            yield return new WaitForSeconds(time);
            if (complete != null)
            {
                complete.Invoke();
            }
        }
    }
}
