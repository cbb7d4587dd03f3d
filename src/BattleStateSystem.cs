using Entitas;
using Game;
using Runner;
using static BattleConst;

/// <summary>
/// The battle's course, told to the UI through GameBattleStateEventArgs: a dead ball waits for a
/// relive (Battle_WaitRelive); a relive puts the ball back at its relive point, invincible for
/// ReliveCondition.Duration; on a loop level enough stars end the run; once the ball has slid
/// into the end (Battle_PreEnd) the battle is won (Battle_End, true).
/// </summary>
public class BattleStateSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    readonly ITimeService _timeService;
    IGroup<GameEntity> _balls;
    float _invincibleTime;

    public BattleStateSystem(Contexts contexts)
    {
        _contexts = contexts;
        _timeService = Services.Singleton.TimeService;
    }

    public void Initialize()
    {
        _balls = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }

    public void Execute()
    {
        var gameInfo = _contexts.gameInfo;
        foreach (var ball in _balls.GetEntities())
        {
            var state = ball.ballState;
            switch (gameInfo.battleState.Value)
            {
                case BattleState.Battle_Running:
                    if (state.Die)
                    {
                        gameInfo.ReplaceBattleState(BattleState.Battle_WaitRelive);
                        GameEntry.Event.Fire(this, new GameBattleStateEventArgs(BattleState.Battle_WaitRelive, null));
                        break;
                    }
                    if (state.Invincible)
                    {
                        _invincibleTime -= _timeService.DeltaTime();
                        if (_invincibleTime <= 0)
                            ball.ReplaceBallState(state.Die, state.End, false, state.GoAfter);
                    }
                    if (ball.levelType.LevelType == 2 && ball.winCondition.CurrentStar >= ball.winCondition.WinStar)
                        PreEnd(_contexts, ball);
                    break;
                case BattleState.Battle_Relive:
                    Relive(ball);
                    gameInfo.ReplaceBattleState(BattleState.Battle_Running);
                    break;
                case BattleState.Battle_PreEnd:
                    if (ball.ballParam.End)
                    {
                        gameInfo.ReplaceBattleState(BattleState.Battle_Win);
                        GameEntry.Event.Fire(this, new GameBattleStateEventArgs(BattleState.Battle_End, true));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Back at the relive way point once the ball has passed it, else at the start.
    /// </summary>
    void Relive(GameEntity ball)
    {
        var wayPoints = ball.wayPoints;
        int index = ball.ballParam.Relive ? ball.reliveCondition.ReliveIndex : 0;
        wayPoints.WayIndex = index;
        ball.ReplaceBallInfo(wayPoints.WayLength[index], ball.ballInfo.Speed, false);
        ball.ReplacePosition(wayPoints.WayPoints[index]);
        ball.ReplaceBallState(false, false, true, false);
        _invincibleTime = ball.reliveCondition.Duration;
    }

    /// <summary>
    /// The run is over: the ball slides into its last way point (WayPointsSystem), then wins.
    /// </summary>
    public static void PreEnd(Contexts contexts, GameEntity ball)
    {
        contexts.gameInfo.ReplaceBattleState(BattleState.Battle_PreEnd);
        var state = ball.ballState;
        ball.ReplaceBallState(state.Die, true, state.Invincible, state.GoAfter);
        CreateEffect.AddEffect(PrefebEndEffect, ball.position.Position);
        GameSoundManager.Instance.PlayUISound(Sound_Effect_Battle_End);
    }
}
