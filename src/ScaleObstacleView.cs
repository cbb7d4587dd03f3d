/*
 * Scales obstacles from their entity's scale component. Circle obstacles scale the whole object
 * and flip the component's IsMax flag at the scale bounds. Arrow obstacles scale the first child
 * and then move upGameObject onto point. Both teardown and destroy remove the scale listener
 * before the base cleanup runs.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class ScaleObstacleView : ObstacleView, IScaleObstacleListener
{
    ITimeService _timeService;

    public GameObject upGameObject;
    public GameObject point;

    public override void Link(IEntity entity, IContext context)
    {
        base.Link(entity, context);

        GameEntity scaleEntity = (GameEntity)entity;

        scaleEntity.AddScaleObstacleListener(this);
    }

    public void OnScaleObstacle(GameEntity entity, Vector2 initScale, Vector2 currentScale, Vector2 targetScale, float openSpeed, float closeSpeed, bool IsMax)
    {
        // Obstacle types other than these two ignore scale updates.
        if (entity.obstacle.Value == BattleConst.ObstacleType.CircleObstacle)
        {
            CircleScale(entity, initScale, currentScale, targetScale);
        }

        if (entity.obstacle.Value == BattleConst.ObstacleType.ArrowScaleObstacle)
        {
            ArrowScale(entity, initScale, currentScale, targetScale);
        }
    }

    public override void OnTeardown(GameEntity entity)
    {
        entity.RemoveScaleObstacleListener(this);
        base.OnTeardown(entity);
    }

    public override void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        entity.RemoveScaleObstacleListener(this);
        base.OnDestroyed(entity, Type);
    }

    void CircleScale(GameEntity entity, Vector2 initScale, Vector2 currentScale, Vector2 targetScale)
    {
        transform.localScale = currentScale;

        // The bounds depend on direction. When InitScale is larger than TargetScale, going below
        // the target clears IsMax and going above the init scale sets it. For example, with init 2
        // and target 1, a scale of 0.9 clears the flag and 2.1 sets it.
        if (entity.scaleObstacle.InitScale.x > entity.scaleObstacle.TargetScale.x)
        {
            if (transform.localScale.x < targetScale.x && transform.localScale.y < targetScale.y)
            {
                entity.scaleObstacle.IsMax = false;
            }
            else if (transform.localScale.x > initScale.x && transform.localScale.y > initScale.y)
            {
                entity.scaleObstacle.IsMax = true;
            }
        }
        else
        {
            // When growing, going above the target sets IsMax and going below the init scale
            // clears it. Both axes must pass a bound; between the bounds the flag is left as it
            // is.
            if (transform.localScale.x > targetScale.x && transform.localScale.y > targetScale.y)
            {
                entity.scaleObstacle.IsMax = true;
            }
            else if (transform.localScale.x < initScale.x && transform.localScale.y < initScale.y)
            {
                entity.scaleObstacle.IsMax = false;
            }
        }
    }

    void ArrowScale(GameEntity entity, Vector2 initScale, Vector2 currentScale, Vector2 targetScale)
    {
        transform.GetChild(0).transform.localScale = currentScale;

        // Copies point's world position to upGameObject after every scale change.
        upGameObject.transform.position = point.transform.position;
    }
}
