/*
 * Event payload that reports which ad type a reward video was played for and whether it succeeded.
 * Every instance reports the same id, taken from the type's hash code.
 */
using UnityEngine;

public class AdEventArgs : GameFramework.Event.GameEventArgs
{

    public static int EventId = typeof(AdEventArgs).GetHashCode();
    public AdEventArgs(Game.Logic.Ad.AD_Type type,bool isSuccess)
    {
        this.type = type;
        this.isSuccess = isSuccess;
    }

    /// <summary>
    /// 获取游戏事件编号。
    /// </summary>
    public override int Id
    {
        get
        {
            return EventId;
        }
    }
    /// <summary>
    /// 视频播放是否成功
    /// </summary>
    /// <value></value>
    public bool isSuccess
    {
        get;
        private set;
    }

    public Game.Logic.Ad.AD_Type type
    {
        get;
        private set;
    }

    /// <summary>
    /// Clear resets nothing, so type and isSuccess keep the values given to the constructor.
    /// </summary>
    public override void Clear()
    {

    }

}
