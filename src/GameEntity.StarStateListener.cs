public sealed partial class GameEntity {

    public StarStateListenerComponent starStateListener { get { return (StarStateListenerComponent)GetComponent(GameComponentsLookup.StarStateListener); } }
    public bool hasStarStateListener { get { return HasComponent(GameComponentsLookup.StarStateListener); } }

    /// <summary>
    /// Holds the passed list by reference; the single-listener methods below change that list in
    /// place.
    /// </summary>
    public void AddStarStateListener(System.Collections.Generic.List<IStarStateListener> newValue) {
        var index = GameComponentsLookup.StarStateListener;
        var component = (StarStateListenerComponent)CreateComponent(index, typeof(StarStateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceStarStateListener(System.Collections.Generic.List<IStarStateListener> newValue) {
        var index = GameComponentsLookup.StarStateListener;
        var component = (StarStateListenerComponent)CreateComponent(index, typeof(StarStateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStarStateListener() {
        RemoveComponent(GameComponentsLookup.StarStateListener);
    }

    /// <summary>
    /// If the component is missing, a new list is created; otherwise the stored list is reused.
    /// After appending, ReplaceStarStateListener publishes the change as an add or a replace. No
    /// check prevents duplicates.
    /// </summary>
    public void AddStarStateListener(IStarStateListener value) {
        var listeners = hasStarStateListener
            ? starStateListener.value
            : new System.Collections.Generic.List<IStarStateListener>();
        listeners.Add(value);
        ReplaceStarStateListener(listeners);
    }

    /// <summary>
    /// Reads starStateListener first, so the component must already exist. Only the first equal
    /// entry is removed. If that leaves none and removeComponentWhenEmpty is true, the component is
    /// removed; otherwise the list is re-set.
    /// </summary>
    public void RemoveStarStateListener(IStarStateListener value, bool removeComponentWhenEmpty = true) {
        var listeners = starStateListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveStarStateListener();
        } else {
            ReplaceStarStateListener(listeners);
        }
    }
}
