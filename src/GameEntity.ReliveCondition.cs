public sealed partial class GameEntity {

    public ReliveConditionComponent reliveCondition { get { return (ReliveConditionComponent)GetComponent(GameComponentsLookup.ReliveCondition); } }
    public bool hasReliveCondition { get { return HasComponent(GameComponentsLookup.ReliveCondition); } }

    /// <summary>
    /// Duration is a float and ReliveIndex an int. Both are assigned on a possibly pooled instance
    /// before attaching, and Entitas rejects the add while hasReliveCondition is true.
    /// </summary>
    public void AddReliveCondition(float newDuration, int newReliveIndex) {
        var index = GameComponentsLookup.ReliveCondition;
        var component = (ReliveConditionComponent)CreateComponent(index, typeof(ReliveConditionComponent));
        component.Duration = newDuration;
        component.ReliveIndex = newReliveIndex;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component if absent; otherwise swaps it. Updating only Duration, for instance,
    /// means passing reliveCondition.ReliveIndex back unchanged.
    /// </summary>
    public void ReplaceReliveCondition(float newDuration, int newReliveIndex) {
        var index = GameComponentsLookup.ReliveCondition;
        var component = (ReliveConditionComponent)CreateComponent(index, typeof(ReliveConditionComponent));
        component.Duration = newDuration;
        component.ReliveIndex = newReliveIndex;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails in Entitas when the component is absent.
    /// </summary>
    public void RemoveReliveCondition() {
        RemoveComponent(GameComponentsLookup.ReliveCondition);
    }
}
