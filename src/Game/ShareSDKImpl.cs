using UnityGameFramework.Runtime;
using GameFramework;
using UnityEngine;
using GameFramework.Event;

namespace Game
{
    /// <summary>
    /// 分享SDK实现
    /// </summary>
    public abstract class ShareSDKImpl
    {
    }
}
