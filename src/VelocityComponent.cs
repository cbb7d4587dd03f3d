/*
 * 2D velocity and heading vectors stored on game entities.
 */
using Entitas;
using UnityEngine;

[Game]
public class VelocityComponent : IComponent
{
    public Vector2 Velocity;
    public Vector2 Heading;
}
