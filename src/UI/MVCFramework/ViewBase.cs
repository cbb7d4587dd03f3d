using uFrame.Kernel;

namespace UI.MVCFramework
{
    /// <summary>
    /// A form's view. KernelLoaded runs once the kernel is loaded; the form's logic opens and
    /// closes the view, and the view publishes its events to the controllers.
    /// </summary>
    public abstract class ViewBase : uFrameComponent
    {
        public virtual void OpenView(object userdata)
        {
        }

        public virtual void CloseView()
        {
        }

        public void Publish(object evt)
        {
            SystemServiceBase.Publish(evt);
        }
    }
}
