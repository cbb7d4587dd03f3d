/*
 * Notifies the listeners registered on a game entity once it is flagged for teardown. Entitas
 * collects entities as the Teardown flag is added, and Filter rechecks them before Execute calls
 * each listener.
 */
using System.Collections.Generic;
using Entitas;

public sealed class GameTeardownEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IGameTeardownListener> _listenerBuffer;

    public GameTeardownEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IGameTeardownListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Teardown);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Checked again at execute time, because the flag or the listener component may have been
        // removed after collection.
        return entity.isTeardown && entity.hasGameTeardownListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameTeardownListener.value);

            foreach (var listener in _listenerBuffer)
            {
                listener.OnTeardown(e);
            }
        }
    }
}
