// Stand-in for UnityGameFramework.Runtime.UIForm (a component on each form instance) and UIFormLogic.
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class UIForm : MonoBehaviour
    {
        public int SerialId { get; internal set; }

        public string UIFormAssetName { get; internal set; }

        public UIFormLogic Logic { get; internal set; }

        internal string UIGroupName { get; set; }
    }

    /// <summary>
    /// Only five callbacks here; the framework's form logic also gets pause, resume, cover, reveal,
    /// refocus and recycle.
    /// </summary>
    public abstract class UIFormLogic : MonoBehaviour
    {
        public UIForm UIForm { get; internal set; }

        protected internal virtual void OnInit(object userData)
        {
        }

        protected internal virtual void OnOpen(object userData)
        {
            gameObject.SetActive(true);
        }

        protected internal virtual void OnClose(object userData)
        {
            gameObject.SetActive(false);
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }

        protected internal virtual void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
        }
    }
}
