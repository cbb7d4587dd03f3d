using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// The four battle contexts. One shared set lives for the whole run; a new battle reuses it.
/// </summary>
public partial class Contexts {

    static Contexts _sharedInstance;

    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }
            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    public GameContext game { get; set; }
    public GameInfoContext gameInfo { get; set; }
    public InputContext input { get; set; }
    public RenderContext render { get; set; }

    public Contexts() {
        game = new GameContext();
        gameInfo = new GameInfoContext();
        input = new InputContext();
        render = new RenderContext();

        InitializeEntityIndices();
    }

    public const string ID = "ID";

    public void InitializeEntityIndices() {
        game.AddEntityIndex(new PrimaryEntityIndex<GameEntity, int>(
            ID,
            game.GetGroup(GameMatcher.ID),
            (e, c) => ((c as IDComponent) ?? e.iD).Id));
    }
}

public static class ContextsExtensions {

    /// <summary>
    /// The entity whose ID component holds this id, or null.
    /// </summary>
    public static GameEntity GetEntityWithID(this GameContext context, int Id) {
        return ((PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.ID)).GetEntity(Id);
    }
}

public sealed class GameAttribute : ContextAttribute {
    public GameAttribute() : base("Game") {
    }
}

public sealed class GameInfoAttribute : ContextAttribute {
    public GameInfoAttribute() : base("GameInfo") {
    }
}

public sealed class InputAttribute : ContextAttribute {
    public InputAttribute() : base("Input") {
    }
}

public sealed class RenderAttribute : ContextAttribute {
    public RenderAttribute() : base("Render") {
    }
}

/// <summary>
/// Components shared by several contexts, so systems can treat their entities alike.
/// </summary>
public partial interface IAssetEntity {
    AssetComponent asset { get; }
    bool hasAsset { get; }
    void AddAsset(string newValue);
    void ReplaceAsset(string newValue);
    void RemoveAsset();
}

public partial interface IDestroyedEntity {
    DestroyedComponent destroyed { get; }
    bool hasDestroyed { get; }
    void AddDestroyed(DestroyedComponent.DestroyType newType);
    void ReplaceDestroyed(DestroyedComponent.DestroyType newType);
    void RemoveDestroyed();
}

public partial interface IDestroyFrameEntity {
    DestroyFrameComponent destroyFrame { get; }
    bool hasDestroyFrame { get; }
    void AddDestroyFrame(int newValue);
    void ReplaceDestroyFrame(int newValue);
    void RemoveDestroyFrame();
}

public partial interface ITeardownEntity {
    bool isTeardown { get; set; }
}

/// <summary>
/// Named on GameEntity without any component behind them; kept empty.
/// </summary>
public partial interface IRemovedEntity {
}

public partial interface IViewEntity {
}
