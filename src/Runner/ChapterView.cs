/*
 * Shows the chapter selection screen as a looping scroll list of StageItem pages and plays a
 * completion effect for a finished chapter. InitView hands OnScroll to the ScrollRectLoop. Each
 * cell the loop reports is then published as a LevelPageRefreshEvent with its index, for listeners
 * to fill. OnChapterComplete loads a per-chapter icon prefab asynchronously, places it under
 * mComplteObj and runs PlayAnimation, which reaches the instance through mEffectChapterIconObj and
 * destroys it at the end. Opening and closing are announced through Publish, and closing also
 * disposes the loop's items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.UI;
using BravoNix;
using DG.Tweening;
using UnityGameFramework.Runtime;
using GameFramework.Resource;
using Entitas;
using TMPro;

namespace Runner
{
    public class ChapterViewInitEvent : ViewInitBaseEvent
    {
        public ChapterViewInitEvent(ChapterView view) : base(view)
        {

        }
    }

    public class ChapterViewOpenEvent : ViewOpenBaseEvent
    {
        public ChapterViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    public class LevelViewScrollEvent
    {
    }

    public class LevelPageRefreshEvent
    {
        public StageItem pageItem;
        public int index;

        public LevelPageRefreshEvent(StageItem item, int _index)
        {
            pageItem = item;
            index = _index;
        }
    }


    public class ChapterView : ViewBase
    {
        public Button mHomeButton;

        [SerializeField]
        TextMeshProUGUI mStarText;
        [SerializeField]
        ScrollRectLoop scrollLoop;
        [SerializeField]
        ScrollRect mScrollRect;
        [SerializeField]
        GameObject mComplteObj;
        [SerializeField]
        public DOTweenAnimation mTextTitleAnimation;
        [SerializeField]
        DOTweenAnimation mBgAnimation;

        WaitForSeconds waitSecondsShowBg;
        WaitForSeconds waitSecondsShowIcon;

        GameObject mEffectChapterIconObj;

        RectTransform mScrollContent;

        GameObject[] mPagePoints;

        private void Awake()
        {
            // Both waits are created once and reused by every PlayAnimation run. PlayAnimation
            // waits 0.1 s, then 3.3 s, then another 1 s, so an effect lasts about 4.4 s of scaled
            // time.
            waitSecondsShowBg = new WaitForSeconds(0.1f);
            waitSecondsShowIcon = new WaitForSeconds(3.3f);
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            mScrollContent = mScrollRect.content;
            Publish(new ChapterViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new ChapterViewOpenEvent(true, userdata));
            Game.Logic.Sound.PlayUIMusic();
        }

        public void InitView(int pageCount)
        {
            scrollLoop.Init(pageCount, OnScroll, null);
            scrollLoop.ShowList(pageCount);
        }

        /// <summary>
        /// Only pageIndex is used; pageCount is not read here.
        /// </summary>
        public void ShowLevels(int pageCount, int pageIndex)
        {  // 设置动态刷新里的第几页
            scrollLoop.SetToPageIndex(pageIndex);
        }

        public StageItem GetChapter(int chapter)
        {
            // Chapters are numbered from 1 but the loop indexes from 0, so chapter 3 asks for item
            // 2. Null comes back when the loop returns no object for that index.
            GameObject go = scrollLoop.GetItemByIndex(chapter - 1);
            if (go != null)
            {
                return go.GetComponent<StageItem>();
            }
            return null;
        }

        public void ShowStarText(int star)
        {
            mStarText.text = star.ToString();
        }

        void OnScroll(GameObject cell, int index)
        {
            Publish(new LevelPageRefreshEvent(cell.GetComponent<StageItem>(), index));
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

        public void OnChapterComplete(int chapter, StageItem item)
        {
            // Chapter 2, for example, gives the prefab name "ChapterIconItem2", which is then
            // turned into an asset path.
            string chapterIconPrefabName = String.Format("ChapterIconItem{0}", chapter);
            string iconPath = Game.Utility.Asset.GetUIItemAsset(chapterIconPrefabName);
            Game.GameEntry.Resource.LoadAsset(iconPath, new LoadAssetCallbacks(
             (assetName, asset, duration, userData) =>
             {
                 // Runs only after the asset finishes loading, so the instance appears some time
                 // after OnChapterComplete returns.
                 mEffectChapterIconObj = Instantiate((GameObject)asset, mComplteObj.transform);
                 mEffectChapterIconObj.transform.localPosition = Vector3.zero;
                 StartCoroutine(PlayAnimation(item, mEffectChapterIconObj));

                 // The true argument includes inactive children, so every particle sorter in the
                 // effect recalculates its depth after being parented under mComplteObj.
                 UIParticleRenderSort[] sorts = mEffectChapterIconObj.GetComponentsInChildren<UIParticleRenderSort>(true);
                 for (int i = 0; i < sorts.Length; i++)
                 {
                     sorts[i].OnDepthChange();
                 }
             },
             (assetName, status, errorMessage, userData) =>
             {
                 // On failure nothing is instantiated and no animation starts; the error is only
                 // logged.
                 Log.Error("Can not load Atlas '{0}' from '{1}' with error message '{2}'.", chapterIconPrefabName, iconPath, errorMessage);
                 Debug.Log(errorMessage);
             }));
        }

        IEnumerator PlayAnimation(StageItem item, GameObject effectObj)
        {
            mComplteObj.SetActive(true);
            mBgAnimation.DORestartById("stageitem_chapter1_color");
            yield return waitSecondsShowBg;
            Animator animator = effectObj.GetComponent<Animator>();
            animator.SetTrigger("chapterCompletee");
            yield return waitSecondsShowIcon;
            mTextTitleAnimation.DORestartById("stageitem_chapter1_text_disappear_scale");
            yield return new WaitForSeconds(1f);
            // The effect instance is removed once the title animation has had 1 s to play.
            Destroy(mEffectChapterIconObj);
        }

        public override void CloseView()
        {
            Publish(new ChapterViewOpenEvent(false, null));
            scrollLoop.DisposeAll();
        }
    }
}
