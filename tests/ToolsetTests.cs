/*
 * Checks how changes to the host's chosen build tool reach the engine. A change to a different
 * build engine asks the front end to report whether the solution is loaded. Its first answer sends
 * RiderSolutionIsFullyLoaded once, and later engine switches send RiderBuildEngineChangedEvent. As
 * the expected events show, a tool whose first argument is true is identified by its path, and
 * others by major version. Choosing the same engine again, or none, asks nothing.
 */
using System;
using JetBrains.Core;
using JetBrains.RdBackend.Common.Features.Toolset;
using nCrunch.Common;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.Compiler;
using nCrunch.RiderIntegration.Events;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class ToolsetTests
    {
        [Fact]
        public void AnotherBuildEngineIsSentOnceTheFrontEndSaysTheSolutionIsLoaded()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.OpenWithoutEngine();
            var requests = ide.Receive<Unit>("requestSolutionIsLoaded");
            // In the expected events below, this tool maps to byPath and the false one to version
            // 16.
            var dotnetBuild = new BuildTool(true, "/sdk/MSBuild.dll", new Version(17, 9));
            var msbuild16 = new BuildTool(false, "/vs/MSBuild.exe", new Version(16, 11));

            ide.Host.Toolset.HostChoice = dotnetBuild;
            ide.Host.Toolset.Changed.Fire(Unit.Instance);
            Assert.Single(requests.Values);
            ide.Frontend.SolutionIsLoaded.Fire(Unit.Instance);
            // Repeated loaded reports must not send RiderSolutionIsFullyLoaded again.
            ide.Frontend.SolutionIsLoaded.Fire(Unit.Instance);
            ide.Host.Toolset.HostChoice = msbuild16;
            ide.Host.Toolset.Changed.Fire(Unit.Instance);
            // This answer, after the switch to the version 16 tool, adds no second fully-loaded
            // event to the expected list.
            ide.Frontend.SolutionIsLoaded.Fire(Unit.Instance);

            var byPath = new BuildEngineId(FilePath.FromAbsoluteOrRelativePath("/sdk/MSBuild.dll"));
            var byVersion = new BuildEngineId((IDEVersion) 16);
            // One request for each change to a different build engine.
            Assert.Equal(2, requests.Values.Count);
            Assert.Equal(new RoutedEvent[]
            {
                new RiderBuildEngineChangedEvent(byPath),
                new RiderSolutionIsFullyLoaded(byPath),
                new RiderBuildEngineChangedEvent(byVersion)
            }, engine.Events.FindAll(e => e is RiderBuildEngineChangedEvent || e is RiderSolutionIsFullyLoaded));
        }

        [Fact]
        public void TheSameBuildEngineOrNoneAsksNothing()
        {
            using var ide = TestIde.OpenWithoutEngine();
            var requests = ide.Receive<Unit>("requestSolutionIsLoaded");
            ide.Host.Toolset.HostChoice = new BuildTool(true, "/sdk/MSBuild.dll", new Version(17, 9));
            ide.Host.Toolset.Changed.Fire(Unit.Instance);

            // The same path with a newer version counts as the same engine, so it asks nothing.
            // Setting the choice to null asks nothing either.
            ide.Host.Toolset.HostChoice = new BuildTool(true, "/sdk/MSBuild.dll", new Version(17, 10));
            ide.Host.Toolset.Changed.Fire(Unit.Instance);
            ide.Host.Toolset.HostChoice = null;
            ide.Host.Toolset.Changed.Fire(Unit.Instance);

            Assert.Single(requests.Values);
        }
    }
}
