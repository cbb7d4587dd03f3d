using Entitas;

/*
 *跟踪场景中的一个角色奔跑
 */
public class RunAfterComponent : IComponent
{
    public float Speed; //角色奔跑的速度
    /// <summary>
    /// When true, the chase starts only once the distance to the target reaches a set value.
    /// </summary>
    public bool IsSpan; //是否是与目标距离达到一定值后跟踪
}
