/*
 * Moves ball entities along their waypoint paths each frame and turns them to face their travel. A
 * running MoveDistance is compared with the cumulative lengths in WayLength to pick the current
 * segment. Level type 1 stops at the last point, while other types go on along a closing segment
 * back to the first point and wrap. In the pre-end battle state the ball instead eases to the
 * final point, and during play a chasing obstacle is spawned once the ball passes its relive
 * index.
 */
using System;
using System.Linq;
using Entitas;
using UnityEngine;
using static BattleConst;

public class WayPointsSystem : IInitializeSystem, IExecuteSystem
{
    private readonly Contexts _contexts;
    private readonly ITimeService _timeService;
    private IGroup<GameEntity> _moveEntities;

    public WayPointsSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }
    public void Execute()
    {
        var deltaTime = _timeService.DeltaTime();
        foreach (var entity in _moveEntities)
        {
            if (_contexts.gameInfo.battleState.Value == BattleState.Battle_PreEnd)
            {
                if (entity.ballParam.End == false)
                {
                    // The broken-skill flag is cleared and republished before the ball glides to
                    // the end.
                    entity.brokenSkill.Broken = false;
                    entity.ReplaceBrokenSkill(
                        entity.brokenSkill.Broken,
                        entity.brokenSkill.TriggerSkillValue,
                        entity.brokenSkill.CurrentSkillValue,
                        entity.brokenSkill.AddSkillValue,
                        entity.brokenSkill.SubtractSkillValue,
                        entity.brokenSkill.SkillDurationTime,
                        entity.brokenSkill.SkillAcceleration
                        );
                    // Each frame closes 10 percent of the remaining gap, regardless of delta time.
                    // From 1 unit away the gap goes 0.9, 0.81 and so on, dropping under 0.05 after
                    // 29 frames.
                    Vector3 position = Vector3.Lerp(entity.position.Position, entity.wayPoints.WayPoints[entity.wayPoints.WayPoints.Count - 1], 0.1f);
                    entity.ReplacePosition(position);
                    // The distance uses the position just replaced; setting End then stops the
                    // glide on later frames.
                    if (Vector3.Distance(entity.position.Position, entity.wayPoints.WayPoints[entity.wayPoints.WayPoints.Count - 1])<0.05f)
                    {
                        entity.ballParam.End = true;
                        entity.ReplaceBallParam(entity.ballParam.End, entity.ballParam.Relive);
                    }
                }
                // In pre-end, normal movement is skipped for every ball.
                continue;
            }
            if (entity.runAfter.IsSpan == true)
            {
                if (entity.levelType.LevelType == 1 && entity.wayPoints.WayIndex > entity.reliveCondition.ReliveIndex && 
                    _contexts.gameInfo.battleState.Value == BattleState.Battle_Running)
                {
                    // Clearing IsSpan first makes the chaser spawn only once per ball.
                    entity.runAfter.IsSpan = false;
                    // The new entity lacks Velocity and BallInfo, so it does not join this group
                    // while the group is being iterated.
                    CreatorUtils.AddRunAfter(PrefebObstacle11301, entity.wayPoints.WayPoints, entity.wayPoints.WayLength, entity.runAfter.Speed);
                }
            }

            // A type 2 ball stops once its star count reaches the win target.
            if (entity.ballInfo.IsMoving && 
                _contexts.gameInfo.battleState.Value == BattleState.Battle_Running &&
                !(entity.winCondition.CurrentStar == entity.winCondition.WinStar && entity.levelType.LevelType == 2))
            {
                
                WayPointsComponent wayPoints = entity.wayPoints;
                if (wayPoints.WayIndex == wayPoints.WayPoints.Count && entity.levelType.LevelType == 1)
                {
                    continue ;
                }
                if (wayPoints.WayIndex == entity.reliveCondition.ReliveIndex)
                {
                    // Relive is set on the field directly without a Replace call, so no event
                    // fires for it.
                    entity.ballParam.Relive = true;
                }
                float step = entity.ballInfo.Speed * deltaTime;
                float distance = entity.ballInfo.MoveDistance + step;
                // This branch runs only on the closing segment: Count % Count resets the index to
                // 0, and the distance restarts from WayLength[0].
                if (distance >= entity.wayPoints.WayLength[wayPoints.WayIndex] && wayPoints.WayIndex == wayPoints.WayPoints.Count)
                {
                    wayPoints.WayIndex = wayPoints.WayIndex % wayPoints.WayPoints.Count;
                    entity.ballInfo.MoveDistance = wayPoints.WayLength[wayPoints.WayIndex];
                    distance = entity.ballInfo.MoveDistance + step;
                }
                // With lengths 0, 3 and 7, a distance of 4 starting from index 0 passes 0 and 3
                // and stops at index 2. That leaves 1 unit along the segment from point 1 to point
                // 2.
                while (distance >= entity.wayPoints.WayLength[wayPoints.WayIndex])
                {
                    wayPoints.WayIndex += 1;
                    if (wayPoints.WayIndex >= wayPoints.WayPoints.Count)
                    {
                        entity.ReplacePosition(wayPoints.WayPoints[wayPoints.WayPoints.Count - 1]);
                        // Running past the last point snaps the ball there and reads
                        // WayLength[Count], so WayLength needs one entry beyond the last point.
                        entity.ballInfo.MoveDistance = wayPoints.WayLength[wayPoints.WayIndex];
                        break;
                    }
                }
                // Level type 1 keeps the ball clamped there, at the path's end.
                if (wayPoints.WayIndex == wayPoints.WayPoints.Count && entity.levelType.LevelType == 1)
                {
                    continue;
                }
                float currentDistance = distance - entity.wayPoints.WayLength[wayPoints.WayIndex - 1];
                var position = new Vector2();
                // An index equal to Count means the closing segment, from the last point back to
                // the first.
                if (wayPoints.WayIndex==wayPoints.WayPoints.Count)
                {
                    position = Vector2.MoveTowards(entity.wayPoints.WayPoints[wayPoints.WayIndex - 1], entity.wayPoints.WayPoints[0], currentDistance);
                }
                else
                {
                    position = Vector2.MoveTowards(entity.wayPoints.WayPoints[wayPoints.WayIndex - 1], entity.wayPoints.WayPoints[entity.wayPoints.WayIndex], currentDistance);
                }
                // The running total is stored, overwriting any snap value the loop set.
                entity.ballInfo.MoveDistance = distance;
                entity.ReplacePosition(position);
                // Facing uses the same signed-angle rule as ObstacleRotateSystem, measured from
                // the previous waypoint to the new position.
                Vector2 direction = (entity.position.Position - entity.wayPoints.WayPoints[wayPoints.WayIndex - 1]).normalized;
                if (direction.x > 0)
                {
                    entity.rotate.Rotate = new Vector3(0, 0, -Vector2.Angle(Vector2.up, direction));
                }
                else
                {
                    entity.rotate.Rotate = new Vector3(0, 0, Vector2.Angle(Vector2.up, direction));
                }
                entity.ReplaceRotate(entity.rotate.Rotate, entity.rotate.Speed, entity.rotate.IsTarget);
            }
        }

    }
    public void Initialize()
    {
        // Entities in this group must also carry path, level, relive, win, run-after, ball-param
        // and skill components, as CreateBall.AddBall gives them.
        _moveEntities = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }
}
