/*
 * Checks that an EventBuffer holds published events until MarkReady, then routes them through
 * EventRouter in the order published, and passes later ones on at once. The assembly-wide
 * attribute turns off xUnit's parallel runs, since these tests share static state such as
 * EventRouter subscriptions and Console.Out.
 */
using System.Collections.Generic;
using nCrunch.Common.EventPiping;
using nCrunch.RiderIntegration.StatusIcon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class EventBufferTests
    {
        [Fact]
        public void HoldsEventsUntilReadyThenPublishesThemInOrderAndLaterOnesAtOnce()
        {
            var seen = new List<RoutedEvent>();
            EventRouter.SubscribeTo<RiderStatusIconHeightEvent>(seen.Add);
            try
            {
                var buffer = new EventBuffer("test");
                buffer.Publish(new RiderStatusIconHeightEvent(1));
                buffer.Publish(new RiderStatusIconHeightEvent(2));
                Assert.Empty(seen);

                buffer.MarkReady();
                Assert.Equal(new RoutedEvent[] { new RiderStatusIconHeightEvent(1), new RiderStatusIconHeightEvent(2) }, seen);

                buffer.Publish(new RiderStatusIconHeightEvent(3));
                Assert.Equal(3, seen.Count);
                Assert.Equal(new RiderStatusIconHeightEvent(3), seen[2]);
            }
            finally
            {
                // The list is the target of the seen.Add delegate, so this removes the
                // subscription. It runs in finally so that a failed assertion leaves no handler
                // behind.
                EventRouter.UnsubscribeInstanceFromAll(seen);
            }
        }
    }
}
