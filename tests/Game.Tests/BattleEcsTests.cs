/*
 * Drives the ball's way-point movement and the Entitas event systems frame by frame, and checks
 * the ball entity and what its listeners are told. StartBall sets the battle running, builds one
 * ball on a three-point path and initializes the systems. RunFrames advances PlayerLoop once, so
 * each Execute and Cleanup pair after it sees the same one-frame deltaTime. The PlayerLoop
 * collection keeps these tests from running alongside the other tests in that collection.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Xunit;

namespace Game.Tests;

// In-process: the first commit's WayPointsSystem and ball factory run through Systems as BattleGame
// runs them, on a fresh Contexts (the shared one is put back afterwards).
[Collection("PlayerLoop")]
public class BattleEcsTests : System.IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this is read before StartBall replaces the
    /// shared Contexts.
    /// </summary>
    readonly Contexts _shared = Contexts.sharedInstance;

    public void Dispose() { Contexts.sharedInstance = _shared; }

    class Recorder : IPositionListener, IBallParamListener
    {
        public readonly List<Vector2> Positions = new List<Vector2>();
        public readonly List<(GameEntity entity, bool end)> BallParams = new List<(GameEntity, bool)>();
        public void OnPosition(GameEntity entity, Vector2 Position) { Positions.Add(Position); }
        public void OnBallParam(GameEntity entity, bool End, bool Relive) { BallParams.Add((entity, End)); }
    }

    static (Contexts, Systems, GameEntity) StartBall()
    {
        var contexts = Contexts.sharedInstance = new Contexts();
        Services.Singleton.Initialize(null);
        contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Running);
        // Path (0,0) -> (0,3) -> (4,3); WayLength has Count+1 entries, the last closing back to (0,0).
        var path = new[] { new Vector3(0, 0, 0), new Vector3(0, 3, 0), new Vector3(4, 3, 0) };
        // 0, 3, 7 and 12 are the running path length: 3 up to (0,3), then 4 across to (4,3), then
        // 5 back to the origin.
        CreateBall.AddBall("P_Ball_01_blue", path, new List<float> { 0, 3, 7, 12 }, 1, 1, 3,
            1, 99, 100, 0, 10, 1, 1, 1, 1, speed: 6);
        var systems = new Feature("test").Add(new WayPointsSystem(contexts)).Add(new EventSystems(contexts));
        systems.Initialize();
        // Entitas's GetSingleEntity throws if AddBall made more than one ball.
        var ball = contexts.game.GetGroup(GameMatcher.BallInfo).GetSingleEntity();
        return (contexts, systems, ball);
    }

    static void RunFrames(Systems systems, int frames)
    {
        Time.timeScale = 1;
        PlayerLoop.RunFrame();   // sets Time.deltaTime to one frame, 1/60 s
        for (int i = 0; i < frames; i++)
        {
            systems.Execute();
            systems.Cleanup();
        }
    }

    [Fact]
    public void WayPointsSystemMovesTheBallAlongItsPath()
    {
        var (contexts, systems, ball) = StartBall();
        var view = new Recorder();
        ball.AddPositionListener(view);
        RunFrames(systems, 10);
        Assert.Equal(new Vector2(0, 0), ball.position.Position);   // not moving until touched

        ball.ReplaceBallInfo(ball.ballInfo.MoveDistance, ball.ballInfo.Speed, true);
        RunFrames(systems, 40);   // 6 units/s for 40/60 s = 4 units: 3 up, then 1 right

        // The first 3 units use up the leg to (0,3), which leaves 1 unit along the leg to (4,3)
        // and gives (1,3), within 0.01 for the float steps.
        Assert.Equal(2, ball.wayPoints.WayIndex);
        Assert.True(Vector2.Distance(new Vector2(1, 3), ball.position.Position) < 0.01f, ball.position.Position.ToString());
        // One position event per moving frame: the ten frames before the touch, while the ball
        // stood still, sent none.
        Assert.Equal(40, view.Positions.Count);
        Assert.Equal(ball.position.Position, view.Positions[^1]);
        Assert.Same(ball, contexts.game.GetEntityWithID(ball.iD.Id));
    }

    [Fact]
    public void EndOfPathSlideTellsEveryBallParamListenerWithTheBall()
    {
        var (contexts, systems, ball) = StartBall();
        var endObstacle = contexts.game.CreateEntity();   // holds listeners, no BallParam
        var view = new Recorder();
        // The recorder sits on another entity, so the ball's End reaches it only if BallParam
        // changes go to every BallParamListener and not just to the ball's own.
        endObstacle.AddBallParamListener(view);
        contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_PreEnd);

        RunFrames(systems, 120);

        Assert.True(ball.ballParam.End);
        Assert.Contains(view.BallParams, p => p.entity == ball && p.end);
    }
}
