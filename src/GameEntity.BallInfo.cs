public sealed partial class GameEntity {

    public BallInfoComponent ballInfo { get { return (BallInfoComponent)GetComponent(GameComponentsLookup.BallInfo); } }
    public bool hasBallInfo { get { return HasComponent(GameComponentsLookup.BallInfo); } }

    /// <summary>
    /// All three fields are written on every call because CreateComponent can return a pooled
    /// component still carrying a previous owner's MoveDistance, Speed and IsMoving.
    /// </summary>
    public void AddBallInfo(float newMoveDistance, float newSpeed, bool newIsMoving) {
        var index = GameComponentsLookup.BallInfo;
        var component = (BallInfoComponent)CreateComponent(index, typeof(BallInfoComponent));
        component.MoveDistance = newMoveDistance;
        component.Speed = newSpeed;
        component.IsMoving = newIsMoving;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this when the component may already exist. AddBallInfo fails in Entitas when the slot is
    /// filled, while Replace adds or swaps the component and fires the replaced event.
    /// </summary>
    public void ReplaceBallInfo(float newMoveDistance, float newSpeed, bool newIsMoving) {
        var index = GameComponentsLookup.BallInfo;
        var component = (BallInfoComponent)CreateComponent(index, typeof(BallInfoComponent));
        component.MoveDistance = newMoveDistance;
        component.Speed = newSpeed;
        component.IsMoving = newIsMoving;
        ReplaceComponent(index, component);
    }

    public void RemoveBallInfo() {
        RemoveComponent(GameComponentsLookup.BallInfo);
    }
}
