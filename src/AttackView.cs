/*
 * Drives the view of an attack entity. It mirrors the entity's position, then tweens its local
 * position to the star attack's point over the attack's Duration, and enables its collider only
 * when that tween completes. While the collider overlaps an object whose name contains "boss", it
 * writes that boss entity's ID into the owner's Collide component on every physics step.
 */
using Entitas;
using Entitas.Unity;
using DG.Tweening;
using UnityEngine;

public class AttackView : ObstacleView
{
    public CircleCollider2D collider;

    public override void Link(IEntity entity, IContext context)
    {
        GameEntity attackEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        attackEntity.AddPositionListener(this);
        attackEntity.AddRotateListener(this);
        attackEntity.AddGameTeardownListener(this);
        attackEntity.AddGameDestroyedListener(this);

        OnPosition(attackEntity, attackEntity.position.Position);

        DOTween.To(() => transform.localPosition, p => transform.localPosition = p, attackEntity.starAttack.point, attackEntity.starAttack.Duration).OnComplete(() =>
        {
            collider.enabled = true;
        });
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!other.name.Contains("boss")) { return; }
        GameEntity Owner = (GameEntity)gameObject.GetEntityLink().entity;
        GameEntity Target;

        try
        {
            // If reading the link on the collider's own object throws, the parent object's linked
            // entity is used instead.
            Target = (GameEntity)other.gameObject.GetEntityLink().entity;
        }
        catch
        {
            Target = (GameEntity)other.transform.parent.gameObject.GetEntityLink().entity;
        }

        // Replace is used when the component already exists, because Entitas does not allow adding
        // a component twice; the last overlapping target wins.
        if (Owner.hasCollide)
        {
            Owner.ReplaceCollide(Target.iD.Id);
        }
        else
        {
            Owner.AddCollide(Target.iD.Id);
        }
    }

    public override void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget)
    {

    }
}
