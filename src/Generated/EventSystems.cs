/*
 * Turns component changes into listener callbacks: each ReactiveSystem below watches one component
 * in one context, collects the entities where it was added or replaced, and in Execute hands
 * listeners that component's values. Most systems call only the listeners stored on the changed
 * entity itself; BallParamEventSystem instead calls the listeners of every entity in a group. Each
 * system copies a listener list into a reused buffer before iterating it, so a callback can edit
 * the list it came from. EventSystems gathers them into one Feature that runs them in the order
 * they were added.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Reacts to BallInfo being added or replaced on a game entity and informs only the listeners kept
/// on that same entity.
/// </summary>
public sealed class BallInfoEventSystem : ReactiveSystem<GameEntity> {
    /// <summary>
    /// Reused across frames and entities so no copy is allocated per event; it is cleared before
    /// each fill, so no listener from an earlier entity carries over to the next.
    /// </summary>
    readonly List<IBallInfoListener> _listenerBuffer = new List<IBallInfoListener>();

    /// <summary>
    /// The base constructor calls GetTrigger on the game context, so collecting starts as soon as
    /// the system is built, before its first Execute.
    /// </summary>
    public BallInfoEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // The collector keeps each entity once until Execute, so if BallInfo is replaced twice in
        // a frame, say Speed 3 and then Speed 5, listeners get a single call with Speed 5.
        return context.CreateCollector(GameMatcher.BallInfo);
    }

    protected override bool Filter(GameEntity entity) {
        // Runs at Execute time, not when the change was collected: an entity that has since lost
        // BallInfo, or has no listener list, is skipped.
        return entity.hasBallInfo && entity.hasBallInfoListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.ballInfo;
            _listenerBuffer.Clear();
            // Copying first means a listener that removes itself or adds another from inside
            // OnBallInfo changes the entity's list without breaking the loop below; such a change
            // counts from the next event on.
            _listenerBuffer.AddRange(e.ballInfoListener.value);
            foreach (var listener in _listenerBuffer) {
                // Every listener in the copy sees the same values, read from the component fetched
                // above.
                listener.OnBallInfo(e, component.MoveDistance, component.Speed, component.IsMoving);
            }
        }
    }
}

/// <summary>
/// BallParam is an Any event under Self-style names: whenever an entity's BallParam is added or replaced,
/// every entity holding BallParam listeners is told, and each listener gets the changed entity.
/// </summary>
public sealed class BallParamEventSystem : ReactiveSystem<GameEntity> {
    /// <summary>
    /// Every game entity that has a BallParamListener component, kept current by the context as
    /// listener components are added and removed.
    /// </summary>
    readonly IGroup<GameEntity> _listeners;
    /// <summary>
    /// Scratch list that receives the group's entities, refilled for each changed entity.
    /// </summary>
    readonly List<GameEntity> _entityBuffer = new List<GameEntity>();
    readonly List<IBallParamListener> _listenerBuffer = new List<IBallParamListener>();

    public BallParamEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.BallParamListener);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BallParam);
    }

    protected override bool Filter(GameEntity entity) {
        // Unlike the per-entity systems, the changed entity need not carry a listener; it only has
        // to still have BallParam.
        return entity.hasBallParam;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.ballParam;
            // GetEntities fills _entityBuffer with a snapshot of the group, so listener entities
            // created or destroyed during a callback do not disturb this loop. Calls grow as
            // changed entities times listeners: 2 changed balls and 3 listener entities holding
            // one listener each give 6 OnBallParam calls.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.ballParamListener.value);
                foreach (var listener in _listenerBuffer) {
                    // Each listener is told about e, the changed entity, not about listenerEntity,
                    // the entity that holds it.
                    listener.OnBallParam(e, component.End, component.Relive);
                }
            }
        }
    }
}

/// <summary>
/// Same per-entity pattern as BallInfoEventSystem, passing Die, End, Invincible and GoAfter;
/// listeners on other entities are never told.
/// </summary>
public sealed class BallStateEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IBallStateListener> _listenerBuffer = new List<IBallStateListener>();

    public BallStateEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BallState);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBallState && entity.hasBallStateListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.ballState;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.ballStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBallState(e, component.Die, component.End, component.Invincible, component.GoAfter);
            }
        }
    }
}

/// <summary>
/// Per-entity event for BGSize: the listeners on the resized entity receive High first, then Wide.
/// </summary>
public sealed class BGSizeEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IBGSizeListener> _listenerBuffer = new List<IBGSizeListener>();

    public BGSizeEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BGSize);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBGSize && entity.hasBGSizeListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.bGSize;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.bGSizeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBGSize(e, component.High, component.Wide);
            }
        }
    }
}

/// <summary>
/// Per-entity event for BossState; State, RageParame, Die and Rage are all read from one component
/// instance, so a listener sees them together as they stood at Execute time.
/// </summary>
public sealed class BossStateEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IBossStateListener> _listenerBuffer = new List<IBossStateListener>();

    public BossStateEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BossState);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBossState && entity.hasBossStateListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.bossState;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.bossStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBossState(e, component.State, component.RageParame, component.Die, component.Rage);
            }
        }
    }
}

/// <summary>
/// Per-entity event carrying all seven BrokenSkill values; a change to just one of them, such as
/// CurrentSkillValue, still reaches listeners as a full call with the other six repeated.
/// </summary>
public sealed class BrokenSkillEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IBrokenSkillListener> _listenerBuffer = new List<IBrokenSkillListener>();

    public BrokenSkillEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BrokenSkill);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBrokenSkill && entity.hasBrokenSkillListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.brokenSkill;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.brokenSkillListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBrokenSkill(e, component.Broken, component.TriggerSkillValue, component.CurrentSkillValue, component.AddSkillValue, component.SubtractSkillValue, component.SkillDurationTime, component.SkillAcceleration);
            }
        }
    }
}

/// <summary>
/// Per-entity event for BulletFire; IsFire is the only value passed.
/// </summary>
public sealed class BulletFireEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IBulletFireListener> _listenerBuffer = new List<IBulletFireListener>();

    public BulletFireEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BulletFire);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBulletFire && entity.hasBulletFireListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.bulletFire;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.bulletFireListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBulletFire(e, component.IsFire);
            }
        }
    }
}

/// <summary>
/// Per-entity event for Effect; if Effect is replaced every frame to advance CurrentTime, its
/// listeners are called once per frame.
/// </summary>
public sealed class EffectEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IEffectListener> _listenerBuffer = new List<IEffectListener>();

    public EffectEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Effect);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasEffect && entity.hasEffectListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.effect;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.effectListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEffect(e, component.CurrentTime, component.DurationTime);
            }
        }
    }
}

/// <summary>
/// Triggered by the Destroyed component but filtered on GameDestroyedListener, the game-context
/// listener list; the callback passes the component's Type.
/// </summary>
public sealed class GameDestroyedEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IGameDestroyedListener> _listenerBuffer = new List<IGameDestroyedListener>();

    public GameDestroyedEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Destroyed);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasDestroyed && entity.hasGameDestroyedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.destroyed;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e, component.Type);
            }
        }
    }
}

/// <summary>
/// Per-entity event for Position; because the collector holds each entity once, a listener gets at
/// most one OnPosition per entity per Execute, carrying the latest Vector2.
/// </summary>
public sealed class PositionEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IPositionListener> _listenerBuffer = new List<IPositionListener>();

    public PositionEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Position);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasPosition && entity.hasPositionListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.position;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.positionListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPosition(e, component.Position);
            }
        }
    }
}

/// <summary>
/// Per-entity event for Rotate, passing the Vector3 Rotate, then Speed and IsTarget.
/// </summary>
public sealed class RotateEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IRotateListener> _listenerBuffer = new List<IRotateListener>();

    public RotateEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Rotate);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasRotate && entity.hasRotateListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.rotate;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.rotateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRotate(e, component.Rotate, component.Speed, component.IsTarget);
            }
        }
    }
}

/// <summary>
/// Per-entity event passing the six ScaleObstacle values in the order the listener method declares
/// them.
/// </summary>
public sealed class ScaleObstacleEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IScaleObstacleListener> _listenerBuffer = new List<IScaleObstacleListener>();

    public ScaleObstacleEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ScaleObstacle);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasScaleObstacle && entity.hasScaleObstacleListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.scaleObstacle;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.scaleObstacleListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnScaleObstacle(e, component.InitScale, component.CurrentScale, component.TargetScale, component.OpenSpeed, component.CloseSpeed, component.IsMax);
            }
        }
    }
}

/// <summary>
/// Per-entity event for StarState; IsIdle is the only value passed.
/// </summary>
public sealed class StarStateEventSystem : ReactiveSystem<GameEntity> {
    readonly List<IStarStateListener> _listenerBuffer = new List<IStarStateListener>();

    public StarStateEventSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.StarState);
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasStarState && entity.hasStarStateListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.starState;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.starStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnStarState(e, component.IsIdle);
            }
        }
    }
}

/// <summary>
/// Same per-entity pattern on the gameInfo context, so it uses contexts.gameInfo and
/// GameInfoMatcher; a change made through GameInfoContext.ReplaceBattleState lands on the one
/// entity carrying BattleState and is reported here.
/// </summary>
public sealed class BattleStateEventSystem : ReactiveSystem<GameInfoEntity> {
    readonly List<IBattleStateListener> _listenerBuffer = new List<IBattleStateListener>();

    public BattleStateEventSystem(Contexts contexts) : base(contexts.gameInfo) {
    }

    protected override ICollector<GameInfoEntity> GetTrigger(IContext<GameInfoEntity> context) {
        return context.CreateCollector(GameInfoMatcher.BattleState);
    }

    protected override bool Filter(GameInfoEntity entity) {
        return entity.hasBattleState && entity.hasBattleStateListener;
    }

    protected override void Execute(List<GameInfoEntity> entities) {
        foreach (var e in entities) {
            var component = e.battleState;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.battleStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBattleState(e, component.Value);
            }
        }
    }
}

public sealed class GameInfoTeardownEventSystem : ReactiveSystem<GameInfoEntity> {
    readonly List<IGameInfoTeardownListener> _listenerBuffer = new List<IGameInfoTeardownListener>();

    public GameInfoTeardownEventSystem(Contexts contexts) : base(contexts.gameInfo) {
    }

    protected override ICollector<GameInfoEntity> GetTrigger(IContext<GameInfoEntity> context) {
        return context.CreateCollector(GameInfoMatcher.Teardown);
    }

    protected override bool Filter(GameInfoEntity entity) {
        // Teardown is a flag, so the filter checks isTeardown and the callback gets only the
        // entity; turning the flag off and on again counts as a new add and fires again.
        return entity.isTeardown && entity.hasGameInfoTeardownListener;
    }

    protected override void Execute(List<GameInfoEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameInfoTeardownListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTeardown(e);
            }
        }
    }
}

/// <summary>
/// Every event system, one per [Event] component and context.
/// </summary>
public sealed class EventSystems : Feature {

    /// <summary>
    /// Systems execute in the order added here, so within one Execute BallInfo listeners hear
    /// before Position listeners, and the game-info events come last. Building this Feature
    /// constructs every system and so starts every collector.
    /// </summary>
    public EventSystems(Contexts contexts) {
        Add(new BallInfoEventSystem(contexts));
        Add(new BallParamEventSystem(contexts));
        Add(new BallStateEventSystem(contexts));
        Add(new BGSizeEventSystem(contexts));
        Add(new BossStateEventSystem(contexts));
        Add(new BrokenSkillEventSystem(contexts));
        Add(new BulletFireEventSystem(contexts));
        Add(new EffectEventSystem(contexts));
        Add(new GameDestroyedEventSystem(contexts));
        Add(new GameTeardownEventSystem(contexts));
        Add(new PositionEventSystem(contexts));
        Add(new RotateEventSystem(contexts));
        Add(new ScaleObstacleEventSystem(contexts));
        Add(new StarStateEventSystem(contexts));
        Add(new RenderDestroyedEventSystem(contexts));
        Add(new RenderTeardownEventSystem(contexts));
        Add(new InputTeardownEventSystem(contexts));
        Add(new BattleStateEventSystem(contexts));
        Add(new GameInfoTeardownEventSystem(contexts));
    }
}
