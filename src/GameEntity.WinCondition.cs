public sealed partial class GameEntity {

    public WinConditionComponent winCondition { get { return (WinConditionComponent)GetComponent(GameComponentsLookup.WinCondition); } }
    public bool hasWinCondition { get { return HasComponent(GameComponentsLookup.WinCondition); } }

    /// <summary>
    /// CurrentStar and WinStar are both ints, so order at call sites matters. The add fails in
    /// Entitas when hasWinCondition is already true.
    /// </summary>
    public void AddWinCondition(int newCurrentStar, int newWinStar) {
        var index = GameComponentsLookup.WinCondition;
        var component = (WinConditionComponent)CreateComponent(index, typeof(WinConditionComponent));
        component.CurrentStar = newCurrentStar;
        component.WinStar = newWinStar;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or replaces the component and fires the replaced event, rewriting both values on a
    /// possibly pooled instance. Counting one more star is
    /// ReplaceWinCondition(winCondition.CurrentStar + 1, winCondition.WinStar).
    /// </summary>
    public void ReplaceWinCondition(int newCurrentStar, int newWinStar) {
        var index = GameComponentsLookup.WinCondition;
        var component = (WinConditionComponent)CreateComponent(index, typeof(WinConditionComponent));
        component.CurrentStar = newCurrentStar;
        component.WinStar = newWinStar;
        ReplaceComponent(index, component);
    }

    public void RemoveWinCondition() {
        RemoveComponent(GameComponentsLookup.WinCondition);
    }
}
