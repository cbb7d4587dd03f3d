/*
 * Reports destroyed render entities to their listeners, passing the destroyed component's Type.
 * Collection fires when the Destroyed component is added, and Filter keeps entities that still
 * have it and a listener component.
 */
using System;
using System.Collections.Generic;
using Entitas;

public sealed class RenderDestroyedEventSystem : ReactiveSystem<RenderEntity>
{
    private readonly List<IRenderDestroyedListener> _listenerBuffer;

    public RenderDestroyedEventSystem(Contexts contexts) : base(contexts.render)
    {
        _listenerBuffer = new List<IRenderDestroyedListener>();
    }

    protected override ICollector<RenderEntity> GetTrigger(IContext<RenderEntity> context)
    {
        return context.CreateCollector(RenderMatcher.Destroyed);
    }

    protected override bool Filter(RenderEntity entity)
    {
        return entity.hasDestroyed && entity.hasRenderDestroyedListener;
    }

    protected override void Execute(List<RenderEntity> entities)
    {
        foreach (var e in entities)
        {
            // Read once, before any listener runs, and shared by all of them.
            var component = e.destroyed;
            _listenerBuffer.Clear();
            // Copying the listeners first lets one unsubscribe during its callback without
            // disturbing this loop.
            _listenerBuffer.AddRange(e.renderDestroyedListener.value);

            foreach (var listener in _listenerBuffer)
            {
                listener.OnDestroyed(e, component.Type);
            }
        }
    }
}
