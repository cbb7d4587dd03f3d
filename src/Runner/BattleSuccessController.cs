/*
 * Runs the victory screen shown after a level is cleared. It pays out the level's star reward,
 * records the clear and moves the player on to the next battle, a retry, the chapter map or the
 * login screen. Opening the view picks a first-clear or repeat-clear mode: a first clear starts at
 * multiplier 1 and a repeat clear at rewardLimit. The isRepeat flag and the model's RewardNum then
 * decide what ShowStar, ShowRewardText and OnAdResult display and pay. Each exit button waits for
 * the view's quit animation, then reports CompleteLevel and EndLevel and fires a procedure change.
 */
using UI.MVCFramework;
using UnityEngine;
using System.Linq;
using System;
using GameFramework.Event;
using Game;

namespace Runner
{
    public class BattleSuccessController : ControllerBase
    {
        private BattleSuccessModel model;
        private BattleSuccessView view;
        /// <summary>
        /// Used twice: as the starting multiplier on a repeat clear, and as the cap on a first
        /// clear's multiplier, where reaching it hides the video button.
        /// </summary>
        private int rewardLimit = 4;
        /// <summary>
        /// On a repeat clear, one successful video jumps RewardNum straight to this value, which
        /// hides the video button.
        /// </summary>
        private int repeatLimit = 5;
        /// <summary>
        /// Set on each open from whether a saved record existed for the level before this clear,
        /// and read by every display and reward step after it.
        /// </summary>
        private bool isRepeat;
        /// <summary>
        /// Set on open when the level id is a multiple of 5, then passed to the analytics calls
        /// made by the exit buttons.
        /// </summary>
        private bool isBoss;

        public BattleSuccessController(BattleSuccessModel m)
        {
            model = m;
            OnEvent<BattleSuccessViewInitEvent>().Subscribe(initEvent =>
            {
                view = initEvent.View as BattleSuccessView;
                // Listeners are added only here, once the view exists, because each handler reads
                // the view's buttons.
                RegisterButtonListener();
            }).AddTo(Disposer);

            OnEvent<BattleSuccessViewOpenEvent>().Subscribe(openEvent =>
            {
                if (openEvent.IsOpen)
                {
                    // Order matters in this block: isRepeat is assigned before RewardNum, and
                    // RewardNum before Star, because their subscribers ShowRewardText and ShowStar
                    // read isRepeat and RewardNum.
                    WindowManager.Instance.ShowBackGroundUI(ProcedureState.Battle);
                    model.Level.Value = int.Parse(openEvent.Userdata.ToString());
                    var data = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level.Value);
                    // This lookup runs before SaveLevelInfo below, so a null result means the
                    // level had no saved record before this clear.
                    var levelInfo = Logic.GameLevel.GetLevelById(model.Level.Value);
                    if (levelInfo == null)
                    {
                        isRepeat = false;
                        model.RewardNum.Value = 1;
                    }
                    else
                    {
                        isRepeat = true;
                        model.RewardNum.Value = rewardLimit;
                    }
                    // Because RewardNum already holds its starting value, ShowStar shows this
                    // amount plainly rather than playing the video animation. The same amount is
                    // added to the coin total on the next line.
                    model.Star.Value = isRepeat ? data.repeatReward : data.reward;
                    Logic.GameCoin.UpdateCoin(model.Star.Value);
                    Logic.GameLevel.SaveLevelInfo(model.Level.Value, true);
                    model.chapter = data.chapter;
                    model.Coin.Value = Logic.GameCoin.Coin;
                    model.Skin.Value = Logic.Skin.CurrentSkin;
                    view.ShowFirstComplete(!isRepeat);
                    // Unlike the lookup above, this one runs after SaveLevelInfo, so it sees the
                    // record just saved.
                    ShowVideoButton();
                    isBoss = (model.Level.Value % 5 == 0);
                }
                else
                {
                    // Resetting to 0 on close means the next open starts from a fresh multiplier.
                    model.RewardNum.Value = 0;
                }
            }).AddTo(Disposer);

            OnEvent<RewardAdEvent>().Subscribe(adEvent =>
            {
                OnAdResult(adEvent.IsSuccess);
            }).AddTo(Disposer);

            model.Level.Subscribe(ShowLevel).AddTo(Disposer);
            model.Star.Subscribe(ShowStar).AddTo(Disposer);
            model.Coin.Subscribe(ShowCoin).AddTo(Disposer);
            model.Skin.Subscribe(ShowSkin).AddTo(Disposer);
            model.RewardNum.Subscribe(ShowRewardText).AddTo(Disposer);

            // These two framework events keep the shown coin total and skin in step with changes
            // made elsewhere.
            GameEntry.Event.Subscribe(GameUISwitchSkinEventArgs.EventId, OnSwitchSkin);
            GameEntry.Event.Subscribe(GameStarChangeEventArgs.EventId, OnStarChange);
        }

        private void OnStarChange(object sender, GameEventArgs e)
        {
            model.Coin.Value = Logic.GameCoin.Coin;
        }

        private void OnSwitchSkin(object sender, GameEventArgs e)
        {
            model.Skin.Value = Logic.Skin.CurrentSkin;
        }

        void OnRetryButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mRetryButton))
            {
                return;
            }

            // Retry shows the interstitial before the quit animation starts. The Next button shows
            // it only inside its callback, and only when staying in the same chapter.
            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            Logic.SdkEvent.PlayInterstitialButtonClick(model.Level.Value, "restrt");
            if (GameEntry.Sdk.IsInterstitialReady())
            {
                Logic.SdkEvent.PlayInterstitial(model.Level.Value, "restrt");
                GameEntry.Sdk.ShowInterstitialAD();
            }
            view.OnQuitUI(0.3f, () =>
            {
                // The "restrt" and "restar-success" labels are passed as they stand to the SDK
                // event calls.
                var firstBattle = Logic.GameLevel.isFirstBattle(model.Level.Value);
                var reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level.Value, firstBattle, isBoss, model.RewardNum.Value, true, reviveCount);

                Logic.SdkEvent.EndLevel(model.Level.Value, "restar-success");

                var level = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level.Value);
                var passChapter = Logic.GameLevel.IsPassChapter(level.chapter);
                // Re-entering the same level is reported as not a first battle and as an already
                // passed level.
                Logic.SdkEvent.EnterLevel(model.Level.Value, false, "restart", isBoss, true, passChapter);

                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Battle, model.Level.Value));
            });
        }

        void ShowLevel(int level)
        {
            if (view != null)
            {
                view.ShowLevel(level);
            }
        }

        void ShowStar(int star)
        {
            if (view != null)
            {
                // The starting multiplier (1, or rewardLimit on a repeat clear) means no video has
                // been watched yet, so the star count is shown plainly. Otherwise the video-reward
                // animation plays.
                if (model.RewardNum.Value == (isRepeat ? rewardLimit : 1))
                {
                    view.ShowStar(star);
                }
                else
                {
                    view.PlayVideoStar(star);
                }
            }
        }

        void ShowCoin(int coin)
        {
            if (view != null)
            {
                view.ShowCoin(coin);
            }
        }

        void ShowSkin(int skin)
        {
            if (view != null)
            {
                view.ShowSkin(skin);
            }
        }

        void ShowRewardText(int num)
        {
            if (view == null)
            {
                return;
            }
            // The video button hides once the multiplier reaches its cap. For a first clear that
            // is at 4, after three videos (1→2→3→4). For a repeat clear it is at 5, after one
            // video (4→5). Below the cap, the current multiplier is shown as text.
            if ((!isRepeat && model.RewardNum.Value >= rewardLimit) || (isRepeat && model.RewardNum.Value >= repeatLimit))
            {
                view.ShowVideoButton(false);
            }
            else
            {
                view.ShowVideoText(num);
            }

            // The particle effect plays for a first clear once any video has raised num above 1,
            // and for a repeat clear only at repeatLimit. So it never plays on the initial open
            // values of 1 or 4.
            if ((!isRepeat && num > 1) || (isRepeat && num >= repeatLimit))
            {
                view.PlayParticle();
            }
        }

        void ShowVideoButton()
        {
            if (view == null)
            {
                return;
            }
            var levelInfo = Logic.GameLevel.GetLevelById(model.Level.Value);
            // The button is offered when the level has no record or its AdReward flag is false.
            // Otherwise it is hidden from the start.
            if (levelInfo == null || !levelInfo.AdReward)
            {
                view.ShowVideoButton(true);
            }
            else
            {
                view.ShowVideoButton(false);
            }
        }

        void OnNextButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mNextButton))
            {
                return;
            }

            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            view.OnQuitUI(0.3f, () =>
            {
                var firstBattle = Logic.GameLevel.isFirstBattle(model.Level.Value);
                var reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level.Value, firstBattle, isBoss, model.RewardNum.Value, true, reviveCount);

                Logic.SdkEvent.EndLevel(model.Level.Value, "next");

                // HasNextlevel tests only for a row at id + 1. The chapter check below then
                // decides between the chapter map and the next battle.
                if (HasNextlevel())
                {
                    var nextLevel = model.Level.Value + 1;
                    // The chapter's last level is the highest Id among rows with this chapter.
                    // Clearing it returns to the Main procedure with the chapter number instead of
                    // starting the next level.
                    var lastLevelOfChapter = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Where(p => p.chapter == model.chapter).Max(p => p.Id);
                    if (lastLevelOfChapter == model.Level.Value)
                    {
                        GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Main, model.chapter));
                    }
                    else
                    {
                        Logic.SdkEvent.PlayInterstitialButtonClick(model.Level.Value, "next");
                        if (GameEntry.Sdk.IsInterstitialReady())
                        {
                            Logic.SdkEvent.PlayInterstitial(model.Level.Value, "next");
                            GameEntry.Sdk.ShowInterstitialAD();
                        }

                        var level = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(nextLevel);
                        var firstBattleNext = Logic.GameLevel.isFirstBattle(nextLevel);
                        var isBossNext = (nextLevel % 5 == 0);
                        var passLevel = Logic.GameLevel.IsPassLevel(nextLevel);
                        var passChapter = Logic.GameLevel.IsPassChapter(level.chapter);
                        // The EnterLevel flags are computed for the level about to start, not the
                        // one just cleared.
                        Logic.SdkEvent.EnterLevel(nextLevel, firstBattleNext, "success_next", isBossNext, passLevel, passChapter);

                        GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Battle, nextLevel));
                    }
                }
                else
                {
                    GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Main, model.chapter));
                }

            });
        }

        void OnLevelButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mLevelsButton))
            {
                return;
            }

            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            view.OnQuitUI(0.3f, () =>
            {
                var firstBattle = Logic.GameLevel.isFirstBattle(model.Level.Value);
                var reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level.Value, firstBattle, isBoss, model.RewardNum.Value, true, reviveCount);

                Logic.SdkEvent.EndLevel(model.Level.Value, "close-success");

                var level = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level.Value);
                // The chapter is read from the data row here, while the Next button uses
                // model.chapter, which is set on open from the same row.
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Main, level.chapter));
            });
        }

        void OnVideoButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mVideoButton))
            {
                return;
            }

            // The SDK label names the multiplier this video would reach. For example, RewardNum 1
            // gives "reward2".
            Logic.SdkEvent.PlayVideoButtonClick(model.Level.Value, string.Format("reward{0}", model.RewardNum.Value + 1));
            if (Logic.Ad.instance.CheckLevelSuccessVideoAd())
            {
                // The ad starts only after the button animation, and its result comes back later
                // through RewardAdEvent into OnAdResult.
                view.OnButtonClick(0.3f, () =>
                {
                    Logic.Ad.instance.PlayAdVideo(Logic.Ad.AD_Type.LevelSuccess);
                });
            }
            else
            {
                WindowManager.Instance.ShowTip(new TipUIContext(), "Tips_VideoUnready");
            }
        }

        void OnHomeButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mHomeButton))
            {
                return;
            }

            GameEntry.Event.Fire(this, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
            view.OnQuitUI(0.3f, () =>
            {
                var firstBattle = Logic.GameLevel.isFirstBattle(model.Level.Value);
                var reviveCount = Logic.GameLevel.ReviveCount;
                Logic.SdkEvent.CompleteLevel(model.Level.Value, firstBattle, isBoss, model.RewardNum.Value, true, reviveCount);

                Logic.SdkEvent.EndLevel(model.Level.Value, "close-success");

                // Home goes to the Login procedure and passes the level id as the procedure
                // argument.
                GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(ProcedureState.Login, model.Level.Value));
            });
        }

        void OnSkinButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mSkinButton))
            {
                return;
            }

            view.OnButtonClick(0.3f, () =>
            {
                WindowManager.Instance.ShowMessageBox(new SkinUIContext(), null);
            });
        }

        /// <summary>
        /// Failed ad results change nothing. In every case, the coins added here plus the amount
        /// granted on open equal the new Star value.
        /// </summary>
        void OnAdResult(bool isSuccess)
        {
            if (isSuccess)
            {
                var level = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(model.Level.Value);
                int reward = 0;
                if (isRepeat)
                {
                    // Repeat example with repeatReward 10: RewardNum becomes 5 and reward becomes
                    // 50, so Star shows 60. The 10 paid on open plus 50 here totals 60. Setting
                    // RewardNum first makes ShowStar play the video animation, because 5 no longer
                    // equals the starting 4.
                    model.RewardNum.Value = repeatLimit;
                    reward = level.repeatReward * model.RewardNum.Value;
                    model.Star.Value = reward + level.repeatReward;
                }
                else
                {
                    // First-clear example with reward 10: RewardNum goes from 1 to 2, and Star
                    // becomes 20. Only 10 more is added here, because the first 10 was paid on
                    // open.
                    model.RewardNum.Value += 1;
                    reward = level.reward;
                    model.Star.Value = reward * model.RewardNum.Value;
                }
                Logic.GameCoin.UpdateCoin(reward);
                Logic.GameLevel.SaveAdReward(model.Level.Value);
                Logic.SdkEvent.PlayVideo(model.Level.Value, "rewardx2");
            }
        }

        /// <summary>
        /// The sequence ends at the first id with no data row, whatever ids come later.
        /// </summary>
        bool HasNextlevel()
        {
            var nextLevel = model.Level.Value + 1;
            var levelRow = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(nextLevel);
            return levelRow != null;
        }

        void RegisterButtonListener()
        {
            if (view == null)
            {
                return;
            }
            view.mLevelsButton.onClick.AddListener(OnLevelButtonClick);
            view.mNextButton.onClick.AddListener(OnNextButtonClick);
            view.mRetryButton.onClick.AddListener(OnRetryButtonClick);
            view.mVideoButton.onClick.AddListener(OnVideoButtonClick);
            view.mHomeButton.onClick.AddListener(OnHomeButtonClick);
            view.mSkinButton.onClick.AddListener(OnSkinButtonClick);
        }

        void UnRegisterButtonListener()
        {
            view.mLevelsButton.onClick.RemoveListener(OnLevelButtonClick);
            view.mNextButton.onClick.RemoveListener(OnNextButtonClick);
            view.mRetryButton.onClick.RemoveListener(OnRetryButtonClick);
            view.mVideoButton.onClick.RemoveListener(OnVideoButtonClick);
            view.mHomeButton.onClick.RemoveListener(OnHomeButtonClick);
            view.mSkinButton.onClick.RemoveListener(OnSkinButtonClick);
        }

        public override void Setup()
        {

        }
    }
}
