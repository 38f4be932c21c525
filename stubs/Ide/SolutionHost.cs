// Stand-in for the IDE host itself: it opens a solution as the IDE does, makes the parts that a
// solution component is handed, creates the plugin's solution components and reports the
// solution's projects as added. Closing it ends the solution's lifetime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using JetBrains.Application.changes;
using JetBrains.Application.Parts;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.ProjectModel;
using JetBrains.RdBackend.Common.Features.Toolset;
using JetBrains.Util;
using ProtocolSolution = JetBrains.Rider.Model.Solution;

namespace JetBrains.IdeHost
{
    public sealed class SolutionHost : IDisposable
    {
        private static readonly Regex ProjectLine = new Regex("^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"[^\"]*\",\\s*\"([^\"]*)\"", RegexOptions.Multiline);
        private readonly LifetimeDefinition _lifetimeDefinition = new LifetimeDefinition();
        private readonly List<object> _components = new List<object>();

        private SolutionHost(string solutionFilePath)
        {
            ProtocolSolution backend;
            (backend, Frontend) = ProtocolSolution.CreateConnectedEnds();
            Solution = new HostSolution(solutionFilePath, backend);
            Toolset = new RiderSolutionToolset { HostChoice = BuildTool.FindSdkMSBuild() };
        }

        public ISolution Solution { get; }
        public ProtocolSolution Frontend { get; }
        public Lifetime Lifetime => _lifetimeDefinition.Lifetime;
        public ChangeManager ChangeManager { get; } = new ChangeManager();
        public RiderSolutionToolset Toolset { get; }
        public ILogger Logger { get; } = new ConsoleLogger();
        public IReadOnlyList<IProject> Projects => ((HostSolution) Solution).Projects;

        /// <summary>
        /// Opens the .sln and creates every [SolutionComponent] class of the plugin's assembly,
        /// handing each constructor the parts that its parameters ask for by type.
        /// </summary>
        public static SolutionHost Open(string solutionFilePath, Assembly pluginAssembly)
        {
            var host = new SolutionHost(Path.GetFullPath(solutionFilePath));
            Environment.SetEnvironmentVariable("RESHARPER_HOST_PARENT_PROCESS_PID", Environment.ProcessId.ToString());
            var parts = new object[] { host.Logger, host.Solution, host.Lifetime, host.ChangeManager, host.Toolset };
            foreach (var type in pluginAssembly.GetTypes().Where(t => t.GetCustomAttribute<SolutionComponentAttribute>() != null))
            {
                var constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
                // Arguments come only from the five parts listed above, so a parameter of any
                // other type, such as another solution component, makes First throw. The IDE's
                // component container, unlike this stub, also hands a component the other
                // components that its constructor asks for.
                var arguments = constructor.GetParameters()
                    .Select(p => parts.First(p.ParameterType.IsInstanceOfType))
                    .ToArray();
                host._components.Add(constructor.Invoke(arguments));
            }

            var change = new ProjectModelChange(host.Solution);
            foreach (var project in host.Projects)
                change.AddChild(new ProjectModelChange(project) { IsAdded = true });
            host.ChangeManager.ReportChange(host.Solution, change);
            return host;
        }

        public void Close() => _lifetimeDefinition.Terminate();

        public void Dispose() => Close();

        private sealed class HostSolution : ISolution
        {
            public HostSolution(string solutionFilePath, ProtocolSolution protocolSolution)
            {
                SolutionFilePath = new FileSystemPath(solutionFilePath);
                SolutionProject = new HostProject(solutionFilePath);
                ProtocolSolution = protocolSolution;
                string text;
                try
                {
                    text = File.ReadAllText(solutionFilePath);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    text = "";
                }
                var folder = Path.GetDirectoryName(solutionFilePath);
                Projects = ProjectLine.Matches(text)
                    .Select(m => (IProject) new HostProject(Path.GetFullPath(Path.Combine(folder, m.Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar)))))
                    .ToList();
            }

            public FileSystemPath SolutionFilePath { get; }
            public IProject SolutionProject { get; }
            public ProtocolSolution ProtocolSolution { get; }
            public List<IProject> Projects { get; }
        }

        private sealed class HostProject : IProject
        {
            public HostProject(string projectFile)
            {
                ProjectFileLocation = new FileSystemPath(projectFile);
                Location = new FileSystemPath(Path.GetDirectoryName(projectFile));
            }

            public FileSystemPath Location { get; }
            public FileSystemPath ProjectFileLocation { get; }
        }

        /// <summary>
        /// Writes "LEVEL message" lines to the console as it stands at each line.
        /// </summary>
        private sealed class ConsoleLogger : ILogger
        {
            public string Category => "NCrunchForRider";

            public bool IsEnabled(LoggingLevel level) => true;

            public void Log(LoggingLevel level, string message, Exception exception = null)
            {
                Console.Out.WriteLine(exception == null ? $"{level} {message}" : $"{level} {message} {exception}");
            }
        }
    }
}
