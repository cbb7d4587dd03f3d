public sealed partial class GameEntity {

    public BGSizeListenerComponent bGSizeListener { get { return (BGSizeListenerComponent)GetComponent(GameComponentsLookup.BGSizeListener); } }
    public bool hasBGSizeListener { get { return HasComponent(GameComponentsLookup.BGSizeListener); } }

    /// <summary>
    /// Keeps the caller's list by reference, not as a copy.
    /// </summary>
    public void AddBGSizeListener(System.Collections.Generic.List<IBGSizeListener> newValue) {
        var index = GameComponentsLookup.BGSizeListener;
        var component = (BGSizeListenerComponent)CreateComponent(index, typeof(BGSizeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBGSizeListener(System.Collections.Generic.List<IBGSizeListener> newValue) {
        var index = GameComponentsLookup.BGSizeListener;
        var component = (BGSizeListenerComponent)CreateComponent(index, typeof(BGSizeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBGSizeListener() {
        RemoveComponent(GameComponentsLookup.BGSizeListener);
    }

    /// <summary>
    /// Appends one listener to the stored list, or to a new list on first use. It then passes that
    /// same list to ReplaceBGSizeListener, so the change goes through Entitas's add or replace.
    /// List.Add keeps duplicates, so adding one listener twice registers it twice.
    /// </summary>
    public void AddBGSizeListener(IBGSizeListener value) {
        var listeners = hasBGSizeListener
            ? bGSizeListener.value
            : new System.Collections.Generic.List<IBGSizeListener>();
        listeners.Add(value);
        ReplaceBGSizeListener(listeners);
    }

    /// <summary>
    /// The component must be present, because bGSizeListener is read first. List.Remove drops only
    /// the first match and ignores a listener that is not there. Example: [A, B] minus A leaves
    /// [B], which is replaced. Then removing B leaves [], so the component is removed unless
    /// removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveBGSizeListener(IBGSizeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = bGSizeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBGSizeListener();
        } else {
            ReplaceBGSizeListener(listeners);
        }
    }
}
