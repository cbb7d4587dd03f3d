/*
 * Entity component carrying one integer id, with no context or event attributes.
 */
using Entitas;

public class CollideComponent : IComponent
{
    public int id;
}
