public sealed partial class GameEntity {

    /// <summary>
    /// Entitas throws when no listener component exists, so check hasBulletFireListener first.
    /// </summary>
    public BulletFireListenerComponent bulletFireListener { get { return (BulletFireListenerComponent)GetComponent(GameComponentsLookup.BulletFireListener); } }
    public bool hasBulletFireListener { get { return HasComponent(GameComponentsLookup.BulletFireListener); } }

    public void AddBulletFireListener(System.Collections.Generic.List<IBulletFireListener> newValue) {
        var index = GameComponentsLookup.BulletFireListener;
        var component = (BulletFireListenerComponent)CreateComponent(index, typeof(BulletFireListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBulletFireListener(System.Collections.Generic.List<IBulletFireListener> newValue) {
        var index = GameComponentsLookup.BulletFireListener;
        var component = (BulletFireListenerComponent)CreateComponent(index, typeof(BulletFireListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBulletFireListener() {
        RemoveComponent(GameComponentsLookup.BulletFireListener);
    }

    /// <summary>
    /// The first use creates an empty list; later uses append to the stored one. The list is then
    /// passed back through ReplaceBulletFireListener, so the edit reaches Entitas as an add or a
    /// replace.
    /// </summary>
    public void AddBulletFireListener(IBulletFireListener value) {
        var listeners = hasBulletFireListener
            ? bulletFireListener.value
            : new System.Collections.Generic.List<IBulletFireListener>();
        listeners.Add(value);
        ReplaceBulletFireListener(listeners);
    }

    /// <summary>
    /// List.Remove removes only the first occurrence of value and does nothing when it is absent.
    /// Example: [A, B] minus C stays [A, B] and is re-set. [A] minus A empties the list and, by
    /// default, removes the component.
    /// </summary>
    public void RemoveBulletFireListener(IBulletFireListener value, bool removeComponentWhenEmpty = true) {
        var listeners = bulletFireListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBulletFireListener();
        } else {
            ReplaceBulletFireListener(listeners);
        }
    }
}
