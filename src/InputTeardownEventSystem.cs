/*
 * Runs the same flow for the input context: entities gaining the Teardown flag are collected, kept
 * only if they are still flagged and hold listeners, then each listener gets OnTeardown.
 */
using System.Collections.Generic;
using Entitas;

public sealed class InputTeardownEventSystem : ReactiveSystem<InputEntity>
{
    private readonly List<IInputTeardownListener> _listenerBuffer;

    public InputTeardownEventSystem(Contexts contexts) : base(contexts.input)
    {
        _listenerBuffer = new List<IInputTeardownListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.Teardown);
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.isTeardown && entity.hasInputTeardownListener;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            // One buffer is shared by every entity, so clearing it first keeps the previous
            // entity's listeners from being called again.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.inputTeardownListener.value);

            foreach (var listener in _listenerBuffer)
            {
                listener.OnTeardown(e);
            }
        }
    }
}
