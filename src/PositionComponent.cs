/*
 * 2D position of a game entity; replacing it raises a Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
[Event(EventTarget.Self)]
public class PositionComponent : IComponent {
    public Vector2 Position;
}
