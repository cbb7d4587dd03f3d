// Stand-in for UnityGameFramework.Runtime.BaseComponent: its Update ticks the framework once a frame.
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class BaseComponent : GameFrameworkComponent
    {
        public bool EditorResourceMode;

        // Order: resource callbacks, event queue, procedure FSM, UI forms.
        private void Update()
        {
            // The framework's BaseComponent updates every registered module. This stub ticks only
            // these four components, in this fixed order.
            float elapseSeconds = Time.deltaTime;
            float realElapseSeconds = Time.unscaledDeltaTime;
            ResourceComponent resource = GameEntry.GetComponent<ResourceComponent>();
            if (resource != null)
            {
                resource.Tick();
            }
            EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
            if (eventComponent != null)
            {
                eventComponent.Tick();
            }
            ProcedureComponent procedure = GameEntry.GetComponent<ProcedureComponent>();
            if (procedure != null)
            {
                procedure.Tick(elapseSeconds, realElapseSeconds);
            }
            UIComponent ui = GameEntry.GetComponent<UIComponent>();
            if (ui != null)
            {
                ui.Tick(elapseSeconds, realElapseSeconds);
            }
        }
    }
}
