public sealed partial class GameEntity {

    /// <summary>
    /// Shared by every entity whenever the component pool is empty.
    /// </summary>
    static readonly CleanComponent cleanComponent = new CleanComponent();

    public bool isClean {
        get { return HasComponent(GameComponentsLookup.Clean); }
        set {
            // The equality check stops a repeated true from re-adding, which Entitas rejects, and
            // a repeated false from removing a missing component.
            if (value != isClean) {
                var index = GameComponentsLookup.Clean;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cleanComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
