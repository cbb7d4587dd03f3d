/*
 * Integer id under a primary entity index, so a lookup returns one entity and a duplicate id
 * throws.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class IDComponent : IComponent
{
    [PrimaryEntityIndex] public int Id;
}
