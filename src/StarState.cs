/*
 * Single idle flag on game entities; replacing it raises a Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public class StarState : IComponent {
    public bool IsIdle;
}
