// Stand-in for the test engine's event router: events are routed, at once and on the publishing
// thread, to every handler of the event's type or of a type it derives from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace nCrunch.Common.EventPiping
{
    /// <summary>
    /// The base of every routed event. As a record, its ToString names the event and its values.
    /// </summary>
    public abstract record RoutedEvent;

    public static class EventRouter
    {
        private static readonly object Lock = new object();
        private static List<(Type type, object target, Action<RoutedEvent> invoke)> _handlers = new List<(Type, object, Action<RoutedEvent>)>();

        public static void SubscribeTo<T>(Action<T> handler) where T : RoutedEvent
        {
            lock (Lock)
                _handlers = new List<(Type, object, Action<RoutedEvent>)>(_handlers) { (typeof(T), handler.Target, e => handler((T) e)) };
        }

        /// <summary>
        /// Drops every handler whose target is the given object.
        /// </summary>
        public static void UnsubscribeInstanceFromAll(object instance)
        {
            lock (Lock)
                _handlers = _handlers.Where(h => !ReferenceEquals(h.target, instance)).ToList();
        }

        /// <summary>
        /// Handlers see the subscriptions as they stood when publishing began, so a handler may
        /// subscribe or publish in turn.
        /// </summary>
        public static void Publish(RoutedEvent e)
        {
            List<(Type type, object target, Action<RoutedEvent> invoke)> handlers;
            lock (Lock)
                handlers = _handlers;
            foreach (var (type, _, invoke) in handlers)
            {
                if (type.IsInstanceOfType(e))
                    invoke(e);
            }
        }
    }

    public interface ICoreMessageDispatcher
    {
    }

    public interface IExpressMessageDispatcher
    {
    }
}
