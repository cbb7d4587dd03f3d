public sealed partial class GameEntity {

    /// <summary>
    /// The component type is UpDownObstacle, without the usual suffix. The getter fails in Entitas
    /// when hasUpDownObstacle is false.
    /// </summary>
    public UpDownObstacle upDownObstacle { get { return (UpDownObstacle)GetComponent(GameComponentsLookup.UpDownObstacle); } }
    public bool hasUpDownObstacle { get { return HasComponent(GameComponentsLookup.UpDownObstacle); } }

    /// <summary>
    /// LoopTime and OffsetTime are floats and Type is an int. All three are written because the
    /// instance may be pooled, and the add is rejected when the component already exists.
    /// </summary>
    public void AddUpDownObstacle(float newLoopTime, float newOffsetTime, int newType) {
        var index = GameComponentsLookup.UpDownObstacle;
        var component = (UpDownObstacle)CreateComponent(index, typeof(UpDownObstacle));
        component.LoopTime = newLoopTime;
        component.OffsetTime = newOffsetTime;
        component.Type = newType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the component and fires the replaced event.
    /// </summary>
    public void ReplaceUpDownObstacle(float newLoopTime, float newOffsetTime, int newType) {
        var index = GameComponentsLookup.UpDownObstacle;
        var component = (UpDownObstacle)CreateComponent(index, typeof(UpDownObstacle));
        component.LoopTime = newLoopTime;
        component.OffsetTime = newOffsetTime;
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveUpDownObstacle() {
        RemoveComponent(GameComponentsLookup.UpDownObstacle);
    }
}
