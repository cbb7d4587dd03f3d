/*
 * Single fire flag on game entities, raising a Self event whenever replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

//子弹发射状态
[Game]
[Event(EventTarget.Self)]
public class BulletFireComponent : IComponent
{
    public bool IsFire = false; //状态 0闲置状态，1开启状态，
}
