// Stand-in for the IDE host's project model: the solution and its projects as the host opened
// them, and the change tree that it reports when they change.
using System.Collections.Generic;
using JetBrains.Application.changes;

namespace JetBrains.ProjectModel
{
    /// <summary>
    /// A path as the IDE keeps it. FileAccessPath is empty for a path that names nothing.
    /// </summary>
    public class FileSystemPath
    {
        public FileSystemPath(string fullPath)
        {
            FullPath = fullPath ?? "";
        }

        public string FullPath { get; }

        public string FileAccessPath => FullPath;
    }

    public interface IProjectModelElement
    {
    }

    public interface IProject : IProjectModelElement
    {
        /// <summary>The project's folder.</summary>
        FileSystemPath Location { get; }

        FileSystemPath ProjectFileLocation { get; }
    }

    public interface ISolution : IProjectModelElement, IChangeProvider
    {
        FileSystemPath SolutionFilePath { get; }

        /// <summary>The project that stands for the solution itself; its folder holds the .sln.</summary>
        IProject SolutionProject { get; }

        /// <summary>The backend's end of the protocol with the front end.</summary>
        Rider.Model.Solution ProtocolSolution { get; }
    }

    public class ProjectModelChange
    {
        private readonly List<ProjectModelChange> _children = new List<ProjectModelChange>();

        public ProjectModelChange(IProjectModelElement element)
        {
            ProjectModelElement = element;
        }

        public IProjectModelElement ProjectModelElement { get; }
        public bool IsAdded { get; set; }
        public bool IsRemoved { get; set; }
        public bool IsTargetFrameworkChanged { get; set; }
        public bool IsSubtreeChanged { get; set; }
        public bool IsExternallyChanged { get; set; }

        public void AddChild(ProjectModelChange child) => _children.Add(child);

        public IEnumerable<ProjectModelChange> GetChildren() => _children;
    }

    /// <summary>
    /// A change of a file inside a project: ParentDelta is the change of the project that holds it.
    /// </summary>
    public class ProjectItemChange : ProjectModelChange
    {
        public ProjectItemChange(IProjectModelElement item, ProjectModelChange parentDelta, FileSystemPath oldLocation) : base(item)
        {
            ParentDelta = parentDelta;
            OldLocation = oldLocation;
        }

        public ProjectModelChange ParentDelta { get; }

        public FileSystemPath OldLocation { get; }
    }
}

namespace JetBrains.ProjectModel.BuildTools
{
    public interface IBuildTool
    {
        /// <summary>True for a build tool that runs through dotnet, such as the SDK's MSBuild.dll.</summary>
        bool UseDotNetCoreForLaunch { get; }

        FileSystemPath ExePath { get; }

        System.Version Version { get; }
    }
}
