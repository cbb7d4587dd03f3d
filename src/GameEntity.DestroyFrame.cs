public sealed partial class GameEntity {

    /// <summary>
    /// Entitas's GetComponent fails when the slot is empty, so read Value only after
    /// hasDestroyFrame is true.
    /// </summary>
    public DestroyFrameComponent destroyFrame { get { return (DestroyFrameComponent)GetComponent(GameComponentsLookup.DestroyFrame); } }
    public bool hasDestroyFrame { get { return HasComponent(GameComponentsLookup.DestroyFrame); } }

    /// <summary>
    /// Call this only while the entity lacks DestroyFrame, because a second add is rejected. Value
    /// is set on the instance before attaching, since it may come from the pool.
    /// </summary>
    public void AddDestroyFrame(int newValue) {
        var index = GameComponentsLookup.DestroyFrame;
        var component = (DestroyFrameComponent)CreateComponent(index, typeof(DestroyFrameComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDestroyFrame(int newValue) {
        var index = GameComponentsLookup.DestroyFrame;
        var component = (DestroyFrameComponent)CreateComponent(index, typeof(DestroyFrameComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDestroyFrame() {
        RemoveComponent(GameComponentsLookup.DestroyFrame);
    }
}
