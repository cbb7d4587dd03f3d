/*
 * Abstract controller service; subclasses must implement Setup.
 */
namespace UI.MVCFramework
{
    /// <summary>
    /// 数据分派器。
    /// </summary>
    public abstract class ControllerBase : SystemServiceBase
    {
        public abstract void Setup();
    }
}
