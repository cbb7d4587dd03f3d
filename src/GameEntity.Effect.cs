public sealed partial class GameEntity {

    public EffectComponent effect { get { return (EffectComponent)GetComponent(GameComponentsLookup.Effect); } }
    public bool hasEffect { get { return HasComponent(GameComponentsLookup.Effect); } }

    /// <summary>
    /// CurrentTime and DurationTime are both written before attaching, because CreateComponent may
    /// return a pooled instance holding old times. The add fails if hasEffect is already true.
    /// </summary>
    public void AddEffect(float newCurrentTime, float newDurationTime) {
        var index = GameComponentsLookup.Effect;
        var component = (EffectComponent)CreateComponent(index, typeof(EffectComponent));
        component.CurrentTime = newCurrentTime;
        component.DurationTime = newDurationTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// The component is swapped whole, so to advance only CurrentTime, pass effect.DurationTime
    /// back in. Observers of the replaced event see both values.
    /// </summary>
    public void ReplaceEffect(float newCurrentTime, float newDurationTime) {
        var index = GameComponentsLookup.Effect;
        var component = (EffectComponent)CreateComponent(index, typeof(EffectComponent));
        component.CurrentTime = newCurrentTime;
        component.DurationTime = newDurationTime;
        ReplaceComponent(index, component);
    }

    public void RemoveEffect() {
        RemoveComponent(GameComponentsLookup.Effect);
    }
}
