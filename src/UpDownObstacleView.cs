/*
 * Moves each child of an up-down obstacle in an endless DOTween loop between local y 0 and -2.5,
 * with each leg taking LoopTime. Link places the object, reads LoopTime and OffsetTime from the
 * entity, and starts the pattern for its Type. Type 1 staggers the children by index times
 * OffsetTime. Type 2 starts even-index children at once and delays odd-index ones by OffsetTime.
 * Any other Type starts no motion.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;
using DG.Tweening;

public class UpDownObstacleView : ObstacleView
{
    float loopTime;
    float offsetTime;

    public override void Link(IEntity entity, IContext context)
    {
        // base.Link runs first so the overridden OnPosition sets the local position before the
        // tweens read each child's x and z.
        base.Link(entity, context);

        GameEntity upDownEntity = entity as GameEntity;


        loopTime = upDownEntity.upDownObstacle.LoopTime;
        offsetTime = upDownEntity.upDownObstacle.OffsetTime;

        ObstacleType(upDownEntity);
    }

    public override void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.localPosition = Position;
    }

    void ObstacleType(GameEntity entity)
    {
        switch (entity.upDownObstacle.Type)
        {
            case 1:
                // For example, with an OffsetTime of 0.5, children 0, 1 and 2 start after 0, 0.5
                // and 1 seconds.
                UpDownLogic(offsetTime);
                break;
            case 2:
                UpDownLogic();
                break;
        }

    }

    void UpDownLogic()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if ((i % 2) == 0)
            {
                ObstacleDown(transform.GetChild(i));
            }
            else
            {
                ObstacleDownOffset(transform.GetChild(i));
            }
        }
    }

    void UpDownLogic(float offset)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            ObstacleDown(transform.GetChild(i), offset * (i));
        }
    }

    void ObstacleDown(Transform obj, float offset = 0f)
    {
        // Only the first leg carries the delay. The callbacks pass 0, so after that each child
        // moves without pause and keeps its phase offset.
        var Item = obj.DOLocalMove(new Vector3(obj.localPosition.x, -2.5f, obj.localPosition.z), loopTime).OnComplete(() =>
        {
            ObstacleUP(obj, 0f);
        }); 
        Item.SetDelay(offset);
    }

    void ObstacleDownOffset(Transform obj)
    {
        var Item = obj.DOLocalMove(new Vector3(obj.localPosition.x, -2.5f, obj.localPosition.z), loopTime).OnComplete(() =>
        {
            ObstacleUP(obj, 0f);
        });
        Item.SetDelay(offsetTime);
    }

    void ObstacleUP(Transform obj, float offset = 0f)
    {
        // Each leg's completion starts the opposite leg, so the movement repeats endlessly.
        var Item = obj.DOLocalMove(new Vector3(obj.localPosition.x, 0, obj.localPosition.z), loopTime).OnComplete(()=> {
            ObstacleDown(obj, 0f);
        });
        Item.SetDelay(offset);
    }
}
