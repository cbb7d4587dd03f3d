// Stand-in for the Entitas library: matchers, collectors and the entity index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity { }

    /// <summary>
    /// These interfaces declare no chaining methods, so AllOf(...).AnyOf(...) and NoneOf, which
    /// Entitas offers, can't be written, and Matcher keeps no none-of list.
    /// </summary>
    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity { }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] _allOf = new int[0], _anyOf = new int[0];
        int[] _indices;

        public string[] componentNames { get; set; }

        public int[] indices
        {
            get { return _indices ?? (_indices = _allOf.Concat(_anyOf).Distinct().OrderBy(i => i).ToArray()); }
        }

        static int[] Merge(IMatcher<TEntity>[] matchers)
        {
            return matchers.SelectMany(m => m.indices).Distinct().OrderBy(i => i).ToArray();
        }

        static string[] NamesOf(IMatcher<TEntity>[] matchers)
        {
            foreach (var m in matchers)
            {
                var names = (m as Matcher<TEntity>)?.componentNames;
                if (names != null) return names;
            }
            return null;
        }

        static int[] Sorted(int[] indices) { return indices.Distinct().OrderBy(i => i).ToArray(); }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { _allOf = Sorted(indices) };
        }

        /// <summary>
        /// Sub-matchers with more than one index are merged as they are; Entitas throws a
        /// MatcherException for them.
        /// </summary>
        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { _allOf = Merge(matchers), componentNames = NamesOf(matchers) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { _anyOf = Sorted(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { _anyOf = Merge(matchers), componentNames = NamesOf(matchers) };
        }

        public bool Matches(TEntity entity)
        {
            return _allOf.All(entity.HasComponent)
                && (_anyOf.Length == 0 || _anyOf.Any(entity.HasComponent));
        }

        public override bool Equals(object obj)
        {
            var m = obj as Matcher<TEntity>;
            return m != null && _allOf.SequenceEqual(m._allOf) && _anyOf.SequenceEqual(m._anyOf);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var i in _allOf) hash = hash * 31 + i;
            foreach (var i in _anyOf) hash = hash * 37 + i;
            return hash;
        }

        string Names(int[] indices)
        {
            return string.Join(", ", indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (_allOf.Length > 0) parts.Add("AllOf(" + Names(_allOf) + ")");
            if (_anyOf.Length > 0) parts.Add("AnyOf(" + Names(_anyOf) + ")");
            return string.Join(".", parts);
        }
    }

    public interface ICollector
    {
        int count { get; }
        void Deactivate();
        void ClearCollectedEntities();
    }

    public interface ICollector<TEntity> : ICollector where TEntity : class, IEntity
    {
        IEnumerable<TEntity> collectedEntities { get; }
    }

    /// <summary>Collects, once each, the entities that entered its group since the last clear.</summary>
    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity
    {
        readonly IGroup<TEntity> _group;
        readonly List<TEntity> _collected = new List<TEntity>();
        readonly HashSet<TEntity> _set = new HashSet<TEntity>();

        public Collector(IGroup<TEntity> group)
        {
            _group = group;
            _group.OnEntityAdded += Collect;
        }

        public int count { get { return _collected.Count; } }
        public IEnumerable<TEntity> collectedEntities { get { return _collected; } }

        public void Deactivate()
        {
            _group.OnEntityAdded -= Collect;
            ClearCollectedEntities();
        }

        void Collect(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            if (_set.Add(entity)) _collected.Add(entity);
        }

        public void ClearCollectedEntities()
        {
            _collected.Clear();
            _set.Clear();
        }
    }

    public static class CollectorContextExtension
    {
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new Collector<TEntity>(context.GetGroup(matcher));
        }
    }

    public interface IEntityIndex
    {
        string name { get; }
    }

    /// <summary>One entity per key, kept up to date from a group; a second entity with a taken key throws.</summary>
    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity
    {
        readonly string _name;
        readonly IGroup<TEntity> _group;
        readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            _name = name;
            _group = group;
            _getKey = getKey;
            _group.OnEntityAdded += OnAdded;
            _group.OnEntityRemoved += OnRemoved;
            foreach (var entity in _group.GetEntities())
                OnAdded(_group, entity, -1, null);
        }

        public string name { get { return _name; } }

        void OnAdded(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            var key = _getKey(entity, component);
            if (_index.ContainsKey(key))
                throw new InvalidOperationException("Entity index " + _name + ": key " + key + " already belongs to " + _index[key]);
            _index.Add(key, entity);
        }

        void OnRemoved(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            _index.Remove(_getKey(entity, component));
        }

        public TEntity GetEntity(TKey key)
        {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }
    }
}
