public sealed partial class GameEntity {

    /// <summary>
    /// Reading this when hasBallInfoListener is false fails in Entitas's GetComponent, so the
    /// removal overload below depends on the component existing.
    /// </summary>
    public BallInfoListenerComponent ballInfoListener { get { return (BallInfoListenerComponent)GetComponent(GameComponentsLookup.BallInfoListener); } }
    public bool hasBallInfoListener { get { return HasComponent(GameComponentsLookup.BallInfoListener); } }

    public void AddBallInfoListener(System.Collections.Generic.List<IBallInfoListener> newValue) {
        var index = GameComponentsLookup.BallInfoListener;
        var component = (BallInfoListenerComponent)CreateComponent(index, typeof(BallInfoListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBallInfoListener(System.Collections.Generic.List<IBallInfoListener> newValue) {
        var index = GameComponentsLookup.BallInfoListener;
        var component = (BallInfoListenerComponent)CreateComponent(index, typeof(BallInfoListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBallInfoListener() {
        RemoveComponent(GameComponentsLookup.BallInfoListener);
    }

    /// <summary>
    /// Reuses the existing list when there is one, or starts an empty list. It then appends and
    /// hands the same list to ReplaceBallInfoListener, so Entitas sees an add or a replace.
    /// Duplicates are not filtered.
    /// </summary>
    public void AddBallInfoListener(IBallInfoListener value) {
        var listeners = hasBallInfoListener
            ? ballInfoListener.value
            : new System.Collections.Generic.List<IBallInfoListener>();
        listeners.Add(value);
        ReplaceBallInfoListener(listeners);
    }

    /// <summary>
    /// Removes only the first matching entry. A listener that is not in the list leaves it
    /// unchanged, but a non-empty list is still re-set through Replace. Example: [A, A] minus A
    /// gives [A], so one entry is left and the component stays.
    /// </summary>
    public void RemoveBallInfoListener(IBallInfoListener value, bool removeComponentWhenEmpty = true) {
        var listeners = ballInfoListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBallInfoListener();
        } else {
            ReplaceBallInfoListener(listeners);
        }
    }
}
