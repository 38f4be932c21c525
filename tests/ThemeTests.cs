/*
 * Checks how the IDE theme is fetched from the front end and passed to the engine, with the test
 * playing both sides. With no theme, the front end is asked for one each second and whenever a
 * tool window opens. The first theme is resent until the engine confirms it with a
 * UIColorsChangedEvent. Later themes wait until the engine reports it accepts tool window
 * requests. Opening another solution stops the first one's resends.
 */
using System.Linq;
using System.Threading;
using JetBrains.Core;
using nCrunch.RiderIntegration.Events;
using nCrunch.VSAddIn;
using nCrunch.VSAddIn.WpfUI;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class ThemeTests
    {
        [Fact]
        public void WithNoThemeTheFrontEndIsAskedEachSecondAndWhenAToolWindowOpens()
        {
            using var ide = TestIde.OpenWithoutEngine();
            var requests = ide.Receive<Unit>("requestRiderTheme");

            // Two requests within 3.5 seconds fits one per second. The third request must come at
            // once from the tool window opening, since nothing waits before counting.
            Assert.True(Wait.Until(() => requests.Values.Count == 2, 3500));
            ide.Frontend.ToolWindowOpened.Fire("Tests");

            Assert.Equal(3, requests.Values.Count);
        }

        [Fact]
        public void TheFirstThemeIsSentUntilTheEngineConfirmsItAndLaterOnesWaitForToolWindows()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.OpenWithoutEngine();
            var first = new VsColorSchemeChangedEvent(new LightweightColor(0x111111), new LightweightColor(0x222222));
            var requests = ide.Receive<Unit>("requestRiderTheme");

            ide.Frontend.UpdateRiderThemeInfo.Fire(new RiderThemeInfo(0x111111, 0x222222));
            // The theme is forwarded to the engine as soon as the front end sends it. While still
            // unconfirmed, a second copy follows within 2.5 seconds.
            Assert.Single(engine.Events, e => first.Equals(e));
            Assert.True(Wait.Until(() => engine.Events.Count(first.Equals) == 2, 2500));
            engine.Publish(new UIColorsChangedEvent());
            ide.Frontend.UpdateRiderThemeInfo.Fire(new RiderThemeInfo(0x333333, 0x444444));
            // Once the first theme is confirmed, a new theme is held back rather than forwarded.
            Assert.DoesNotContain(new VsColorSchemeChangedEvent(new LightweightColor(0x333333), new LightweightColor(0x444444)), engine.Events);
            var sentOnConfirmation = engine.Events.Count(first.Equals);
            // Sleeping past the resend period would reveal any further copy of the confirmed
            // theme.
            Thread.Sleep(2200);

            Assert.Equal(sentOnConfirmation, engine.Events.Count(first.Equals));
            // The tracker keeps the first theme's foreground colour. Having a theme means the
            // front end is no longer asked for one.
            Assert.Equal(new LightweightColor(0x111111), ide.Tracker.ForeGroundColor);
            Assert.Empty(requests.Values);
            // With tool window requests accepted, the held-back kind of update now goes straight
            // to the engine.
            engine.Publish(new RiderReadyToAcceptToolWindowRequests());
            ide.Frontend.UpdateRiderThemeInfo.Fire(new RiderThemeInfo(0x333333, 0x444444));
            Assert.Contains(new VsColorSchemeChangedEvent(new LightweightColor(0x333333), new LightweightColor(0x444444)), engine.Events);
        }

        [Fact]
        public void AnUnconfirmedThemeIsNoLongerSentOnceANewSolutionStartsAnotherHub()
        {
            using var engine = new TestEngine();
            using var first = TestIde.OpenWithoutEngine();
            var theme = new VsColorSchemeChangedEvent(new LightweightColor(0x555555), new LightweightColor(0x666666));
            first.Frontend.UpdateRiderThemeInfo.Fire(new RiderThemeInfo(0x555555, 0x666666));

            using var second = TestIde.OpenWithoutEngine();
            var sentBeforeTheSecondHub = engine.Events.Count(theme.Equals);
            // If the first solution still resent its unconfirmed theme, at least one more copy
            // would arrive during this sleep.
            Thread.Sleep(2200);

            Assert.Equal(sentBeforeTheSecondHub, engine.Events.Count(theme.Equals));
        }
    }
}
