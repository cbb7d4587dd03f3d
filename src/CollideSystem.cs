/*
 * Reacts to Collide being added to or replaced on game entities. It looks up the touched obstacle
 * through the ID primary index and hands the contact to ball or star-attack handling. Collide is
 * removed before any check, so each contact is handled once and a later contact can trigger again.
 * Ball hits change BallState, BrokenSkill, WinCondition and StarState; BattleStateSystem reads
 * these later in the same frame, and BrokenSkillSystem reads them on the next.
 */
using System.Collections.Generic;
using Entitas;
using Game;
using static BattleConst;

/// <summary>
/// Resolves the contacts the ball and star attack views report through Collide: a star is taken,
/// the end obstacle ends a normal level, any other obstacle kills the ball unless it is
/// invincible or broken (then the obstacle breaks), and a star attack hurts the boss.
/// </summary>
public class CollideSystem : ReactiveSystem<GameEntity>
{
    readonly Contexts _contexts;

    public CollideSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Collide);
    }

    /// <summary>
    /// An entity may have lost Collide after it was collected, so only entities still holding it
    /// are handled.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasCollide;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            // The lookup comes before RemoveCollide because the id lives on that component. It
            // returns null when no entity has that ID.
            var target = _contexts.game.GetEntityWithID(entity.collide.id);
            entity.RemoveCollide();
            if (target == null || !target.hasObstacle || target.hasDestroyed || entity.hasDestroyed ||
                _contexts.gameInfo.battleState.Value != BattleState.Battle_Running)
                continue;
            if (entity.hasBallInfo)
                BallHit(entity, target);
            else if (entity.hasStarAttack && target.hasBossState)
                AttackHit(entity, target);
        }
    }

    void BallHit(GameEntity ball, GameEntity target)
    {
        var state = ball.ballState;
        switch (target.obstacle.Value)
        {
            case ObstacleType.StarObstacle:
                // TakeStar replaces StarState with true, and this check then keeps the same star
                // from being taken again.
                if (!target.starState.IsIdle)
                    TakeStar(ball, target);
                return;
            case ObstacleType.EndObstacle:
                // Only level type 1 ends at the end obstacle; type 2 ends on stars in
                // BattleStateSystem.
                if (ball.levelType.LevelType == 1)
                    BattleStateSystem.PreEnd(_contexts, ball);
                return;
            case ObstacleType.StarAttackObstacle:
                return;
        }
        if (state.Die)
            return;
        // An invincible or broken ball breaks the obstacle instead of dying and gains
        // AddSkillValue, which can start the skill. Value 8 plus 2 reaches a trigger of 10.
        if (state.Invincible || ball.brokenSkill.Broken)
        {
            target.AddDestroyed(DestroyedComponent.DestroyType.NormalDestroy);
            CreateEffect.AddEffect(PrefebDestroyEffect, target.position.Position);
            GameSoundManager.Instance.PlayUISound(Sound_Effect_Battle_ObstacleDestory);
            var skill = ball.brokenSkill;
            ball.ReplaceBrokenSkill(skill.Broken, skill.TriggerSkillValue, skill.CurrentSkillValue + skill.AddSkillValue,
                skill.AddSkillValue, skill.SubtractSkillValue, skill.SkillDurationTime, skill.SkillAcceleration);
            GameEntry.Event.Fire(this, new Runner.GameBattleBrokenCountEventArgs());
            return;
        }
        // Only Die is set here; BattleStateSystem then moves the battle to WaitRelive.
        ball.ReplaceBallState(true, state.End, state.Invincible, state.GoAfter);
    }

    void TakeStar(GameEntity ball, GameEntity star)
    {
        star.ReplaceStarState(true);
        var win = ball.winCondition;
        ball.ReplaceWinCondition(win.CurrentStar + 1, win.WinStar);
        CreateEffect.AddEffect(PrefebStarEffect, star.position.Position);
        GameSoundManager.Instance.PlayUISound(Sound_Effect_Battle_GetStar);
        GameEntry.Event.Fire(this, new GameBattleToUIStarNumberEventArgs(ball.winCondition.CurrentStar));
        // Each living boss gets one star attack that flies from the star to the boss.
        foreach (var boss in _contexts.game.GetGroup(GameMatcher.BossState).GetEntities())
            if (!boss.bossState.Die)
                CreatorUtils.AddStarAttack(PrefebObstacle998, star.position.Position, boss.position.Position);
    }

    /// <summary>
    /// Each hit counts up the boss state; it rages from RageParame hits and dies when hit once for
    /// every star of the level.
    /// </summary>
    void AttackHit(GameEntity attack, GameEntity boss)
    {
        attack.AddDestroyed(DestroyedComponent.DestroyType.NormalDestroy);
        var state = boss.bossState;
        if (state.Die)
            return;
        int hits = state.State + 1;
        int lives = 1;
        // Lives is WinStar of the last entity with WinCondition, or 1 if there is none. With
        // WinStar 3 and RageParame 2, the boss rages on hit two and dies on hit three.
        foreach (var ball in _contexts.game.GetGroup(GameMatcher.WinCondition).GetEntities())
            lives = ball.winCondition.WinStar;
        boss.ReplaceBossState(hits, state.RageParame, hits >= lives, hits >= state.RageParame);
        CreateEffect.AddEffect(PrefebBossHurtEffect, boss.position.Position);
        GameSoundManager.Instance.PlayUISound(Sound_Effect_Battle_BossHurt);
    }
}
