public sealed partial class GameEntity {

    public StarAttackComponent starAttack { get { return (StarAttackComponent)GetComponent(GameComponentsLookup.StarAttack); } }
    public bool hasStarAttack { get { return HasComponent(GameComponentsLookup.StarAttack); } }

    /// <summary>
    /// point is a UnityEngine.Vector3 and Duration a float. Both are set on a possibly pooled
    /// instance, and the add fails when hasStarAttack is already true.
    /// </summary>
    public void AddStarAttack(UnityEngine.Vector3 newPoint, float newDuration) {
        var index = GameComponentsLookup.StarAttack;
        var component = (StarAttackComponent)CreateComponent(index, typeof(StarAttackComponent));
        component.point = newPoint;
        component.Duration = newDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the component and raises Entitas's replaced event. To change Duration
    /// alone, pass starAttack.point back in.
    /// </summary>
    public void ReplaceStarAttack(UnityEngine.Vector3 newPoint, float newDuration) {
        var index = GameComponentsLookup.StarAttack;
        var component = (StarAttackComponent)CreateComponent(index, typeof(StarAttackComponent));
        component.point = newPoint;
        component.Duration = newDuration;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if there is no StarAttack to remove.
    /// </summary>
    public void RemoveStarAttack() {
        RemoveComponent(GameComponentsLookup.StarAttack);
    }
}
