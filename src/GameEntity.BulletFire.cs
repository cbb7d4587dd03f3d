public sealed partial class GameEntity {

    public BulletFireComponent bulletFire { get { return (BulletFireComponent)GetComponent(GameComponentsLookup.BulletFire); } }
    public bool hasBulletFire { get { return HasComponent(GameComponentsLookup.BulletFire); } }

    /// <summary>
    /// Fails in Entitas if the entity already has BulletFire. Use ReplaceBulletFire to flip IsFire
    /// on an entity that may already carry it.
    /// </summary>
    public void AddBulletFire(bool newIsFire) {
        var index = GameComponentsLookup.BulletFire;
        var component = (BulletFireComponent)CreateComponent(index, typeof(BulletFireComponent));
        component.IsFire = newIsFire;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new or pooled component on each call rather than editing the current one, so
    /// observers receive a replaced event carrying the new IsFire.
    /// </summary>
    public void ReplaceBulletFire(bool newIsFire) {
        var index = GameComponentsLookup.BulletFire;
        var component = (BulletFireComponent)CreateComponent(index, typeof(BulletFireComponent));
        component.IsFire = newIsFire;
        ReplaceComponent(index, component);
    }

    public void RemoveBulletFire() {
        RemoveComponent(GameComponentsLookup.BulletFire);
    }
}
