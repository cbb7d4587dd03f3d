/*
 * Runs the level-list screen for one chapter. When opened with a chapter number, it gathers that
 * chapter's level ids from the data table in table order. Position i in that list is the level for
 * the view's i-th level button. It then shows each level's locked, unlocked or finished state, the
 * id range as the title, and how many of the levels are passed. Clicking a level button reports
 * the entry to the SDK and switches to the Battle procedure for that level. The star display
 * follows the coin total through the model's Star property.
 */
using UI.MVCFramework;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System;
using Game;

namespace Runner
{
    public class LevelController : ControllerBase
    {
        public enum LevelState { Lock, Unlock, Finish }

        private LevelModel model;
        private LevelView view;
        /// <summary>
        /// Filled by ShowChapter. A button's index in mLevelButtons is used as the index into this
        /// list.
        /// </summary>
        private List<int> levels;

        public LevelController(LevelModel m) : base()
        {
            model = m;

            //View初始化完成后的事件
            OnEvent<LevelViewInitEvent>().Subscribe(initEvent =>
            {
                view = initEvent.View as LevelView;
                RegisterButtonListener();
            });

            //View打开与关闭事件
            OnEvent<LevelViewOpenEvent>().Subscribe(openEvent =>
            {
                if (openEvent.IsOpen)
                {
                    model.Chapter = int.Parse(openEvent.Userdata.ToString());
                    model.Star.Value = Logic.GameCoin.Coin;
                    ShowChapter(model.Chapter);
                }
                else
                {
                    UnRegisterButtonListener();
                }
            });

            model.Star.Subscribe(ShowStar).AddTo(Disposer);

            GameEntry.Event.Subscribe(GameStarChangeEventArgs.EventId, OnStarChange);
        }

        private void OnStarChange(object sender, GameFramework.Event.GameEventArgs e)
        {
            model.Star.Value = Logic.GameCoin.Coin;
        }

        void RegisterButtonListener()
        {
            if (view == null)
            {
                return;
            }
            view.mBackButton.onClick.AddListener(OnBackButtonClick);
            for (int i = 0; i < view.mLevelButtons.Length; i++)
            {
                // btn is declared inside the loop, so each closure captures its own button rather
                // than the shared loop counter.
                Button btn = view.mLevelButtons[i];
                btn.onClick.AddListener(() =>
                {
                    OnLevelButtonClick(btn);
                });
            }
        }

        void UnRegisterButtonListener()
        {
            view.mBackButton.onClick.RemoveListener(OnBackButtonClick);
            for (int i = 0; i < view.mLevelButtons.Length; i++)
            {
                Button btn = view.mLevelButtons[i];
                btn.onClick.RemoveListener(() =>
                {
                    OnLevelButtonClick(btn);
                });
            }
        }

        void OnBackButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mBackButton))
            {
                return;
            }

            // The current chapter is passed as the open data so the chapter screen scrolls to its
            // page.
            WindowManager.Instance.Push(new ChapterUIContext(), model.Chapter);
        }

        void OnLevelButtonClick(Button btn)
        {
            if (!ButtonClickManager.CheckButtonClickEnable(btn))
            {
                return;
            }

            view.OnButtonClick(0.2f, () =>
            {
                // The index is found when the click runs, so the level comes from the list built
                // by the latest ShowChapter call.
                var index = view.mLevelButtons.ToList().IndexOf(btn);
                var level = levels[index];
                var data = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(level);
                // Matches BattleSuccessController's rule: a level id that is a multiple of 5
                // counts as a boss level.
                var isBossLevel = (level % 5 == 0);
                var firstBattle = Logic.GameLevel.isFirstBattle(level);
                var passLevel = Logic.GameLevel.IsPassLevel(level);
                var passChapter = Logic.GameLevel.IsPassChapter(data.chapter);
                Logic.SdkEvent.EnterLevel(level, firstBattle, "level_list", isBossLevel, passLevel, passChapter);

                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Battle, level));
            });
        }

        void ShowStar(int star)
        {
            if (view == null)
            {
                return;
            }
            view.ShowStarText(star);
        }

        void ShowChapter(int chapter)
        {
            if (view == null)
            {
                return;
            }

            //根据章节分组
            var levelsByChapter = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().GroupBy(p=>p.chapter).ToDictionary(p=>p.Key, p=>p.Select(v=>v.Id).ToList());
            // The chapter must have at least one level row, because indexing a missing key in the
            // dictionary throws.
            levels = levelsByChapter[chapter];

            var startLevel = levelsByChapter[chapter].Min();
            var endLevel = levelsByChapter[chapter].Max();

            for (int i = 0; i < levelsByChapter[chapter].Count; i++)
            {
                var level = levelsByChapter[chapter][i];
                var levelInfo = Logic.GameLevel.GetLevelById(level);
                // The checks run in priority order. Level 1 with no record is always unlocked. A
                // passed level shows as finished, and the current level as unlocked. Any other
                // level without a record is locked. A level with a record that is neither passed
                // nor current gets no ShowState call.
                if (level == 1 && levelInfo == null)
                {
                    view.ShowState(i, level, LevelState.Unlock);
                }
                else if (Logic.GameLevel.IsPassLevel(level))
                {
                    view.ShowState(i, level, LevelState.Finish);
                }
                else if (level == Logic.GameLevel.GetCurrentLevel())
                {
                    view.ShowState(i, level, LevelState.Unlock);
                }
                else if (levelInfo == null)
                {
                    view.ShowState(i, level, LevelState.Lock);
                }
            }

            // The title uses the lowest and highest ids, so it shows the full range even if the
            // table lists them out of order.
            view.ShowTitleText(startLevel, endLevel);
            int count = 0;
            levels.ForEach(p => {
                count += Logic.GameLevel.IsPassLevel(p) ? 1 : 0;
            });
            // For example, a chapter of 10 levels with 3 passed calls ShowProgress(3, 10).
            view.ShowProgress(count, levels.Count);
        }

        public override void Setup()
        {

        }
    }
}
