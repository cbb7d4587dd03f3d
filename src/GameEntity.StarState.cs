public sealed partial class GameEntity {

    /// <summary>
    /// The stored type is StarState itself, not a class ending in Component. Reading fails in
    /// Entitas when hasStarState is false.
    /// </summary>
    public StarState starState { get { return (StarState)GetComponent(GameComponentsLookup.StarState); } }
    public bool hasStarState { get { return HasComponent(GameComponentsLookup.StarState); } }

    public void AddStarState(bool newIsIdle) {
        var index = GameComponentsLookup.StarState;
        var component = (StarState)CreateComponent(index, typeof(StarState));
        component.IsIdle = newIsIdle;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces with the given IsIdle flag. Use this instead of AddStarState when the
    /// component may already exist.
    /// </summary>
    public void ReplaceStarState(bool newIsIdle) {
        var index = GameComponentsLookup.StarState;
        var component = (StarState)CreateComponent(index, typeof(StarState));
        component.IsIdle = newIsIdle;
        ReplaceComponent(index, component);
    }

    public void RemoveStarState() {
        RemoveComponent(GameComponentsLookup.StarState);
    }
}
