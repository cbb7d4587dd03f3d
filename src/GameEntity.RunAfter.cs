public sealed partial class GameEntity {

    public RunAfterComponent runAfter { get { return (RunAfterComponent)GetComponent(GameComponentsLookup.RunAfter); } }
    public bool hasRunAfter { get { return HasComponent(GameComponentsLookup.RunAfter); } }

    /// <summary>
    /// Speed and the IsSpan flag are both set because a pooled instance may carry old values.
    /// Entitas rejects this call while hasRunAfter is true.
    /// </summary>
    public void AddRunAfter(float newSpeed, bool newIsSpan) {
        var index = GameComponentsLookup.RunAfter;
        var component = (RunAfterComponent)CreateComponent(index, typeof(RunAfterComponent));
        component.Speed = newSpeed;
        component.IsSpan = newIsSpan;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when missing; otherwise replaces it and fires the replaced event. To
    /// change only Speed, pass runAfter.IsSpan back in.
    /// </summary>
    public void ReplaceRunAfter(float newSpeed, bool newIsSpan) {
        var index = GameComponentsLookup.RunAfter;
        var component = (RunAfterComponent)CreateComponent(index, typeof(RunAfterComponent));
        component.Speed = newSpeed;
        component.IsSpan = newIsSpan;
        ReplaceComponent(index, component);
    }

    public void RemoveRunAfter() {
        RemoveComponent(GameComponentsLookup.RunAfter);
    }
}
