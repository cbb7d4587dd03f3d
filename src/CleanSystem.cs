using Entitas;

/// <summary>
/// When the battle is left (game.isClean), marks every game, render and input entity Teardown so
/// the views unlink and destroy themselves; DestroySystem then destroys them all. The contexts are
/// shared with the next battle, so nothing may be left. TearDown destroys whatever remains.
/// </summary>
public class CleanSystem : IExecuteSystem, ITearDownSystem
{
    readonly Contexts _contexts;

    public CleanSystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Execute()
    {
        if (!_contexts.game.isClean)
            return;
        foreach (var entity in _contexts.game.GetEntities())
            entity.isTeardown = true;
        foreach (var entity in _contexts.render.GetEntities())
            entity.isTeardown = true;
        foreach (var entity in _contexts.input.GetEntities())
            entity.isTeardown = true;
    }

    public void TearDown()
    {
        _contexts.game.DestroyAllEntities();
        _contexts.render.DestroyAllEntities();
        _contexts.input.DestroyAllEntities();
    }
}
