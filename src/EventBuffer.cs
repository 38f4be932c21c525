/*
 * Holds routed events until MarkReady is called, then forwards them to the global EventRouter in
 * arrival order; after that, each event passes straight through.
 */
using System.Collections.Generic;
using nCrunch.Common.EventPiping;
using nCrunch.Common.Logging;

namespace ReSharperPlugin.NCrunchForRider
{
    public class EventBuffer
    {
        private readonly List<RoutedEvent> _heldEvents;
        private string _name;

        public EventBuffer(string name)
        {
            _name = name;
            _heldEvents = new List<RoutedEvent>();
        }

        public bool IsReady { get; private set; }

        public void MarkReady()
        {
            Logger.LogLine(LogVerbosity.Debug, $"Event buffer ({_name}) is ready, publishing events");
            // IsReady is set before the flush, so any event published through this buffer while
            // held events are being routed goes directly to the router rather than into the list
            // being iterated.
            IsReady = true;
            _heldEvents.ForEach(EventRouter.Publish);
            _heldEvents.Clear();
        }

        public void Publish(RoutedEvent e)
        {
            if (IsReady)
            {
                EventRouter.Publish(e);
                return;
            }

            Logger.LogLine(LogVerbosity.Debug, $"Holding back event for ({_name}): {e}");
            _heldEvents.Add(e);
        }
    }
}
