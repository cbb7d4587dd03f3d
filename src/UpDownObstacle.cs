using Entitas;

/* 同步上下记数型组件，当它初始值为0时设置为1，相反初始值为1时设置为0
 * 潜规则：
 * 当Type==0也就是障碍物的阵型为2个时，那两个对象的时间应该错开LoopTime/2
 * 当Type==1也就是障碍物的阵型或3个或以上时，那它们的时间应错开LoopTime
 */

public class UpDownObstacle : IComponent
{
    public float LoopTime; //移动时间
    public float OffsetTime; //移动时间偏移量
    /// <summary>
    /// Type 0 is a two-object pattern offset by half of LoopTime; type 1 is three or more offset by
    /// a full LoopTime.
    /// </summary>
    public int Type; //移动类型
}
