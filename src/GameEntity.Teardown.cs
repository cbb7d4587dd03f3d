public sealed partial class GameEntity {

    /// <summary>
    /// Fallback instance shared by every entity when no pooled TeardownComponent is available.
    /// </summary>
    static readonly TeardownComponent teardownComponent = new TeardownComponent();

    public bool isTeardown {
        get { return HasComponent(GameComponentsLookup.Teardown); }
        set {
            // Does nothing when the flag already has the requested value, so Entitas never sees a
            // duplicate add or the removal of a missing component.
            if (value != isTeardown) {
                var index = GameComponentsLookup.Teardown;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : teardownComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
