/*
 * Shows the end-of-course obstacle and switches it from its wait sprite to its normal sprite when
 * the entity reports that the run has ended. Otherwise it keeps the shared obstacle behaviour, but
 * its Link does not apply the starting position.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;
using DG.Tweening;

public class ObstacleEndView : ObstacleView, IBallParamListener
{
    public GameObject normalSprite;
    public GameObject waitSprite;
    public void OnBallParam(GameEntity entity, bool End, bool Relive)
    {
        if (End)
        {
            normalSprite.SetActive(true);
            waitSprite.SetActive(false);
        }
    }

    public override void Link(IEntity entity, IContext context)
    {
        GameEntity ObstacleEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        ObstacleEntity.AddPositionListener(this);
        ObstacleEntity.AddRotateListener(this);

        ObstacleEntity.AddBallParamListener(this);

        ObstacleEntity.AddGameTeardownListener(this);
        ObstacleEntity.AddGameDestroyedListener(this);
    }

    /// <summary>
    /// The ball-param listener is removed first; then the base clears the shared listeners and
    /// destroys the object.
    /// </summary>
    public override void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        entity.RemoveBallParamListener(this);
        base.OnDestroyed(entity, Type);
    }
}
