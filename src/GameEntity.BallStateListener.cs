public sealed partial class GameEntity {

    public BallStateListenerComponent ballStateListener { get { return (BallStateListenerComponent)GetComponent(GameComponentsLookup.BallStateListener); } }
    public bool hasBallStateListener { get { return HasComponent(GameComponentsLookup.BallStateListener); } }

    /// <summary>
    /// Stores the list object itself, not a copy.
    /// </summary>
    public void AddBallStateListener(System.Collections.Generic.List<IBallStateListener> newValue) {
        var index = GameComponentsLookup.BallStateListener;
        var component = (BallStateListenerComponent)CreateComponent(index, typeof(BallStateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBallStateListener(System.Collections.Generic.List<IBallStateListener> newValue) {
        var index = GameComponentsLookup.BallStateListener;
        var component = (BallStateListenerComponent)CreateComponent(index, typeof(BallStateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBallStateListener() {
        RemoveComponent(GameComponentsLookup.BallStateListener);
    }

    /// <summary>
    /// If hasBallStateListener is false, a new list is started; otherwise the existing one grows.
    /// Either way the list goes to ReplaceBallStateListener, which adds the component on first use
    /// and raises the replaced event after that.
    /// </summary>
    public void AddBallStateListener(IBallStateListener value) {
        var listeners = hasBallStateListener
            ? ballStateListener.value
            : new System.Collections.Generic.List<IBallStateListener>();
        listeners.Add(value);
        ReplaceBallStateListener(listeners);
    }

    /// <summary>
    /// Calls ballStateListener first, so the component must exist. Example: [A, B, A] minus A gives
    /// [B, A], because List.Remove drops only the first match. Two entries remain, so the component
    /// is replaced, not removed.
    /// </summary>
    public void RemoveBallStateListener(IBallStateListener value, bool removeComponentWhenEmpty = true) {
        var listeners = ballStateListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBallStateListener();
        } else {
            ReplaceBallStateListener(listeners);
        }
    }
}
