/*
 * Shows one skin slot in the shop. SetSkinData loads the skin's row, icon and price when the id
 * changes. It then derives a state from the current skin, the owned skins and the coin count, and
 * redraws only when that state changes. The state picks the background, the price colour, and
 * whether the price layout or a localized label is visible; an empty slot hides the item. Clicks
 * reach the callback only for a skin that can be bought or is already owned, with a flag telling
 * which.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Runner
{
	public class SkinItem : MonoBehaviour 
	{
        private enum SkinType
        {
            None,
            Disabled,
            Lock,
            Unlock,
            Used,
            Get,
        }

		public delegate void OnSkinItemClick(int id,bool isBuy);
        public GameObject mNormalBackObj;
        public GameObject mUsedBackObj;

		public Image mIconImage;
		public TextMeshProUGUI mPriceText;

		public GameObject mLayoutObj;
		public TextMeshProUGUI mStateText;

		/// <summary>
		/// Starts at -1 so the first positive id loads its row, icon and price.
		/// </summary>
		private int skinId=-1;
		private DRSkin skinData;
		/// <summary>
		/// Starts at None, which GetSkinType never returns, so the first SetSkinData always
		/// redraws.
		/// </summary>
		private SkinType skinType=SkinType.None;

		private OnSkinItemClick onSkinItemClick;

		/// <summary>
		/// skin头像 价格等信息，通过设置状态的skinid
		/// </summary>
		/// <param name="skin"></param>
		/// <param name="skinClick"></param>
		public void SetSkinData(int skin,OnSkinItemClick skinClick)
		{
            onSkinItemClick = skinClick;

			// Ids of zero or below mark an empty slot: the id becomes -1 and the item is disabled,
			// while icon and price are left as they were.
			if(skinId!=skin && skin>0)
			{
				skinId = skin;
				skinData=Game.GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(skinId);
                SetIcon();
				SetPrice();
            }
			else if(skin<=0)
			{
				skinId = -1;
			}

			var type= GetSkinType();
			if(skinType!=type)
			{
				skinType = type;
				ShowSkinType();
			}

		}

        /// <summary>
        /// The state is read only when SetSkinData runs, so a coin or ownership change shows up on
        /// the next call, not by itself.
        /// </summary>
        private SkinType GetSkinType()
        {
            var coin=Game.Logic.GameCoin.Coin;

            SkinType type=SkinType.None; ;

            // A negative stored id (an empty slot) disables the item.
            if (skinId < 0)
            {
                type = SkinType.Disabled;
            }
            else if(skinData.Id==Game.Logic.Skin.CurrentSkin)
            {
                // The checks run in order: in use, then owned, then affordable. With 100 coins, an
                // unowned skin priced 100 is Unlock and one priced 150 is Lock.
                type= SkinType.Used;
            }
            else if(Game.Logic.Skin.CheckSkinIsBuy(skinId))
            {
                type= SkinType.Get;
            }
			else if(coin>=skinData.price)
			{
				type= SkinType.Unlock;

			}
			else 
			{
				type= SkinType.Lock;
			}
            return type;
        }
        private void ShowSkinType()
		{
			// Every state but Disabled shows the item, so a slot hidden on a short page comes back.
			gameObject.SetActive(true);
			switch(skinType)
			{
                case SkinType.None:
                    break;
				case SkinType.Disabled:
                    ShowDisabled();
					break;
                case SkinType.Lock:
                    ShowLock();
					break;
				case SkinType.Unlock:
                    ShowUnlock();
					break;
				case SkinType.Used:	
                    ShowUsed();
					break;
                case SkinType.Get:
                    ShowGet();
                    break;
			}
		}

		private void ShowDisabled()
        {
			// ShowSkinType shows the item again for any other state.
			gameObject.SetActive(false);
        }

        private void ShowLock()
        {
            // Red price text marks a skin the player cannot yet afford.
            mPriceText.color = Color.red;
            this.mNormalBackObj.SetActive(true);
            this.mUsedBackObj.SetActive(false);
			mLayoutObj.gameObject.SetActive(true);
			mStateText.gameObject.SetActive(false);
        }

        private void ShowUnlock()
        {
            mPriceText.color = new Color(0.33f,0.1f,0.15f,1f);
            this.mNormalBackObj.SetActive(true);
            this.mUsedBackObj.SetActive(false);
            mLayoutObj.gameObject.SetActive(true);
            mStateText.gameObject.SetActive(false);

        }

        private void ShowUsed()
        {
            // The skin in use swaps to the used background and shows a localized label in place of
            // the price.
            this.mNormalBackObj.SetActive(false);
            this.mUsedBackObj.SetActive(true);
			mLayoutObj.gameObject.SetActive(false);
			mStateText.gameObject.SetActive(true);
			Game.GameEntry.LocalizeComponent.SetLocalizeTerm(mStateText.gameObject, "SK_USE");
         }

        private void ShowGet()
        {
            // An owned skin keeps the normal background but replaces the price with a localized
            // label.
            this.mNormalBackObj.SetActive(true);
            this.mUsedBackObj.SetActive(false);
            mLayoutObj.gameObject.SetActive(false);
            mStateText.gameObject.SetActive(true);
			Game.GameEntry.LocalizeComponent.SetLocalizeTerm(mStateText.gameObject, "SK_OWN");
        }

        private void SetIcon()
        {
			 mIconImage.sprite = GameAtalasResource.Instance.GetSprite(Game.Utility.Asset.GetSkinAtlasAsset(Game.SpriteAtlasNameConst.SkinAtlasName), skinData.icon);
        }

		private void SetPrice()
		{
			// The price's parent is shifted left by half of the text's preferred width plus the
			// text's own x offset, with y fixed at -100. With width 60 and offset 40, the parent
			// goes to x -50.
			mPriceText.text=skinData.price.ToString();
            var width = mPriceText.preferredWidth;
			width += mPriceText.transform.localPosition.x;
			mPriceText.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(width*-0.5f, -100,0);
		}

		
		public void OnSkinButtonClick()
		{
            // Unlock passes isBuy true and Get passes false; the Lock, Used and Disabled states
            // ignore the click.
            var isLegalClick= this.skinType ==SkinType.Unlock || this.skinType == SkinType.Get;
            if (!isLegalClick)
            {
                return;
            }
            if (onSkinItemClick != null)
			{
				this.onSkinItemClick(skinId,this.skinType == SkinType.Unlock);
			}
		}
        
    }

}
