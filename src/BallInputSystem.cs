/*
 * Each frame while the battle is running, copies the touch state into the IsMoving flag of every
 * living ball, so a ball moves only while the screen is held.
 */
using Entitas;
using static BattleConst;

/// <summary>
/// While the battle runs, a held touch moves the ball and a release stops it.
/// </summary>
public class BallInputSystem : IInitializeSystem, IExecuteSystem
{
    readonly Contexts _contexts;
    IGroup<GameEntity> _balls;

    public BallInputSystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Initialize()
    {
        _balls = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Velocity, GameMatcher.BallInfo));
    }

    public void Execute()
    {
        if (_contexts.gameInfo.battleState.Value != BattleState.Battle_Running)
            return;
        bool touching = Services.Singleton.InputService.IsTouching;
        foreach (var ball in _balls.GetEntities())
        {
            // Dead balls are left alone, and a ball whose flag already matches is skipped, so
            // BallInfo is replaced only when the touch state changes.
            if (ball.ballState.Die || ball.ballInfo.IsMoving == touching)
                continue;
            ball.ReplaceBallInfo(ball.ballInfo.MoveDistance, ball.ballInfo.Speed, touching);
        }
    }
}
