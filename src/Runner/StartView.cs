/*
 * Main start screen. It exposes start, level, setting and skin buttons, shows the star count and
 * the chosen skin's icon, and announces loading, opening and closing through Publish. The title
 * tween plays only on the first opening of this instance, while UI music starts on every opening.
 */
using UI.MVCFramework;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using TMPro;
using UnityGameFramework.Runtime;
using Game;
namespace Runner
{
    public class StartViewInitEvent : ViewInitBaseEvent
    {
        public StartViewInitEvent(StartView view) : base(view)
        {
        }
    }
    public class StartViewOpenEvent : ViewOpenBaseEvent
    {
        public StartViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    public class StartView : ViewBase
    {
        public Button mStartButton;
        public Button mLevelButton;
        public Button mSettingButton;
        public Button mSkinButton;

        public Image mSkinImage;

        [SerializeField]
        TextMeshProUGUI mStarText;

        [SerializeField]
        DOTweenAnimation mDotween_start_title;

        /// <summary>
        /// Stays true for the lifetime of this component, so reopening the view does not replay the
        /// "start_title1" tween.
        /// </summary>
        private bool isInit = false;

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new StartViewInitEvent(this));
        }

        public override void OpenView(object userdata)
        {
            Publish(new StartViewOpenEvent(true, userdata));
            if (!isInit)
            {
                isInit = true;
                mDotween_start_title.DOPlayById("start_title1");
            }
            Game.Logic.Sound.PlayUIMusic();
        }

        public void ShowStarText(int star)
        {
            mStarText.text = star.ToString();
        }

        public void ShowSkin(int skin)
        {
            // The skin id selects a DRSkin row, and that row's icon field names the sprite looked
            // up in the skin atlas.
            DRSkin dRSkin = Game.GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(skin);
            mSkinImage.sprite = GameAtalasResource.Instance.GetSprite(Game.Utility.Asset.GetSkinAtlasAsset(SpriteAtlasNameConst.SkinAtlasName), dRSkin.icon);
        }



        public void OnButtonClick(float time, System.Action act)
        {
            StartCoroutine(WaitClickAnimation(time, act));
        }

        IEnumerator WaitClickAnimation(float time, System.Action act)
        {
            // This is a realtime wait, so the callback fires even when Time.timeScale is 0; a null
            // action is skipped.
            yield return new WaitForSecondsRealtime(time);
            if (act != null)
            {
                act.Invoke();
            }
        }

        public override void CloseView()
        {
            Publish(new StartViewOpenEvent(false, null));
        }
    }

}
