public sealed partial class GameEntity {

    public ObstacleComponent obstacle { get { return (ObstacleComponent)GetComponent(GameComponentsLookup.Obstacle); } }
    public bool hasObstacle { get { return HasComponent(GameComponentsLookup.Obstacle); } }

    /// <summary>
    /// Value is a BattleConst.ObstacleType. Adding fails in Entitas when hasObstacle is already
    /// true.
    /// </summary>
    public void AddObstacle(BattleConst.ObstacleType newValue) {
        var index = GameComponentsLookup.Obstacle;
        // The instance may come from the pool, so Value is overwritten before AddComponent.
        var component = (ObstacleComponent)CreateComponent(index, typeof(ObstacleComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when absent; otherwise replaces it and notifies observers of the new
    /// type.
    /// </summary>
    public void ReplaceObstacle(BattleConst.ObstacleType newValue) {
        var index = GameComponentsLookup.Obstacle;
        var component = (ObstacleComponent)CreateComponent(index, typeof(ObstacleComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObstacle() {
        RemoveComponent(GameComponentsLookup.Obstacle);
    }
}
