using Entitas;

/// <summary>
/// Destroys the entities marked Destroyed or Teardown this frame, after their views have unlinked
/// in the event systems.
/// </summary>
public class DestroySystem : IInitializeSystem, ICleanupSystem
{
    readonly Contexts _contexts;
    IGroup<GameEntity> _destroyed;
    IGroup<GameEntity> _teardown;

    public DestroySystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Initialize()
    {
        _destroyed = _contexts.game.GetGroup(GameMatcher.Destroyed);
        _teardown = _contexts.game.GetGroup(GameMatcher.Teardown);
    }

    public void Cleanup()
    {
        foreach (var entity in _destroyed.GetEntities())
            entity.Destroy();
        foreach (var entity in _teardown.GetEntities())
            entity.Destroy();
    }
}
