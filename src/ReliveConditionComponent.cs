/*
 * Float duration and integer index stored on game entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

//复活条件
[Game]
public class ReliveConditionComponent : IComponent
{
    public float Duration;
    public int ReliveIndex;
}
