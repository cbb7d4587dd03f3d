public sealed partial class GameEntity : Entitas.Entity, IAssetEntity, IDestroyedEntity, IDestroyFrameEntity, ITeardownEntity, IRemovedEntity, IViewEntity {
    /// <summary>
    /// Takes no arguments and adds nothing beyond the Entitas.Entity base constructor.
    /// </summary>
    public GameEntity() {
    }
}
