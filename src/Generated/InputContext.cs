/*
 * Sets up the Input context of an Entitas world. A lookup gives each component a fixed index, name
 * and type. The matcher selects entities by those indexes, the context is built from the lookup,
 * and the entity gives typed access to its two components.
 */
using Entitas;

/// <summary>
/// Each constant must equal its component's position in componentNames and componentTypes, and
/// TotalComponents must equal the length of both arrays.
/// </summary>
public static class InputComponentsLookup {
    public const int InputTeardownListener = 0;
    public const int Teardown = 1;

    public const int TotalComponents = 2;

    public static readonly string[] componentNames = { "InputTeardownListener", "Teardown" };

    public static readonly System.Type[] componentTypes = { typeof(InputTeardownListenerComponent), typeof(TeardownComponent) };
}

public sealed partial class InputMatcher {

    static IMatcher<InputEntity> Of(int index) {
        var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(index);
        matcher.componentNames = InputComponentsLookup.componentNames;
        return matcher;
    }

    public static readonly IMatcher<InputEntity> Teardown = Of(InputComponentsLookup.Teardown);
}

public sealed partial class InputContext : Context<InputEntity> {

    public InputContext()
        : base(
            InputComponentsLookup.TotalComponents,
            0,
            new ContextInfo("Input", InputComponentsLookup.componentNames, InputComponentsLookup.componentTypes),
            () => new InputEntity()) {
    }
}

public sealed partial class InputEntity : Entity, ITeardownEntity {

    static readonly TeardownComponent teardownComponent = new TeardownComponent();

    public InputTeardownListenerComponent inputTeardownListener { get { return (InputTeardownListenerComponent)GetComponent(InputComponentsLookup.InputTeardownListener); } }
    public bool hasInputTeardownListener { get { return HasComponent(InputComponentsLookup.InputTeardownListener); } }

    /// <summary>
    /// Teardown is a flag component. Setting it to its current value does nothing. Setting it true
    /// reuses a pooled instance if the pool has one, and otherwise the single shared static
    /// instance.
    /// </summary>
    public bool isTeardown {
        get { return HasComponent(InputComponentsLookup.Teardown); }
        set {
            if (value != isTeardown) {
                if (value) {
                    var pool = GetComponentPool(InputComponentsLookup.Teardown);
                    AddComponent(InputComponentsLookup.Teardown, pool.Count > 0 ? pool.Pop() : teardownComponent);
                } else {
                    RemoveComponent(InputComponentsLookup.Teardown);
                }
            }
        }
    }
}
