/*
 * Skin selection screen built on a looping scroll list. InitScrollView hands OnScrollCallback to
 * the ScrollRectLoop. Each cell the loop reports is published as a SkinViewScrollEvent carrying
 * that cell's SkinPageItem and index, for listeners to fill. MoveToIndex jumps the list to a page,
 * and ShowStar updates the star label. CloseView publishes nothing, unlike OpenView.
 */
using UI.MVCFramework;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using BravoNix;
using TMPro;
namespace Runner
{
    public class SkinViewInitEvent : ViewInitBaseEvent
    {
        public SkinViewInitEvent(SkinView view) : base(view)
        {
        }
    }
    public class SkinViewOpenEvent : ViewOpenBaseEvent
    {
        public SkinViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    /// <summary>
    /// Carries the page component and its index. item is null when the cell has no SkinPageItem,
    /// because GetComponent returns null in that case.
    /// </summary>
    public class SkinViewScrollEvent
    {
        public SkinPageItem item;
        public int index;
        public SkinViewScrollEvent(SkinPageItem _item, int i)
        {
            item = _item;
            index = i;
        }
    }

    public class SkinView : ViewBase
    {
        public Button mBackButton;
        public TextMeshProUGUI mStarText;

        [SerializeField]
        ScrollRectLoop mScrollLoop;


        public override void KernelLoaded()
        {
            base.KernelLoaded();
            Publish(new SkinViewInitEvent(this));
        }

        public void InitScrollView(int total)
        {
            mScrollLoop.Init(total, OnScrollCallback, null);
            mScrollLoop.ShowList(total);
        }

        public void MoveToIndex(int index)
        {
            mScrollLoop.SetToPageIndex(index);
        }

        void OnScrollCallback(GameObject cell, int index)
        {
            Publish(new SkinViewScrollEvent(cell.GetComponent<SkinPageItem>(), index));
        }

        public override void OpenView(object userData)
        {
            Publish(new SkinViewOpenEvent(true, userData));
        }
        public void ShowStar(int star)
        {
            mStarText.text = star.ToString();
        }
        public override void CloseView()
        { }
    }

}
