/*
 * Checks how changes in the host's project model reach the engine as Dte project events. Tests
 * build a solution with TestIde.CreateSolution and open it, then either read what opening sent or
 * report a ProjectModelChange tree to the host's ChangeManager. An added project sends
 * DteProjectAddedEvent and then its build XML with the IDE descriptor and build engine. Removed
 * projects are found at any depth of the tree, and a changed project is read at once and read
 * again when its file changes afterwards.
 */
using System.IO;
using System.Linq;
using JetBrains.ProjectModel;
using nCrunch.Client.Synchronisation.SynchronisationEvents;
using nCrunch.Common;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.Compiler;
using nCrunch.Core.ChangeTracking;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class ProjectModelTests
    {
        [Fact]
        public void AnAddedProjectIsSentThenItsBuildXmlDescriptorAndBuildEngine()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.Open(TestIde.CreateSolution("Alpha"));
            var file = projectFile(ide, 0);

            // Only these two kinds are compared, in engine order: the plain added event first,
            // then the one with build XML.
            var events = engine.Events.Where(e => e is DteProjectAddedEvent || e is DteProjectsAddedWithBuildXmlEvent);

            Assert.Equal(new RoutedEvent[]
            {
                new DteProjectAddedEvent(file),
                new DteProjectsAddedWithBuildXmlEvent(file, new BuildXml("<Project>Alpha</Project>"), new IDEDescriptor(IDEVersion.Rider20202, false),
                    new BuildEngineId(FilePath.FromAbsoluteOrRelativePath(ide.Host.Toolset.HostChoice.ExePath.FullPath)))
            }, events);
        }

        [Fact]
        public void ARemovedProjectIsSentEvenWhenItsFileIsGoneAndNestedChangesAreWalked()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.Open(TestIde.CreateSolution("Alpha", "Beta"));
            // Alpha's file is deleted before the change is reported, yet its removal is still sent
            // with the same path.
            File.Delete(projectFile(ide, 0).AbsolutePath);
            var root = new ProjectModelChange(ide.Host.Solution);
            var alpha = new ProjectModelChange(ide.Host.Projects[0]) { IsRemoved = true };
            // Beta is nested under Alpha as a child change, so its removal is found only by
            // walking the tree. The events come in the order Alpha, Beta.
            alpha.AddChild(new ProjectModelChange(ide.Host.Projects[1]) { IsRemoved = true });
            root.AddChild(alpha);

            ide.Host.ChangeManager.ReportChange(ide.Host.Solution, root);

            Assert.Equal(new[] { new DteProjectRemovedEvent(projectFile(ide, 0)), new DteProjectRemovedEvent(projectFile(ide, 1)) },
                engine.Of<DteProjectRemovedEvent>());
        }

        /// <summary>
        /// An external change is reported with source File. A target framework change, a subtree
        /// change, or the project file changing as an item under the project each give Unknown.
        /// </summary>
        [Theory]
        [InlineData("targetFramework", ProjectChangeSource.Unknown)]
        [InlineData("subtree", ProjectChangeSource.Unknown)]
        [InlineData("external", ProjectChangeSource.File)]
        [InlineData("projectFileAsItem", ProjectChangeSource.Unknown)]
        public void AChangedProjectIsReadAgainAndAgainWhenItChangesWithinTwoSeconds(string kind, ProjectChangeSource source)
        {
            using var engine = new TestEngine();
            using var ide = TestIde.Open(TestIde.CreateSolution("Alpha"));
            var file = projectFile(ide, 0);
            var project = new ProjectModelChange(ide.Host.Projects[0])
            {
                IsTargetFrameworkChanged = kind == "targetFramework",
                IsSubtreeChanged = kind == "subtree",
                IsExternallyChanged = kind == "external"
            };
            if (kind == "projectFileAsItem")
                project.AddChild(new ProjectItemChange(null, project, ide.Host.Projects[0].ProjectFileLocation) { IsExternallyChanged = true });
            var root = new ProjectModelChange(ide.Host.Solution);
            root.AddChild(project);

            // The first event carries the text the file had when the change was reported,
            // <Project>Alpha</Project>.
            ide.Host.ChangeManager.ReportChange(ide.Host.Solution, root);
            // Written whole at once, so that no read sees the file half written.
            File.WriteAllText(file.AbsolutePath + ".new", "<Project>changed</Project>");
            File.Move(file.AbsolutePath + ".new", file.AbsolutePath, true);

            // The previous tests' watches may still be running, so only this project counts.
            Assert.True(Wait.Until(() => engine.Of<DteProjectChangedEvent>().Count(e => e.ProjectFile == file) == 2));
            // The build XML carries the file's text, so the second event holds what was written
            // above.
            Assert.Equal(new[]
            {
                new DteProjectChangedEvent(file, source, new BuildXml("<Project>Alpha</Project>")),
                new DteProjectChangedEvent(file, source, new BuildXml("<Project>changed</Project>"))
            }, engine.Of<DteProjectChangedEvent>().Where(e => e.ProjectFile == file));
        }

        /// <summary>
        /// Returns the path as a FilePath so that it compares equal to the ProjectFile of the
        /// engine events.
        /// </summary>
        private static FilePath projectFile(TestIde ide, int index) =>
            FilePath.FromAbsoluteOrRelativePath(ide.Host.Projects[index].ProjectFileLocation.FullPath);
    }
}
