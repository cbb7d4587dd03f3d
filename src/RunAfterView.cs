/*
 * Links a chasing obstacle entity with the shared obstacle listeners. Unlike the base Link, it
 * does not place the object at the entity's position right away.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;
using DG.Tweening;

public class RunAfterView : ObstacleView
{
    public override void Link(IEntity entity, IContext context)
    {
        GameEntity runAfterEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        runAfterEntity.AddPositionListener(this);
        runAfterEntity.AddRotateListener(this);

        runAfterEntity.AddGameTeardownListener(this);
        runAfterEntity.AddGameDestroyedListener(this);
    }
}
