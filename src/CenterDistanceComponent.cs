/*
 * Plain distance value with no context or event attributes on it.
 */
using Entitas;

//子弹发生源的距离障碍物中点的值
public class CenterDistanceComponent : IComponent
{
    public float Distance;
}
