public sealed partial class GameEntity {

    /// <summary>
    /// GetComponent fails in Entitas when the component is absent, so read Distance only after
    /// hasCenterDistance returns true.
    /// </summary>
    public CenterDistanceComponent centerDistance { get { return (CenterDistanceComponent)GetComponent(GameComponentsLookup.CenterDistance); } }
    public bool hasCenterDistance { get { return HasComponent(GameComponentsLookup.CenterDistance); } }

    public void AddCenterDistance(float newDistance) {
        var index = GameComponentsLookup.CenterDistance;
        var component = (CenterDistanceComponent)CreateComponent(index, typeof(CenterDistanceComponent));
        component.Distance = newDistance;
        AddComponent(index, component);
    }

    /// <summary>
    /// Prefer this to AddCenterDistance when updating repeatedly or when presence is unknown. It
    /// adds a missing component and otherwise replaces it, notifying observers through the replaced
    /// event.
    /// </summary>
    public void ReplaceCenterDistance(float newDistance) {
        var index = GameComponentsLookup.CenterDistance;
        var component = (CenterDistanceComponent)CreateComponent(index, typeof(CenterDistanceComponent));
        component.Distance = newDistance;
        ReplaceComponent(index, component);
    }

    public void RemoveCenterDistance() {
        RemoveComponent(GameComponentsLookup.CenterDistance);
    }
}
