/*
 * Drives the pause message box: it takes the view when it initializes, records the level passed as
 * open data and wires the continue, levels and restart buttons. Continue resumes battle and hides
 * the box through WindowManager. Levels and restart tell battle to quit, then in the view's quit
 * callback report the level result to the SDK events and fire a procedure change, to the chapter
 * in Main or to the same level in Battle. Listeners are added on view init and removed when the
 * view reports closing.
 */
using System;
using DG.Tweening;
using Game;
using GameFramework.Event;
using UI.MVCFramework;
using UniRx;

namespace Runner
{
    public class PauseController : ControllerBase
    {
        private PauseModel model;
        private PauseView view;

        /// <summary>
        /// True when the paused level is a multiple of five, for example level 10 but not 12; only
        /// used in SDK reports.
        /// </summary>
        private bool isBoss;

        public PauseController(PauseModel m)
        {
            model = m;
            this.OnEvent<PauseViewInitEvnet>()
                .Subscribe(pauseEvent =>
                {
                    view = (PauseView)pauseEvent.View;
                    // Added on each init event; the close branch below removes them.
                    RegisterButtonListener();
                }).AddTo(Disposer);
            
            this.OnEvent<PauseViewOpenEvent>()
                .Subscribe(pauseEvent =>
                {
                    if (pauseEvent.IsOpen)
                    {
                        // The open data is parsed from its text form, so it must print as a whole
                        // number or int.Parse throws.
                        model.Level = int.Parse(pauseEvent.Userdata.ToString());
                        isBoss = model.Level % 5 == 0;
                    }
                    else 
                    {
                        UnRegisterButtonListener();
                    }
                }).AddTo(Disposer);
        }

        private void RegisterButtonListener()
        {
            view.mContinueButton.onClick.AddListener(OnContinueButtonClick);
            view.mLevelsButton.onClick.AddListener(OnLevelsButtonClick);
            view.mRestartButton.onClick.AddListener(OnRestartButtonClick);
        }

        private void UnRegisterButtonListener()
        {
            view.mRestartButton.onClick.RemoveListener(OnRestartButtonClick);
            view.mContinueButton.onClick.RemoveListener(OnContinueButtonClick);
            view.mLevelsButton.onClick.RemoveListener(OnLevelsButtonClick);
        }
            
        private void OnRestartButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mRestartButton))
            {
                return;
            }
            // Battle is told to quit first, and the interstitial click is reported whether or not
            // an ad is ready.
            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            //展示插屏
            Logic.SdkEvent.PlayInterstitialButtonClick(model.Level, "restrt");
            if (GameEntry.Sdk.IsInterstitialReady())
            {
                Logic.SdkEvent.PlayInterstitial(model.Level, "restrt");
                GameEntry.Sdk.ShowInterstitialAD();
            }

            // Level reporting and the procedure change run in the callback given to OnQuitUI,
            // after the quit event and any ad.
            view.OnQuitUI(0.1f, () =>
            {
                //通关记录
                bool first = Logic.GameLevel.isFirstBattle(model.Level);
                int reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level, first, isBoss, 0, false, reviveCount);
                Logic.SdkEvent.EndLevel(model.Level,"restart-pause");
                
                DRLevels dr = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level);
                bool isPassLevel = Logic.GameLevel.IsPassLevel(model.Level);
                bool isPassChapter = Logic.GameLevel.IsPassChapter(dr.chapter);
                Logic.SdkEvent.EnterLevel(model.Level, false, "restart", isBoss, isPassLevel, isPassChapter);
                
                // Starts the same level again in the Battle procedure.
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Battle, model.Level));
            });
        }

        private void OnLevelsButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mLevelsButton))
            {
                return;
            }

            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            view.OnQuitUI(0.1f, () =>
            {
                //通关记录
                bool first = Logic.GameLevel.isFirstBattle(model.Level);
                int reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level, first, isBoss, 0, false, reviveCount);
                Logic.SdkEvent.EndLevel(model.Level, "close-pause");
                
                DRLevels levelRow = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level);
                // The Main procedure gets the chapter from this level's DRLevels row.
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Main, levelRow.chapter));
            });
        }

        private void OnContinueButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mContinueButton))
            {
                return;
            }
            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIResume));
            // Only hides the pause box, which stays loaded for the next ShowMessageBox.
            WindowManager.Instance.CloseMessageBox("U_PauseUI");
        }

        public override void Setup()
        {
        }
    }
}
