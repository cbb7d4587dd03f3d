public sealed partial class GameEntity {

    public BossStateComponent bossState { get { return (BossStateComponent)GetComponent(GameComponentsLookup.BossState); } }
    public bool hasBossState { get { return HasComponent(GameComponentsLookup.BossState); } }

    /// <summary>
    /// State and RageParame are ints; Die and Rage are bools. Each is written before attaching
    /// because a pooled instance from CreateComponent can carry an earlier entity's values. Entitas
    /// rejects this add when hasBossState is already true.
    /// </summary>
    public void AddBossState(int newState, int newRageParame, bool newDie, bool newRage) {
        var index = GameComponentsLookup.BossState;
        var component = (BossStateComponent)CreateComponent(index, typeof(BossStateComponent));
        component.State = newState;
        component.RageParame = newRageParame;
        component.Die = newDie;
        component.Rage = newRage;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component if it is missing; otherwise swaps the whole component and raises
    /// Entitas's replaced event.
    /// </summary>
    public void ReplaceBossState(int newState, int newRageParame, bool newDie, bool newRage) {
        var index = GameComponentsLookup.BossState;
        var component = (BossStateComponent)CreateComponent(index, typeof(BossStateComponent));
        component.State = newState;
        component.RageParame = newRageParame;
        component.Die = newDie;
        component.Rage = newRage;
        ReplaceComponent(index, component);
    }

    public void RemoveBossState() {
        RemoveComponent(GameComponentsLookup.BossState);
    }
}
