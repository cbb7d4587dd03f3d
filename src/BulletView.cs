using UnityEngine;
using Entitas;
using Entitas.Unity;
using DG.Tweening;

/// <summary>
/// A bullet whose DOTween animation runs for the bullet's span time (BulletSpan).
/// </summary>
public class BulletView : ObstacleView
{
    public Contexts _contexts;
    public DOTweenAnimation animation;
    public override void Link(IEntity entity, IContext context)
    {
        GameEntity BulletEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        BulletEntity.AddPositionListener(this);
        BulletEntity.AddRotateListener(this);

        BulletEntity.AddGameTeardownListener(this);
        BulletEntity.AddGameDestroyedListener(this);

        // The duration must be set before DORestart, which starts the tween with it.
        animation.duration = BulletEntity.bulletObstacle.BulletSpan;
        animation.DORestart();
    }
}
