public sealed partial class GameEntity {

    public WayPointsComponent wayPoints { get { return (WayPointsComponent)GetComponent(GameComponentsLookup.WayPoints); } }
    public bool hasWayPoints { get { return HasComponent(GameComponentsLookup.WayPoints); } }

    /// <summary>
    /// The two lists are stored by reference, so later edits to the caller's lists show through
    /// this component without any replaced event.
    /// </summary>
    public void AddWayPoints(System.Collections.Generic.List<UnityEngine.Vector2> newWayPoints, int newWayIndex, System.Collections.Generic.List<float> newWayLength) {
        var index = GameComponentsLookup.WayPoints;
        // A pooled instance may still hold another entity's lists, which is why WayPoints,
        // WayIndex and WayLength are all reassigned.
        var component = (WayPointsComponent)CreateComponent(index, typeof(WayPointsComponent));
        component.WayPoints = newWayPoints;
        component.WayIndex = newWayIndex;
        component.WayLength = newWayLength;
        AddComponent(index, component);
    }

    /// <summary>
    /// Advancing along the path means passing the same lists with a new WayIndex, for example
    /// ReplaceWayPoints(wayPoints.WayPoints, wayPoints.WayIndex + 1, wayPoints.WayLength).
    /// </summary>
    public void ReplaceWayPoints(System.Collections.Generic.List<UnityEngine.Vector2> newWayPoints, int newWayIndex, System.Collections.Generic.List<float> newWayLength) {
        var index = GameComponentsLookup.WayPoints;
        var component = (WayPointsComponent)CreateComponent(index, typeof(WayPointsComponent));
        component.WayPoints = newWayPoints;
        component.WayIndex = newWayIndex;
        component.WayLength = newWayLength;
        ReplaceComponent(index, component);
    }

    public void RemoveWayPoints() {
        RemoveComponent(GameComponentsLookup.WayPoints);
    }
}
