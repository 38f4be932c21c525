/*
 * Maps a build tool to an engine identifier: null yields null, a .NET Core launcher is identified
 * by its executable path, and any other tool by its major version.
 */
using JetBrains.Util;
using nCrunch.Common;
using nCrunch.Common.IO;
using nCrunch.Compiler;
using JetBrains.ProjectModel.BuildTools;

namespace ReSharperPlugin.NCrunchForRider
{
  public static class BuildToolExtension
  {
    public static BuildEngineId GetBuildEngine(this IBuildTool buildTool)
    {
      if (buildTool == null)
        return null;
      return buildTool.UseDotNetCoreForLaunch ? new BuildEngineId(FilePath.FromAbsoluteOrRelativePath(buildTool.ExePath.FullPath, null)) : new BuildEngineId((IDEVersion) buildTool.Version.Major);
    }
  }
}
