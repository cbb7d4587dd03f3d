/*
 * Factory methods that spawn each kind of obstacle, plus the bullets and chasers those obstacles
 * produce, as entities in the shared game context. Each call creates one entity and gives it an ID
 * equal to its creation index, an Obstacle type and a Position, then the components that type's
 * systems read, and adds the asset name last. Entities flagged isRotateObstacle join
 * ObstacleRotateSystem's group, and those given ScaleObstacle join ObstacleScaleSystem's group;
 * each system then picks a behaviour by the Obstacle type. Array paths are copied point by point
 * into Vector2 lists for the WayPoints component.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using static BattleConst;

public static class CreatorUtils
{
    /// <summary>
    /// 创建旋转移动障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="moveSpeed"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="moveState"></param>
    public static void AddRotateObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed,float moveSpeed, Vector3[] path, List<float> pathLength, float moveState)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        // The flag puts the entity in ObstacleRotateSystem's group, where RotateObstacle spins it
        // by rotateSpeed each frame.
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.RotateObstacle);
        entity.AddPosition(position);
        entity.AddRotate(rotate, rotateSpeed, false);
        // The int cast truncates moveState toward zero, so 1.9 becomes 1.
        entity.AddObstacleMoveSpeed((int)moveState, moveSpeed, 0);
     
        // Each Vector3 point becomes a Vector2 with z dropped, and a null path throws on
        // path.Length.
        List<Vector2> objPath = new List<Vector2>();
        for (int index = 0; index < path.Length; index++)
        {
            objPath.Add(path[index]);
        }

        // Waypoint index 0 starts movement at the first point; pathLength is passed through as
        // given.
        entity.AddWayPoints(objPath, 0, pathLength);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 缩放和旋转障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="moveSpeed"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="moveState"></param>
    /// <param name="initScale"></param>
    /// <param name="targetScale"></param>
    /// <param name="scaleSpeed"></param>
    public static void AddCircleObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float moveSpeed, Vector3[] path, List<float> pathLength, float moveState, Vector2 initScale, Vector2 targetScale, float scaleSpeed = 1.2f)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        // With the flag and the CircleObstacle type, ObstacleRotateSystem spins it exactly like a
        // rotate obstacle, while the scale component below also puts it in ObstacleScaleSystem.
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.CircleObstacle);
        entity.AddPosition(position);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddObstacleMoveSpeed((int)moveState, moveSpeed, 0);
        List<Vector2> objPath = new List<Vector2>();
        for (int index = 0; index < path.Length; index++)
        {
            objPath.Add(path[index]);
        }

        entity.AddWayPoints(objPath, 0, pathLength);
        // The current scale starts equal to initScale, and scaleSpeed fills both the open and
        // close speeds. ObstacleScaleSystem scales this speed by delta times 0.1, so the 1.2
        // default on a 0.02 s frame changes each axis by 0.0024.
        entity.AddScaleObstacle(initScale, initScale , targetScale, scaleSpeed, scaleSpeed, false);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建摇摆障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="rockAmplitude"></param>
    public static void AddRockObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float rockAmplitude)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.RockObstacle);
        entity.AddPosition(position);
        // Offset records the starting z angle, so RockObstacle swings the obstacle within plus or
        // minus rockAmplitude around it. With z 30 and amplitude 45, it turns between about -15
        // and 75 degrees.
        entity.AddRockAmplitude(rockAmplitude, rotate.z);
        // IsTarget starts false, so the first swing goes toward lower angles.
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 夹子障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="openSpeed"></param>
    /// <param name="closeSpeed"></param>
    /// <param name="offsetTime"></param>
    /// <param name="length"></param>
    public static void AddClipObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float openSpeed ,float closeSpeed, float offsetTime, float length)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.ClipObstacle);
        entity.AddPosition(position);
        // The rotation also sets the axis the clip slides along, because ClipObstacle derives its
        // travel direction from it.
        entity.AddRotate(rotate, rotateSpeed, false);
        // The trailing false leaves IsClose unset, so after offsetTime has counted down,
        // ClipObstacle moves the clip forward along its rotated x axis at closeSpeed.
        entity.AddClipObstacle(openSpeed, closeSpeed, offsetTime, length, false);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建循环障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="moveSpeed"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="moveState"></param>
    public static void AddMoveLoopObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float moveSpeed, Vector3[] path, List<float> pathLength, float moveState)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        // ObstacleRotateSystem has no case for LoopObstacle, so the flag only places it in that
        // system's group without turning it.
        entity.AddObstacle(ObstacleType.LoopObstacle);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddObstacleMoveSpeed((int)moveState, moveSpeed, 0);
        List<Vector2> objPath = new List<Vector2>();
        for (int index = 0; index < path.Length; index++)
        {
            objPath.Add(path[index]);
        }
        // The obstacle starts on the first waypoint, so an empty path makes this index throw.
        entity.AddPosition(objPath[0]);
        entity.AddWayPoints(objPath, 0, pathLength);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建子弹障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="time"></param>
    /// <param name="spanTime"></param>
    /// <param name="bulletSpeed"></param>
    public static void AddBulletObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float time, float spanTime, float bulletSpeed)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        // The BulletObstacle type makes ObstacleRotateSystem re-aim it at the ball every frame,
        // replacing the rotation given here.
        entity.AddObstacle(ObstacleType.BulletObstacle);
        entity.AddPosition(position);
        entity.AddRotate(rotate, rotateSpeed, false);
        // The bullet count is fixed at 1 and the offset time at 0, where the circle and boss
        // variants take these values as arguments.
        entity.AddBulletObstacle(time, spanTime, bulletSpeed, 1, 0.0f);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建圆形子弹障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="distance"></param>
    /// <param name="time"></param>
    /// <param name="spanTime"></param>
    /// <param name="bulletSpeed"></param>
    /// <param name="number"></param>
    public static void AddCircleBulletObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float distance, float time, float spanTime, float bulletSpeed, float number, float offsetTime)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        // ObstacleRotateSystem has no case for this type either, so nothing there turns it despite
        // the flag.
        entity.AddObstacle(ObstacleType.CircleBulletObstacle);
        entity.AddPosition(position);
        entity.AddBulletObstacle(time, spanTime, bulletSpeed, number, offsetTime);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddCenterDistance(distance);
        // A BulletFire flag starting false is what the circle and boss variants add and the
        // rotate-bullet variant lacks.
        entity.AddBulletFire(false);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建旋转子弹障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="time"></param>
    /// <param name="spanTime"></param>
    public static void AddRotateBulletObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float time, float spanTime, float bulletSpeed, float distance)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.RotateBulletObstacle);
        entity.AddPosition(position);
        // These are the same single-bullet settings as AddBulletObstacle, but the obstacle also
        // gets a center distance.
        entity.AddBulletObstacle(time, spanTime,bulletSpeed, 1, 0.0f);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddCenterDistance(distance);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// boss障碍物 固定范围内随机发射子弹
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="time"></param>
    /// <param name="spanTime"></param>
    public static void AddBossObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed, float distance, float time, float spanTime, float bulletSpeed, float number, float offsetTime
        , float rageParame, float rageRotateSpeed, float rageDistance, float rageBulletSpan, float rageBulletSpeed, float rageNumber, float rageOffsetTime)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.BossObstacle);
        entity.AddPosition(position);
        entity.AddBulletObstacle(time, spanTime, bulletSpeed, number, offsetTime);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddCenterDistance(distance);
        entity.AddBulletFire(false);
        // rageParame is truncated to int for the BossState; the state's other values start at 0
        // and false.
        entity.AddBossState(0, (int)rageParame, false, false);
        // BossRage keeps the rage-mode counterparts of rotate speed, distance, bullet span, bullet
        // speed, count and offset, beside the normal values set above.
        entity.AddBossRage(rageRotateSpeed, rageDistance, rageBulletSpan, rageBulletSpeed , rageNumber, rageOffsetTime);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 子弹
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="moveSpeed"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="levelId"></param>
    /// <param name="levelType"></param>
    public static void AddBullet(string asset, Vector2 position, Vector3 rotate, float rotateSpeed,
        float moveSpeed, Vector2[] path, List<float> pathLength, int levelId, int levelType, float spanTime = 0)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        // Without the isRotateObstacle flag, ObstacleRotateSystem leaves bullets alone.
        entity.AddObstacle(ObstacleType.Bullet);
        entity.AddPosition(position);
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddObstacleMoveSpeed(0, moveSpeed, 0);
        // Only spanTime is kept; the other BulletObstacle values are zero for a plain bullet.
        entity.AddBulletObstacle(0, spanTime, 0, 0, 0);
        entity.AddLevelType(levelId, levelType);
        // The path is a Vector2 array here, copied point by point into the list; a null path
        // throws.
        List<Vector2> objPath = new List<Vector2>();
        for (int index = 0; index < path.Length; index++)
        {
            objPath.Add(path[index]);
        }

        entity.AddWayPoints(objPath, 0, pathLength);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 箭头后面会放大的障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="initScale"></param>
    /// <param name="targetScale"></param>
    /// <param name="openSpeed"></param>
    /// <param name="closeSpeed"></param>
    public static void AddArrowScaleObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed,  Vector2 initScale, Vector2 targetScale, float openSpeed, float closeSpeed)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        // Without the rotate flag, only ObstacleScaleSystem animates this obstacle, stretching its
        // y scale between initScale and targetScale.
        entity.AddObstacle(ObstacleType.ArrowScaleObstacle);
        entity.AddPosition(position);
        entity.AddRotate(rotate, rotateSpeed, false);
        // The current scale starts at initScale, and the false flag makes the first phase grow.
        entity.AddScaleObstacle(initScale, initScale, targetScale, openSpeed, closeSpeed, false);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 星星障碍物，摆动样式
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="levelID"></param>
    /// <param name="levelType"></param>
    public static void AddStarObstacle(string asset, Vector2 position, Vector3 rotate, Vector3[] path, List<float> pathLength,int levelID, int levelType)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddObstacle(ObstacleType.StarObstacle);
        entity.AddID(entity.creationIndex);
        List<Vector2> objPath = new List<Vector2>();
        // Unlike the other path builders, this one accepts a null path and yields an empty
        // waypoint list.
        if (path != null)
        {
            for (int index = 0; index < path.Length; index++)
            {
                objPath.Add(path[index]);
            }
        }
        entity.AddStarState(false);
        entity.AddLevelType(levelID, levelType);
        entity.AddWayPoints(objPath, 0, pathLength);
        entity.AddPosition(position);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 上下障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="loopTime"></param>
    /// <param name="offsetTime"></param>
    /// <param name="type">1:up 2:down 3:left 4 right</param>
    public static void AddUpDownObstacle(string asset, Vector2 position, Vector3 rotate, float loopTime, float offsetTime, float type)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.AddObstacle(ObstacleType.UpDownObstacle);
        // A rotation speed of 0 keeps the given orientation, and the entity is not flagged for
        // ObstacleRotateSystem.
        entity.AddRotate(rotate, 0,false);
        entity.AddPosition(position);
        // The float type is truncated by the int cast before it is stored.
        entity.AddUpDownObstacle(loopTime, offsetTime, (int)type);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 创建结束障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="position"></param>
    /// <param name="rotate"></param>
    /// <param name="rotateSpeed"></param>
    public static void AddEndObstacle(string asset, Vector2 position, Vector3 rotate, float rotateSpeed)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        entity.AddObstacle(ObstacleType.EndObstacle);
        // ObstacleRotateSystem spins EndObstacle with RotateObstacle, like a rotate obstacle
        // without a path.
        entity.AddRotate(rotate, rotateSpeed, false);
        entity.AddPosition(position);
        entity.AddAsset(asset);
    }
    /// <summary>
    /// 游走障碍物
    /// </summary>
    /// <param name="asset"></param>
    /// <param name="path"></param>
    /// <param name="pathLength"></param>
    /// <param name="speed"></param>
    public static void AddRunAfter(string asset, List<Vector2> path, List<float> pathLength, float speed =4)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.isRotateObstacle = true;
        // WayPointsSystem calls this with the ball's waypoints and cumulative lengths, so the
        // chaser follows the ball's route.
        entity.AddObstacle(ObstacleType.RunAfterObstacle);
        // The path arrives as a ready Vector2 list, so there is no copy loop. The chaser starts on
        // its first point, which requires a non-empty list.
        entity.AddPosition(path[0]);
        entity.AddRotate(Vector3.zero, 0.0f, false);
        entity.AddWayPoints(path, 0, pathLength);
        // The speed defaults to 4, the same default the ball uses in CreateBall.AddBall.
        entity.AddObstacleMoveSpeed(0, speed, 0.0f);
        entity.AddAsset(asset);
    }

    public static void AddStarAttack(string asset, Vector2 posiition, Vector3 bossPosition, float duration = 0.5f)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.AddObstacle(ObstacleType.StarAttackObstacle);
        entity.AddPosition(posiition);
        // bossPosition is stored together with the duration, which defaults to 0.5, while the
        // start position goes into Position.
        entity.AddStarAttack(bossPosition, duration);  
        entity.AddAsset(asset);
    }
}
