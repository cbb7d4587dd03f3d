/*
 * Shows a collectible star and starts its default animation on link. Star-state updates switch
 * between the collected animation with the collider off (IsIdle) and the appear animation with the
 * collider on. Rotation updates are ignored, and teardown also removes the star-state listener.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class StarView : ObstacleView,IStarStateListener
{
    public Animation animation;
    public CircleCollider2D collider;

    public override void Link(IEntity entity, IContext context)
    {
        GameEntity starEntitiy = entity as GameEntity;

        gameObject.Link(entity, context);

        starEntitiy.AddPositionListener(this);
        starEntitiy.AddRotateListener(this);
        starEntitiy.AddStarStateListener(this);

        starEntitiy.AddGameTeardownListener(this);
        starEntitiy.AddGameDestroyedListener(this);

        animation.Play();
    }

    public void OnStarState(GameEntity entity, bool IsIdle)
    {
        if (IsIdle)
        {
            animation.Play("A_getStar");
            collider.enabled = false;
        }
        else if(!IsIdle)
        {
            animation.Play("A_starAppear");
            collider.enabled = true;
        }
    }

    public override void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget)
    {

    }

    public override void OnTeardown(GameEntity entity)
    {
        entity.RemoveStarStateListener(this);
        base.OnTeardown(entity);
    }

    /// <summary>
    /// Restarts the default clip; because it is public, an animation event on this object can call
    /// it.
    /// </summary>
    public void AnimationEvents()
    {
        animation.Play();
    }
}
