/*
 * Sets up the Render context the same way, with six component indexes, matchers for Destroyed and
 * Teardown, a context built from the lookup, and an entity with typed members. Each valued
 * component gets Add, Replace and Remove methods. These fill a component obtained through
 * CreateComponent before attaching it. Listener components can only be read here, and the teardown
 * flag is a boolean property.
 */
using Entitas;

/// <summary>
/// The indexes run from 0 to 5 in the order of both arrays. Inserting a component means renumbering
/// every later constant and raising TotalComponents.
/// </summary>
public static class RenderComponentsLookup {
    public const int Asset = 0;
    public const int Destroyed = 1;
    public const int DestroyFrame = 2;
    public const int RenderDestroyedListener = 3;
    public const int RenderTeardownListener = 4;
    public const int Teardown = 5;

    public const int TotalComponents = 6;

    public static readonly string[] componentNames = {
        "Asset", "Destroyed", "DestroyFrame", "RenderDestroyedListener", "RenderTeardownListener", "Teardown",
    };

    public static readonly System.Type[] componentTypes = {
        typeof(AssetComponent), typeof(DestroyedComponent), typeof(DestroyFrameComponent),
        typeof(RenderDestroyedListenerComponent), typeof(RenderTeardownListenerComponent), typeof(TeardownComponent),
    };
}

public sealed partial class RenderMatcher {

    /// <summary>
    /// Builds an all-of matcher for one index and gives it the context's component names, so the
    /// matcher's printed form shows names rather than bare numbers.
    /// </summary>
    static IMatcher<RenderEntity> Of(int index) {
        var matcher = (Matcher<RenderEntity>)Matcher<RenderEntity>.AllOf(index);
        matcher.componentNames = RenderComponentsLookup.componentNames;
        return matcher;
    }

    public static readonly IMatcher<RenderEntity> Destroyed = Of(RenderComponentsLookup.Destroyed);
    public static readonly IMatcher<RenderEntity> Teardown = Of(RenderComponentsLookup.Teardown);
}

public sealed partial class RenderContext : Context<RenderEntity> {

    /// <summary>
    /// The context is sized by TotalComponents and named "Render". Every entity it creates comes
    /// from the factory lambda, so each one is a RenderEntity.
    /// </summary>
    public RenderContext()
        : base(
            RenderComponentsLookup.TotalComponents,
            0,
            new ContextInfo("Render", RenderComponentsLookup.componentNames, RenderComponentsLookup.componentTypes),
            () => new RenderEntity()) {
    }
}

public sealed partial class RenderEntity : Entity, IAssetEntity, IDestroyedEntity, IDestroyFrameEntity, ITeardownEntity {

    /// <summary>
    /// Every RenderEntity uses this one instance as its Teardown flag whenever that component's
    /// pool has nothing to reuse.
    /// </summary>
    static readonly TeardownComponent teardownComponent = new TeardownComponent();

    public AssetComponent asset { get { return (AssetComponent)GetComponent(RenderComponentsLookup.Asset); } }
    public bool hasAsset { get { return HasComponent(RenderComponentsLookup.Asset); } }

    /// <summary>
    /// AddAsset expects the entity to lack an Asset, because Entitas' AddComponent rejects a second
    /// one; use ReplaceAsset to change the value.
    /// </summary>
    public void AddAsset(string newValue) {
        var component = (AssetComponent)CreateComponent(RenderComponentsLookup.Asset, typeof(AssetComponent));
        component.Value = newValue;
        AddComponent(RenderComponentsLookup.Asset, component);
    }

    /// <summary>
    /// Builds a new component instead of changing the attached one, then ReplaceComponent puts it
    /// in place, adding it if none is present.
    /// </summary>
    public void ReplaceAsset(string newValue) {
        var component = (AssetComponent)CreateComponent(RenderComponentsLookup.Asset, typeof(AssetComponent));
        component.Value = newValue;
        ReplaceComponent(RenderComponentsLookup.Asset, component);
    }

    public void RemoveAsset() { RemoveComponent(RenderComponentsLookup.Asset); }

    public DestroyedComponent destroyed { get { return (DestroyedComponent)GetComponent(RenderComponentsLookup.Destroyed); } }
    public bool hasDestroyed { get { return HasComponent(RenderComponentsLookup.Destroyed); } }

    /// <summary>
    /// Entities that hold Destroyed are the ones RenderMatcher.Destroyed selects.
    /// </summary>
    public void AddDestroyed(DestroyedComponent.DestroyType newType) {
        var component = (DestroyedComponent)CreateComponent(RenderComponentsLookup.Destroyed, typeof(DestroyedComponent));
        component.Type = newType;
        AddComponent(RenderComponentsLookup.Destroyed, component);
    }

    public void ReplaceDestroyed(DestroyedComponent.DestroyType newType) {
        var component = (DestroyedComponent)CreateComponent(RenderComponentsLookup.Destroyed, typeof(DestroyedComponent));
        component.Type = newType;
        ReplaceComponent(RenderComponentsLookup.Destroyed, component);
    }

    public void RemoveDestroyed() { RemoveComponent(RenderComponentsLookup.Destroyed); }

    public DestroyFrameComponent destroyFrame { get { return (DestroyFrameComponent)GetComponent(RenderComponentsLookup.DestroyFrame); } }
    public bool hasDestroyFrame { get { return HasComponent(RenderComponentsLookup.DestroyFrame); } }

    /// <summary>
    /// DestroyFrame holds one int value, and its Add, Replace and Remove methods follow the same
    /// pattern as Asset.
    /// </summary>
    public void AddDestroyFrame(int newValue) {
        var component = (DestroyFrameComponent)CreateComponent(RenderComponentsLookup.DestroyFrame, typeof(DestroyFrameComponent));
        component.Value = newValue;
        AddComponent(RenderComponentsLookup.DestroyFrame, component);
    }

    public void ReplaceDestroyFrame(int newValue) {
        var component = (DestroyFrameComponent)CreateComponent(RenderComponentsLookup.DestroyFrame, typeof(DestroyFrameComponent));
        component.Value = newValue;
        ReplaceComponent(RenderComponentsLookup.DestroyFrame, component);
    }

    public void RemoveDestroyFrame() { RemoveComponent(RenderComponentsLookup.DestroyFrame); }

    public RenderDestroyedListenerComponent renderDestroyedListener { get { return (RenderDestroyedListenerComponent)GetComponent(RenderComponentsLookup.RenderDestroyedListener); } }
    public bool hasRenderDestroyedListener { get { return HasComponent(RenderComponentsLookup.RenderDestroyedListener); } }

    public RenderTeardownListenerComponent renderTeardownListener { get { return (RenderTeardownListenerComponent)GetComponent(RenderComponentsLookup.RenderTeardownListener); } }
    public bool hasRenderTeardownListener { get { return HasComponent(RenderComponentsLookup.RenderTeardownListener); } }

    /// <summary>
    /// Uses the same flag logic as InputEntity, but with the Render context's index and pool.
    /// </summary>
    public bool isTeardown {
        get { return HasComponent(RenderComponentsLookup.Teardown); }
        set {
            if (value != isTeardown) {
                if (value) {
                    var pool = GetComponentPool(RenderComponentsLookup.Teardown);
                    AddComponent(RenderComponentsLookup.Teardown, pool.Count > 0 ? pool.Pop() : teardownComponent);
                } else {
                    RemoveComponent(RenderComponentsLookup.Teardown);
                }
            }
        }
    }
}
