// Stand-in for UnityGameFramework.Runtime.GameEntry (the component registry) and GameFrameworkComponent.
using System.Collections.Generic;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public static class GameEntry
    {
        private static readonly List<GameFrameworkComponent> s_Components = new List<GameFrameworkComponent>();

        /// <summary>The registered component of exactly type T, or null.</summary>
        public static T GetComponent<T>() where T : GameFrameworkComponent
        {
            foreach (GameFrameworkComponent component in s_Components)
            {
                if (component != null && component.GetType() == typeof(T))
                {
                    return (T)component;
                }
            }
            return null;
        }

        internal static void RegisterComponent(GameFrameworkComponent component)
        {
            foreach (GameFrameworkComponent registered in s_Components)
            {
                if (registered != null && registered.GetType() == component.GetType())
                {
                    Log.Error("Game Framework component type '{0}' is already exist.", component.GetType().FullName);
                    return;
                }
            }
            s_Components.Add(component);
        }
    }

    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GameEntry.RegisterComponent(this);
        }
    }
}
