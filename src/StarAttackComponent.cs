/*
 * Point and duration pair with no context attribute on it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public class StarAttackComponent : IComponent
{
    public Vector3 point;
    public float Duration;
}
