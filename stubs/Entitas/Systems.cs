// Stand-in for the Entitas library: system interfaces, reactive systems and Systems.
using System.Collections.Generic;

namespace Entitas
{
    public interface ISystem { }
    public interface IInitializeSystem : ISystem { void Initialize(); }
    public interface IExecuteSystem : ISystem { void Execute(); }
    public interface ICleanupSystem : ISystem { void Cleanup(); }
    public interface ITearDownSystem : ISystem { void TearDown(); }

    /// <summary>
    /// Only Deactivate is declared, with no Activate or Clear, so a reactive system can't be
    /// switched back on once deactivated, unlike Entitas.
    /// </summary>
    public interface IReactiveSystem : IExecuteSystem
    {
        void Deactivate();
    }

    /// <summary>Runs Execute(list) on the entities its collector gathered since last time, once each, if any pass Filter.</summary>
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity
    {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context)
        {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Deactivate() { _collector.Deactivate(); }

        /// <summary>
        /// Unlike Entitas, the filtered entities are not retained while Execute(list) runs.
        /// </summary>
        public void Execute()
        {
            if (_collector.count == 0) return;
            foreach (var e in _collector.collectedEntities)
                if (Filter(e)) _buffer.Add(e);
            _collector.ClearCollectedEntities();
            if (_buffer.Count > 0)
            {
                try { Execute(_buffer); }
                finally { _buffer.Clear(); }
            }
        }

        public override string ToString() { return GetType().Name; }
    }

    /// <summary>An ordered list of systems, run phase by phase in the order they were added.</summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system)
        {
            if (system is IInitializeSystem i) _initializeSystems.Add(i);
            if (system is IExecuteSystem e) _executeSystems.Add(e);
            if (system is ICleanupSystem c) _cleanupSystems.Add(c);
            if (system is ITearDownSystem t) _tearDownSystems.Add(t);
            return this;
        }

        public virtual void Initialize() { foreach (var s in _initializeSystems) s.Initialize(); }
        public virtual void Execute() { foreach (var s in _executeSystems) s.Execute(); }
        public virtual void Cleanup() { foreach (var s in _cleanupSystems) s.Cleanup(); }
        public virtual void TearDown() { foreach (var s in _tearDownSystems) s.TearDown(); }

        /// <summary>
        /// This stub has no ActivateReactiveSystems or ClearReactiveSystems counterpart.
        /// </summary>
        public void DeactivateReactiveSystems()
        {
            foreach (var s in _executeSystems)
            {
                if (s is IReactiveSystem r) r.Deactivate();
                if (s is Systems nested) nested.DeactivateReactiveSystems();
            }
        }
    }
}
