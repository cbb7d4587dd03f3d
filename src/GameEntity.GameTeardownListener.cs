public sealed partial class GameEntity {

    public GameTeardownListenerComponent gameTeardownListener { get { return (GameTeardownListenerComponent)GetComponent(GameComponentsLookup.GameTeardownListener); } }
    public bool hasGameTeardownListener { get { return HasComponent(GameComponentsLookup.GameTeardownListener); } }

    /// <summary>
    /// Stores the list object directly rather than a copy, so the caller and this component share
    /// it.
    /// </summary>
    public void AddGameTeardownListener(System.Collections.Generic.List<IGameTeardownListener> newValue) {
        var index = GameComponentsLookup.GameTeardownListener;
        var component = (GameTeardownListenerComponent)CreateComponent(index, typeof(GameTeardownListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameTeardownListener(System.Collections.Generic.List<IGameTeardownListener> newValue) {
        var index = GameComponentsLookup.GameTeardownListener;
        var component = (GameTeardownListenerComponent)CreateComponent(index, typeof(GameTeardownListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameTeardownListener() {
        RemoveComponent(GameComponentsLookup.GameTeardownListener);
    }

    /// <summary>
    /// When no component exists, a new list is made; otherwise the existing list is extended.
    /// Passing the list to ReplaceGameTeardownListener adds the component or raises its replaced
    /// event. No duplicate check is made.
    /// </summary>
    public void AddGameTeardownListener(IGameTeardownListener value) {
        var listeners = hasGameTeardownListener
            ? gameTeardownListener.value
            : new System.Collections.Generic.List<IGameTeardownListener>();
        listeners.Add(value);
        ReplaceGameTeardownListener(listeners);
    }

    /// <summary>
    /// The component must be present, since gameTeardownListener is read first. Only the first
    /// equal entry is removed. An empty result removes the component by default, or is kept as an
    /// empty list when removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveGameTeardownListener(IGameTeardownListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameTeardownListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameTeardownListener();
        } else {
            ReplaceGameTeardownListener(listeners);
        }
    }
}
