public sealed partial class GameEntity {

    public CollideComponent collide { get { return (CollideComponent)GetComponent(GameComponentsLookup.Collide); } }
    public bool hasCollide { get { return HasComponent(GameComponentsLookup.Collide); } }

    /// <summary>
    /// Entitas rejects this call if hasCollide is already true. The component carries a single int
    /// id.
    /// </summary>
    public void AddCollide(int newId) {
        var index = GameComponentsLookup.Collide;
        var component = (CollideComponent)CreateComponent(index, typeof(CollideComponent));
        component.id = newId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the component and notifies observers. The id on the instance from
    /// CreateComponent, which may be pooled, is overwritten before it is attached.
    /// </summary>
    public void ReplaceCollide(int newId) {
        var index = GameComponentsLookup.Collide;
        var component = (CollideComponent)CreateComponent(index, typeof(CollideComponent));
        component.id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveCollide() {
        RemoveComponent(GameComponentsLookup.Collide);
    }
}
