/*
 * Declares, for each evented component, a callback interface and a component that holds a list of
 * objects implementing it. An object puts itself into that list on an entity, and the matching
 * system in EventSystems later copies the list and calls each entry, in list order, with the
 * entity and the component's field values. Callbacks that take a GameEntity form fourteen pairs
 * here, RenderEntity two, InputEntity one and GameInfoEntity two. Each callback's parameters
 * follow the field order the event system passes, so an implementer reads them by position, not by
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

// Listener components and interfaces of the [Event] components: a view adds itself to an
// entity's listener list and is called by the matching event system.

public interface IBallInfoListener {
    /// <summary>
    /// Called with the entity whose BallInfo changed and that component's MoveDistance, Speed and
    /// IsMoving, in that order.
    /// </summary>
    void OnBallInfo(GameEntity entity, float MoveDistance, float Speed, bool IsMoving);
}

public sealed class BallInfoListenerComponent : Entitas.IComponent {
    /// <summary>
    /// Each listener component holds only this list; the event systems read it but never create it,
    /// so it must hold a non-null list before the trigger component changes, or the AddRange call
    /// in the system throws.
    /// </summary>
    public List<IBallInfoListener> value;
}

public interface IBallParamListener {
    void OnBallParam(GameEntity entity, bool End, bool Relive);
}

public sealed class BallParamListenerComponent : Entitas.IComponent {
    public List<IBallParamListener> value;
}

public interface IBallStateListener {
    void OnBallState(GameEntity entity, bool Die, bool End, bool Invincible, bool GoAfter);
}

public sealed class BallStateListenerComponent : Entitas.IComponent {
    public List<IBallStateListener> value;
}

public interface IBGSizeListener {
    void OnBGSize(GameEntity entity, float High, float Wide);
}

public sealed class BGSizeListenerComponent : Entitas.IComponent {
    public List<IBGSizeListener> value;
}

public interface IBossStateListener {
    void OnBossState(GameEntity entity, int State, int RageParame, bool Die, bool Rage);
}

public sealed class BossStateListenerComponent : Entitas.IComponent {
    public List<IBossStateListener> value;
}

public interface IBrokenSkillListener {
    /// <summary>
    /// After the entity come seven values: the Broken flag, then the six floats in the order the
    /// BrokenSkill fields are passed.
    /// </summary>
    void OnBrokenSkill(GameEntity entity, bool Broken, float TriggerSkillValue, float CurrentSkillValue, float AddSkillValue, float SubtractSkillValue, float SkillDurationTime, float SkillAcceleration);
}

public sealed class BrokenSkillListenerComponent : Entitas.IComponent {
    public List<IBrokenSkillListener> value;
}

public interface IBulletFireListener {
    void OnBulletFire(GameEntity entity, bool IsFire);
}

public sealed class BulletFireListenerComponent : Entitas.IComponent {
    public List<IBulletFireListener> value;
}

public interface IEffectListener {
    void OnEffect(GameEntity entity, float CurrentTime, float DurationTime);
}

public sealed class EffectListenerComponent : Entitas.IComponent {
    public List<IEffectListener> value;
}

/// <summary>
/// GameDestroyed and RenderDestroyed both name their callback OnDestroyed but take different entity
/// types, so one class can implement both interfaces as two overloads.
/// </summary>
public interface IGameDestroyedListener {
    void OnDestroyed(GameEntity entity, DestroyedComponent.DestroyType Type);
}

public sealed class GameDestroyedListenerComponent : Entitas.IComponent {
    public List<IGameDestroyedListener> value;
}

/// <summary>
/// Teardown is a flag with no values, so this callback gets only the entity; the render, input and
/// game-info variants below share the name OnTeardown and differ by entity type.
/// </summary>
public interface IGameTeardownListener {
    void OnTeardown(GameEntity entity);
}

public sealed class GameTeardownListenerComponent : Entitas.IComponent {
    public List<IGameTeardownListener> value;
}

public interface IPositionListener {
    void OnPosition(GameEntity entity, Vector2 Position);
}

public sealed class PositionListenerComponent : Entitas.IComponent {
    public List<IPositionListener> value;
}

public interface IRotateListener {
    void OnRotate(GameEntity entity, Vector3 Rotate, float Speed, bool IsTarget);
}

public sealed class RotateListenerComponent : Entitas.IComponent {
    public List<IRotateListener> value;
}

public interface IScaleObstacleListener {
    void OnScaleObstacle(GameEntity entity, Vector2 InitScale, Vector2 CurrentScale, Vector2 TargetScale, float OpenSpeed, float CloseSpeed, bool IsMax);
}

public sealed class ScaleObstacleListenerComponent : Entitas.IComponent {
    public List<IScaleObstacleListener> value;
}

public interface IStarStateListener {
    void OnStarState(GameEntity entity, bool IsIdle);
}

public sealed class StarStateListenerComponent : Entitas.IComponent {
    public List<IStarStateListener> value;
}

public interface IRenderDestroyedListener {
    void OnDestroyed(RenderEntity entity, DestroyedComponent.DestroyType Type);
}

public sealed class RenderDestroyedListenerComponent : Entitas.IComponent {
    public List<IRenderDestroyedListener> value;
}

public interface IRenderTeardownListener {
    void OnTeardown(RenderEntity entity);
}

public sealed class RenderTeardownListenerComponent : Entitas.IComponent {
    public List<IRenderTeardownListener> value;
}

public interface IInputTeardownListener {
    void OnTeardown(InputEntity entity);
}

public sealed class InputTeardownListenerComponent : Entitas.IComponent {
    public List<IInputTeardownListener> value;
}

/// <summary>
/// The only game-info callback that carries a value: the BattleState component's Value.
/// </summary>
public interface IBattleStateListener {
    void OnBattleState(GameInfoEntity entity, BattleConst.BattleState Value);
}

public sealed class BattleStateListenerComponent : Entitas.IComponent {
    public List<IBattleStateListener> value;
}

public interface IGameInfoTeardownListener {
    void OnTeardown(GameInfoEntity entity);
}

public sealed class GameInfoTeardownListenerComponent : Entitas.IComponent {
    public List<IGameInfoTeardownListener> value;
}
