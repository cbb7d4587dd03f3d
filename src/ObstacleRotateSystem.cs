/*
 * Turns rotating obstacles each frame. The system gathers entities that have both Obstacle and the
 * RotateObstacle flag, then picks a behaviour by obstacle type: plain spinning, rocking between
 * angle limits, clip sliding, aiming at the ball, or facing along a path. Each behaviour edits
 * component fields in place and then calls Replace, so Entitas reports the change. Time comes from
 * the shared time service's frame delta, and the ball group is read only for the aiming case.
 */
using Entitas;
using UnityEngine;
using static BattleConst;

public class ObstacleRotateSystem : IInitializeSystem, IExecuteSystem
{
    private Contexts _contexts;
    private ITimeService _timeService;
    private IGroup<GameEntity> _obstacleEntites;
    private IGroup<GameEntity> _playerEntites;

    public ObstacleRotateSystem(Contexts contexts)
    {
        this._contexts = contexts;
        this._timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        // Initialize must run before Execute, because the groups are only fetched here.
        _obstacleEntites = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Obstacle, GameMatcher.RotateObstacle));
        // Velocity plus BallInfo matches ball entities such as those built by CreateBall.AddBall.
        _playerEntites = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }
    public void Execute()
    {
        var entities = _obstacleEntites.GetEntities();
        foreach (var entity in entities)
        {
            // Types without a case, such as LoopObstacle or the circle-bullet, rotate-bullet and
            // boss types, pass through untouched.
            switch (entity.obstacle.Value)
            {
                case ObstacleType.RotateObstacle:
                    RotateObstacle(entity);
                    break;
                case ObstacleType.CircleObstacle:
                    RotateObstacle(entity);
                    break;
                case ObstacleType.RockObstacle:
                    RockObstacle(entity);
                    break;
                case ObstacleType.ClipObstacle:
                    ClipObstacle(entity);
                    break;
                case ObstacleType.ReturnObstacle:
                    RotateObstacle(entity);
                    break;
                case ObstacleType.BulletObstacle:
                    BulletObstacle(entity, _playerEntites.GetEntities());
                    break;
                case ObstacleType.EndObstacle:
                    RotateObstacle(entity);
                    break;
                case ObstacleType.RunAfterObstacle:
                    RunAfterObstacle(entity);
                    break;
            }
        }
    }
    private void RotateObstacle(GameEntity entity)
    {
        float deltaTime = _timeService.DeltaTime();
        // The speed is in degrees per second and is subtracted, so a positive speed lowers z. One
        // wrap per frame keeps z inside plus or minus 360 while speed times delta stays under 360;
        // for example, -359 minus 1.8 gives -360.8, which wraps to -0.8.
        var rotate = new Vector3(0, 0, 1) *  entity.rotate.Speed  * deltaTime;
        entity.rotate.Rotate -= rotate;
        if (entity.rotate.Rotate.z <= -360)
        {
            entity.rotate.Rotate.z += 360;
        }
        if (entity.rotate.Rotate.z >= 360)
        {
            entity.rotate.Rotate.z -= 360;
        }
        // Assigning fields alone raises no Entitas event; Replace publishes the new rotation.
        entity.ReplaceRotate(entity.rotate.Rotate,entity.rotate.Speed, entity.rotate.IsTarget);
    }

    private void RockObstacle(GameEntity entity)
    {
        float deltaTime = _timeService.DeltaTime();
        var rotate = new Vector3(0, 0, 1) * entity.rotate.Speed * deltaTime;
        if (entity.rotate.IsTarget == false)
        {
           
            entity.rotate.Rotate -= rotate;
            
        }
        else if (entity.rotate.IsTarget == true)
        {
            
            entity.rotate.Rotate += rotate;
        }

        // Limits are measured from Offset, the starting angle. With Offset 30 and amplitude 45,
        // the direction flips at -15 and at 75, overshooting by at most one frame's step.
        if (entity.rotate.Rotate.z - entity.rockAmplitude.Offset<= -entity.rockAmplitude.RockAmplitude)
        {
            entity.rotate.IsTarget = true;
        }
        if (entity.rotate.Rotate.z - entity.rockAmplitude.Offset >= entity.rockAmplitude.RockAmplitude)
        {
            entity.rotate.IsTarget = false;
        }
        entity.ReplaceRotate(entity.rotate.Rotate, entity.rotate.Speed, entity.rotate.IsTarget);
        
    }

    private void ClipObstacle(GameEntity entity)
    {
        float deltaTime = _timeService.DeltaTime();
        // The start delay is consumed first, and the frame that uses it up does not move the clip.
        if (entity.clipObstacle.OffsetTime > 0)
        {
            entity.clipObstacle.OffsetTime -= deltaTime;
            return;
        }
        // Rotating the right vector gives the clip's local x axis as its travel direction.
        Vector2 direction =  Quaternion.Euler(entity.rotate.Rotate) * Vector2.right;
        if (entity.clipObstacle.IsClose == false)
        {
            // An open clip moves forward at CloseSpeed; a closed one moves back at OpenSpeed.
            entity.position.Position += direction* deltaTime * entity.clipObstacle.CloseSpeed;
        }
        else if(entity.clipObstacle.IsClose == true)
        {
            entity.position.Position -= direction* deltaTime * entity.clipObstacle.OpenSpeed;
        }
        entity.ReplaceRotate(entity.rotate.Rotate, entity.rotate.Speed, entity.rotate.IsTarget);
        entity.ReplacePosition(entity.position.Position);
    }
    private void BulletObstacle(GameEntity entity,GameEntity[] players)
    {
        float deltaTime = _timeService.DeltaTime();
        GameEntity player = null;
        foreach (var temp in players)
        {
            // Every entity in the group has BallInfo, so this loop keeps the last ball found.
            if (temp.hasBallInfo)
            {
                player = temp;
            }
        }

        if (player != null)
        {
            // Vector2.Angle is unsigned (0 to 180), so the sign comes from x. For a ball straight
            // to the right, the direction is (1,0), the angle is 90, and z becomes -90, which
            // turns local up to face right.
            Vector2 direction = (player.position.Position - entity.position.Position).normalized;
            if (direction.x>0)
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
    private void RunAfterObstacle(GameEntity entity)
    {
        // The chaser faces away from the previous waypoint, along its travel. Because this reads
        // WayIndex - 1, the index must already be at least 1.
        Vector2 direction = (entity.position.Position - entity.wayPoints.WayPoints[entity.wayPoints.WayIndex - 1]).normalized;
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
