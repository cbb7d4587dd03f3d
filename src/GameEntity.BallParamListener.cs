public sealed partial class GameEntity {

    /// <summary>
    /// Entitas fails on reads of an absent component, which is why RemoveBallParamListener(value)
    /// needs the component to exist.
    /// </summary>
    public BallParamListenerComponent ballParamListener { get { return (BallParamListenerComponent)GetComponent(GameComponentsLookup.BallParamListener); } }
    public bool hasBallParamListener { get { return HasComponent(GameComponentsLookup.BallParamListener); } }

    /// <summary>
    /// Stores the given list by reference, without copying it.
    /// </summary>
    public void AddBallParamListener(System.Collections.Generic.List<IBallParamListener> newValue) {
        var index = GameComponentsLookup.BallParamListener;
        var component = (BallParamListenerComponent)CreateComponent(index, typeof(BallParamListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBallParamListener(System.Collections.Generic.List<IBallParamListener> newValue) {
        var index = GameComponentsLookup.BallParamListener;
        var component = (BallParamListenerComponent)CreateComponent(index, typeof(BallParamListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBallParamListener() {
        RemoveComponent(GameComponentsLookup.BallParamListener);
    }

    /// <summary>
    /// Takes the current list or a new empty one, appends value, then calls Replace with that same
    /// list. Entitas therefore adds the component the first time and fires its replaced event
    /// later. Adding the same listener twice registers it twice.
    /// </summary>
    public void AddBallParamListener(IBallParamListener value) {
        var listeners = hasBallParamListener
            ? ballParamListener.value
            : new System.Collections.Generic.List<IBallParamListener>();
        listeners.Add(value);
        ReplaceBallParamListener(listeners);
    }

    public void RemoveBallParamListener(IBallParamListener value, bool removeComponentWhenEmpty = true) {
        var listeners = ballParamListener.value;
        listeners.Remove(value);
        // With the default flag, an emptied list removes the component. With false, the component
        // is kept with zero entries.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBallParamListener();
        } else {
            ReplaceBallParamListener(listeners);
        }
    }
}
