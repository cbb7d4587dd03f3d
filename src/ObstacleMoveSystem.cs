using Entitas;
using UnityEngine;
using static BattleConst;

/// <summary>
/// Moves every obstacle with a path and a move speed along its way points by accumulated distance.
/// Closed paths loop back to the first point; a bullet is destroyed at the end of its path and
/// the chaser stops there. WayIndex is the point being headed for, never below 1.
/// </summary>
public class ObstacleMoveSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    readonly ITimeService _timeService;
    IGroup<GameEntity> _movers;

    public ObstacleMoveSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        _movers = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Obstacle, GameMatcher.WayPoints, GameMatcher.ObstacleMoveSpeed));
    }

    public void Execute()
    {
        float deltaTime = _timeService.DeltaTime();
        foreach (var entity in _movers.GetEntities())
        {
            var points = entity.wayPoints.WayPoints;
            var length = entity.wayPoints.WayLength;
            if (points.Count < 2 || entity.hasDestroyed)
                continue;
            var type = entity.obstacle.Value;
            bool loop = type != ObstacleType.Bullet && type != ObstacleType.RunAfterObstacle;
            float total = loop ? length[points.Count] : length[points.Count - 1];
            float distance = entity.obstacleMoveSpeed.MoveDistance + entity.obstacleMoveSpeed.Speed * deltaTime;
            if (distance >= total)
            {
                if (type == ObstacleType.Bullet)
                {
                    entity.AddDestroyed(DestroyedComponent.DestroyType.NormalDestroy);
                    continue;
                }
                distance = loop ? distance - total : total;
            }

            int last = loop ? points.Count : points.Count - 1;
            int index = 1;
            while (index < last && length[index] <= distance)
                index++;
            Vector2 to = index < points.Count ? points[index] : points[0];
            entity.wayPoints.WayIndex = index;
            entity.obstacleMoveSpeed.MoveDistance = distance;
            entity.ReplacePosition(Vector2.MoveTowards(points[index - 1], to, distance - length[index - 1]));
        }
    }
}
