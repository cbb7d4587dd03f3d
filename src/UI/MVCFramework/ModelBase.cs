/*
 * Abstract model service; each subclass must implement Setup.
 */
using UnityGameFramework.Runtime;

namespace UI.MVCFramework
{
    public abstract class ModelBase : SystemServiceBase
    {
        public abstract void Setup();
    }
}
