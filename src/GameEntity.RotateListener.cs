public sealed partial class GameEntity {

    public RotateListenerComponent rotateListener { get { return (RotateListenerComponent)GetComponent(GameComponentsLookup.RotateListener); } }
    public bool hasRotateListener { get { return HasComponent(GameComponentsLookup.RotateListener); } }

    /// <summary>
    /// The caller's list is kept by reference, so it is the same list the add and remove overloads
    /// edit.
    /// </summary>
    public void AddRotateListener(System.Collections.Generic.List<IRotateListener> newValue) {
        var index = GameComponentsLookup.RotateListener;
        var component = (RotateListenerComponent)CreateComponent(index, typeof(RotateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRotateListener(System.Collections.Generic.List<IRotateListener> newValue) {
        var index = GameComponentsLookup.RotateListener;
        var component = (RotateListenerComponent)CreateComponent(index, typeof(RotateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRotateListener() {
        RemoveComponent(GameComponentsLookup.RotateListener);
    }

    /// <summary>
    /// Starts a list on first use, otherwise appends to the stored one, and routes it through
    /// ReplaceRotateListener so Entitas adds or replaces the component. The same listener can
    /// appear more than once.
    /// </summary>
    public void AddRotateListener(IRotateListener value) {
        var listeners = hasRotateListener
            ? rotateListener.value
            : new System.Collections.Generic.List<IRotateListener>();
        listeners.Add(value);
        ReplaceRotateListener(listeners);
    }

    /// <summary>
    /// The component must exist. When the last listener is removed, the component is dropped. If
    /// removeComponentWhenEmpty is false, an empty list remains instead.
    /// </summary>
    public void RemoveRotateListener(IRotateListener value, bool removeComponentWhenEmpty = true) {
        var listeners = rotateListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRotateListener();
        } else {
            ReplaceRotateListener(listeners);
        }
    }
}
