/// <summary>
/// Every system of a battle, in the order they run each frame. Systems that mark entities
/// Destroyed or Teardown run before the event systems, so the views unlink before the entities
/// are destroyed in Cleanup.
/// </summary>
public class BattleSystems : Feature
{
    public BattleSystems(BattleGame game) : base("Battle Systems")
    {
        var contexts = Contexts.sharedInstance;
        Add(new LevelBuildSystem(contexts, game));
        Add(new BallInputSystem(contexts));
        Add(new BrokenSkillSystem(contexts));
        Add(new WayPointsSystem(contexts));
        Add(new ObstacleMoveSystem(contexts));
        Add(new ObstacleRotateSystem(contexts));
        Add(new ObstacleScaleSystem(contexts));
        Add(new BulletFireSystem(contexts));
        // After every system that makes entities whose views are placed by the Added events.
        Add(new ViewCreateSystem(contexts, game));
        Add(new CollideSystem(contexts));
        Add(new EffectTimerSystem(contexts));
        Add(new BattleStateSystem(contexts));
        Add(new CleanSystem(contexts));
        // The event systems of every [Event] component, Teardown and Destroyed among them.
        Add(new EventSystems(contexts));
        Add(new DestroySystem(contexts));
    }
}
