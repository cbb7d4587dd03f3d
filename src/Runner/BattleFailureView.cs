/*
 * A failure screen view that announces itself through published init and open events. It runs
 * delayed callbacks for button clicks and for quitting as coroutines on this component.
 */
using System;
using System.Collections;
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Runner
{
    public class BattleFailureViewInitEvent : ViewInitBaseEvent
    {
        public BattleFailureViewInitEvent(BattleFailureView view) : base(view)
        {
        }
    }

    public class BattleFailureViewOpenEvent : ViewOpenBaseEvent
    {
        public BattleFailureViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    /// <summary>
    /// Failure screen. Userdata is [battle state, level]; relive is offered only while the battle
    /// waits for one, over the backdrop that a relive closes again.
    /// </summary>
    public class BattleFailureView : ViewBase
    {
        public Button mReliveButton;
        public Button mLevelButton;
        public Button mRestartButton;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new BattleFailureViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            // The cast assumes userdata is an object array whose first element is a BattleState.
            object[] datas = (object[])userdata;
            mReliveButton.gameObject.SetActive((BattleConst.BattleState)datas[0] == BattleConst.BattleState.Battle_WaitRelive);
            Game.WindowManager.Instance.ShowBackGroundUI(ProcedureState.Battle);
            Publish(new BattleFailureViewOpenEvent(true, userdata));
        }

        public override void CloseView()
        {
            Publish(new BattleFailureViewOpenEvent(false, null));
        }

        /// <summary>
        /// Waits in real time, so the callback still fires while Time.timeScale is 0.
        /// </summary>
        public void OnButtonClick(float time, Action act)
        {
            StartCoroutine(Wait(new WaitForSecondsRealtime(time), act));
        }

        /// <summary>
        /// Waits in scaled time, so while Time.timeScale is 0 the callback does not run until time
        /// resumes.
        /// </summary>
        public void OnQuitUI(float time, Action quitComplete)
        {
            StartCoroutine(Wait(new WaitForSeconds(time), quitComplete));
        }

        /// <summary>
        /// Yields whichever wait object it is given; a null action simply ends the coroutine.
        /// </summary>
        IEnumerator Wait(object wait, Action act)
        {
            yield return wait;
            if (act != null)
            {
                act.Invoke();
            }
        }
    }
}
