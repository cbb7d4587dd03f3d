/*
 * Names a UI form and its format and holds the serial id given when the form opens; WindowData
 * pairs a behavior model with caller data as an open request's user data.
 */
using GameFramework.Event;
using Runner;
using DG.Tweening;
using UI.MVCFramework;


namespace Game
{
    public class UIContext
    {
        public string Name { get; private set; }
        public UIFormat Format { get; private set; }

        /// <summary>
        /// Zero until an open succeeds and WindowManager records the form's id.
        /// </summary>
        public int SerialID { set; get; }

        public UIContext(string name, UIFormat format)
        {
            Name = name;
            Format = format;
        }

        public enum UIFormat
        {
            UI_Form,
            UI_Message,         //消息弹出框
            Loading_Form,
        }
    }

    public class WindowData
    {
        public WindowData(BehaviorModel m, object userData)
        {
            model = m;
            UserData = userData;
        }

        public BehaviorModel model
        {
            get; set;
        }

        public object UserData
        {
            get; set;
        }
    }
}
