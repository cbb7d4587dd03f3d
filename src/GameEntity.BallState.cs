public sealed partial class GameEntity {

    public BallStateComponent ballState { get { return (BallStateComponent)GetComponent(GameComponentsLookup.BallState); } }
    public bool hasBallState { get { return HasComponent(GameComponentsLookup.BallState); } }

    /// <summary>
    /// Sets all four flags explicitly, since a component taken from the pool by CreateComponent
    /// keeps whatever Die, End, Invincible and GoAfter it had before. Adding while hasBallState is
    /// true fails in Entitas.
    /// </summary>
    public void AddBallState(bool newDie, bool newEnd, bool newInvincible, bool newGoAfter) {
        var index = GameComponentsLookup.BallState;
        var component = (BallStateComponent)CreateComponent(index, typeof(BallStateComponent));
        component.Die = newDie;
        component.End = newEnd;
        component.Invincible = newInvincible;
        component.GoAfter = newGoAfter;
        AddComponent(index, component);
    }

    /// <summary>
    /// The whole component is swapped, so changing one flag still means passing the other three.
    /// For example, ReplaceBallState(ballState.Die, ballState.End, true, ballState.GoAfter) sets
    /// only Invincible.
    /// </summary>
    public void ReplaceBallState(bool newDie, bool newEnd, bool newInvincible, bool newGoAfter) {
        var index = GameComponentsLookup.BallState;
        var component = (BallStateComponent)CreateComponent(index, typeof(BallStateComponent));
        component.Die = newDie;
        component.End = newEnd;
        component.Invincible = newInvincible;
        component.GoAfter = newGoAfter;
        ReplaceComponent(index, component);
    }

    public void RemoveBallState() {
        RemoveComponent(GameComponentsLookup.BallState);
    }
}
