/*
 * Runs the skin selection box: on view init it loads every DRSkin row, sizes a paged scroll view
 * and wires the back button. Scroll events hand each page item its index to fill, and item clicks
 * buy or equip a skin, then set the used skin id and fire a skin switch event. The used skin id
 * scrolls the view to its page and the star count redraws the star total; star change events from
 * elsewhere refresh both.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using GameFramework.Event;
using UI.MVCFramework;
using UniRx;
using UnityEngine;
using UnityEngine.Rendering;

namespace Runner
{
    public class SkinController : ControllerBase
    {
        private SkinModel model;
        private SkinView view;
        /// <summary>
        /// All DRSkin rows in table order; the page count and RefreshUsedId's position lookup both
        /// depend on this order.
        /// </summary>
        private List<DRSkin> skins;
        public SkinController(SkinModel m)
        {
            model = m;

            this.OnEvent<SkinViewInitEvent>()
                .Subscribe(initEvent =>
                {
                    view = (SkinView)initEvent.View;
                    skins =
                        new List<DRSkin>(GameEntry.DataTable.GetDataTable<DRSkin>()
                            .GetAllDataRows());

                    InitView();
                    RegisterButtonListener();
                });

            this.OnEvent<SkinViewOpenEvent>()
                .Subscribe(openEvent =>
                {
                    if (openEvent.IsOpen)
                    {
                        model.UsedSkinId.Value = Logic.Skin.CurrentSkin;
                        model.Star.Value = Logic.GameCoin.Coin;
                    }
                });

            this.OnEvent<SkinViewScrollEvent>()
                .Subscribe(scrollEvent =>
                {
                    OnSkinRefresh(scrollEvent.item,scrollEvent.index);
                });

            // Ids of zero or less are ignored by RefreshUsedId, so they never scroll the view.
            model.UsedSkinId.Subscribe(RefreshUsedId).AddTo(Disposer);
            model.Star.Subscribe(ShowStar).AddTo(Disposer);
            GameEntry.Event.Subscribe(GameStarChangeEventArgs.EventId,OnStarChange);
        }

        private void OnStarChange(object sender, GameEventArgs e)
        {
            model.Star.Value = Logic.GameCoin.Coin;
            RefreshUsedId(Logic.Skin.CurrentSkin);
        }

        private void RegisterButtonListener()
        {
            if (view == null)
            {
                return;
            }
            view.mBackButton.onClick.AddListener(OnBackButtonClick);
        }
        
        private void UnRegisterButtonListener()
        {
            view.mBackButton.onClick.RemoveListener(OnBackButtonClick);
        }

        private void ShowStar(int star)
        {
            if (view == null)
            {
                return;
            }

            view.ShowStar(star);
        }

        private void RefreshUsedId(int skinId)
        {
            if (skinId > 0)
            {
                // Turns the skin's position, counted from 1, into a page counted from 1 by
                // rounding up: at 4 per page the 6th skin gives 1 plus 1 for the remainder, page
                // 2, and the 8th gives exactly 2. An id not in the list gives position 0 and page
                // 0.
                int index = skins.FindIndex(p => p.Id == skinId)+1;
                int page = index / model.itemNum ;
                page += index % model.itemNum == 0 ? 0:1;
                view.MoveToIndex(page);
            }
        }
        
        private void InitView()
        {
            // Page count rounded up: 10 skins at 4 per page give 2 full pages plus 1, so 3.
            model.total = skins.Count / model.itemNum;
            model.total +=  (skins.Count % model.itemNum) >0? 1:0;
            view.InitScrollView(model.total);
        }

        private void OnSkinRefresh(SkinPageItem pageItem,int index)
        {
            pageItem.SetSkinPage(index, OnSkinItemClick);
        }

        private void OnSkinItemClick(int skin, bool isBuy)
        {
            if (isBuy)
            {
                DRSkin skinData = GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(skin);
                // A purchase goes through only when the price is within the star count; the stars
                // are reduced by passing the negated price, and the bought skin is equipped at
                // once.
                if (skinData.price <= model.Star.Value)
                {
                    Logic.Skin.BuySkin(skin);
                    Logic.GameCoin.UpdateCoin(skinData.price*-1);
                    Logic.Skin.UsedSkin(skin);
                }
            }
            else
            {
                // Equipping skips the current skin and any skin not bought.
                if(skin != Logic.Skin.CurrentSkin && Logic.Skin.CheckSkinIsBuy(skin))
                {
                    Logic.Skin.UsedSkin(skin);
                }
            }
            // Every click ends by syncing the model with the current skin and firing
            // GameUISwitchSkinEventArgs, which StartController uses to redraw its skin.
            model.UsedSkinId.Value = Logic.Skin.CurrentSkin;
            GameEntry.Event.Fire(this, new GameUISwitchSkinEventArgs());
        }

        private void OnBackButtonClick()
        {
            // Hides the skin box through WindowManager.
            WindowManager.Instance.CloseMessageBox("U_SkinUI");
        }
        
        

        public override void Setup()
        {
        }
    }
}
