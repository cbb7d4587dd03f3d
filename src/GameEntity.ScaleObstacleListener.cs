public sealed partial class GameEntity {

    /// <summary>
    /// Fails inside Entitas's GetComponent when the component is absent, so guard with
    /// hasScaleObstacleListener.
    /// </summary>
    public ScaleObstacleListenerComponent scaleObstacleListener { get { return (ScaleObstacleListenerComponent)GetComponent(GameComponentsLookup.ScaleObstacleListener); } }
    public bool hasScaleObstacleListener { get { return HasComponent(GameComponentsLookup.ScaleObstacleListener); } }

    /// <summary>
    /// The list reference is stored without copying.
    /// </summary>
    public void AddScaleObstacleListener(System.Collections.Generic.List<IScaleObstacleListener> newValue) {
        var index = GameComponentsLookup.ScaleObstacleListener;
        var component = (ScaleObstacleListenerComponent)CreateComponent(index, typeof(ScaleObstacleListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceScaleObstacleListener(System.Collections.Generic.List<IScaleObstacleListener> newValue) {
        var index = GameComponentsLookup.ScaleObstacleListener;
        var component = (ScaleObstacleListenerComponent)CreateComponent(index, typeof(ScaleObstacleListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScaleObstacleListener() {
        RemoveComponent(GameComponentsLookup.ScaleObstacleListener);
    }

    /// <summary>
    /// Takes the existing list when there is one, or a new one, appends value and hands the same
    /// list to ReplaceScaleObstacleListener. The first call thereby adds the component, and later
    /// calls raise the replaced event. Duplicate listeners are kept.
    /// </summary>
    public void AddScaleObstacleListener(IScaleObstacleListener value) {
        var listeners = hasScaleObstacleListener
            ? scaleObstacleListener.value
            : new System.Collections.Generic.List<IScaleObstacleListener>();
        listeners.Add(value);
        ReplaceScaleObstacleListener(listeners);
    }

    /// <summary>
    /// Example: [A] minus A leaves zero entries, so the component is removed by default. Pass false
    /// for removeComponentWhenEmpty to keep it with an empty list.
    /// </summary>
    public void RemoveScaleObstacleListener(IScaleObstacleListener value, bool removeComponentWhenEmpty = true) {
        var listeners = scaleObstacleListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveScaleObstacleListener();
        } else {
            ReplaceScaleObstacleListener(listeners);
        }
    }
}
