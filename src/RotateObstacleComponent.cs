/*
 * Field-less flag; Entitas generates it as a boolean isRotateObstacle on game entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class RotateObstacleComponent : IComponent
{
}
