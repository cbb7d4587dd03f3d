public sealed partial class GameEntity {

    public BallParamComponent ballParam { get { return (BallParamComponent)GetComponent(GameComponentsLookup.BallParam); } }
    public bool hasBallParam { get { return HasComponent(GameComponentsLookup.BallParam); } }

    /// <summary>
    /// Entitas refuses to add to a slot that is already filled, so call this only when hasBallParam
    /// is false. End and Relive are both set because a pooled instance may hold old values.
    /// </summary>
    public void AddBallParam(bool newEnd, bool newRelive) {
        var index = GameComponentsLookup.BallParam;
        var component = (BallParamComponent)CreateComponent(index, typeof(BallParamComponent));
        component.End = newEnd;
        component.Relive = newRelive;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is missing and replaces it when present; the replaced event lets
    /// observers react to the new flags.
    /// </summary>
    public void ReplaceBallParam(bool newEnd, bool newRelive) {
        var index = GameComponentsLookup.BallParam;
        var component = (BallParamComponent)CreateComponent(index, typeof(BallParamComponent));
        component.End = newEnd;
        component.Relive = newRelive;
        ReplaceComponent(index, component);
    }

    public void RemoveBallParam() {
        RemoveComponent(GameComponentsLookup.BallParam);
    }
}
