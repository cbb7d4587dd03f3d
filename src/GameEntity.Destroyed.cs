public sealed partial class GameEntity {

    public DestroyedComponent destroyed { get { return (DestroyedComponent)GetComponent(GameComponentsLookup.Destroyed); } }
    public bool hasDestroyed { get { return HasComponent(GameComponentsLookup.Destroyed); } }

    /// <summary>
    /// Type is a DestroyedComponent.DestroyType value. Adding fails in Entitas when hasDestroyed is
    /// already true, so use ReplaceDestroyed to change the type afterwards.
    /// </summary>
    public void AddDestroyed(DestroyedComponent.DestroyType newType) {
        var index = GameComponentsLookup.Destroyed;
        var component = (DestroyedComponent)CreateComponent(index, typeof(DestroyedComponent));
        component.Type = newType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when absent and otherwise replaces it, firing the replaced event so
    /// anything watching Destroyed sees the new Type.
    /// </summary>
    public void ReplaceDestroyed(DestroyedComponent.DestroyType newType) {
        var index = GameComponentsLookup.Destroyed;
        var component = (DestroyedComponent)CreateComponent(index, typeof(DestroyedComponent));
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveDestroyed() {
        RemoveComponent(GameComponentsLookup.Destroyed);
    }
}
