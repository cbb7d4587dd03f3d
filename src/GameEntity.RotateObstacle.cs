public sealed partial class GameEntity {

    /// <summary>
    /// Single instance shared across entities whenever the pool for this slot is empty.
    /// </summary>
    static readonly RotateObstacleComponent rotateObstacleComponent = new RotateObstacleComponent();

    public bool isRotateObstacle {
        get { return HasComponent(GameComponentsLookup.RotateObstacle); }
        set {
            // Acts only on a change. True-to-true would hit Entitas's duplicate-add check and
            // false-to-false its missing-component check, so both are avoided here.
            if (value != isRotateObstacle) {
                var index = GameComponentsLookup.RotateObstacle;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : rotateObstacleComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
