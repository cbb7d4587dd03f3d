/*
 * Each frame while the battle runs and a ball exists, advances one timer per shooter, turns
 * spinning emitters and spawns bullet entities through CreatorUtils.AddBullet. The timer starts at
 * -offset, so the first volley comes after offset plus span. When the boss hit count reaches its
 * rage threshold, the BossRage values replace the bullet component's values. BulletFire, when
 * present, is true on the frame a volley fires and is reset to false on the next frame.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using static BattleConst;

/// <summary>
/// Shooting obstacles fire every BulletSpan seconds (the first shot delayed by offsetTime):
/// Number bullets spread evenly around the obstacle's facing, starting CenterDistance from its
/// centre and flying BulletSpeed for Time seconds. The circle, rotate-bullet and boss emitters
/// spin at their rotate speed; a raging boss uses its BossRage values.
/// </summary>
public class BulletFireSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    readonly ITimeService _timeService;
    /// <summary>
    /// Holds the time since the last volley for each shooter entity. A missing entry means the
    /// shooter has not been timed yet.
    /// </summary>
    readonly Dictionary<GameEntity, float> _timers = new Dictionary<GameEntity, float>();
    IGroup<GameEntity> _shooters;
    IGroup<GameEntity> _balls;

    public BulletFireSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        _shooters = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Obstacle, GameMatcher.BulletObstacle, GameMatcher.Rotate));
        _balls = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }

    public void Execute()
    {
        var balls = _balls.GetEntities();
        if (_contexts.gameInfo.battleState.Value != BattleState.Battle_Running || balls.Length == 0)
            return;
        float deltaTime = _timeService.DeltaTime();
        foreach (var entity in _shooters.GetEntities())
        {
            var type = entity.obstacle.Value;
            // Entities of type Bullet can match this group but never fire. Destroyed shooters and
            // dead bosses stop firing.
            if (type == ObstacleType.Bullet || entity.hasDestroyed || (entity.hasBossState && entity.bossState.Die))
                continue;
            var bullet = entity.bulletObstacle;
            float span = bullet.BulletSpan, speed = bullet.BulletSpeed, number = bullet.Number, offset = bullet.offsetTime;
            float distance = entity.hasCenterDistance ? entity.centerDistance.Distance : 0f;
            // A plain BulletObstacle keeps its facing. Every other shooter type turns by
            // Rotate.Speed degrees a second.
            float spin = type == ObstacleType.BulletObstacle ? 0f : entity.rotate.Speed;
            // Rage starts once the hit count reaches RageParame. For example, with RageParame 3
            // the rage values take over from the third hit.
            if (entity.hasBossState && entity.bossState.State >= entity.bossState.RageParame)
            {
                var rage = entity.bossRage;
                spin = rage.RotateSpeed;
                distance = rage.Distance;
                span = rage.BulletSpan;
                speed = rage.BulletSpeed;
                number = rage.Number;
                offset = rage.offsetTime;
            }
            if (spin != 0)
                entity.ReplaceRotate(entity.rotate.Rotate - new Vector3(0, 0, spin * deltaTime), entity.rotate.Speed, entity.rotate.IsTarget);
            if (entity.hasBulletFire && entity.bulletFire.IsFire)
                entity.ReplaceBulletFire(false);

            float time;
            if (!_timers.TryGetValue(entity, out time))
                time = -offset;
            time += deltaTime;
            // Firing resets the timer to 0 and drops any time past span. With span 1 and time
            // 1.02, the timer restarts at 0, not 0.02.
            _timers[entity] = time >= span ? 0f : time;
            if (time < span)
                continue;
            // Number is truncated to an int, and at least one bullet is fired. The first ball's
            // level id and type are passed to each bullet.
            Fire(entity, balls[0].levelType, distance, speed, bullet.Time, System.Math.Max(1, (int)number), span);
            if (entity.hasBulletFire)
                entity.ReplaceBulletFire(true);
        }
    }

    static void Fire(GameEntity entity, LevelTypeComponent level, float distance, float speed, float time, int number, float span)
    {
        for (int i = 0; i < number; i++)
        {
            // Bullets are spaced 360/number degrees apart, starting from the emitter's z angle.
            // Number 4 at z 30 gives 30, 120, 210 and 300.
            float angle = entity.rotate.Rotate.z + 360f * i / number;
            // Turning the up vector by the angle gives the flight direction, so angle 0 flies
            // along +y.
            Vector2 direction = Quaternion.Euler(0, 0, angle) * Vector2.up;
            Vector2 start = entity.position.Position + direction * distance;
            Vector2 end = start + direction * speed * time;
            // Path lengths are 0, speed×time and twice that. Speed 5 and time 2 give 0, 10 and 20.
            var length = new List<float> { 0, speed * time, speed * time * 2 };
            CreatorUtils.AddBullet(PrefebObstacle999, start, new Vector3(0, 0, angle), 0, speed, new[] { start, end },
                length, level.LevelId, level.LevelType, span);
        }
    }
}
