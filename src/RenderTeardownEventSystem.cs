/*
 * Calls OnTeardown on each listener of a render entity after the Teardown flag is added. Entities
 * that lost the flag or the listener component before Execute are skipped.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RenderTeardownEventSystem : ReactiveSystem<RenderEntity>
{
    private readonly List<IRenderTeardownListener> _listenerBuffer;

    public RenderTeardownEventSystem(Contexts contexts) : base(contexts.render)
    {
        _listenerBuffer = new List<IRenderTeardownListener>();
    }

    protected override ICollector<RenderEntity> GetTrigger(IContext<RenderEntity> context)
    {
        return context.CreateCollector(RenderMatcher.Teardown);
    }

    protected override bool Filter(RenderEntity entity)
    {
        return entity.isTeardown && entity.hasRenderTeardownListener;
    }

    protected override void Execute(List<RenderEntity> entities)
    {
        foreach (var e in entities)
        {
            _listenerBuffer.Clear();
            // Listeners run from this snapshot, so changes made to the listener component inside
            // OnTeardown are not seen by this loop.
            _listenerBuffer.AddRange(e.renderTeardownListener.value);

            foreach (var listener in _listenerBuffer)
            {
                listener.OnTeardown(e);
            }
        }
    }
}
