// Stand-in for the IDE host's toolset: the host chooses the build tool, Refresh takes up the
// host's current choice, and the host fires Changed when it chose again.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JetBrains.Collections.Viewable;
using JetBrains.Core;
using JetBrains.ProjectModel;
using JetBrains.ProjectModel.BuildTools;

namespace JetBrains.RdBackend.Common.Features.Toolset
{
    public class RiderSolutionToolset
    {
        private readonly Signal<Unit> _changed = new Signal<Unit>();
        private IBuildTool _buildTool;

        public ISignal<Unit> Changed => _changed;

        /// <summary>The build tool that the host has chosen; Refresh takes it up.</summary>
        public IBuildTool HostChoice { get; set; }

        public void Refresh() => _buildTool = HostChoice;

        public IBuildTool GetBuildTool() => _buildTool;
    }

    public class BuildTool : IBuildTool
    {
        public BuildTool(bool useDotNetCoreForLaunch, string exePath, Version version)
        {
            UseDotNetCoreForLaunch = useDotNetCoreForLaunch;
            ExePath = new FileSystemPath(exePath);
            Version = version;
        }

        public bool UseDotNetCoreForLaunch { get; }
        public FileSystemPath ExePath { get; }
        public Version Version { get; }

        /// <summary>
        /// The MSBuild of the newest .NET SDK on this machine, or null when there is none.
        /// </summary>
        public static BuildTool FindSdkMSBuild()
        {
            var sdkFolder = new DirectoryInfo(Path.Combine(DotNetRoot.Find(), "sdk"));
            if (!sdkFolder.Exists)
                return null;
            var msbuild = sdkFolder.GetDirectories()
                .Where(d => Version.TryParse(d.Name.Split('-')[0], out _))
                .OrderByDescending(d => Version.Parse(d.Name.Split('-')[0]))
                .Select(d => Path.Combine(d.FullName, "MSBuild.dll"))
                .FirstOrDefault(File.Exists);
            if (msbuild == null)
                return null;
            var info = FileVersionInfo.GetVersionInfo(msbuild);
            return new BuildTool(true, msbuild, new Version(info.FileMajorPart, info.FileMinorPart));
        }
    }

    /// <summary>
    /// The folder of the dotnet that runs on this machine: DOTNET_ROOT, else the folder of the
    /// dotnet found on PATH.
    /// </summary>
    public static class DotNetRoot
    {
        public static string Find()
        {
            var root = Environment.GetEnvironmentVariable("DOTNET_ROOT");
            if (!string.IsNullOrEmpty(root))
                return root;
            foreach (var folder in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                var dotnet = new FileInfo(Path.Combine(folder, OperatingSystem.IsWindows() ? "dotnet.exe" : "dotnet"));
                if (!dotnet.Exists)
                    continue;
                var target = dotnet.ResolveLinkTarget(true) ?? dotnet;
                return Path.GetDirectoryName(target.FullName);
            }
            return OperatingSystem.IsWindows() ? @"C:\Program Files\dotnet" : "/usr/share/dotnet";
        }
    }
}
