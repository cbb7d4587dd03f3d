/*
 * Runs an idle-then-active cycle of the broken skill. The _active and _time fields are one pair
 * for the whole group, not one per ball. Activation multiplies the ball's speed by
 * SkillAcceleration, and ending divides it back, so the two steps must stay paired.
 */
using Entitas;

/// <summary>
/// The ball's broken skill: once the skill value reaches its trigger value the ball is Broken for
/// SkillDurationTime, running SkillAcceleration times faster, while the value drains by
/// SubtractSkillValue a second. WayPointsSystem may end it early at the level's end.
/// </summary>
public class BrokenSkillSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    readonly ITimeService _timeService;
    IGroup<GameEntity> _balls;
    bool _active;
    float _time;

    public BrokenSkillSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        _balls = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.BallInfo, GameMatcher.BrokenSkill));
    }

    public void Execute()
    {
        float deltaTime = _timeService.DeltaTime();
        foreach (var ball in _balls.GetEntities())
        {
            var skill = ball.brokenSkill;
            var info = ball.ballInfo;
            if (!_active)
            {
                // A skill already marked Broken while this system is idle starts no new
                // activation.
                if (skill.Broken || skill.CurrentSkillValue < skill.TriggerSkillValue)
                    continue;
                _active = true;
                _time = 0;
                ball.ReplaceBallInfo(info.MoveDistance, info.Speed * skill.SkillAcceleration, info.IsMoving);
                ReplaceSkill(ball, true, skill.CurrentSkillValue);
                continue;
            }

            _time += deltaTime;
            // The drain stops at zero. With value 5, SubtractSkillValue 10 and deltaTime 0.6, the
            // result is 0 rather than -1.
            float value = System.Math.Max(0f, skill.CurrentSkillValue - skill.SubtractSkillValue * deltaTime);
            // The skill ends when another system clears Broken or once _time reaches
            // SkillDurationTime. On ending, the value is reset to 0 below.
            bool broken = skill.Broken && _time < skill.SkillDurationTime;
            if (!broken)
            {
                _active = false;
                // This undoes the multiply made at activation: a speed of 4 boosted ×2 to 8
                // returns to 4, provided nothing else changed Speed in between.
                ball.ReplaceBallInfo(info.MoveDistance, info.Speed / skill.SkillAcceleration, info.IsMoving);
            }
            ReplaceSkill(ball, broken, broken ? value : 0f);
        }
    }

    static void ReplaceSkill(GameEntity ball, bool broken, float value)
    {
        var skill = ball.brokenSkill;
        ball.ReplaceBrokenSkill(broken, skill.TriggerSkillValue, value, skill.AddSkillValue, skill.SubtractSkillValue,
            skill.SkillDurationTime, skill.SkillAcceleration);
    }
}
