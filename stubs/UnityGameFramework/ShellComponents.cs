// Stand-in for the UnityGameFramework.Runtime components the game only fetches and never uses.
namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// These have no members here, unlike the framework's: each only registers with GameEntry
    /// through the inherited Awake.
    /// </summary>
    public sealed class DataNodeComponent : GameFrameworkComponent { }

    public sealed class DebuggerComponent : GameFrameworkComponent { }

    public sealed class DownloadComponent : GameFrameworkComponent { }

    public sealed class EntityComponent : GameFrameworkComponent { }

    public sealed class FsmComponent : GameFrameworkComponent { }

    public sealed class LocalizationComponent : GameFrameworkComponent { }

    public sealed class NetworkComponent : GameFrameworkComponent { }

    public sealed class ObjectPoolComponent : GameFrameworkComponent { }

    public sealed class SceneComponent : GameFrameworkComponent { }

    public sealed class SettingComponent : GameFrameworkComponent { }

    public sealed class WebRequestComponent : GameFrameworkComponent { }
}
