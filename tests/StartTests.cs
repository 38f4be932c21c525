/*
 * Checks two start-up behaviours against a real solution host. First, the engine's version reaches
 * the front end once the front end reports the solution loaded. Second, closing the solution ends
 * its handling of engine events with no error reported. Each test pairs a TestEngine, which
 * records routed events, with a TestIde on a solution written to a temporary folder.
 */
using System.IO;
using System.Threading;
using JetBrains.Core;
using nCrunch.Client.Synchronisation.SynchronisationEvents;
using nCrunch.RiderIntegration;
using nCrunch.VSAddIn;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class StartTests
    {
        [Fact]
        public void OnceTheSolutionHasLoadedTheFrontEndReceivesTheEnginesVersion()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.Open(TestIde.CreateSolution("Alpha"));
            var versions = ide.Receive<string>("nCrunchVersion");
            // Confirms the engine has seen the solution, by its project file, before the front end
            // reports it loaded.
            Assert.Contains(engine.Of<DteProjectAddedEvent>(), e => Path.GetFileName(e.ProjectFile.AbsolutePath) == "Alpha.csproj");

            ide.Frontend.SolutionIsLoaded.Fire(Unit.Instance);

            Assert.True(Wait.Until(() => versions.Values.Count == 1));
            // The expected version is that of the assembly holding RiderRemoteBootstrap.
            Assert.Equal(typeof(RiderRemoteBootstrap).Assembly.GetName().Version.ToString(), versions.Values[0]);
        }

        [Fact]
        public void ClosingTheSolutionStopsTheEngineWithNoTerminationError()
        {
            using var engine = new TestEngine();
            var ide = TestIde.Open(TestIde.CreateSolution("Alpha"));
            var errors = ide.Receive<IntelliJGlobalError>("errorEvent");
            // A colour scheme change answered by one UIColorsChangedEvent shows the open solution
            // is handling engine events.
            engine.Publish(new VsColorSchemeChangedEvent(default, default));
            Assert.Single(engine.Of<UIColorsChangedEvent>());

            ide.Dispose();
            engine.Publish(new VsColorSchemeChangedEvent(default, default));

            // Still exactly one after closing, so the second publish went unanswered.
            Assert.Single(engine.Of<UIColorsChangedEvent>());
            // An unexpected exit would be reported five seconds after it.
            Thread.Sleep(5500);
            Assert.Empty(errors.Values);
        }
    }
}
