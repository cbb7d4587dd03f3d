public sealed partial class GameEntity {

    public IDComponent iD { get { return (IDComponent)GetComponent(GameComponentsLookup.ID); } }
    public bool hasID { get { return HasComponent(GameComponentsLookup.ID); } }

    /// <summary>
    /// Entitas rejects a second add, so use ReplaceID to change the Id of an entity that already
    /// has one.
    /// </summary>
    public void AddID(int newId) {
        var index = GameComponentsLookup.ID;
        var component = (IDComponent)CreateComponent(index, typeof(IDComponent));
        component.Id = newId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the component. The Id on the possibly pooled instance is overwritten before
    /// it is attached.
    /// </summary>
    public void ReplaceID(int newId) {
        var index = GameComponentsLookup.ID;
        var component = (IDComponent)CreateComponent(index, typeof(IDComponent));
        component.Id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveID() {
        RemoveComponent(GameComponentsLookup.ID);
    }
}
