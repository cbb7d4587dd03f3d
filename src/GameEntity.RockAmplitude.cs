public sealed partial class GameEntity {

    public RockAmplitudeComponent rockAmplitude { get { return (RockAmplitudeComponent)GetComponent(GameComponentsLookup.RockAmplitude); } }
    public bool hasRockAmplitude { get { return HasComponent(GameComponentsLookup.RockAmplitude); } }

    /// <summary>
    /// Takes two floats, RockAmplitude then Offset. They share a type, so order at call sites
    /// matters. The add is rejected when hasRockAmplitude is already true.
    /// </summary>
    public void AddRockAmplitude(float newRockAmplitude, float newOffset) {
        var index = GameComponentsLookup.RockAmplitude;
        // A pooled instance may be returned here, so both fields are overwritten before attaching.
        var component = (RockAmplitudeComponent)CreateComponent(index, typeof(RockAmplitudeComponent));
        component.RockAmplitude = newRockAmplitude;
        component.Offset = newOffset;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the component, raising the replaced event when one was present.
    /// </summary>
    public void ReplaceRockAmplitude(float newRockAmplitude, float newOffset) {
        var index = GameComponentsLookup.RockAmplitude;
        var component = (RockAmplitudeComponent)CreateComponent(index, typeof(RockAmplitudeComponent));
        component.RockAmplitude = newRockAmplitude;
        component.Offset = newOffset;
        ReplaceComponent(index, component);
    }

    public void RemoveRockAmplitude() {
        RemoveComponent(GameComponentsLookup.RockAmplitude);
    }
}
