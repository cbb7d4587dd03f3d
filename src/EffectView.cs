/*
 * Shows a particle effect at its entity's position and hides it once the entity's effect timer
 * passes the particle system's duration. Link registers the listeners, links the object, takes the
 * ParticleSystem from the same object and applies the starting position. A destroyed or teardown
 * event unregisters the listeners, unlinks the object and destroys it.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class EffectView : MonoBehaviour, IView, IEffectListener, IPositionListener, IGameTeardownListener, IGameDestroyedListener
{
    GameObject IView.gameObject => gameObject;

    public ParticleSystem particle;

    public void OnEffect(GameEntity entity, float CurrentTime, float DurationTime)
    {
        // The object is only deactivated here; it is destroyed later, on the entity's destroyed or
        // teardown event.
        if (CurrentTime > particle.main.duration)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        UnRegister(entity);
        Destroyed();
    }

    public void OnTeardown(GameEntity entity)
    {
        UnRegister(entity);
        Destroyed();
    }

    public void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.position = Position;
    }

    public void Link(IEntity entity, IContext context)
    {
        GameEntity gEntity = entity as GameEntity;

        gEntity.AddPositionListener(this);
        gEntity.AddEffectListener(this);
        gEntity.AddGameDestroyedListener(this);
        gEntity.AddGameTeardownListener(this);

        gameObject.Link(entity, context);

        // Replaces any value set in the inspector with the ParticleSystem on this same object.
        particle = gameObject.GetComponent<ParticleSystem>();

        OnPosition(gEntity, gEntity.position.Position);
    }

    void UnRegister(GameEntity entity)
    {
        entity.RemovePositionListener(this);
        entity.RemoveEffectListener(this);
        entity.RemoveGameDestroyedListener(this);
        entity.RemoveGameTeardownListener(this);

        gameObject.Unlink();
    }

    void Destroyed()
    {
        GameObject.Destroy(gameObject);
    }
}
