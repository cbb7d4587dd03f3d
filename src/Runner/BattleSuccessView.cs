/*
 * A success screen view whose Show methods each set one widget from a given value. Its init and
 * open events are published for listeners, and a video result is passed on as a RewardAdEvent.
 * Delayed callbacks and the star count-up run as coroutines on this component.
 */
using System;
using System.Collections;
using TMPro;
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Runner
{
    public class BattleSuccessViewInitEvent : ViewInitBaseEvent
    {
        public BattleSuccessViewInitEvent(BattleSuccessView view) : base(view)
        {
        }
    }

    public class BattleSuccessViewOpenEvent : ViewOpenBaseEvent
    {
        public BattleSuccessViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    /// <summary>
    /// The result of a rewarded video watched on the success screen.
    /// </summary>
    public class RewardAdEvent
    {
        public bool IsSuccess { get; private set; }
        public RewardAdEvent(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }
    }

    /// <summary>
    /// Success screen: level, stars won, coins, the equipped skin and the video reward button.
    /// </summary>
    public class BattleSuccessView : ViewBase
    {
        public Button mRetryButton;
        public Button mNextButton;
        public Button mLevelsButton;
        public Button mVideoButton;
        public Button mHomeButton;
        public Button mSkinButton;

        public GameObject mFirstCompleteObj;
        public TextMeshProUGUI mLevelText;
        public TextMeshProUGUI mStarText;
        public TextMeshProUGUI mCoinText;
        public TextMeshProUGUI mVideoText;
        public Image mSkinImage;
        public ParticleSystem mParticle;

        /// <summary>
        /// The last star count written by ShowStar, which PlayVideoStar uses as its starting point.
        /// </summary>
        private int shownStar;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new BattleSuccessViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new BattleSuccessViewOpenEvent(true, userdata));
        }

        public override void CloseView()
        {
            Publish(new BattleSuccessViewOpenEvent(false, null));
        }

        public void ShowFirstComplete(bool first)
        {
            mFirstCompleteObj.SetActive(first);
        }

        public void ShowLevel(int level)
        {
            // For example, level 7 shows "LEVEL 7".
            mLevelText.text = "LEVEL " + level;
        }

        public void ShowStar(int star)
        {
            shownStar = star;
            mStarText.text = star.ToString();
        }

        /// <summary>
        /// Counts the shown stars up to star in ten steps of 0.05 s (real time).
        /// </summary>
        public void PlayVideoStar(int star)
        {
            StartCoroutine(CountStar(shownStar, star));
        }

        /// <summary>
        /// Integer division truncates each step: counting from 3 to 9 shows 3, 4, 4, 5, 6, 6, 7, 7,
        /// 8, 9. The tenth step always lands exactly on the target. Each step goes through
        /// ShowStar, so shownStar keeps pace.
        /// </summary>
        IEnumerator CountStar(int from, int to)
        {
            for (int i = 1; i <= 10; i++)
            {
                yield return new WaitForSecondsRealtime(0.05f);
                ShowStar(from + (to - from) * i / 10);
            }
        }

        public void ShowCoin(int coin)
        {
            mCoinText.text = coin.ToString();
        }

        public void ShowSkin(int skin)
        {
            // Looks up the skin's table row and shows its icon sprite from the skin atlas.
            DRSkin dRSkin = Game.GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(skin);
            mSkinImage.sprite = GameAtalasResource.Instance.GetSprite(Game.Utility.Asset.GetSkinAtlasAsset(Game.SpriteAtlasNameConst.SkinAtlasName), dRSkin.icon);
        }

        public void ShowVideoButton(bool show)
        {
            mVideoButton.gameObject.SetActive(show);
        }

        /// <summary>
        /// Names the multiplier a watched video leads to.
        /// </summary>
        public void ShowVideoText(int multiplier)
        {
            // The label is one above the given value, so 2 shows "x3".
            mVideoText.text = "x" + (multiplier + 1);
        }

        public void PlayParticle()
        {
            mParticle.Play();
        }

        /// <summary>
        /// Passes the ad outcome on to subscribers of RewardAdEvent.
        /// </summary>
        public void OnAdResult(bool isSuccess)
        {
            Publish(new RewardAdEvent(isSuccess));
        }

        /// <summary>
        /// This wait runs in real time, unaffected by Time.timeScale; OnQuitUI below waits in
        /// scaled time instead.
        /// </summary>
        public void OnButtonClick(float time, Action act)
        {
            StartCoroutine(Wait(new WaitForSecondsRealtime(time), act));
        }

        public void OnQuitUI(float time, Action quitComplete)
        {
            StartCoroutine(Wait(new WaitForSeconds(time), quitComplete));
        }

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
