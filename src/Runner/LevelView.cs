/*
 * Shows one page of levels: a title range, a star count, a progress bar and a fixed set of level
 * slots built from five parallel arrays. ShowState fills one slot with its number, an icon from
 * the level data table, and the lock, tag and button state for that level. Loading and opening are
 * announced through Publish; CloseView publishes nothing.
 */
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System;

using BravoNix;

namespace Runner
{
    public class LevelViewInitEvent : ViewInitBaseEvent
    {
        public LevelViewInitEvent(LevelView view) : base(view)
        {
        }
    }
    public class LevelViewOpenEvent : ViewOpenBaseEvent
    {
        public LevelViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    public class LevelView : ViewBase
    {
        public TextMeshProUGUI mTitleText;
        public TextMeshProUGUI mStarText;
        public TextMeshProUGUI mProgressText;
        public Slider mSliderProgress;
        public Button mBackButton;


        /// <summary>
        /// ShowState indexes these five arrays together, so slot i uses element i of each array.
        /// Every array must be at least as long as the highest index passed in.
        /// </summary>
        public TextMeshProUGUI[] mLevelTexts;
        public Button[] mLevelButtons;
        public Image[] mIconImages;
        public GameObject[] mTagObjs;
        public GameObject[] mLockObjs;


        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new LevelViewInitEvent(this));
        }

        public override void OpenView(object userData)
        {
            Publish(new LevelViewOpenEvent(true, userData));
        }
        public void ShowTitleText(int minLevel, int maxLevel)
        {
            // A minimum of 1 and a maximum of 20 gives "LEVEL 1-20".
            mTitleText.text = string.Format("LEVEL {0}-{1}", minLevel, maxLevel);
        }

        public void ShowStarText(int star)
        {
            mStarText.text = star.ToString();
        }

        public void ShowProgress(int current, int total)
        {
            // The cast makes this a float division. For example, current 3 of total 12 gives a
            // slider value of 0.25 and the text "3/12".
            mSliderProgress.value = (float)current / total;
            mProgressText.text = string.Format("{0}/{1}", current, total);
        }

        public void ShowState(int index, int levelId, LevelController.LevelState state)
        {
            SetLevelText(mLevelTexts[index], levelId);
            SetLevelIcon(mIconImages[index], levelId);
            // Lock hides the tag, shows the lock and disables the button. Unlock hides both and
            // enables the button. Finish shows the tag, hides the lock and enables the button. Any
            // other state leaves the earlier visibility in place, although the text and icon have
            // already been updated.
            switch (state)
            {
                case LevelController.LevelState.Lock:
                    SetTagActive(mTagObjs[index], false);
                    SetLockActive(mLockObjs[index], true);
                    mLevelButtons[index].interactable = false;
                    break;
                case LevelController.LevelState.Unlock:
                    SetTagActive(mTagObjs[index], false);
                    SetLockActive(mLockObjs[index], false);
                    mLevelButtons[index].interactable = true;
                    break;
                case LevelController.LevelState.Finish:
                    SetTagActive(mTagObjs[index], true);
                    SetLockActive(mLockObjs[index], false);
                    mLevelButtons[index].interactable = true;
                    break;
            }
        }

        void SetTagActive(GameObject tagObj, bool active)
        {
            tagObj.SetActive(active);
        }

        void SetLockActive(GameObject lockObj, bool active)
        {
            lockObj.SetActive(active);
        }

        void SetLevelText(TextMeshProUGUI levelText, int level)
        {
            levelText.text = level.ToString();
        }

        void SetLevelIcon(Image iconImage, int levelId)
        {
            // The level id selects a DRLevels row, and that row's icon field names the sprite
            // inside the level icon atlas.
            DRLevels dRLevels = Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(levelId);
            iconImage.sprite = GameAtalasResource.Instance.GetSprite(Game.Utility.Asset.GetUIAtlasAsset(Game.SpriteAtlasNameConst.LevelIconAtlasName), dRLevels.icon);
        }

        public void OnButtonClick(float time, Action act)
        {
            StartCoroutine(WaitClickAnimation(time, act));
        }

        IEnumerator WaitClickAnimation(float time, Action act)
        {
            yield return new WaitForSecondsRealtime(time);
            if (act != null)
            {
                act.Invoke();
            }
        }

        public override void CloseView()
        { }
    }

}
