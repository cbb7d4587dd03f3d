/*
 * Sets up the game-info context: a five-entry index table, matchers for BattleState and Teardown,
 * a context that keeps BattleState on a single entity, and entity accessors for Asset,
 * BattleState, the two listener lists and the Teardown flag. ReplaceBattleState on the context
 * creates the holder entity on first use and replaces the component after that;
 * BattleStateEventSystem then reports each add or replace to the listeners on that entity.
 */
using Entitas;

public static class GameInfoComponentsLookup {
    public const int Asset = 0;
    public const int BattleState = 1;
    public const int BattleStateListener = 2;
    public const int GameInfoTeardownListener = 3;
    public const int Teardown = 4;

    /// <summary>
    /// Index numbers belong to one context: Teardown is 4 here but 44 in the game table, so the two
    /// tables must not be mixed.
    /// </summary>
    public const int TotalComponents = 5;

    public static readonly string[] componentNames = {
        "Asset", "BattleState", "BattleStateListener", "GameInfoTeardownListener", "Teardown",
    };

    public static readonly System.Type[] componentTypes = {
        typeof(AssetComponent), typeof(BattleStateComponent), typeof(BattleStateListenerComponent),
        typeof(GameInfoTeardownListenerComponent), typeof(TeardownComponent),
    };
}

public sealed partial class GameInfoMatcher {

    /// <summary>
    /// Same construction as GameMatcher.Of, but attaching the game-info name table.
    /// </summary>
    static IMatcher<GameInfoEntity> Of(int index) {
        var matcher = (Matcher<GameInfoEntity>)Matcher<GameInfoEntity>.AllOf(index);
        matcher.componentNames = GameInfoComponentsLookup.componentNames;
        return matcher;
    }

    public static readonly IMatcher<GameInfoEntity> BattleState = Of(GameInfoComponentsLookup.BattleState);
    public static readonly IMatcher<GameInfoEntity> Teardown = Of(GameInfoComponentsLookup.Teardown);
}

public sealed partial class GameInfoContext : Context<GameInfoEntity> {

    public GameInfoContext()
        : base(
            GameInfoComponentsLookup.TotalComponents,
            0,
            new ContextInfo("GameInfo", GameInfoComponentsLookup.componentNames, GameInfoComponentsLookup.componentTypes),
            () => new GameInfoEntity()) {
    }

    /// <summary>
    /// BattleState is unique: one entity carries it. ReplaceBattleState creates that entity when
    /// there is none yet; battleState throws when there is none.
    /// </summary>
    public GameInfoEntity battleStateEntity { get { return GetGroup(GameInfoMatcher.BattleState).GetSingleEntity(); } }
    public BattleStateComponent battleState { get { return battleStateEntity.battleState; } }
    /// <summary>
    /// True exactly when the BattleState group has an entity; like battleStateEntity it throws if
    /// two entities carry BattleState.
    /// </summary>
    public bool hasBattleState { get { return battleStateEntity != null; } }

    /// <summary>
    /// Refuses a second holder so the group never has two entities, which would make
    /// battleStateEntity throw; ReplaceBattleState is the way to change an existing value.
    /// </summary>
    public GameInfoEntity SetBattleState(BattleConst.BattleState newValue) {
        if (hasBattleState) {
            throw new System.InvalidOperationException("GameInfo already has a BattleState entity.");
        }
        var entity = CreateEntity();
        // Adding counts as a change for the BattleState collector, so the first value is also
        // reported to listeners.
        entity.AddBattleState(newValue);
        return entity;
    }

    public void ReplaceBattleState(BattleConst.BattleState newValue) {
        var entity = battleStateEntity;
        // With no holder yet it goes through SetBattleState, whose own check passes because the
        // entity was just found missing.
        if (entity == null) {
            entity = SetBattleState(newValue);
        } else {
            // Replacing puts in a new component instance carrying newValue, and listeners are told
            // even when newValue equals the old value.
            entity.ReplaceBattleState(newValue);
        }
    }
}

public sealed partial class GameInfoEntity : Entity, IAssetEntity, ITeardownEntity {

    /// <summary>
    /// One instance shared by every GameInfoEntity, added when the Teardown pool is empty.
    /// </summary>
    static readonly TeardownComponent teardownComponent = new TeardownComponent();

    public AssetComponent asset { get { return (AssetComponent)GetComponent(GameInfoComponentsLookup.Asset); } }
    public bool hasAsset { get { return HasComponent(GameInfoComponentsLookup.Asset); } }

    /// <summary>
    /// CreateComponent takes an instance from this index's pool or makes a new one, so Value is set
    /// before AddComponent, which throws if Asset is already present.
    /// </summary>
    public void AddAsset(string newValue) {
        var component = (AssetComponent)CreateComponent(GameInfoComponentsLookup.Asset, typeof(AssetComponent));
        component.Value = newValue;
        AddComponent(GameInfoComponentsLookup.Asset, component);
    }

    /// <summary>
    /// Adds Asset when it is missing and replaces it when present, without the throw of AddAsset.
    /// </summary>
    public void ReplaceAsset(string newValue) {
        var component = (AssetComponent)CreateComponent(GameInfoComponentsLookup.Asset, typeof(AssetComponent));
        component.Value = newValue;
        ReplaceComponent(GameInfoComponentsLookup.Asset, component);
    }

    /// <summary>
    /// Throws if the entity has no Asset.
    /// </summary>
    public void RemoveAsset() { RemoveComponent(GameInfoComponentsLookup.Asset); }

    public BattleStateComponent battleState { get { return (BattleStateComponent)GetComponent(GameInfoComponentsLookup.BattleState); } }
    public bool hasBattleState { get { return HasComponent(GameInfoComponentsLookup.BattleState); } }

    public void AddBattleState(BattleConst.BattleState newValue) {
        var component = (BattleStateComponent)CreateComponent(GameInfoComponentsLookup.BattleState, typeof(BattleStateComponent));
        component.Value = newValue;
        AddComponent(GameInfoComponentsLookup.BattleState, component);
    }

    /// <summary>
    /// Goes through ReplaceComponent, which adds the component when absent; either way
    /// BattleStateEventSystem's collector picks the entity up.
    /// </summary>
    public void ReplaceBattleState(BattleConst.BattleState newValue) {
        var component = (BattleStateComponent)CreateComponent(GameInfoComponentsLookup.BattleState, typeof(BattleStateComponent));
        component.Value = newValue;
        ReplaceComponent(GameInfoComponentsLookup.BattleState, component);
    }

    /// <summary>
    /// GetComponent throws when the component is absent, so callers check hasBattleStateListener
    /// first, as BattleStateEventSystem's Filter does.
    /// </summary>
    public BattleStateListenerComponent battleStateListener { get { return (BattleStateListenerComponent)GetComponent(GameInfoComponentsLookup.BattleStateListener); } }
    public bool hasBattleStateListener { get { return HasComponent(GameInfoComponentsLookup.BattleStateListener); } }

    public GameInfoTeardownListenerComponent gameInfoTeardownListener { get { return (GameInfoTeardownListenerComponent)GetComponent(GameInfoComponentsLookup.GameInfoTeardownListener); } }
    public bool hasGameInfoTeardownListener { get { return HasComponent(GameInfoComponentsLookup.GameInfoTeardownListener); } }

    public bool isTeardown {
        get { return HasComponent(GameInfoComponentsLookup.Teardown); }
        set {
            // Compares with the current state first because AddComponent throws on a component
            // already present and RemoveComponent on a missing one; repeated sets become no-ops.
            if (value != isTeardown) {
                if (value) {
                    var pool = GetComponentPool(GameInfoComponentsLookup.Teardown);
                    // Reuses a Teardown instance from the pool when one is there, otherwise the
                    // shared static instance.
                    AddComponent(GameInfoComponentsLookup.Teardown, pool.Count > 0 ? pool.Pop() : teardownComponent);
                } else {
                    RemoveComponent(GameInfoComponentsLookup.Teardown);
                }
            }
        }
    }
}
