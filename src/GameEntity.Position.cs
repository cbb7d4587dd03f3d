public sealed partial class GameEntity {

    public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(GameComponentsLookup.Position); } }

    /// <summary>
    /// UnityEngine.Vector2 is a struct, so the stored Position holds its own copy. Later changes to
    /// the caller's variable do not affect it. The add fails if hasPosition is already true.
    /// </summary>
    public void AddPosition(UnityEngine.Vector2 newPosition) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.Position = newPosition;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when absent; otherwise replaces it and raises Entitas's replaced event
    /// with the new Vector2.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector2 newPosition) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.Position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(GameComponentsLookup.Position);
    }
}
