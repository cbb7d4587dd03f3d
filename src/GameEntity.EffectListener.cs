public sealed partial class GameEntity {

    public EffectListenerComponent effectListener { get { return (EffectListenerComponent)GetComponent(GameComponentsLookup.EffectListener); } }
    public bool hasEffectListener { get { return HasComponent(GameComponentsLookup.EffectListener); } }

    /// <summary>
    /// Keeps the caller's list by reference, without copying.
    /// </summary>
    public void AddEffectListener(System.Collections.Generic.List<IEffectListener> newValue) {
        var index = GameComponentsLookup.EffectListener;
        var component = (EffectListenerComponent)CreateComponent(index, typeof(EffectListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEffectListener(System.Collections.Generic.List<IEffectListener> newValue) {
        var index = GameComponentsLookup.EffectListener;
        var component = (EffectListenerComponent)CreateComponent(index, typeof(EffectListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEffectListener() {
        RemoveComponent(GameComponentsLookup.EffectListener);
    }

    /// <summary>
    /// Appends to the existing list or starts a new one, then hands it to ReplaceEffectListener.
    /// Entitas adds the component the first time and raises its replaced event on later calls. A
    /// listener added twice is held twice.
    /// </summary>
    public void AddEffectListener(IEffectListener value) {
        var listeners = hasEffectListener
            ? effectListener.value
            : new System.Collections.Generic.List<IEffectListener>();
        listeners.Add(value);
        ReplaceEffectListener(listeners);
    }

    /// <summary>
    /// Reads effectListener, so the component must exist. Removal drops the first match only. When
    /// the list ends up empty, removeComponentWhenEmpty decides between removing the component and
    /// re-setting an empty list.
    /// </summary>
    public void RemoveEffectListener(IEffectListener value, bool removeComponentWhenEmpty = true) {
        var listeners = effectListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEffectListener();
        } else {
            ReplaceEffectListener(listeners);
        }
    }
}
