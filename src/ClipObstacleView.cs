/*
 * Animates a clamping obstacle on each position update. The right half slides toward or away from
 * the left half at the entity's close or open speed. The entity's IsClose flag flips when the
 * halves meet or spread far enough apart.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class ClipObstacleView : ObstacleView
{
    ITimeService _timeService;
    public GameObject leftObstacle;
    public GameObject rightObstalce;

    public override void Link(IEntity entity, IContext context)
    {
        // Set before base.Link, because the first OnPosition call inside base.Link already reads
        // the time service.
        _timeService = Services.Singleton.TimeService;

        base.Link(entity, context);
    }

    public override void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.localPosition = Position;

        float deltaTime = _timeService.DeltaTime();

        if (!entity.clipObstacle.IsClose)
        {
            // The movement is doubled and scaled by the frame delta; for example, a CloseSpeed of
            // 1 at 0.02 s moves the right half 0.04 units left.
            rightObstalce.transform.localPosition -= (Vector2.right * deltaTime * entity.clipObstacle.CloseSpeed).ToVector3() * 2;
        }
        else if (entity.clipObstacle.IsClose)
        {
            rightObstalce.transform.localPosition += (Vector2.right * deltaTime * entity.clipObstacle.OpenSpeed).ToVector3() * 2;
        }

        // The flag closes when the gap is 0.5 or less and reopens when the gap reaches Length
        // times the centre-to-left distance, so the halves swing between these two bounds.
        if (Vector2.Distance(leftObstacle.transform.position, rightObstalce.transform.position) <= 0.5f)
        {
            entity.clipObstacle.IsClose = true;
        }
        else if (Vector2.Distance(leftObstacle.transform.position, rightObstalce.transform.position) >= (Vector2.Distance(transform.position, leftObstacle.transform.position) * entity.clipObstacle.Length))
        {
            entity.clipObstacle.IsClose = false;
        }
    }
}
