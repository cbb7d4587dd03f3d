/*
 * Drives the in-battle HUD. It reports its own lifecycle and battle state changes by passing event
 * objects to Publish. It also has setters that other code calls to fill the coin, level and star
 * labels. Opening the view resets the touch flag and shows the tip, and Update then hides the tip
 * on the first touch after that opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UI.MVCFramework;
using UnityGameFramework.Runtime;
using TMPro;
using DG.Tweening;
using GameFramework.Resource;

namespace Runner
{
    public class BattleView : ViewBase
    {
        public Button mPauseButton;
        public TextMeshProUGUI mCoinText;
        public TextMeshProUGUI mLevelText;
        public TextMeshProUGUI mStarText;
        public GameObject mloopContentObj;
        public GameObject mTipText;
        public GameObject mTopImgObj;

        private bool isTouch;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new BattleViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new BattleViewOpenEvent(true, userdata));
            // Cleared on every opening, so the tip reappears and Update watches for a new first
            // touch.
            isTouch = false;
            SetTipActive(true);
            Game.Logic.Sound.StopUIMusic();
        }

        public override void CloseView()
        {
            Publish(new BattleViewOpenEvent(false, null));
        }

        public void OnBattleState(BattleConst.BattleState state, object data)
        {
            Publish(new BattleViewBattleStateEvent(state, data));
        }

        public void OnBattleStarChange(int star)
        {
            Publish(new BattleStarChangeEvent(star));
        }

        public void ShowCoin(int coin)
        {
            mCoinText.text = coin.ToString();
        }

        public void ShowLevel(int lv)
        {
            // The level number is given to the localization component as its "lv" parameter
            // instead of being written directly, so mLevelText keeps its translated wording.
            Game.GameEntry.LocalizeComponent.SetParam(mLevelText, "lv", lv.ToString());
        }

        public void ShowLoopContent(bool active)
        {
            mloopContentObj.SetActive(active);
        }

        public void ShowStar(int star, int max)
        {
            // For example, star 2 and max 3 shows "2/3".
            mStarText.text = $"{star}/{max}";
        }

        void SetTipActive(bool active)
        {
            mTipText.SetActive(active);
        }

        public void SetTopImageActive(bool active)
        {
            mTopImgObj.SetActive(active);
        }

        public void OnButtonClick(float time, Action act)
        {
            StartCoroutine(WaitClickAnimation(time, act));
        }

        /// <summary>
        /// WaitForSecondsRealtime ignores Time.timeScale, so the callback still fires while the
        /// game clock is slowed or stopped; a null action just ends the wait.
        /// </summary>
        IEnumerator WaitClickAnimation(float time, Action act)
        {
            yield return new WaitForSecondsRealtime(time);
            if (act != null)
            {
                act.Invoke();
            }
        }

        private void Update()
        {
            // After a touch has been seen, no more checks run until OpenView clears the flag.
            if (isTouch)
            {
                return;
            }
            if (Input.touchCount > 0)
            {
                isTouch = true;
                SetTipActive(false);
            }
        }

    }
}
