/*
 * Runs the chapter-selection screen. When the view is initialised, the chapter count goes into the
 * model, the paged view is built and the home button is wired. Each open reads the chapter number
 * from the open event, shows the coin total and scrolls to the page that holds that chapter. If a
 * chapter was newly passed, its completion effect plays and the pending value is cleared. Page
 * items ask for a refresh through LevelPageRefreshEvent and are given the current chapter and a
 * click callback that opens that chapter's level list.
 */
using UI.MVCFramework;
using UnityEngine;
using System;
using GameFramework.Event;
using Game;

namespace Runner
{
    public class ChapterController : ControllerBase
    {
        private ChapterModel model;
        private ChapterView view;

        public ChapterController(ChapterModel m)
        {
            model = m;
            OnEvent<ChapterViewInitEvent>().Subscribe(initEvent =>
            {
                view = initEvent.View as ChapterView;
                Init();
                RegisterButtonListener();
            }).AddTo(Disposer);

            OnEvent<ChapterViewOpenEvent>().Subscribe(openEvent =>
            {
                if (openEvent.IsOpen)
                {
                    model.Chapter.Value = int.Parse(openEvent.Userdata.ToString());
                    view.ShowStarText(Logic.GameCoin.Coin);
                    ShowView(model.Chapter.Value);
                    // A positive NewPassChapter marks a chapter whose completion has not been
                    // shown yet. The effect plays only if the view has an item for that chapter.
                    if (Logic.GameLevel.NewPassChapter > 0)
                    {
                        var item = view.GetChapter(Logic.GameLevel.NewPassChapter);
                        if (item != null)
                        {
                            OnChapterComplete(item);
                        }
                    }
                }
                else
                {
                    // Closing removes the home listener added when the view was initialised.
                    UnRegisterButtonListener();
                }
            }).AddTo(Disposer);

            OnEvent<LevelViewScrollEvent>().Subscribe(scrollEvent =>
            {
                OnScrollEnd();
            }).AddTo(Disposer);

            OnEvent<LevelPageRefreshEvent>().Subscribe(refreshEvent =>
            {
                RefreshPage(refreshEvent);
            }).AddTo(Disposer);

            GameEntry.Event.Subscribe(GameStarChangeEventArgs.EventId, OnStarChange);
        }

        private void OnStarChange(object sender, GameEventArgs e)
        {
            view.ShowStarText(Logic.GameCoin.Coin);
        }

        private void Init()
        {
            var allData = GameEntry.DataTable.GetDataTable<DRChapter>().GetAllDataRows();
            // TotalCount is filled from the chapter table's row count before InitView reads
            // model.pageCount.
            model.TotalCount = allData.Length;
            view.InitView(model.pageCount);
        }

        void OnHomeButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mHomeButton))
            {
                return;
            }

            view.OnButtonClick(0.3f, () =>
            {
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Login, model.Chapter.Value));
            });
        }

        void RegisterButtonListener()
        {
            view.mHomeButton.onClick.AddListener(OnHomeButtonClick);
        }

        void UnRegisterButtonListener()
        {
            view.mHomeButton.onClick.RemoveListener(OnHomeButtonClick);
        }

        void ShowView(int chapter)
        {
            if (view == null || chapter == 0)
            {
                return;
            }

            // The result is the 1-based page number, rounded up. For example, with pageNum 6,
            // chapter 7 gives 7/6 = 1 plus 1 for the remainder, so page 2, while chapter 6 gives
            // page 1. Chapter 0 means no chapter, so the method returns without scrolling.
            int page = chapter / model.pageNum;
            page += (chapter % model.pageNum == 0) ? 0 : 1;
            view.ShowLevels(model.pageCount, page);
        }

        void OnChapterComplete(StageItem item)
        {
            // NewPassChapter is read for the view before CleanPassChapter runs.
            view.OnChapterComplete(Logic.GameLevel.NewPassChapter, item);
            Logic.GameLevel.CleanPassChapter();
        }

        void RefreshPage(LevelPageRefreshEvent refreshEvent)
        {
            var pageItem = refreshEvent.pageItem;
            var pageIndex = refreshEvent.index;
            // Every page item gets the same OnLevelClick callback. The item supplies the chapter
            // number when clicked.
            pageItem.Init(pageIndex, model.Chapter.Value, OnLevelClick);
        }

        void OnScrollEnd()
        {
        }

        void OnLevelClick(int chapter)
        {
            view.OnButtonClick(0.3f, () =>
            {
                // The chapter number becomes the level window's open data, which LevelController
                // parses back into an int.
                WindowManager.Instance.Push(new LevelUIContext(), chapter);
            });
        }

        public override void Setup()
        {

        }
    }
}
