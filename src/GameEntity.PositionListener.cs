public sealed partial class GameEntity {

    /// <summary>
    /// Check hasPositionListener before reading this, because Entitas fails when the slot is empty.
    /// </summary>
    public PositionListenerComponent positionListener { get { return (PositionListenerComponent)GetComponent(GameComponentsLookup.PositionListener); } }
    public bool hasPositionListener { get { return HasComponent(GameComponentsLookup.PositionListener); } }

    /// <summary>
    /// Stored by reference, not copied.
    /// </summary>
    public void AddPositionListener(System.Collections.Generic.List<IPositionListener> newValue) {
        var index = GameComponentsLookup.PositionListener;
        var component = (PositionListenerComponent)CreateComponent(index, typeof(PositionListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePositionListener(System.Collections.Generic.List<IPositionListener> newValue) {
        var index = GameComponentsLookup.PositionListener;
        var component = (PositionListenerComponent)CreateComponent(index, typeof(PositionListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePositionListener() {
        RemoveComponent(GameComponentsLookup.PositionListener);
    }

    /// <summary>
    /// Extends the stored list, or starts one if none exists, then passes it to
    /// ReplacePositionListener. That call attaches the component the first time and fires a
    /// replaced event otherwise. Duplicates are allowed.
    /// </summary>
    public void AddPositionListener(IPositionListener value) {
        var listeners = hasPositionListener
            ? positionListener.value
            : new System.Collections.Generic.List<IPositionListener>();
        listeners.Add(value);
        ReplacePositionListener(listeners);
    }

    /// <summary>
    /// Example: [A, B, A] minus A gives [B, A], since only the first match is removed; two entries
    /// remain, so the list is re-set. Removing an unknown listener changes nothing, but a non-empty
    /// list is still re-set.
    /// </summary>
    public void RemovePositionListener(IPositionListener value, bool removeComponentWhenEmpty = true) {
        var listeners = positionListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePositionListener();
        } else {
            ReplacePositionListener(listeners);
        }
    }
}
