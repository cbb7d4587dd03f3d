public sealed partial class GameEntity {

    /// <summary>
    /// Entitas's GetComponent fails when this slot is empty, so check hasAsset before reading the
    /// component.
    /// </summary>
    public AssetComponent asset { get { return (AssetComponent)GetComponent(GameComponentsLookup.Asset); } }
    public bool hasAsset { get { return HasComponent(GameComponentsLookup.Asset); } }

    /// <summary>
    /// Entitas rejects a second add on a filled slot, so call this only while hasAsset is false.
    /// Use ReplaceAsset to change an existing Value.
    /// </summary>
    public void AddAsset(string newValue) {
        var index = GameComponentsLookup.Asset;
        var component = (AssetComponent)CreateComponent(index, typeof(AssetComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAsset(string newValue) {
        var index = GameComponentsLookup.Asset;
        var component = (AssetComponent)CreateComponent(index, typeof(AssetComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAsset() {
        RemoveComponent(GameComponentsLookup.Asset);
    }
}
