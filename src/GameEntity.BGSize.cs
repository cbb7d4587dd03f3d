public sealed partial class GameEntity {

    public BGSizeComponent bGSize { get { return (BGSizeComponent)GetComponent(GameComponentsLookup.BGSize); } }
    public bool hasBGSize { get { return HasComponent(GameComponentsLookup.BGSize); } }

    public void AddBGSize(float newHigh, float newWide) {
        var index = GameComponentsLookup.BGSize;
        // CreateComponent may return a pooled instance that still holds old values, so both High
        // and Wide are set before the component is attached.
        var component = (BGSizeComponent)CreateComponent(index, typeof(BGSizeComponent));
        component.High = newHigh;
        component.Wide = newWide;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not the entity already has a BGSize component. Entitas adds the component
    /// when it is absent, and replaces it and raises the replaced event when it is present.
    /// </summary>
    public void ReplaceBGSize(float newHigh, float newWide) {
        var index = GameComponentsLookup.BGSize;
        var component = (BGSizeComponent)CreateComponent(index, typeof(BGSizeComponent));
        component.High = newHigh;
        component.Wide = newWide;
        ReplaceComponent(index, component);
    }

    public void RemoveBGSize() {
        RemoveComponent(GameComponentsLookup.BGSize);
    }
}
