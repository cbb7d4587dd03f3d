/*
 * Integer mode, speed and distance for obstacle movement, with no context attribute.
 */
using Entitas;
using UnityEngine;

//障碍物的运行速度的组件，使用这个组件时，必须要有对应的障碍物组件
public class ObstacleMoveSpeedComponent : IComponent
{
    public int State; //转圈圈组件状态，0直接开始转，1相对于任务转圈圈,2远离运动，3接近
    public float Speed; //转圈圈组件的速度，圆周率，状态为1和2时，这个值表示线速度
    public float MoveDistance;
}
