using Entitas;
using Entitas.CodeGeneration.Attributes;

// 小球的信息
[Game]
[Event(EventTarget.Self)]
public class BallInfoComponent : IComponent
{
    // 小球规定移动的距离
    public float MoveDistance;

    // 小球运动的速度
    public float Speed;

    // 标志位，确定小球是否运动中
    public bool IsMoving = false;
}
