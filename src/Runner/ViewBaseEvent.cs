/*
 * Abstract event payloads shared by the views. One carries the view that finished loading. The
 * other carries an open flag and caller data, which the close paths here send as false and null.
 */
using UI.MVCFramework;

namespace Runner
{
    /// <summary>
    /// 界面初始化完成事件
    /// </summary>
    public abstract class ViewInitBaseEvent
    {
        /// <summary>
        /// 初始化完成的界面基类引用。
        /// </summary>
        public ViewBase View { get; protected set; }

        public ViewInitBaseEvent(ViewBase view)
        {
            View = view;
        }
    }

    /// <summary>
    /// 界面打开成功事件
    /// </summary>
    public abstract class ViewOpenBaseEvent
    {
        public bool IsOpen { get; protected set; }
        public object Userdata { get; protected set; }

        public ViewOpenBaseEvent(bool isOpen, object userdata)
        { 
            IsOpen = isOpen;
            Userdata = userdata;
        }
    }
}
