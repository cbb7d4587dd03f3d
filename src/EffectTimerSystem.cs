/*
 * Runs every frame whatever the battle state, adding the frame's delta to each effect's
 * CurrentTime.
 */
using Entitas;

/// <summary>
/// Counts each effect's time up and destroys the effect once its duration has passed.
/// </summary>
public class EffectTimerSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    readonly ITimeService _timeService;
    IGroup<GameEntity> _effects;

    public EffectTimerSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        _effects = _contexts.game.GetGroup(GameMatcher.Effect);
    }

    public void Execute()
    {
        float deltaTime = _timeService.DeltaTime();
        foreach (var entity in _effects.GetEntities())
        {
            // Effects already marked are skipped so that Destroyed is not added twice before
            // DestroySystem removes them.
            if (entity.hasDestroyed)
                continue;
            entity.ReplaceEffect(entity.effect.CurrentTime + deltaTime, entity.effect.DurationTime);
            // This reads the value just replaced. With duration 1 and frames of 0.4, the effect is
            // marked on the third frame, at 1.2.
            if (entity.effect.CurrentTime >= entity.effect.DurationTime)
                entity.AddDestroyed(DestroyedComponent.DestroyType.NormalDestroy);
        }
    }
}
