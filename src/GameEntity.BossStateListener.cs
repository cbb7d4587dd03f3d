public sealed partial class GameEntity {

    /// <summary>
    /// GetComponent fails in Entitas when this slot is empty, so check hasBossStateListener before
    /// reading value.
    /// </summary>
    public BossStateListenerComponent bossStateListener { get { return (BossStateListenerComponent)GetComponent(GameComponentsLookup.BossStateListener); } }
    public bool hasBossStateListener { get { return HasComponent(GameComponentsLookup.BossStateListener); } }

    public void AddBossStateListener(System.Collections.Generic.List<IBossStateListener> newValue) {
        var index = GameComponentsLookup.BossStateListener;
        var component = (BossStateListenerComponent)CreateComponent(index, typeof(BossStateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBossStateListener(System.Collections.Generic.List<IBossStateListener> newValue) {
        var index = GameComponentsLookup.BossStateListener;
        var component = (BossStateListenerComponent)CreateComponent(index, typeof(BossStateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBossStateListener() {
        RemoveComponent(GameComponentsLookup.BossStateListener);
    }

    /// <summary>
    /// Appends to the list already held, or to a new one, and re-sets it through
    /// ReplaceBossStateListener so the change is published as an add or a replace. Nothing stops
    /// the same listener from being added twice.
    /// </summary>
    public void AddBossStateListener(IBossStateListener value) {
        var listeners = hasBossStateListener
            ? bossStateListener.value
            : new System.Collections.Generic.List<IBossStateListener>();
        listeners.Add(value);
        ReplaceBossStateListener(listeners);
    }

    /// <summary>
    /// Requires the component to exist. Removing a listener that was never added leaves the list
    /// unchanged and simply re-sets it. Once the last entry goes, the component is dropped unless
    /// removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveBossStateListener(IBossStateListener value, bool removeComponentWhenEmpty = true) {
        var listeners = bossStateListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBossStateListener();
        } else {
            ReplaceBossStateListener(listeners);
        }
    }
}
