public sealed partial class GameEntity {

    public BulletObstacleComponent bulletObstacle { get { return (BulletObstacleComponent)GetComponent(GameComponentsLookup.BulletObstacle); } }
    public bool hasBulletObstacle { get { return HasComponent(GameComponentsLookup.BulletObstacle); } }

    /// <summary>
    /// Takes five floats in the order Time, BulletSpan, BulletSpeed, Number, offsetTime. They all
    /// share a type, so the compiler does not catch swapped arguments.
    /// </summary>
    public void AddBulletObstacle(float newTime, float newBulletSpan, float newBulletSpeed, float newNumber, float newOffsetTime) {
        var index = GameComponentsLookup.BulletObstacle;
        // Every field is assigned because a pooled instance returned here keeps its former values.
        var component = (BulletObstacleComponent)CreateComponent(index, typeof(BulletObstacleComponent));
        component.Time = newTime;
        component.BulletSpan = newBulletSpan;
        component.BulletSpeed = newBulletSpeed;
        component.Number = newNumber;
        component.offsetTime = newOffsetTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when absent; otherwise replaces it and fires Entitas's replaced event.
    /// Callers changing one value pass the rest from bulletObstacle.
    /// </summary>
    public void ReplaceBulletObstacle(float newTime, float newBulletSpan, float newBulletSpeed, float newNumber, float newOffsetTime) {
        var index = GameComponentsLookup.BulletObstacle;
        var component = (BulletObstacleComponent)CreateComponent(index, typeof(BulletObstacleComponent));
        component.Time = newTime;
        component.BulletSpan = newBulletSpan;
        component.BulletSpeed = newBulletSpeed;
        component.Number = newNumber;
        component.offsetTime = newOffsetTime;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if the component is missing, so guard with hasBulletObstacle when unsure.
    /// </summary>
    public void RemoveBulletObstacle() {
        RemoveComponent(GameComponentsLookup.BulletObstacle);
    }
}
