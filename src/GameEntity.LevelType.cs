public sealed partial class GameEntity {

    public LevelTypeComponent levelType { get { return (LevelTypeComponent)GetComponent(GameComponentsLookup.LevelType); } }
    public bool hasLevelType { get { return HasComponent(GameComponentsLookup.LevelType); } }

    /// <summary>
    /// LevelId comes before LevelType and both are ints, so swapped arguments compile without
    /// error. The add fails if hasLevelType is already true.
    /// </summary>
    public void AddLevelType(int newLevelId, int newLevelType) {
        var index = GameComponentsLookup.LevelType;
        var component = (LevelTypeComponent)CreateComponent(index, typeof(LevelTypeComponent));
        component.LevelId = newLevelId;
        component.LevelType = newLevelType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the whole component, firing the replaced event. Both values are rewritten on
    /// the possibly pooled instance.
    /// </summary>
    public void ReplaceLevelType(int newLevelId, int newLevelType) {
        var index = GameComponentsLookup.LevelType;
        var component = (LevelTypeComponent)CreateComponent(index, typeof(LevelTypeComponent));
        component.LevelId = newLevelId;
        component.LevelType = newLevelType;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelType() {
        RemoveComponent(GameComponentsLookup.LevelType);
    }
}
