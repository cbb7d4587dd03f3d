/*
 * Runs battles inside the test process, with no player process involved. Load runs once per
 * process. It builds the framework object and a camera, loads the level, obstacle and param tables
 * and the level XML, and queues every battle prefab. It then pumps PlayerLoop frames until the
 * preload reports done. Start instantiates the battle node from the preloaded assets, starts a
 * level, sets touch input and runs one frame; RunUntil, Ball and the tests then read the shared
 * Contexts while frames advance. Each test ends with Quit, which fires the UI quit event and
 * checks that the node is gone and that no game entities remain, so the next test starts from an
 * empty context.
 */
using System.Linq;
using BattleFramework;
using UnityEngine;
using UnityGameFramework.Runtime;
using Xunit;

namespace Game.Tests;

/// <summary>
/// The frame loop, the save folder and the framework object are process-wide, so these tests run
/// alone.
/// </summary>
[CollectionDefinition("PlayerLoop", DisableParallelization = true)]
public class PlayerLoopCollection { }

/// <summary>
/// Battles run in-process: a framework object with the components a battle uses, the battle
/// tables, level XML and prefabs loaded as ProcedurePreload and LoadingUIForm load them, then
/// P_BattleNode instantiated and BattleGame.StartBattle called as BattleController does.
/// </summary>
[Collection("PlayerLoop")]
public class BattleTests
{
    /// <summary>
    /// Set to true before any loading step, so the body of Load runs at most once per process, even
    /// if a later step throws partway through.
    /// </summary>
    static bool _loaded;
    /// <summary>
    /// Compared with Unity's overloaded null check in Start, so once a battle's node has been
    /// destroyed this field reads as null and Start skips Leave.
    /// </summary>
    static BattleGame _game;

    /// <summary>
    /// Every timing in these tests is counted in frames of the process-wide player loop; RunUntil
    /// treats 60 of them as one second.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Internal so that LogicRuleTests can share the same framework object, save folder and loaded
    /// tables.
    /// </summary>
    internal static void Load()
    {
        if (_loaded)
            return;
        _loaded = true;
        // GAME_DATA_DIR is set to a new GUID-named temp path, which is not created here, before
        // any framework component is added.
        var save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", save);
        var framework = new GameObject("GameFramework");
        framework.AddComponent<BaseComponent>();
        framework.AddComponent<EventComponent>();
        framework.AddComponent<ResourceComponent>();
        framework.AddComponent<DataTableComponent>();
        framework.AddComponent<SoundComponent>().AddSoundGroup("UISound");
        framework.AddComponent<Game.GameEntry>();
        framework.AddComponent<Game.SdkComponent>();
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // ZoomIn is present on the camera but disabled, so it does not run during the tests.
        camera.AddComponent<ZoomIn>().enabled = false;
        // One frame runs so the components just added get their first update before the save data
        // and the skins are initialised.
        Frames(1);
        Runner.GameSaveData.Instance.Init();
        Logic.Skin.InitSkin();

        GameEntry.DataTable.LoadDataTable<Runner.DRLevels>("Levels", Utility.Asset.GetDataTableAsset("Levels"), null);
        GameEntry.DataTable.LoadDataTable<Runner.DRObstacles>("Obstacle", Utility.Asset.GetDataTableAsset("Obstacle"), null);
        GameEntry.DataTable.LoadDataTable<Runner.DRParams>("Param", Utility.Asset.GetDataTableAsset("Param"), null);
        // The load callback parses the level XML text into BattleResource.levelDatas; the failure
        // callback is null.
        GameEntry.Resource.LoadAsset(Utility.Asset.GetBattleLevelDataAsset("level"), new GameFramework.Resource.LoadAssetCallbacks(
            (name, asset, duration, data) => GameBattleResource.BattleResource.levelDatas =
                new GameBattleXmlController().ReadLevelXmlDatas((TextAsset)asset), null));
        var assets = System.IO.Path.Combine(Application.dataPath, "Game", "Battle");
        // Queues every .prefab at any depth under dataPath/Game/Battle. Each path is cut to start
        // at its first "Assets" and its backslashes become slashes. For example,
        // C:\p\Assets\Game\Battle\X.prefab becomes Assets/Game/Battle/X.prefab.
        foreach (var file in System.IO.Directory.GetFiles(assets, "*.prefab", System.IO.SearchOption.AllDirectories))
            GameBattleResource.BattleResource.AddPreloadAsset(file.Substring(file.IndexOf("Assets")).Replace('\\', '/'));
        bool done = false;
        // The completion callback only sets done. Up to 1000 frames are pumped, and the assert
        // fails Load if the preload has not finished by then.
        GameBattleResource.BattleResource.StartPreLoadAsset(null, () => done = true);
        for (int i = 0; i < 1000 && !done; i++)
            Frames(1);
        Assert.True(done);
    }

    /// <summary>Starts the level, holding the screen when touching, and runs its first frame.</summary>
    static BattleGame Start(int level, bool touching)
    {
        Load();
        // A battle left by a failed test is left first.
        if (_game != null)
            Leave();
        // The node comes from the preloaded assets, which is why Load runs first.
        var node = (GameObject)UnityEngine.Object.Instantiate(GameBattleResource.BattleResource.GetAsset(BattleConst.PrefebBattleNode));
        var game = _game = node.GetComponent<BattleGame>();
        game.StartBattle(level);
        // Touch is set after StartBattle and before the first frame, so that frame already sees
        // the screen held or released.
        Input.SetTouch(touching);
        Frames(1);
        return game;
    }

    /// <summary>Runs frames until the battle state is one of states (at most 30 s).</summary>
    static BattleConst.BattleState RunUntil(params BattleConst.BattleState[] states)
    {
        // 60 * 30 frames stands for 30 seconds at 60 frames a second. The state is returned
        // whether or not it matched, so callers assert it and a timeout shows up as a wrong state.
        for (int i = 0; i < 60 * 30 && !states.Contains(Contexts.sharedInstance.gameInfo.battleState.Value); i++)
            Frames(1);
        return Contexts.sharedInstance.gameInfo.battleState.Value;
    }

    static void Leave()
    {
        // Touch is released so that a held screen does not carry into the next battle. The three
        // frames give the quit event time to take effect before Quit checks the result.
        Input.SetTouch(false);
        GameEntry.Event.Fire(null, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIQuit));
        Frames(3);
    }

    static void Quit(BattleGame game)
    {
        Leave();
        // Under Unity's == a destroyed object compares equal to null, so this passes only once the
        // battle node has been destroyed.
        Assert.True(game == null);
        Assert.Empty(Contexts.sharedInstance.game.GetEntities());
    }

    static GameEntity Ball()
    {
        // Single throws unless exactly one entity has BallInfo, so this also checks that there is
        // one ball.
        return Contexts.sharedInstance.game.GetGroup(GameMatcher.BallInfo).GetEntities().Single();
    }

    [Fact]
    public void LevelBuilderMakesTheLevelsEntitiesAndTheirViews()
    {
        var game = Start(1, false);
        var entities = Contexts.sharedInstance.game.GetEntities();
        // Level 1: map, background, three stars, two bars, the end and the ball of the equipped skin.
        Assert.Equal(new[] { "J_XX_51001", "J_XX_51001", "J_XX_51001", "P_BG", "P_Map_01", "P_ed_2bs_10103", "P_ex_2bs_10101", "U_end_99999" },
            entities.Where(e => !e.hasBallInfo).Select(e => e.asset.Value).OrderBy(n => n, System.StringComparer.Ordinal));
        // Inactive children are included, and every entity, the ball among them, must have exactly
        // one IView under the node.
        var views = game.GetComponentsInChildren<IView>(true);
        Assert.Equal(entities.Length, views.Length);
        var ball = Ball();
        // The skin number is padded to two digits; for example, skin 3 gives the prefix
        // P_Ball_03_.
        Assert.StartsWith(string.Format("P_Ball_{0:00}_", Logic.Skin.CurrentSkin), ball.asset.Value);
        Assert.Equal(new Vector2(0, 0), ball.position.Position);
        // Cumulative path lengths: segments of 10, 6 and 10, then the distance from (6, 20) back
        // to zero, √436 ≈ 20.88, for a total of about 46.88.
        Assert.Equal(new[] { 0f, 10f, 16f, 26f, 26f + Vector2.Distance(new Vector2(6, 20), Vector2.zero) }, ball.wayPoints.WayLength);
        Assert.Equal(3, ball.winCondition.WinStar);
        var ballView = game.NodeBallContainer.GetComponentInChildren<BallView>();
        // The view's EntityLink must point at the very entity that Ball returns.
        Assert.Same(ball, ballView.gameObject.GetComponent<Entitas.Unity.EntityLink>().entity);
        var star = game.NodeObstacleContainer.GetComponentsInChildren<StarView>().First();
        Assert.Equal(new Vector3(0, 5, 0), star.transform.position);
        Quit(game);
    }

    [Fact]
    public void APreloadGoesOnPastAnAssetThatFailsToLoad()
    {
        Load();
        bool done = false;
        GameBattleResource.BattleResource.AddPreloadAsset("Assets/Game/Battle/Prefabs/P_NoSuchPrefab.prefab");
        GameBattleResource.BattleResource.StartPreLoadAsset(null, () => done = true);
        // The path does not exist, yet the completion callback must still run within three frames.
        Frames(3);
        Assert.True(done);
    }

    [Fact]
    public void AShakeStartedAfterAResetHasItsOwnStrengthAndLength()
    {
        var game = Start(1, false);
        var shake = game.GetComponent<Shake>();
        Vector3 rest = game.transform.position;
        // A shake of (1, 10) runs for 30 frames. After Reset, a shake of (0.1, 0.1) must move the
        // node at most 0.1 on its first frame. Thirty frames later the component has disabled
        // itself and the node is back at rest.
        shake.StartShake(1f, 10f);
        Frames(30);
        shake.Reset();
        shake.StartShake(0.1f, 0.1f);
        Frames(1);
        Assert.True(Vector3.Distance(rest, game.transform.position) <= 0.1f);
        Frames(30);
        Assert.False(shake.enabled);
        Assert.Equal(rest, game.transform.position);
        Quit(game);
    }

    [Fact]
    public void HoldingTheScreenTakesTheStarsOnTheWay()
    {
        var game = Start(1, true);
        int shown = -1;
        // Keeps the last star count the battle sent to the UI; -1 means none was sent.
        System.EventHandler<GameFramework.Event.GameEventArgs> onStar = (s, e) => shown = ((GameBattleToUIStarNumberEventArgs)e).StarNumber;
        GameEntry.Event.Subscribe(GameBattleToUIStarNumberEventArgs.EventId, onStar);
        Frames(60 * 2);
        // Unsubscribed before the asserts, so a failing assert leaves no handler on the shared
        // event component.
        GameEntry.Event.Unsubscribe(GameBattleToUIStarNumberEventArgs.EventId, onStar);
        Assert.Equal(1, Ball().winCondition.CurrentStar);
        Assert.Equal(1, shown);
        Quit(game);
    }

    [Fact]
    public void AnObstacleKillsTheBallAndAReliveBringsItBackInvincible()
    {
        var game = Start(2, true);
        // Passing both states lets RunUntil stop on either one, so a win fails this assert at once
        // instead of running to the timeout.
        Assert.Equal(BattleConst.BattleState.Battle_WaitRelive, RunUntil(BattleConst.BattleState.Battle_WaitRelive, BattleConst.BattleState.Battle_End));
        Assert.True(Ball().ballState.Die);
        // After the UIRelive event and two frames, the state must be Running again, with the ball
        // alive and invincible.
        GameEntry.Event.Fire(null, new GameUIToBattleStateArgs(BattleConst.BridgeState.UIRelive));
        Frames(2);
        Assert.Equal(BattleConst.BattleState.Battle_Running, Contexts.sharedInstance.gameInfo.battleState.Value);
        Assert.False(Ball().ballState.Die);
        Assert.True(Ball().ballState.Invincible);
        Quit(game);
    }

    [Fact]
    public void ReachingTheEndWinsANormalLevelAndEnoughStarsALoopLevel()
    {
        // The levels run one after another in the same test; each iteration's Quit empties the
        // shared contexts before the next Start.
        foreach (int level in new[] { 1, 3 })
        {
            var game = Start(level, true);
            bool won = false;
            // OR-ed so that a later event cannot clear it. It turns true only on a Battle_End
            // state event whose data is true.
            System.EventHandler<GameFramework.Event.GameEventArgs> onState = (s, e) =>
                won |= ((Runner.GameBattleStateEventArgs)e).battleState == BattleConst.BattleState.Battle_End && (bool)((Runner.GameBattleStateEventArgs)e).data;
            GameEntry.Event.Subscribe(Runner.GameBattleStateEventArgs.EventId, onState);
            Assert.Equal(BattleConst.BattleState.Battle_End, RunUntil(BattleConst.BattleState.Battle_End, BattleConst.BattleState.Battle_WaitRelive));
            // One more frame runs before unsubscribing, so events sent in the frame after the
            // state reached End are still seen.
            Frames(1);
            GameEntry.Event.Unsubscribe(Runner.GameBattleStateEventArgs.EventId, onState);
            Assert.True(won);
            Assert.Equal(3, Ball().winCondition.CurrentStar);
            Quit(game);
        }
    }
}
