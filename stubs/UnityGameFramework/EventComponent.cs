// Stand-in for UnityGameFramework.Runtime.EventComponent: a queued event pool.
using System;
using System.Collections.Generic;
using GameFramework.Event;

namespace UnityGameFramework.Runtime
{
    public sealed class EventComponent : GameFrameworkComponent
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> m_Handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly Queue<KeyValuePair<object, GameEventArgs>> m_Events = new Queue<KeyValuePair<object, GameEventArgs>>();

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            List<EventHandler<GameEventArgs>> handlers;
            if (!m_Handlers.TryGetValue(id, out handlers))
            {
                handlers = new List<EventHandler<GameEventArgs>>();
                m_Handlers.Add(id, handlers);
            }
            // A duplicate handler only logs a warning here. The framework's event pool throws
            // instead unless duplicate handlers are allowed.
            if (handlers.Contains(handler))
            {
                Log.Warning("Event '{0}' already has handler {1}.", id, handler.Method.Name);
                return;
            }
            handlers.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            List<EventHandler<GameEventArgs>> handlers;
            // A missing handler only logs a warning here, whereas the framework's event pool
            // throws.
            if (!m_Handlers.TryGetValue(id, out handlers) || !handlers.Remove(handler))
            {
                Log.Warning("Event '{0}' has no handler {1}.", id, handler.Method.Name);
            }
        }

        /// <summary>Queues the event; it is sent on the next tick.</summary>
        public void Fire(object sender, GameEventArgs e)
        {
            m_Events.Enqueue(new KeyValuePair<object, GameEventArgs>(sender, e));
        }

        // Events fired while dispatching are sent in the same loop. Each event goes to the
        // handlers subscribed when its turn comes (a snapshot).
        internal void Tick()
        {
            while (m_Events.Count > 0)
            {
                KeyValuePair<object, GameEventArgs> item = m_Events.Dequeue();
                List<EventHandler<GameEventArgs>> handlers;
                if (m_Handlers.TryGetValue(item.Value.Id, out handlers))
                {
                    foreach (EventHandler<GameEventArgs> handler in handlers.ToArray())
                    {
                        handler(item.Key, item.Value);
                    }
                }
                item.Value.Clear();
            }
        }
    }
}
