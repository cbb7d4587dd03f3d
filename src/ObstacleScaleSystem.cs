/*
 * Animates the scale of obstacles that carry a ScaleObstacle component each frame, choosing by
 * obstacle type. Circle obstacles grow or shrink evenly on both axes, while arrow-scale obstacles
 * stretch only along y and turn around at their limits. Each step changes the current scale by a
 * speed times the frame delta and then replaces the component, so Entitas reports it. Initialize
 * must run first to build the group.
 */
using Entitas;
using UnityEngine;
using static BattleConst;

public class ObstacleScaleSystem : IInitializeSystem, IExecuteSystem
{
    private readonly Contexts _contexts;
    private readonly ITimeService _timeService;
    private IGroup<GameEntity> _obstacleEntites;
    private IGroup<GameEntity> _playerEntites;

    public ObstacleScaleSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }
    public void Execute()
    {
        var entities = _obstacleEntites.GetEntities();
        foreach (var entity in entities)
        {
            switch (entity.obstacle.Value)
            {
                case ObstacleType.CircleObstacle:
                    ScaleObstacle(entity);
                    break;
                case ObstacleType.ArrowScaleObstacle:
                    ArrowScaleObstacle(entity);
                    break;
            }
        }
    }

    public void Initialize()
    {
        _obstacleEntites = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Obstacle, GameMatcher.ScaleObstacle));
        _playerEntites = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }

    private void ScaleObstacle(GameEntity entity)
    {
        float deltaTime = _timeService.DeltaTime();
        if (entity.scaleObstacle.IsMax == false)
        {
            // Both axes change by CloseSpeed times delta times 0.1 while growing, and by OpenSpeed
            // times delta times 0.1 while shrinking; a speed of 2 on a 0.05 s frame gives 0.01.
            entity.scaleObstacle.CurrentScale = new Vector3(entity.scaleObstacle.CurrentScale.x  + entity.scaleObstacle.CloseSpeed * deltaTime * 0.1f, 
                                                            entity.scaleObstacle.CurrentScale.y + entity.scaleObstacle.CloseSpeed * deltaTime * 0.1f);
        }
        else if (entity.scaleObstacle.IsMax == true)
        {
            entity.scaleObstacle.CurrentScale = new Vector3(entity.scaleObstacle.CurrentScale.x - entity.scaleObstacle.OpenSpeed * deltaTime * 0.1f,
                                                          entity.scaleObstacle.CurrentScale.y - entity.scaleObstacle.OpenSpeed * deltaTime * 0.1f);
        }

        entity.ReplaceScaleObstacle(entity.scaleObstacle.InitScale, entity.scaleObstacle.CurrentScale, entity.scaleObstacle.TargetScale, entity.scaleObstacle.OpenSpeed, entity.scaleObstacle.CloseSpeed, entity.scaleObstacle.IsMax);


    }

    private void ArrowScaleObstacle(GameEntity entity)
    {
        float deltaTime = _timeService.DeltaTime();
        if (entity.scaleObstacle.IsMax == false)
        {
            // Only y changes; x keeps its initial value.
            entity.scaleObstacle.CurrentScale = new Vector3(entity.scaleObstacle.CurrentScale.x,
                                                            entity.scaleObstacle.CurrentScale.y + entity.scaleObstacle.CloseSpeed * deltaTime);
        }
        else if (entity.scaleObstacle.IsMax == true)
        {
            entity.scaleObstacle.CurrentScale = new Vector3(entity.scaleObstacle.CurrentScale.x ,
                                                          entity.scaleObstacle.CurrentScale.y - entity.scaleObstacle.CloseSpeed * deltaTime);
        }

        // Replace runs before the limit checks, so a flip below is written into the new component
        // in place and carried by the next frame's Replace.
        entity.ReplaceScaleObstacle(entity.scaleObstacle.InitScale, entity.scaleObstacle.CurrentScale, entity.scaleObstacle.TargetScale, entity.scaleObstacle.OpenSpeed, entity.scaleObstacle.CloseSpeed, entity.scaleObstacle.IsMax);
        // For example, with init y 1, target y 3, speed 2 and a 0.5 s frame, y goes 1, 2, 3,
        // flips, then goes 2, 1 and flips again. Either limit can be overshot by up to one step.
        if (entity.scaleObstacle.CurrentScale.y >= entity.scaleObstacle.TargetScale.y)
        {
            entity.scaleObstacle.IsMax = true;
        }
        else if (entity.scaleObstacle.CurrentScale.y <= entity.scaleObstacle.InitScale.y)
        {
            entity.scaleObstacle.IsMax = false;
        }
    }
}
