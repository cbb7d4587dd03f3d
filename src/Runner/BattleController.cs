/*
 * Two UI controllers for a level run. BattleController handles the battle view's open event: it
 * loads the level number, coin balance and a zeroed star count into its model, instantiates the
 * battle prefab and starts a timer. Model changes redraw the view through subscriptions, and
 * battle state events open the win or failure window. BattleFailureController is opened with an
 * array of the battle state and level, and offers relive through a rewarded video, restart, or a
 * return to the level's chapter. A successful relive fires a UIRelive event, which clears
 * BattleController's end flag so pausing works again.
 */
using System;
using UI.MVCFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using GameDataTable;
using BattleFramework;

namespace Runner
{
    public class BattleController : UI.MVCFramework.ControllerBase
    {
        private BattleModel model;
        private BattleView view;
        /// <summary>
        /// Set once the battle reaches the relive prompt or its end, and while set the pause button
        /// does nothing. A UIRelive event clears it, and so does closing the view.
        /// </summary>
        private bool isEnd;
        /// <summary>
        /// Real time when the level opened. Battle time is the whole seconds since then, so 83.7 s
        /// elapsed is recorded as 83.
        /// </summary>
        private float startTime;

        private GameObject _battleGameobject;

        public BattleController(BattleModel m)
        {
            model = m;
            // The view reference only exists after this init event, so button listeners are
            // registered here and not in the constructor.
            OnEvent<BattleViewInitEvent>().Subscribe(initEvent =>
            {
                view = (BattleView)initEvent.View;
                RegisterButtonListener();
            }).AddTo(Disposer);

            OnEvent<BattleViewOpenEvent>().Subscribe(openEvent =>
            {
                if (openEvent.IsOpen)
                {
                    // Userdata must be the level number or its text form, because int.Parse throws
                    // on anything else.
                    model.Level.Value = int.Parse(openEvent.Userdata.ToString());
                    model.Coin.Value = Game.Logic.GameCoin.Coin;
                    model.Star.Value = 0;
                    CreateBattle();
                    Game.GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIStart));
                    // Only a level's first play stores its ID in the SDK event record.
                    if (Game.Logic.GameLevel.isFirstBattle(model.Level.Value))
                        GameSaveData.Instance.SaveSdkBattleLevelId(model.Level.Value);
                    startTime = Time.realtimeSinceStartup;
                    Game.Logic.GameLevel.ResetBrokenCount();
                    Game.Logic.GameLevel.ResetReviveCount();
                    view.SetTopImageActive(true);
                }
                else
                {
                    isEnd = false;
                    // -1 differs from the 0 written on the next open, so that write is a real
                    // change for the Star subscription.
                    model.Star.Value = -1;
                }
            }).AddTo(Disposer);

            OnEvent<BattleViewBattleStateEvent>().Subscribe(stateEvent =>
            {
                OnBattleState(stateEvent.battleState, stateEvent.data);
            }).AddTo(Disposer);

            OnEvent<BattleStarChangeEvent>().Subscribe(starEvent =>
            {
                model.Star.Value = starEvent.starNum;
            }).AddTo(Disposer);

            // These subscriptions can run before the view init event, which is why each Show
            // method checks the view for null.
            model.Level.Subscribe(ShowLevel).AddTo(Disposer);
            model.Coin.Subscribe(ShowCoin).AddTo(Disposer);
            model.Star.Subscribe(ShowStar).AddTo(Disposer);
            // Global events: relive clears the end flag, broken-count events add to the level's
            // count, and screen effects toggle the top image.
            Game.GameEntry.Event.Subscribe(GameUIToBattleStateArgs.EventId, OnGameUIState);
            Game.GameEntry.Event.Subscribe(GameBattleBrokenCountEventArgs.EventId, OnBrokenCount);
            Game.GameEntry.Event.Subscribe(GameBattleScreenEffectEventArgs.EventId, OnBattleScreenEffect);
        }

        /// <summary>
        /// Instantiates the battle node prefab and starts it on the current model level. The loaded
        /// asset must be a GameObject carrying a BattleGame component.
        /// </summary>
        private void  CreateBattle()
        {
            UnityEngine.Object obj = BattleFramework.GameBattleResource.BattleResource.GetAsset(BattleConst.PrefebBattleNode);
            _battleGameobject = UnityEngine.Object.Instantiate(obj) as GameObject;
            _battleGameobject.GetComponent<BattleGame>().StartBattle(model.Level.Value);
        }

        private void OnBattleState(BattleConst.BattleState battleState, object data)
        {
            switch (battleState)
            {
                // Waiting for relive: the end flag blocks pause and the time is recorded. After
                // the view's 1 s click delay the failure box opens with { state, level }, the
                // layout BattleFailureController reads by position.
                case BattleConst.BattleState.Battle_WaitRelive:
                    isEnd = true;
                    Game.Logic.GameLevel.SetBattleTime((int)(Time.realtimeSinceStartup - startTime));
                    view.OnButtonClick(1.0f, () =>
                    {
                        Game.WindowManager.Instance.ShowMessageBox(new BattleFailureUIContext(), new object[] { BattleConst.BattleState.Battle_WaitRelive,model.Level.Value });
                    });
                    break;
                case BattleConst.BattleState.Battle_End:
                    // data carries the outcome as text that bool.Parse accepts, such as "True" or
                    // "False". States other than these two cases are ignored by this switch.
                    bool isWin = bool.Parse(data.ToString());
                    isEnd = true;
                    Game.Logic.GameLevel.SetBattleTime((int)(Time.realtimeSinceStartup - startTime));
                    if (isWin)
                    {
                        // A win pushes the win window with the level alone. A loss pushes the
                        // failure window with the same two-element array as the relive case.
                        Game.WindowManager.Instance.Push(new WinUIContext(), model.Level.Value);
                    }
                    else
                    {
                        Game.WindowManager.Instance.Push(new BattleFailureUIContext(), new object[] { BattleConst.BattleState.Battle_End, model.Level.Value });
                    }
                    break;
            }
        }

        private void OnGameUIState(object sender, GameFramework.Event.GameEventArgs e)
        {
            GameUIToBattleStateArgs uiStateArgs = (GameUIToBattleStateArgs)e;
            if(uiStateArgs.State== BattleConst.BridgeState.UIRelive)
            {
                isEnd = false;
            }
        }

        private void OnBattleScreenEffect(object sender, GameFramework.Event.GameEventArgs e)
        {
            GameBattleScreenEffectEventArgs screenEffectArgs = (GameBattleScreenEffectEventArgs)e;
            // The top image stays hidden for as long as the screen effect is triggered.
            if(screenEffectArgs.IsTrigger)
            {
                view.SetTopImageActive(false);
            }
            else
            {
                view.SetTopImageActive(true);
            }
        }

        private void OnBrokenCount(object sender, GameFramework.Event.GameEventArgs e)
        {
            Game.Logic.GameLevel.AddBrokenCount();
        }

        private void ShowCoin(int coin)
        {
            if (view != null)
            {
                view.ShowCoin(coin);
            }
        }

        private void ShowLevel(int lv)
        {
            if (view != null)
            {
                DRLevels dRLevels = Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(lv);
                view.ShowLevel(lv);
                // The level's table row decides whether loop content shows, and only
                // LevelType.Loop turns it on.
                view.ShowLoopContent(dRLevels.LevelType==LevelType.Loop);
            }
        }

        private void ShowStar(int star)
        {
            if (view != null)
            {
                // Stars are drawn against the current level's winStars, which is why the open
                // handler writes Level before Star.
                DRLevels dRLevels = Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level.Value);
                view.ShowStar(star, dRLevels.winStars);
            }
        }

        private void OnPauseButtonClick()
        {
            // Clicks within one second of the last accepted one, and any click after the battle
            // ended, are dropped before the time is recorded.
            if (!ButtonClickManager.CheckButtonClickEnable(view.mPauseButton))
                return;
            if (isEnd==true)
                return;
            Game.Logic.GameLevel.SetBattleTime((int)(Time.realtimeSinceStartup - startTime));
            // After a 0.2 s delay the battle is told to pause, and only then does the pause box
            // open with the level.
            view.OnButtonClick(0.2f, () =>
            {
                Game.GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIPause));
                Game.WindowManager.Instance.ShowMessageBox(new PauseUIContext(),model.Level.Value);
            });
            
        }

        private void RegisterButtonListener()
        {
            view.mPauseButton.onClick.AddListener(OnPauseButtonClick);
        }

        private void UnRegisterButtonListener()
        {
            view.mPauseButton.onClick.RemoveAllListeners();
        }

        public override void Setup()
        {

        }
    }

    /// <summary>
    /// Runs the failure window. The open event's userdata must be an object array holding {
    /// BattleState, level }.
    /// </summary>
    public class BattleFailureController : UI.MVCFramework.ControllerBase
    {
        private BattleFailureModel model;
        private BattleFailureView view;
        static System.Action cm;
        private BattleConst.BattleState battleState;
        private bool isBoss;

        public BattleFailureController(BattleFailureModel m)
        {
            model = m;
            OnEvent<BattleFailureViewInitEvent>().Subscribe(initEvent =>
            {
                view = (BattleFailureView)initEvent.View;
                RegisterButtonListener();
            }).AddTo(Disposer);

            OnEvent<BattleFailureViewOpenEvent>().Subscribe(openEvent =>
            {
                if (openEvent.IsOpen)
                {
                    object[] datas = openEvent.Userdata as object[];
                    battleState = (BattleConst.BattleState)datas[0];
                    model.Level =  int.Parse(datas[1].ToString());
                    // Every fifth level counts as a boss level: level 10 gives true, level 12
                    // gives false.
                    isBoss = model.Level % 5 == 0;
                }
            }).AddTo(Disposer);
            // Ad results arrive as global events, and OnAdMessage acts only on successful
            // LevelRelive results.
            Game.GameEntry.Event.Subscribe(AdEventArgs.EventId, OnAdMessage);
        }

        /// <summary>
        /// Called after a rewarded relive video succeeds. It counts the revive, tells the battle to
        /// resume through UIRelive, and closes the failure message box and the background UI.
        /// </summary>
        private void ReliveSuccess()
        {
            Game.Logic.GameLevel.AddReviveCount();
            Game.GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIRelive));
            Game.WindowManager.Instance.CloseMessageBox("U_FailureUI");
            Game.WindowManager.Instance.CloseBackGroundUI();
        }
        private void RegisterButtonListener()
        {
            // Does nothing if the init event carried no view.
            if (view == null)
            {
                return;
            }
            view.mReliveButton.onClick.AddListener(OnReliveButtonClick);
            view.mLevelButton.onClick.AddListener(OnLevelButtonClick);
            view.mRestartButton.onClick.AddListener(onRestartButtonClick);
        }

        private void UnRegisterButtonListener()
        {
            view.mReliveButton.onClick.RemoveListener(OnReliveButtonClick);
            view.mLevelButton.onClick.RemoveListener(OnLevelButtonClick);
            view.mRestartButton.onClick.RemoveListener(onRestartButtonClick);
        }

        private void onRestartButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mRestartButton))
                return;
            // The battle is told to quit before any interstitial or delayed transition.
            Game.GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            Game.Logic.SdkEvent.PlayInterstitialButtonClick(model.Level, "restrt");
            // The interstitial shows only if the SDK reports one ready, and the restart goes ahead
            // either way.
            if (Game.GameEntry.Sdk.IsInterstitialReady())
            {
                Game.Logic.SdkEvent.PlayInterstitial(model.Level, "restrt");
                Game.GameEntry.Sdk.ShowInterstitialAD();
            }
            // After the 0.3 s quit animation, analytics record the failed level's completion, its
            // end and a fresh entry. Then the Battle procedure restarts the same level.
            view.OnQuitUI(0.3f, () =>
            {
                bool isFirst = Game.Logic.GameLevel.isFirstBattle(model.Level);
                int reliveCount = Game.Logic.GameLevel.ReviveCount;
                Game.Logic.SdkEvent.CompleteLevel(model.Level, isFirst, isBoss, 0, false, reliveCount);
                Game.Logic.SdkEvent.EndLevel(model.Level, "restart-fail");
                Game.Logic.SdkEvent.EnterLevel(model.Level, false, "restart", isBoss, false, false);
                Game.GameEntry.Event.Fire(this, new Game.GameChangeProcedureEventArgs(ProcedureState.Battle, model.Level));
            });
        }

        private void OnLevelButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mLevelButton))
                return;
            Game.GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            view.OnQuitUI(0.3f, ()=>
            {
                bool isFirst = Game.Logic.GameLevel.isFirstBattle(model.Level);
                int reliveCount = Game.Logic.GameLevel.ReviveCount;
                Game.Logic.SdkEvent.CompleteLevel(model.Level, isFirst, isBoss, 0, false, reliveCount);
                Game.Logic.SdkEvent.EndLevel(model.Level, "close-fail");
                // The return goes to the Main procedure, using the chapter from this level's table
                // row.
                DRLevels dRLevels = Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level);
                Game.GameEntry.Event.Fire(this, new Game.GameChangeProcedureEventArgs(ProcedureState.Main, dRLevels.chapter));
            });
        }

        private void OnReliveButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mReliveButton))
                return;
            Game.Logic.SdkEvent.PlayVideoButtonClick(model.Level, "revive");
            // When an ad is available the video plays after a 0.3 s click delay; otherwise a tip
            // shows and nothing else happens. The relive itself waits for the ad result in
            // OnAdMessage.
            if (Game.Logic.Ad.instance.CheckLevelSuccessVideoAd())
            {
                view.OnButtonClick(0.3f, ()=>
                {
                    Game.Logic.Ad.instance.PlayAdVideo(Game.Logic.Ad.AD_Type.LevelRelive);
                });
            }
            else
            {
                Game.WindowManager.Instance.ShowTip(new TipUIContext(), "Tips_VideoUnready");
            }
        }

        void OnAdMessage(object sender, GameFramework.Event.GameEventArgs e)
        {
            AdEventArgs adArgs = (AdEventArgs)e;
            if (adArgs.type == Game.Logic.Ad.AD_Type.LevelRelive)
            {
                if (adArgs.isSuccess)
                {
                    ReliveSuccess();
                    Game.Logic.SdkEvent.PlayVideo(model.Level, "revive");
                }
            }
        }



        public override void Setup()
        {

        }
    }
}
