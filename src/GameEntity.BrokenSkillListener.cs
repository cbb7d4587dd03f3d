public sealed partial class GameEntity {

    public BrokenSkillListenerComponent brokenSkillListener { get { return (BrokenSkillListenerComponent)GetComponent(GameComponentsLookup.BrokenSkillListener); } }
    public bool hasBrokenSkillListener { get { return HasComponent(GameComponentsLookup.BrokenSkillListener); } }

    /// <summary>
    /// The list is held by reference, so the per-listener methods below change the very list passed
    /// in here.
    /// </summary>
    public void AddBrokenSkillListener(System.Collections.Generic.List<IBrokenSkillListener> newValue) {
        var index = GameComponentsLookup.BrokenSkillListener;
        var component = (BrokenSkillListenerComponent)CreateComponent(index, typeof(BrokenSkillListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBrokenSkillListener(System.Collections.Generic.List<IBrokenSkillListener> newValue) {
        var index = GameComponentsLookup.BrokenSkillListener;
        var component = (BrokenSkillListenerComponent)CreateComponent(index, typeof(BrokenSkillListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBrokenSkillListener() {
        RemoveComponent(GameComponentsLookup.BrokenSkillListener);
    }

    /// <summary>
    /// Grows the existing list, or a new one when the component is missing, then passes it to
    /// ReplaceBrokenSkillListener. That call adds the component the first time and fires the
    /// replaced event after that. Duplicates are kept.
    /// </summary>
    public void AddBrokenSkillListener(IBrokenSkillListener value) {
        var listeners = hasBrokenSkillListener
            ? brokenSkillListener.value
            : new System.Collections.Generic.List<IBrokenSkillListener>();
        listeners.Add(value);
        ReplaceBrokenSkillListener(listeners);
    }

    /// <summary>
    /// The getter call requires the component to be present. Example: [A] minus A leaves zero
    /// entries, so with the default flag the component is removed. With removeComponentWhenEmpty
    /// false, the empty list is re-set instead.
    /// </summary>
    public void RemoveBrokenSkillListener(IBrokenSkillListener value, bool removeComponentWhenEmpty = true) {
        var listeners = brokenSkillListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBrokenSkillListener();
        } else {
            ReplaceBrokenSkillListener(listeners);
        }
    }
}
