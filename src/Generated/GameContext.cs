/*
 * Defines the component index table, the matchers and the context class for the game context. Each
 * component is known by a fixed int index, and the names and types arrays are read at that same
 * index; the context uses the total count to size each entity's component storage. Matchers built
 * through Of wrap one index so groups and collectors can select entities by component. GameContext
 * adds accessors for the Clean flag, which sits on at most one entity.
 */
using Entitas;

/// <summary>
/// Component indices of the Game context, in alphabetical order of the component names.
/// </summary>
public static class GameComponentsLookup {
    public const int Asset = 0;
    public const int BallInfo = 1;
    public const int BallInfoListener = 2;
    public const int BallParam = 3;
    public const int BallParamListener = 4;
    public const int BallState = 5;
    public const int BallStateListener = 6;
    public const int BGSize = 7;
    public const int BGSizeListener = 8;
    public const int BossRage = 9;
    public const int BossState = 10;
    public const int BossStateListener = 11;
    public const int BrokenSkill = 12;
    public const int BrokenSkillListener = 13;
    public const int BulletFire = 14;
    public const int BulletFireListener = 15;
    public const int BulletObstacle = 16;
    public const int CenterDistance = 17;
    public const int Clean = 18;
    public const int ClipObstacle = 19;
    public const int Collide = 20;
    public const int Destroyed = 21;
    public const int DestroyFrame = 22;
    public const int Effect = 23;
    public const int EffectListener = 24;
    public const int GameDestroyedListener = 25;
    public const int GameTeardownListener = 26;
    public const int ID = 27;
    public const int LevelType = 28;
    public const int Obstacle = 29;
    public const int ObstacleMoveSpeed = 30;
    public const int Position = 31;
    public const int PositionListener = 32;
    public const int ReliveCondition = 33;
    public const int RockAmplitude = 34;
    public const int Rotate = 35;
    public const int RotateListener = 36;
    public const int RotateObstacle = 37;
    public const int RunAfter = 38;
    public const int ScaleObstacle = 39;
    public const int ScaleObstacleListener = 40;
    public const int StarAttack = 41;
    public const int StarState = 42;
    public const int StarStateListener = 43;
    public const int Teardown = 44;
    public const int UpDownObstacle = 45;
    public const int Velocity = 46;
    public const int WayPoints = 47;
    public const int WinCondition = 48;

    /// <summary>
    /// Must equal the highest index plus one (48 + 1 = 49) and the length of both arrays below; the
    /// context gives each entity this many component slots.
    /// </summary>
    public const int TotalComponents = 49;

    /// <summary>
    /// Entry i names the component with index i, so componentNames[31] is "Position"; adding a
    /// component means inserting it here and in componentTypes at the same position and shifting
    /// every constant after it.
    /// </summary>
    public static readonly string[] componentNames = {
        "Asset",
        "BallInfo",
        "BallInfoListener",
        "BallParam",
        "BallParamListener",
        "BallState",
        "BallStateListener",
        "BGSize",
        "BGSizeListener",
        "BossRage",
        "BossState",
        "BossStateListener",
        "BrokenSkill",
        "BrokenSkillListener",
        "BulletFire",
        "BulletFireListener",
        "BulletObstacle",
        "CenterDistance",
        "Clean",
        "ClipObstacle",
        "Collide",
        "Destroyed",
        "DestroyFrame",
        "Effect",
        "EffectListener",
        "GameDestroyedListener",
        "GameTeardownListener",
        "ID",
        "LevelType",
        "Obstacle",
        "ObstacleMoveSpeed",
        "Position",
        "PositionListener",
        "ReliveCondition",
        "RockAmplitude",
        "Rotate",
        "RotateListener",
        "RotateObstacle",
        "RunAfter",
        "ScaleObstacle",
        "ScaleObstacleListener",
        "StarAttack",
        "StarState",
        "StarStateListener",
        "Teardown",
        "UpDownObstacle",
        "Velocity",
        "WayPoints",
        "WinCondition",
    };

    /// <summary>
    /// Parallel to componentNames: componentTypes[i] is the class for index i, and both arrays go
    /// to ContextInfo together, so a mismatch in order pairs a name with the wrong type.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AssetComponent),
        typeof(BallInfoComponent),
        typeof(BallInfoListenerComponent),
        typeof(BallParamComponent),
        typeof(BallParamListenerComponent),
        typeof(BallStateComponent),
        typeof(BallStateListenerComponent),
        typeof(BGSizeComponent),
        typeof(BGSizeListenerComponent),
        typeof(BossRageComponent),
        typeof(BossStateComponent),
        typeof(BossStateListenerComponent),
        typeof(BrokenSkillComponent),
        typeof(BrokenSkillListenerComponent),
        typeof(BulletFireComponent),
        typeof(BulletFireListenerComponent),
        typeof(BulletObstacleComponent),
        typeof(CenterDistanceComponent),
        typeof(CleanComponent),
        typeof(ClipObstacleComponent),
        typeof(CollideComponent),
        typeof(DestroyedComponent),
        typeof(DestroyFrameComponent),
        typeof(EffectComponent),
        typeof(EffectListenerComponent),
        typeof(GameDestroyedListenerComponent),
        typeof(GameTeardownListenerComponent),
        typeof(IDComponent),
        typeof(LevelTypeComponent),
        typeof(ObstacleComponent),
        typeof(ObstacleMoveSpeedComponent),
        typeof(PositionComponent),
        typeof(PositionListenerComponent),
        typeof(ReliveConditionComponent),
        typeof(RockAmplitudeComponent),
        typeof(RotateComponent),
        typeof(RotateListenerComponent),
        typeof(RotateObstacleComponent),
        typeof(RunAfterComponent),
        typeof(ScaleObstacleComponent),
        typeof(ScaleObstacleListenerComponent),
        typeof(StarAttackComponent),
        typeof(StarState),
        typeof(StarStateListenerComponent),
        typeof(TeardownComponent),
        typeof(UpDownObstacle),
        typeof(VelocityComponent),
        typeof(WayPointsComponent),
        typeof(WinConditionComponent),
    };
}

public sealed partial class GameMatcher {

    /// <summary>
    /// Builds an all-of matcher for one index and casts it to the concrete Matcher so the name
    /// table can be attached; with names set the matcher prints component names rather than bare
    /// numbers.
    /// </summary>
    static IMatcher<GameEntity> Of(int index) {
        var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(index);
        matcher.componentNames = GameComponentsLookup.componentNames;
        return matcher;
    }

    /// <summary>
    /// Created once when the class initialises and shared by every group and collector that uses
    /// them; BallParamListener has one because BallParamEventSystem builds a group from it.
    /// </summary>
    public static readonly IMatcher<GameEntity> Asset = Of(GameComponentsLookup.Asset);
    public static readonly IMatcher<GameEntity> BallInfo = Of(GameComponentsLookup.BallInfo);
    public static readonly IMatcher<GameEntity> BallParam = Of(GameComponentsLookup.BallParam);
    public static readonly IMatcher<GameEntity> BallParamListener = Of(GameComponentsLookup.BallParamListener);
    public static readonly IMatcher<GameEntity> BallState = Of(GameComponentsLookup.BallState);
    public static readonly IMatcher<GameEntity> BGSize = Of(GameComponentsLookup.BGSize);
    public static readonly IMatcher<GameEntity> BossState = Of(GameComponentsLookup.BossState);
    public static readonly IMatcher<GameEntity> BrokenSkill = Of(GameComponentsLookup.BrokenSkill);
    public static readonly IMatcher<GameEntity> BulletFire = Of(GameComponentsLookup.BulletFire);
    public static readonly IMatcher<GameEntity> BulletObstacle = Of(GameComponentsLookup.BulletObstacle);
    public static readonly IMatcher<GameEntity> Clean = Of(GameComponentsLookup.Clean);
    public static readonly IMatcher<GameEntity> Collide = Of(GameComponentsLookup.Collide);
    public static readonly IMatcher<GameEntity> Destroyed = Of(GameComponentsLookup.Destroyed);
    public static readonly IMatcher<GameEntity> Effect = Of(GameComponentsLookup.Effect);
    public static readonly IMatcher<GameEntity> ID = Of(GameComponentsLookup.ID);
    public static readonly IMatcher<GameEntity> Obstacle = Of(GameComponentsLookup.Obstacle);
    public static readonly IMatcher<GameEntity> ObstacleMoveSpeed = Of(GameComponentsLookup.ObstacleMoveSpeed);
    public static readonly IMatcher<GameEntity> Position = Of(GameComponentsLookup.Position);
    public static readonly IMatcher<GameEntity> Rotate = Of(GameComponentsLookup.Rotate);
    public static readonly IMatcher<GameEntity> RotateObstacle = Of(GameComponentsLookup.RotateObstacle);
    public static readonly IMatcher<GameEntity> ScaleObstacle = Of(GameComponentsLookup.ScaleObstacle);
    public static readonly IMatcher<GameEntity> StarState = Of(GameComponentsLookup.StarState);
    public static readonly IMatcher<GameEntity> Teardown = Of(GameComponentsLookup.Teardown);
    public static readonly IMatcher<GameEntity> Velocity = Of(GameComponentsLookup.Velocity);
    public static readonly IMatcher<GameEntity> WayPoints = Of(GameComponentsLookup.WayPoints);
    public static readonly IMatcher<GameEntity> WinCondition = Of(GameComponentsLookup.WinCondition);

    /// <summary>
    /// Combines several matchers so an entity must carry every one of their components; the
    /// returned matcher can be narrowed further with AnyOf or NoneOf.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers) {
        return Matcher<GameEntity>.AllOf(matchers);
    }
}

public sealed partial class GameContext : Context<GameEntity> {

    /// <summary>
    /// Passes the component count, 0 as the first creation index, the name and type tables, and a
    /// factory the context calls whenever it has no released GameEntity to reuse.
    /// </summary>
    public GameContext()
        : base(
            GameComponentsLookup.TotalComponents,
            0,
            new ContextInfo("Game", GameComponentsLookup.componentNames, GameComponentsLookup.componentTypes),
            () => new GameEntity()) {
    }

    /// <summary>
    /// Clean is unique: setting isClean creates or destroys the one entity carrying the flag.
    /// </summary>
    public GameEntity cleanEntity { get { return GetGroup(GameMatcher.Clean).GetSingleEntity(); } }

    /// <summary>
    /// Reading the flag only checks whether the Clean group has an entity; GetSingleEntity throws
    /// once two entities carry Clean, so the flag must stay on at most one entity.
    /// </summary>
    public bool isClean {
        get { return cleanEntity != null; }
        set {
            var entity = cleanEntity;
            // Acts only when the requested value differs from the current one, so setting true
            // twice creates one entity and setting false with none present does nothing.
            if (value != (entity != null)) {
                if (value) {
                    // Creates a new entity whose role is to carry the flag.
                    CreateEntity().isClean = true;
                } else {
                    // Destroys the whole entity, so any other component added to the Clean entity
                    // goes with it.
                    entity.Destroy();
                }
            }
        }
    }
}
