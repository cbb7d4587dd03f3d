/*
 * Base view for obstacles that follow an entity's position and rotation. Link links the
 * GameObject, registers the position, rotation, teardown and destroyed listeners, and applies the
 * entity's current position at once. A destroyed or teardown event removes those listeners,
 * unlinks the object and destroys it. Subclasses override the virtual members to change linking,
 * placement, rotation or cleanup.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class ObstacleView : MonoBehaviour, IView, IPositionListener, IRotateListener, IGameTeardownListener, IGameDestroyedListener
{
    GameObject IView.gameObject => gameObject;

    public virtual void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        UnRegister(entity);
        Destroyed();
    }

    public virtual void OnTeardown(GameEntity entity)
    {
        UnRegister(entity);
        Destroyed();
    }

    public virtual void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.position = Position;
    }

    public virtual void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget)
    {
        transform.rotation = Quaternion.Euler(Rotate);
    }

    public virtual void Link(IEntity entity, IContext context)
    {
        GameEntity ObstacleEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        ObstacleEntity.AddPositionListener(this);
        ObstacleEntity.AddRotateListener(this);

        ObstacleEntity.AddGameTeardownListener(this);
        ObstacleEntity.AddGameDestroyedListener(this);

        // Without this call the object would stay at its prefab position until the entity's
        // position next changes.
        OnPosition(ObstacleEntity, ObstacleEntity.position.Position);
    }

    /// <summary>
    /// Does nothing here; subclasses may override it.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D other)
    {

    }

    void UnRegister(GameEntity entity)
    {
        entity.RemovePositionListener(this);
        entity.RemoveRotateListener(this);
        entity.RemoveGameDestroyedListener(this);
        entity.RemoveGameTeardownListener(this);

        gameObject.Unlink();
    }

    void Destroyed()
    {
        GameObject.Destroy(gameObject);
    }
}
