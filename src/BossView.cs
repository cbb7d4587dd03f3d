/*
 * Animates a boss from its entity's boss-state and bullet-fire events, on top of the shared
 * obstacle view behaviour. The first state notification only sets isFirst. From the second
 * notification on, State selects the animator state, rage also shows the angry overlay and fires a
 * screen-effect event, and death sets the Die flag and fires the event again to turn the effect
 * off. Every one of those later notifications also fires the Hurt trigger.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class BossView : ObstacleView, IBossStateListener, IBulletFireListener
{
    public Animator animator;
    public bool isFirst = false;
    public SpriteRenderer sprite;
    public GameObject angry;

    public override void Link(IEntity entity, IContext context)
    {
        GameEntity bossEntity = entity as GameEntity;

        gameObject.Link(entity, context);

        bossEntity.AddBulletFireListener(this);
        bossEntity.AddPositionListener(this);
        bossEntity.AddRotateListener(this);
        bossEntity.AddBossStateListener(this);
        bossEntity.AddGameTeardownListener(this);
        bossEntity.AddGameDestroyedListener(this);
    }

    public void OnBossState(GameEntity entity, int State, int RageParame, bool Die, bool Rage)
    {
        if (isFirst)
        {
            // For example, with RageParame 5, a State of 4 sets animator state 1 and a State of 5
            // enters rage.
            if (State < RageParame)
            {
                animator.SetInteger("State", 1);
            }
            else
            {
                animator.SetInteger("State", 2);
                Game.GameEntry.Event.Fire(this, new Runner.GameBattleScreenEffectEventArgs(true));
                angry.SetActive(true);
            }

            if (Die)
            {
                animator.SetBool("Die", true);
                Game.GameEntry.Event.Fire(this, new Runner.GameBattleScreenEffectEventArgs(false));

                angry.SetActive(false);
            }

            animator.SetTrigger("Hurt");
        }
        else if (!isFirst) {
            isFirst = true;
        }
    }

    public void OnBulletFire(GameEntity entity, bool IsFire)
    {
        if (IsFire)
        {
            animator.SetBool("Attack", true);
        }
        else
        {
            animator.SetBool("Attack", false);
        }
    }

    /// <summary>
    /// The two boss-specific listeners are removed before the base removes the shared ones and
    /// destroys the object.
    /// </summary>
    public override void OnTeardown(GameEntity entity)
    {
        entity.RemoveBulletFireListener(this);
        entity.RemoveBossStateListener(this);
        base.OnTeardown(entity);
    }
}
