// Replacement for UnityGameFramework's event component: handlers subscribe by event id; Fire
// queues an event for the next update, FireNow dispatches at once; each event goes back to the
// reference pool once dispatched. Each dispatch is traced with the event's fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class EventComponent : MonoBehaviour
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> m_Handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly Queue<(object Sender, GameEventArgs Args)> m_Events = new Queue<(object, GameEventArgs)>();

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (!m_Handlers.TryGetValue(id, out List<EventHandler<GameEventArgs>> handlers))
            {
                m_Handlers[id] = handlers = new List<EventHandler<GameEventArgs>>();
            }

            if (handlers.Contains(handler))
            {
                throw new InvalidOperationException("Event handler is already subscribed.");
            }

            handlers.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (!m_Handlers.TryGetValue(id, out List<EventHandler<GameEventArgs>> handlers) || !handlers.Remove(handler))
            {
                throw new InvalidOperationException("Event handler is not subscribed.");
            }
        }

        public void Fire(object sender, GameEventArgs e)
        {
            m_Events.Enqueue((sender, e));
        }

        public void FireNow(object sender, GameEventArgs e)
        {
            // Writes the event's type and its public fields and properties except Id to the engine
            // log before dispatch, which the real component does not do; tests match these lines.
            Engine.Trace("event " + Describe(e));
            if (m_Handlers.TryGetValue(e.Id, out List<EventHandler<GameEventArgs>> handlers))
            {
                foreach (EventHandler<GameEventArgs> handler in handlers.ToArray())
                {
                    if (handlers.Contains(handler))
                    {
                        handler(sender, e);
                    }
                }
            }

            ReferencePool.Release(e);
        }

        private void Update()
        {
            while (m_Events.Count > 0)
            {
                (object sender, GameEventArgs e) = m_Events.Dequeue();
                FireNow(sender, e);
            }
        }

        private static string Describe(GameEventArgs e)
        {
            IEnumerable<string> fields = e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Select(f => f.Name + "=" + f.GetValue(e))
                .Concat(e.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.Name != "Id").Select(p => p.Name + "=" + p.GetValue(e)));
            return string.Join(" ", new[] { e.GetType().Name }.Concat(fields));
        }
    }
}
