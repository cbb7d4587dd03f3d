public sealed partial class GameEntity {

    public BossRageComponent bossRage { get { return (BossRageComponent)GetComponent(GameComponentsLookup.BossRage); } }
    public bool hasBossRage { get { return HasComponent(GameComponentsLookup.BossRage); } }

    /// <summary>
    /// Takes six floats in a fixed order: RotateSpeed, Distance, BulletSpan, BulletSpeed, Number,
    /// offsetTime. Every parameter has the same type, so a misordered call still compiles.
    /// </summary>
    public void AddBossRage(float newRotateSpeed, float newDistance, float newBulletSpan, float newBulletSpeed, float newNumber, float newOffsetTime) {
        var index = GameComponentsLookup.BossRage;
        // A pooled instance may come back from CreateComponent with old values, which is why every
        // field is assigned before AddComponent attaches it.
        var component = (BossRageComponent)CreateComponent(index, typeof(BossRageComponent));
        component.RotateSpeed = newRotateSpeed;
        component.Distance = newDistance;
        component.BulletSpan = newBulletSpan;
        component.BulletSpeed = newBulletSpeed;
        component.Number = newNumber;
        component.offsetTime = newOffsetTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the component. To change one value, pass the current others back in, such as
    /// bossRage.RotateSpeed.
    /// </summary>
    public void ReplaceBossRage(float newRotateSpeed, float newDistance, float newBulletSpan, float newBulletSpeed, float newNumber, float newOffsetTime) {
        var index = GameComponentsLookup.BossRage;
        var component = (BossRageComponent)CreateComponent(index, typeof(BossRageComponent));
        component.RotateSpeed = newRotateSpeed;
        component.Distance = newDistance;
        component.BulletSpan = newBulletSpan;
        component.BulletSpeed = newBulletSpeed;
        component.Number = newNumber;
        component.offsetTime = newOffsetTime;
        ReplaceComponent(index, component);
    }

    public void RemoveBossRage() {
        RemoveComponent(GameComponentsLookup.BossRage);
    }
}
