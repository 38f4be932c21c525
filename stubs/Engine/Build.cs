// Stand-in for the test engine's build types: which build engine builds a project, what IDE asks,
// and what the engine is told about a project.
using System;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;

namespace nCrunch.Common
{
    /// <summary>
    /// Besides these, an MSBuild major version is cast to this type to name that MSBuild.
    /// </summary>
    public enum IDEVersion
    {
        Rider,
        Rider20202
    }

    public record IDEDescriptor(IDEVersion Version, bool IsExpressEdition);

    /// <summary>
    /// A project file's build XML as read from the file.
    /// </summary>
    public record BuildXml(string Content, FilePath SourceFile = null)
    {
        public override string ToString() => $"BuildXml {{ {Content?.Length ?? 0} characters }}";
    }
}

namespace nCrunch.Compiler
{
    /// <summary>
    /// A build engine: an MSBuild run through dotnet, named by its path, or one named by its
    /// version. Two ids are equal when they name the same engine.
    /// </summary>
    public sealed record BuildEngineId
    {
        public BuildEngineId(FilePath msBuildPath)
        {
            MSBuildPath = msBuildPath;
        }

        public BuildEngineId(nCrunch.Common.IDEVersion version)
        {
            Version = version;
        }

        public FilePath MSBuildPath { get; }

        public nCrunch.Common.IDEVersion? Version { get; }
    }
}

namespace nCrunch.Core.ChangeTracking
{
    public enum ProjectChangeSource
    {
        Unknown,
        File
    }
}

namespace nCrunch.Client.Synchronisation.SynchronisationEvents
{
    using nCrunch.Common;
    using nCrunch.Compiler;
    using nCrunch.Core.ChangeTracking;

    public record DteProjectAddedEvent(FilePath ProjectFile) : RoutedEvent;

    public record DteProjectRemovedEvent(FilePath ProjectFile) : RoutedEvent;

    public record DteProjectsAddedWithBuildXmlEvent(FilePath ProjectFile, BuildXml BuildXml, IDEDescriptor IDEDescriptor, BuildEngineId BuildEngine) : RoutedEvent;

    public record DteProjectChangedEvent(FilePath ProjectFile, ProjectChangeSource Source, BuildXml BuildXml) : RoutedEvent;
}
