// Stand-in for the IDE host's component model and utilities that the plugin uses.
using System;
using JetBrains.Diagnostics;
using JetBrains.ProjectModel;

namespace JetBrains.Application.Parts
{
    public enum Instantiation
    {
        DemandAnyThread
    }

    /// <summary>
    /// Marks a class that the host creates, through its constructor, when a solution opens.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SolutionComponentAttribute : Attribute
    {
        public SolutionComponentAttribute(Instantiation instantiation)
        {
            Instantiation = instantiation;
        }

        public Instantiation Instantiation { get; }
    }
}

namespace JetBrains.Util
{
    public interface ILogger : ILog
    {
    }

    public static class StringUtil
    {
        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }
}

namespace JetBrains.ReSharper.Feature.Services.Protocol
{
    public static class SolutionProtocolEx
    {
        public static Rider.Model.Solution GetProtocolSolution(this ISolution solution) => solution.ProtocolSolution;
    }
}
