public sealed partial class GameEntity {

    public ClipObstacleComponent clipObstacle { get { return (ClipObstacleComponent)GetComponent(GameComponentsLookup.ClipObstacle); } }
    public bool hasClipObstacle { get { return HasComponent(GameComponentsLookup.ClipObstacle); } }

    /// <summary>
    /// The order is OpenSpeed, CloseSpeed, OffsetTime, Length, then the IsClose flag. The four
    /// floats share a type, so check argument order at call sites.
    /// </summary>
    public void AddClipObstacle(float newOpenSpeed, float newCloseSpeed, float newOffsetTime, float newLength, bool newIsClose) {
        var index = GameComponentsLookup.ClipObstacle;
        // All five fields are assigned because the component may be a pooled one with stale
        // values.
        var component = (ClipObstacleComponent)CreateComponent(index, typeof(ClipObstacleComponent));
        component.OpenSpeed = newOpenSpeed;
        component.CloseSpeed = newCloseSpeed;
        component.OffsetTime = newOffsetTime;
        component.Length = newLength;
        component.IsClose = newIsClose;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component if missing; otherwise replaces it and raises the replaced event. Toggling
    /// IsClose means passing the four current floats back from clipObstacle.
    /// </summary>
    public void ReplaceClipObstacle(float newOpenSpeed, float newCloseSpeed, float newOffsetTime, float newLength, bool newIsClose) {
        var index = GameComponentsLookup.ClipObstacle;
        var component = (ClipObstacleComponent)CreateComponent(index, typeof(ClipObstacleComponent));
        component.OpenSpeed = newOpenSpeed;
        component.CloseSpeed = newCloseSpeed;
        component.OffsetTime = newOffsetTime;
        component.Length = newLength;
        component.IsClose = newIsClose;
        ReplaceComponent(index, component);
    }

    public void RemoveClipObstacle() {
        RemoveComponent(GameComponentsLookup.ClipObstacle);
    }
}
