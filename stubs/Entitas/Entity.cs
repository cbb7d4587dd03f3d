// Stand-in for the Entitas library (core): components, entities and contexts.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IComponent { }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);

    public interface IEntity
    {
        bool HasComponent(int index);
        void Destroy();
    }

    public class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public class Entity : IEntity
    {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event Action<IEntity> OnDestroyEntity;

        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;

        public int creationIndex { get; private set; }
        public bool isEnabled { get; private set; }

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo)
        {
            this.creationIndex = creationIndex;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            isEnabled = true;
        }

        string NameOf(int index)
        {
            return _contextInfo != null && index < _contextInfo.componentNames.Length ? _contextInfo.componentNames[index] : index.ToString();
        }

        public void AddComponent(int index, IComponent component)
        {
            // Errors throw InvalidOperationException in this stub, where Entitas throws its own
            // exception types, such as EntityIsNotEnabledException and
            // EntityAlreadyHasComponentException.
            if (!isEnabled)
                throw new InvalidOperationException("Cannot add " + NameOf(index) + ": entity " + creationIndex + " is destroyed.");
            if (HasComponent(index))
                throw new InvalidOperationException("Cannot add " + NameOf(index) + ": entity " + creationIndex + " already has it.");
            _components[index] = component;
            OnComponentAdded?.Invoke(this, index, component);
        }

        /// <summary>
        /// Unlike Entitas, RemoveComponent has no enabled check, so it is not refused on a
        /// destroyed entity.
        /// </summary>
        public void RemoveComponent(int index)
        {
            if (!HasComponent(index))
                throw new InvalidOperationException("Cannot remove " + NameOf(index) + ": entity " + creationIndex + " does not have it.");
            Swap(index, null);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            if (!isEnabled)
                throw new InvalidOperationException("Cannot replace " + NameOf(index) + ": entity " + creationIndex + " is destroyed.");
            if (HasComponent(index))
                Swap(index, component);
            else if (component != null)
                AddComponent(index, component);
        }

        void Swap(int index, IComponent replacement)
        {
            var previous = _components[index];
            if (replacement != previous)
            {
                _components[index] = replacement;
                if (replacement != null)
                    OnComponentReplaced?.Invoke(this, index, previous, replacement);
                else
                    OnComponentRemoved?.Invoke(this, index, previous);
                GetComponentPool(index).Push(previous);
            }
            else
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
            }
        }

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
                throw new InvalidOperationException("Cannot get " + NameOf(index) + ": entity " + creationIndex + " does not have it.");
            return _components[index];
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        public int[] GetComponentIndices()
        {
            var indices = new List<int>();
            for (int i = 0; i < _components.Length; i++)
                if (_components[i] != null) indices.Add(i);
            return indices.ToArray();
        }

        public Stack<IComponent> GetComponentPool(int index)
        {
            return _componentPools[index] ?? (_componentPools[index] = new Stack<IComponent>());
        }

        public IComponent CreateComponent(int index, Type type)
        {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public void RemoveAllComponents()
        {
            for (int i = 0; i < _components.Length; i++)
                if (_components[i] != null) Swap(i, null);
        }

        /// <summary>Removes every component, then leaves the context; the entity can't be used again.</summary>
        public void Destroy()
        {
            if (!isEnabled)
                throw new InvalidOperationException("Entity " + creationIndex + " is already destroyed.");
            RemoveAllComponents();
            isEnabled = false;
            OnDestroyEntity?.Invoke(this);
            OnComponentAdded = null;
            OnComponentRemoved = null;
            OnComponentReplaced = null;
            OnDestroyEntity = null;
        }

        public override string ToString()
        {
            var names = new List<string>();
            foreach (var i in GetComponentIndices()) names.Add(NameOf(i));
            return "Entity_" + creationIndex + "(" + string.Join(", ", names) + ")";
        }
    }
}
