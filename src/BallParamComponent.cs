/*
 * End and relive flags for the ball; EventTarget.Any lets listeners hear the change on any entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

//ball的状态
[Game]
[Event(EventTarget.Any)]
public class BallParamComponent : IComponent {
    public bool End;
    public bool Relive;
}
