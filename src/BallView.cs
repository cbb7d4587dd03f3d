/*
 * Presents the player's ball by reacting to entity events for state, skill, movement, position,
 * rotation and run parameters, mostly by toggling sprite and effect objects. In level type 1 it
 * also makes the main camera trail the ball. The isBroken flag is shared between the skill and
 * movement handlers, so movement updates cannot replace the happy sprite while the skill is
 * active. The state and skill handlers call OnBallInfo to restore the right sprite when they end.
 * Link must run first, because it caches the camera and the collider that the handlers use.
 */
using Game;
using UnityEngine;
using Entitas;
using Entitas.Unity;
using Runner;
using UnityEngine.UI;
using GameFramework.Event;

public class BallView : MonoBehaviour, IView, IBallStateListener, IBrokenSkillListener, IBallInfoListener, IPositionListener, IRotateListener, IBallParamListener, IGameTeardownListener, IGameDestroyedListener
{
    GameObject IView.gameObject => gameObject;

    Transform _camera;
    public GameObject animation;
    public GameObject brokenSkill;
    public Image brokenSkillValue;
    public CircleCollider2D circleCollider;
    public GameObject dieEffects;
    public GameObject happySprite;
    /// <summary>
    /// Set while the broken skill is active. It blocks sprite changes in OnBallInfo and makes each
    /// skill transition run only once.
    /// </summary>
    bool isBroken;
    public GameObject normalSprite;
    public GameObject skillValue;
    public GameObject waitSprite;
    public GameObject rotateBall;

    Contexts _contexts;
    ITimeService _timeService;

    public void OnBallInfo(GameEntity entity, float MoveDistance, float Speed, bool IsMoving)
    {
        // Once the run has ended, while the ball is dead and while the broken skill shows the happy
        // sprite, movement updates must not swap the sprites back to the wait state.
        if (entity.ballState.End || entity.ballState.Die || isBroken) { return; }

        if (IsMoving)
        {
            //遊戲還在進行跑
            waitSprite.SetActive(false);
            normalSprite.SetActive(true);
        }
        else if (!IsMoving)
        {
            //遊戲卡關
            waitSprite.SetActive(true);
            normalSprite.SetActive(false);
        }
    }

    public void OnBallParam(GameEntity entity, bool End, bool Relive)
    {
        // When the run ends, except in level type 2, the ball returns to the upright normal
        // sprite, hides the skill gauge and enables ZoomIn on the main camera; Destroyed turns
        // ZoomIn off again.
        if (End && entity.levelType.LevelType != 2)
        {
            waitSprite.SetActive(false);
            normalSprite.SetActive(true);
            rotateBall.transform.rotation = Quaternion.Euler(Vector3.zero);
            skillValue.SetActive(false);
            _camera.gameObject.GetComponent<ZoomIn>().enabled = true;
            //跑關結束
        }

    }

    public void OnBallState(GameEntity entity, bool Die, bool End, bool Invincible, bool GoAfter)
    {
        // Die and Invincible are checked separately, so one notification can update both the death
        // effect and the revive animation.
        if (Die)
        {
            //小球死亡
            GameSoundManager.Instance.PlayUISound(BattleConst.Sound_Effect_Battle_BallDie);
            waitSprite.SetActive(false);
            normalSprite.SetActive(false);
            dieEffects.SetActive(true);
            circleCollider.enabled = false;
            dieEffects.GetComponent<ParticleSystem>().Play();
        }
        else if (!Die) {
            dieEffects.SetActive(false);
            circleCollider.enabled = true;
        }

        if (Invincible)
        {
            //小球復活
            animation.SetActive(true);
            GetComponent<Animator>().SetTrigger("Relive");
            animation.GetComponent<Animation>().Play();
        }
        else if (!Invincible) {
            animation.GetComponent<Animation>().Stop();
            animation.SetActive(false);
        }

        // After a revival the sprite choice goes through OnBallInfo, which still respects the end
        // and broken-skill states.
        if (!Die)
        {
            OnBallInfo(entity, entity.ballInfo.MoveDistance, entity.ballInfo.Speed, entity.ballInfo.IsMoving);
        }
    }

    public void OnBrokenSkill(GameEntity entity, bool Broken, float TriggerSkillValue, float CurrentSkillValue, float AddSkillValue, float SubtractSkillValue, float SkillDurationTime, float SkillAcceleration)
    {
        // CurrentSkillValue is treated as a 0–100 value; for example, 45 gives a fill of 0.45.
        brokenSkillValue.fillAmount = CurrentSkillValue / 100;

        // Comparing Broken with the cached flag makes the sound, the shake and the sprite swap run
        // only on the transition, not on every value update.
        if (Broken && !isBroken)
        {
            isBroken = true;
            GameSoundManager.Instance.PlayUISound(BattleConst.Sound_Effect_Battle_BrokenSkill);
            ShakeCamera();
            waitSprite.SetActive(false);
            normalSprite.SetActive(false);
            brokenSkill.SetActive(true);
            happySprite.SetActive(true);
        }
        else if (!Broken && isBroken)
        {
            isBroken = false;
            brokenSkill.SetActive(false);
            happySprite.SetActive(false);
            // The wait or normal sprite is recomputed from the latest movement info, because
            // OnBallInfo ignored all updates while isBroken was set.
            OnBallInfo(entity, entity.ballInfo.MoveDistance, entity.ballInfo.Speed, entity.ballInfo.IsMoving);
        }
    }

    public void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type)
    {
        UnRegister(entity);
        Destroyed();
    }

    public void OnTeardown(GameEntity entity)
    {
        UnRegister(entity);
        Destroyed();
    }

    public void OnPosition(GameEntity entity, Vector2 Position)
    {
        transform.position = Position;
        // Only level type 1 makes the camera follow; other level types leave it where InitCamera
        // put it.
        if(entity.levelType.LevelType == 1)
            MoveCamera(entity);
    }

    public void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget)
    {
        rotateBall.transform.rotation = Quaternion.Euler(Rotate);
    }

    public void Link(IEntity entity, IContext context)
    {
        GameEntity mEntity = entity as GameEntity;

        Vector2 MapPos = mEntity.position.Position;
        transform.position = new Vector3(MapPos.x, MapPos.y);

        _contexts = Contexts.sharedInstance;
        _timeService = Services.Singleton.TimeService;

        mEntity.AddBallStateListener(this);
        mEntity.AddBrokenSkillListener(this);
        mEntity.AddRotateListener(this);
        mEntity.AddBallParamListener(this);
        mEntity.AddBallInfoListener(this);
        mEntity.AddPositionListener(this);

        mEntity.AddGameDestroyedListener(this);
        mEntity.AddGameTeardownListener(this);

        // Cached before InitCamera, which uses it at the end of Link.
        _camera = Camera.main.transform;
        circleCollider = gameObject.GetComponentInChildren<CircleCollider2D>();

        gameObject.Link(entity, context);

        InitCamera(mEntity);
    }
    void MoveCamera(GameEntity traceTarget)
    {
        // Each call moves the camera part of the way toward the ball, by the factor Time.deltaTime
        // * Speed. For example, 0.02 * 5 = 0.1 closes a tenth of the gap. A product of 1 or more
        // is clamped by Lerp, so the camera lands on the ball. Z is unchanged.
        float playerY = Mathf.Lerp(
            _camera.position.y,
            transform.position.y,
            Time.deltaTime * traceTarget.ballInfo.Speed);

        float playerX = Mathf.Lerp(
               _camera.position.x,
               transform.position.x,
               Time.deltaTime * traceTarget.ballInfo.Speed);

        var pos = _camera.position;
        pos.y = playerY;
        pos.x = playerX;

        _camera.position = pos;
    }

    void InitCamera(GameEntity entity)
    {
        // Level type 2 uses a fixed camera at the origin with z of -15; other level types start
        // centred on the ball and keep the camera's z.
        if(entity.levelType.LevelType == 2)
        {
            _camera.position = new Vector3(0, 0, -15);
        }
        else
        {
            Vector3 pos = _camera.position;
            pos.y = entity.position.Position.y;
            pos.x = entity.position.Position.x;
            _camera.position = pos;
        }
    }

    void ShakeCamera()
    {
        // Shake is looked up on the root of this object's hierarchy on every call.
        transform.root.GetComponent<Shake>().StartShake(0.375f, 0.4f);
    }

    void UnRegister(GameEntity entity)
    {
        entity.RemoveBallStateListener(this);
        entity.RemoveBrokenSkillListener(this);
        entity.RemoveBallInfoListener(this);
        entity.RemoveRotateListener(this);
        entity.RemoveBallParamListener(this);
        entity.RemovePositionListener(this);
        entity.RemoveGameDestroyedListener(this);
        entity.RemoveGameTeardownListener(this);

        gameObject.Unlink();
    }

    void Destroyed()
    {
        _camera.gameObject.GetComponent<ZoomIn>().enabled = false;
        GameObject.Destroy(gameObject);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Colliders named "boss" are skipped here, since AttackView handles them. Any other
        // overlapping linked object is recorded as the collision target.
        if (other.name.Contains("boss")) { return; }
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
        // a component twice.
        if (Owner.hasCollide)
        {
            Owner.ReplaceCollide(Target.iD.Id);
        }
        else
        {
            Owner.AddCollide(Target.iD.Id);
        }
    }
}
