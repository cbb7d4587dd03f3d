/// <summary>
/// The procedure a change of procedure leads to.
/// </summary>
public enum ProcedureState
{
    Login,
    Main,
    Battle,
}

/// <summary>
/// How a window is opened (WindowData.model).
/// </summary>
public enum BehaviorModel
{
    UIModel,
    MessageBoxModel,
    TipModel,
    LoadingModel,
    PreloadModel,
}
