/*
 * Runs the start page: on view init it wires the play, levels, settings and skin buttons, and on
 * open it loads the current level, equipped skin and star count into the model, whose reactive
 * skin and star values redraw the view. Framework events for skin switches and star changes
 * refresh the same values, so a change made in the skin box reaches this page. Each button hands
 * its action to the view's OnButtonClick as a callback: play reports level entry and starts a
 * battle, levels opens the Main procedure at the level's chapter, settings pushes the settings
 * page and skin shows the skin box.
 */
using System;
using Game;
using GameFramework.Event;
using UI.MVCFramework;
using UniRx;
using UnityEngine;

namespace Runner
{
    public class StartController : ControllerBase
    {
        private StartModel model;
        private StartView view;

        public StartController(StartModel m)
        {
            model = m;
            

            this.OnEvent<StartViewInitEvent>()
                .Subscribe(ve =>
                {
                    view = (StartView)ve.View;
                    RegisterButtonListener();
                }).AddTo(Disposer);

            this.OnEvent<StartViewOpenEvent>()
                .Subscribe(openEvent =>
                {
                    if (openEvent.IsOpen)
                    {
                        // CurrentLv is what the play and levels buttons use, so it is reloaded
                        // each time the page opens.
                        model.CurrentLv = Logic.GameLevel.GetCurrentLevel();
                        model.Skin.Value = Logic.Skin.CurrentSkin;
                        model.Stars.Value = Logic.GameCoin.Coin;
                    }else
                    {
                        UnRegisterButtonListener();
                    }
                }).AddTo(Disposer);

            model.Skin.Subscribe(RefreshSkin).AddTo(Disposer);
            model.Stars.Subscribe(RefreshStars).AddTo(Disposer);
            GameEntry.Event.Subscribe(GameUISwitchSkinEventArgs.EventId,OnSwitchSkin);
            GameEntry.Event.Subscribe(GameStarChangeEventArgs.EventId,OnStarChange);
        }

        private void OnStarChange(object sender, GameEventArgs e)
        {
            model.Stars.Value = Logic.GameCoin.Coin;
        }

        private void OnSwitchSkin(object sender, GameEventArgs e)
        {
            model.Skin.Value = Logic.Skin.CurrentSkin;
        }
        
        private void RegisterButtonListener()
        {
            view.mStartButton.onClick.AddListener(OnStartButtonClick);
            view.mLevelButton.onClick.AddListener(OnLevelButtonClick);
            view.mSettingButton.onClick.AddListener(OnSettingButtonClick);
            view.mSkinButton.onClick.AddListener(OnSkinButtonClick);
        }

        private void UnRegisterButtonListener()
        {
            view.mStartButton.onClick.RemoveListener(OnStartButtonClick);
            view.mLevelButton.onClick.RemoveListener(OnLevelButtonClick);
            view.mSettingButton.onClick.RemoveListener(OnSettingButtonClick);
            view.mSkinButton.onClick.RemoveListener(OnSkinButtonClick);
        }

        private void RefreshSkin(int skin)
        {
            if (view == null)
            {
                return;
            }
            view.ShowSkin(skin);
        }
        
        private void RefreshStars(int star)
        {
            if (view == null)
            {
                return;
            }
            view.ShowStarText(star);
        }

        private void OnStartButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mStartButton))
            {
                return;
            }
            
            view.OnButtonClick(0.2f, () =>
            {
                
                DRLevels dr = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.CurrentLv);
                // Multiples of five are reported as boss levels, for example 15 but not 16.
                bool isBoss = model.CurrentLv % 5 == 0;
                bool isPassLevel = Logic.GameLevel.IsPassLevel(model.CurrentLv);
                bool isPassChapter = Logic.GameLevel.IsPassChapter(dr.chapter);
                // The first-battle flag is read before the Battle procedure starts, so it
                // describes the state before this attempt.
                Logic.SdkEvent.EnterLevel(model.CurrentLv, Logic.GameLevel.isFirstBattle(model.CurrentLv), "play", isBoss, isPassLevel, isPassChapter);
                
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Battle, model.CurrentLv));
            });
        }

        private void OnLevelButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mLevelButton))
            {
                return;
            }
            
            view.OnButtonClick(0.2f,()=>
            {
                DRLevels levelRow = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.CurrentLv);
                // The Main procedure gets the chapter of the current level.
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Main,levelRow.chapter));
            });
        }

        private void OnSettingButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mSettingButton))
            {
                return;
            }
            view.OnButtonClick(0.2f, () =>
            {
                // Settings opens as a page on the WindowManager stack, so this page is queued and
                // hidden.
                WindowManager.Instance.Push(new SettingUIContext(),null);
            });
            
        }

        private void OnSkinButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mSkinButton))
            {
                return;
            }
            // The skin box opens through ShowMessageBox, which does not queue this page for
            // hiding.
            view.OnButtonClick(0.2f,()=>
            {
                //打开皮肤选择界面
                WindowManager.Instance.ShowMessageBox(new SkinUIContext(),null);
            });
        }

        void CloseView()
        {
        }

        public override void Setup()
        {
        }
    }
}
