public sealed partial class GameEntity {

    public RotateComponent rotate { get { return (RotateComponent)GetComponent(GameComponentsLookup.Rotate); } }
    public bool hasRotate { get { return HasComponent(GameComponentsLookup.Rotate); } }

    /// <summary>
    /// Rotate is a UnityEngine.Vector3, Speed a float and IsTarget a bool. All three are set
    /// because CreateComponent may hand back a pooled instance with old values. The add fails if
    /// hasRotate is already true.
    /// </summary>
    public void AddRotate(UnityEngine.Vector3 newRotate, float newSpeed, bool newIsTarget) {
        var index = GameComponentsLookup.Rotate;
        var component = (RotateComponent)CreateComponent(index, typeof(RotateComponent));
        component.Rotate = newRotate;
        component.Speed = newSpeed;
        component.IsTarget = newIsTarget;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the whole component and notifies observers. Pass current values for the fields
    /// not being changed.
    /// </summary>
    public void ReplaceRotate(UnityEngine.Vector3 newRotate, float newSpeed, bool newIsTarget) {
        var index = GameComponentsLookup.Rotate;
        var component = (RotateComponent)CreateComponent(index, typeof(RotateComponent));
        component.Rotate = newRotate;
        component.Speed = newSpeed;
        component.IsTarget = newIsTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveRotate() {
        RemoveComponent(GameComponentsLookup.Rotate);
    }
}
