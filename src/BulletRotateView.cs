/*
 * Links a rotating bullet entity to its object with the shared obstacle listeners. Unlike the base
 * Link, it does not apply the starting position at once, and rotation updates are ignored.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class BulletRotateView : ObstacleView
{
    public override void Link(IEntity entity, IContext context)
    {
        GameEntity BulletEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        BulletEntity.AddPositionListener(this);
        BulletEntity.AddRotateListener(this);

        BulletEntity.AddGameTeardownListener(this);
        BulletEntity.AddGameDestroyedListener(this);
    }

    public override void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget)
    {

    }
}
