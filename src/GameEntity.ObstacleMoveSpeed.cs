public sealed partial class GameEntity {

    public ObstacleMoveSpeedComponent obstacleMoveSpeed { get { return (ObstacleMoveSpeedComponent)GetComponent(GameComponentsLookup.ObstacleMoveSpeed); } }
    public bool hasObstacleMoveSpeed { get { return HasComponent(GameComponentsLookup.ObstacleMoveSpeed); } }

    /// <summary>
    /// State is an int, while Speed and MoveDistance are floats. Speed and MoveDistance are
    /// therefore the pair a swapped call would mix up unnoticed.
    /// </summary>
    public void AddObstacleMoveSpeed(int newState, float newSpeed, float newMoveDistance) {
        var index = GameComponentsLookup.ObstacleMoveSpeed;
        // Each field is written because CreateComponent may return a pooled instance with old
        // values. The add fails if the component already exists.
        var component = (ObstacleMoveSpeedComponent)CreateComponent(index, typeof(ObstacleMoveSpeedComponent));
        component.State = newState;
        component.Speed = newSpeed;
        component.MoveDistance = newMoveDistance;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the component and fires the replaced event. Pass unchanged values back from
    /// obstacleMoveSpeed.
    /// </summary>
    public void ReplaceObstacleMoveSpeed(int newState, float newSpeed, float newMoveDistance) {
        var index = GameComponentsLookup.ObstacleMoveSpeed;
        var component = (ObstacleMoveSpeedComponent)CreateComponent(index, typeof(ObstacleMoveSpeedComponent));
        component.State = newState;
        component.Speed = newSpeed;
        component.MoveDistance = newMoveDistance;
        ReplaceComponent(index, component);
    }

    public void RemoveObstacleMoveSpeed() {
        RemoveComponent(GameComponentsLookup.ObstacleMoveSpeed);
    }
}
