/*
 * Keeps a map object at its entity's position for as long as the entity exists. Link registers the
 * position, destroyed and teardown listeners and links the GameObject. A destroyed or a teardown
 * event removes those listeners, unlinks the object and destroys it.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class MapView : MonoBehaviour,IView, IPositionListener, IGameTeardownListener, IGameDestroyedListener
{
    GameObject IView.gameObject => gameObject;

    public void Link(IEntity entity, IContext context)
    {
        GameEntity mapEntity = entity as GameEntity;

        mapEntity.AddPositionListener(this);
        mapEntity.AddGameDestroyedListener(this);
        mapEntity.AddGameTeardownListener(this);
        gameObject.Link(entity, context);
    }

    public void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        UnRegister(entity);
        Destroyed();
    }

    public void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.position = Position;
    }

    public void OnTeardown(GameEntity entity)
    {
        UnRegister(entity);
        Destroyed();
    }

    /// <summary>
    /// Listeners are removed before the object is destroyed, so no later callback reaches a
    /// destroyed view.
    /// </summary>
    void UnRegister(GameEntity entity)
    {
        entity.RemovePositionListener(this);
        entity.RemoveGameDestroyedListener(this);
        entity.RemoveGameTeardownListener(this);

        gameObject.Unlink();
    }

    void Destroyed()
    {
        GameObject.Destroy(gameObject);
    }
}
