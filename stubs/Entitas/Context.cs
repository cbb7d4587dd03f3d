// Stand-in for the Entitas library: contexts and groups.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Entitas
{
    public interface IContext
    {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity
    {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity
    {
        readonly int _totalComponents;
        readonly int _startCreationIndex;
        int _creationIndex;
        readonly ContextInfo _contextInfo;
        readonly Func<TEntity> _entityFactory;
        readonly Stack<IComponent>[] _componentPools;
        readonly List<TEntity> _entities = new List<TEntity>();
        TEntity[] _entitiesCache;
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<TEntity> entityFactory)
        {
            _totalComponents = totalComponents;
            _startCreationIndex = _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
        }

        /// <summary>
        /// CreateEntity always builds a new entity from the factory, and this stub raises no
        /// OnEntityCreated event; Entitas reuses destroyed entities from a pool and does raise that
        /// event.
        /// </summary>
        public TEntity CreateEntity()
        {
            var entity = _entityFactory();
            var e = (Entity)(IEntity)entity;
            e.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo);
            _entities.Add(entity);
            _entitiesCache = null;
            e.OnComponentAdded += (en, index, c) => UpdateGroups((TEntity)en, index, c);
            e.OnComponentRemoved += (en, index, c) => UpdateGroups((TEntity)en, index, c);
            e.OnComponentReplaced += (en, index, previous, c) => ReplaceInGroups((TEntity)en, index, previous, c);
            e.OnDestroyEntity += en => { _entities.Remove((TEntity)en); _entitiesCache = null; };
            return entity;
        }

        /// <summary>
        /// Here each group updates its membership and raises its event before the next group is
        /// handled; Entitas first updates the membership of every group, then raises the events.
        /// </summary>
        void UpdateGroups(TEntity entity, int index, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null) return;
            foreach (var group in groups.ToArray())
                group.HandleEntity(entity, index, component);
        }

        void ReplaceInGroups(TEntity entity, int index, IComponent previous, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null) return;
            foreach (var group in groups.ToArray())
                group.UpdateEntity(entity, index, previous, component);
        }

        public TEntity[] GetEntities()
        {
            return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
        }

        /// <summary>
        /// A new group raises no OnGroupCreated event in this stub, unlike Entitas.
        /// </summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            Group<TEntity> group;
            if (_groups.TryGetValue(matcher, out group)) return group;
            group = new Group<TEntity>(matcher);
            foreach (var entity in _entities)
                group.HandleEntitySilently(entity);
            _groups.Add(matcher, group);
            foreach (var index in matcher.indices)
                (_groupsForIndex[index] ?? (_groupsForIndex[index] = new List<Group<TEntity>>())).Add(group);
            return group;
        }

        /// <summary>
        /// With no retain counts, nothing is checked after destroying; Entitas throws if destroyed
        /// entities are still retained.
        /// </summary>
        public void DestroyAllEntities()
        {
            foreach (var entity in GetEntities())
                entity.Destroy();
            _entities.Clear();
            _entitiesCache = null;
        }

        /// <summary>Destroys every entity and starts the creation index over; groups and indices stay.</summary>
        public void Reset()
        {
            DestroyAllEntities();
            _creationIndex = _startCreationIndex;
        }

        /// <summary>
        /// A duplicate or unknown index name throws InvalidOperationException here, where Entitas
        /// throws its own EntityIndexException.
        /// </summary>
        public void AddEntityIndex(IEntityIndex entityIndex)
        {
            if (_entityIndices.ContainsKey(entityIndex.name))
                throw new InvalidOperationException("Entity index " + entityIndex.name + " already exists in " + _contextInfo.name);
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            IEntityIndex index;
            if (!_entityIndices.TryGetValue(name, out index))
                throw new InvalidOperationException("No entity index " + name + " in " + _contextInfo.name);
            return index;
        }

        public override string ToString() { return _contextInfo.name; }
    }

    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;

    public interface IGroup<TEntity> : IEnumerable<TEntity> where TEntity : class, IEntity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    /// <summary>The entities of a context that match a matcher, kept in the order they joined.</summary>
    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;

        readonly IMatcher<TEntity> _matcher;
        readonly List<TEntity> _entities = new List<TEntity>();
        readonly HashSet<TEntity> _set = new HashSet<TEntity>();
        TEntity[] _cache;

        public Group(IMatcher<TEntity> matcher) { _matcher = matcher; }

        public void HandleEntitySilently(TEntity entity)
        {
            if (_matcher.Matches(entity)) Add(entity);
            else Remove(entity);
        }

        public void HandleEntity(TEntity entity, int index, IComponent component)
        {
            if (_matcher.Matches(entity))
            {
                if (Add(entity)) OnEntityAdded?.Invoke(this, entity, index, component);
            }
            else if (Remove(entity))
            {
                OnEntityRemoved?.Invoke(this, entity, index, component);
            }
        }

        /// <summary>A replaced component of a member is reported as removed, then added again.</summary>
        public void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (_set.Contains(entity))
            {
                OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                OnEntityAdded?.Invoke(this, entity, index, newComponent);
            }
            else
            {
                HandleEntity(entity, index, newComponent);
            }
        }

        bool Add(TEntity entity)
        {
            if (!_set.Add(entity)) return false;
            _entities.Add(entity);
            _cache = null;
            return true;
        }

        bool Remove(TEntity entity)
        {
            if (!_set.Remove(entity)) return false;
            _entities.Remove(entity);
            _cache = null;
            return true;
        }

        public TEntity[] GetEntities()
        {
            return _cache ?? (_cache = _entities.ToArray());
        }

        public List<TEntity> GetEntities(List<TEntity> buffer)
        {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        public TEntity GetSingleEntity()
        {
            if (_entities.Count > 1)
                throw new InvalidOperationException("Group " + _matcher + " holds " + _entities.Count + " entities, expected one.");
            return _entities.Count == 1 ? _entities[0] : null;
        }

        /// <summary>Enumerates a snapshot, so the loop body may change the group.</summary>
        public IEnumerator<TEntity> GetEnumerator()
        {
            return ((IEnumerable<TEntity>)GetEntities()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString() { return "Group(" + _matcher + ")"; }
    }
}
