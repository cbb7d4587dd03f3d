// Stand-in for Entitas.CodeGeneration.Attributes: the markers the components carry for the generator.
using System;

namespace Entitas.CodeGeneration.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class ContextAttribute : Attribute
    {
        /// <summary>
        /// The context name is dropped here, while the Entitas attribute keeps it in a field.
        /// </summary>
        public ContextAttribute(string contextName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UniqueAttribute : Attribute { }

    public enum EventTarget { Any, Self }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventAttribute : Attribute
    {
        public EventAttribute(EventTarget eventTarget) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PrimaryEntityIndexAttribute : Attribute { }
}
