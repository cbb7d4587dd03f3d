/*
 * Keeps a background object at its entity's position for as long as the entity exists. Link
 * registers the position, destroyed and teardown listeners and links the GameObject. A destroyed
 * or a teardown event then removes those listeners, unlinks the object and destroys it.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class BGView : MonoBehaviour, IView, IPositionListener, IGameTeardownListener, IGameDestroyedListener
{
    GameObject IView.gameObject => gameObject;

    public void Link(IEntity entity, IContext context)
    {
        GameEntity backEntity = (GameEntity)entity;

        backEntity.AddPositionListener(this);
        backEntity.AddGameDestroyedListener(this);
        backEntity.AddGameTeardownListener(this);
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
    /// Listeners are removed before the object is destroyed, so later entity events do not call
    /// back into a destroyed view.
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
