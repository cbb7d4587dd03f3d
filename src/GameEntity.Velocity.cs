public sealed partial class GameEntity {

    public VelocityComponent velocity { get { return (VelocityComponent)GetComponent(GameComponentsLookup.Velocity); } }
    public bool hasVelocity { get { return HasComponent(GameComponentsLookup.Velocity); } }

    /// <summary>
    /// Velocity and Heading are both UnityEngine.Vector2, so passing them in the wrong order still
    /// compiles. Both are assigned on a possibly pooled instance before attaching, and the add
    /// fails if hasVelocity is true.
    /// </summary>
    public void AddVelocity(UnityEngine.Vector2 newVelocity, UnityEngine.Vector2 newHeading) {
        var index = GameComponentsLookup.Velocity;
        var component = (VelocityComponent)CreateComponent(index, typeof(VelocityComponent));
        component.Velocity = newVelocity;
        component.Heading = newHeading;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when absent; otherwise replaces it and raises the replaced event. To
    /// change Velocity alone, pass velocity.Heading back in.
    /// </summary>
    public void ReplaceVelocity(UnityEngine.Vector2 newVelocity, UnityEngine.Vector2 newHeading) {
        var index = GameComponentsLookup.Velocity;
        var component = (VelocityComponent)CreateComponent(index, typeof(VelocityComponent));
        component.Velocity = newVelocity;
        component.Heading = newHeading;
        ReplaceComponent(index, component);
    }

    public void RemoveVelocity() {
        RemoveComponent(GameComponentsLookup.Velocity);
    }
}
