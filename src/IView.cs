using Entitas;
using UnityEngine;

/// <summary>
/// A battle object's view: linked once to the entity it shows.
/// </summary>
public interface IView
{
    GameObject gameObject { get; }
    void Link(IEntity entity, IContext context);
}
