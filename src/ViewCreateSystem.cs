/*
 * A reactive Entitas system that creates views for game entities once they gain an Asset. For each
 * collected entity it looks up the preloaded prefab by the asset value, logs and skips it when the
 * prefab is missing, then instantiates it under the container that matches the entity's
 * components. Finally it links the new view to the entity in the game context.
 */
using System.Collections.Generic;
using BattleFramework;
using Entitas;
using UnityEngine;

/// <summary>
/// Gives each new entity with an Asset its view: the preloaded prefab, instantiated under the
/// battle node of its kind and linked to the entity.
/// </summary>
public class ViewCreateSystem : ReactiveSystem<GameEntity>
{
    readonly Contexts _contexts;
    readonly BattleGame _game;

    public ViewCreateSystem(Contexts contexts, BattleGame game) : base(contexts.game)
    {
        _contexts = contexts;
        _game = game;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Asset);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Filter runs again when Execute is called, so an entity that lost its Asset or was marked
        // Destroyed after being collected gets no view.
        return entity.hasAsset && !entity.hasDestroyed;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var prefab = GameBattleResource.BattleResource.GetAsset(entity.asset.Value) as GameObject;
            if (prefab == null)
            {
                UnityGameFramework.Runtime.Log.Error("Battle asset '{0}' is not loaded.", entity.asset.Value);
                continue;
            }
            GameObject view = Object.Instantiate(prefab, Parent(entity));
            // Each battle prefab must carry a component implementing IView, or GetComponent
            // returns null here.
            view.GetComponent<IView>().Link(entity, _contexts.game);
        }
    }

    Transform Parent(GameEntity entity)
    {
        // The checks run in order and the first match wins. An entity with both BallInfo and
        // Effect goes under the ball container.
        if (entity.hasBallInfo)
            return _game.NodeBallContainer;
        if (entity.hasEffect)
            return _game.NodeEffectsContainer;
        if (entity.hasObstacle)
            return _game.NodeObstacleContainer;
        if (entity.hasBGSize || entity.hasLevelType)
            return _game.NodeMapContainer;
        return _game.NodeContainer;
    }
}
