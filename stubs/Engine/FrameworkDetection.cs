// Stand-in for the test engine's check for the .NET runtime that it needs.
using System;
using System.IO;
using System.Linq;
using JetBrains.RdBackend.Common.Features.Toolset;

namespace nCrunch.RiderIntegration
{
    public static class FrameworkDetection
    {
        /// <summary>
        /// True when this process runs on that major version, or the dotnet root has it installed.
        /// </summary>
        public static bool ContainsRuntimeWithMajorVersion(int major)
        {
            if (Environment.Version.Major == major)
                return true;
            var runtimes = new DirectoryInfo(Path.Combine(DotNetRoot.Find(), "shared", "Microsoft.NETCore.App"));
            return runtimes.Exists && runtimes.GetDirectories().Any(d => d.Name.StartsWith(major + "."));
        }
    }
}
