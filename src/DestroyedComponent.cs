/*
 * Destroy marker with a type on Game and Render entities; NormalDestroy is the only type, and
 * replacing it raises a Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

/* 销毁标记
 *
 */
[Game]
[Render]
[Event(EventTarget.Self)]
public class DestroyedComponent : IComponent
{
    public enum DestroyType
    {
        NormalDestroy,
    }

    public DestroyType Type;
}
