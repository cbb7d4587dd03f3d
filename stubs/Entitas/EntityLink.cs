// Stand-in for Entitas.Unity: links a GameObject to the entity it shows.
using System;
using UnityEngine;

namespace Entitas.Unity
{
    public class EntityLink : MonoBehaviour
    {
        public IEntity entity { get; private set; }

        /// <summary>
        /// This stub ignores the context argument and does not retain the entity, unlike
        /// Entitas.Unity.
        /// </summary>
        public void Link(IEntity entity, IContext context)
        {
            if (this.entity != null)
                throw new InvalidOperationException(name + " is already linked to " + this.entity);
            this.entity = entity;
        }

        public void Unlink()
        {
            if (entity == null)
                throw new InvalidOperationException(name + " is not linked");
            entity = null;
        }
    }

    public static class GameObjectExtension
    {
        public static EntityLink Link(this GameObject gameObject, IEntity entity, IContext context)
        {
            var link = gameObject.GetEntityLink() ?? gameObject.AddComponent<EntityLink>();
            link.Link(entity, context);
            return link;
        }

        /// <summary>Unlinks and removes the EntityLink, so GetEntityLink returns null afterwards.</summary>
        public static void Unlink(this GameObject gameObject)
        {
            var link = gameObject.GetEntityLink();
            link.Unlink();
            UnityEngine.Object.Destroy(link);
        }

        public static EntityLink GetEntityLink(this GameObject gameObject)
        {
            return gameObject.GetComponent<EntityLink>();
        }
    }
}
