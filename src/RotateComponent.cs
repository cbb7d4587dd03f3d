/*
 * Rotation vector, speed and look-at flag; changes raise Self events on the entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
[Event(EventTarget.Self)]
public class RotateComponent : IComponent
{
    public Vector3 Rotate;
    public float Speed;
    public bool IsTarget; //是否看向目标
}
