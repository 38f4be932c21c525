using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JetBrains.Collections.Viewable;
using JetBrains.IdeHost;
using JetBrains.Lifetimes;
using nCrunch.Common;
using nCrunch.Common.EventPiping;
using nCrunch.RiderIntegration;
using ReSharperPlugin.NCrunchForRider.Rider.Model;

namespace ReSharperPlugin.NCrunchForRider.Tests.Support
{
    /// <summary>
    /// A solution opened through the host stand-in, as the IDE opens it, with the test playing the
    /// front end on its protocol end.
    /// </summary>
    internal sealed class TestIde : IDisposable
    {
        private static readonly object FirstLock = new object();
        private static SolutionHost _first;

        private TestIde(SolutionHost host, RiderToolWindowTracker tracker)
        {
            Host = host;
            Tracker = tracker;
            Frontend = host.Frontend.GetNCrunchForRiderModel();
        }

        public SolutionHost Host { get; }
        public NCrunchForRiderModel Frontend { get; }
        public RiderToolWindowTracker Tracker { get; }

        /// <summary>
        /// The process's first solution: the plugin sets up its process-wide services with it, so
        /// its model gets the IErrorHandler's reports. It has no engine and stays open.
        /// </summary>
        public static SolutionHost FirstSolution
        {
            get
            {
                lock (FirstLock)
                    return _first ??= SolutionHost.Open(MissingSolutionPath(), typeof(RiderProtocolHub).Assembly);
            }
        }

        /// <summary>
        /// A solution in a folder that does not exist: no engine starts for it, so the test plays
        /// the engine on the event router.
        /// </summary>
        public static TestIde OpenWithoutEngine() => Open(MissingSolutionPath());

        public static TestIde Open(string solutionPath)
        {
            _ = FirstSolution;
            // The tracker is process-wide; a fresh one keeps each test's theme and windows its own.
            var tracker = new RiderToolWindowTracker();
            ServiceLocator.Instance.AddInstance(tracker);
            return new TestIde(SolutionHost.Open(solutionPath, typeof(RiderProtocolHub).Assembly), tracker);
        }

        /// <summary>
        /// Writes a solution with one project file a name, each holding its name, and gives the
        /// solution's path.
        /// </summary>
        public static string CreateSolution(params string[] projectNames)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ncrunch-tests", Guid.NewGuid().ToString())).FullName;
            var lines = projectNames.Select(name =>
            {
                File.WriteAllText(Path.Combine(folder, name + ".csproj"), $"<Project>{name}</Project>");
                return $"Project(\"{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}\") = \"{name}\", \"{name}.csproj\", \"{{{Guid.NewGuid()}}}\"\nEndProject";
            });
            var solution = Path.Combine(folder, "Solution.sln");
            File.WriteAllText(solution, "Microsoft Visual Studio Solution File, Format Version 12.00\n" + string.Join("\n", lines) + "\n");
            return solution;
        }

        private static string MissingSolutionPath() => Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid(), "Solution.sln");

        public ISignal<T> Signal<T>(string key) => Signal<T>(Host, key);

        public static ISignal<T> Signal<T>(SolutionHost host, string key) => host.Frontend.GetSignal<T>("nCrunchForRiderModel", key);

        /// <summary>
        /// Every value that reaches the front end on the signal with this key, even after the
        /// solution has closed.
        /// </summary>
        public Received<T> Receive<T>(string key) => new Received<T>(Host, key);

        public void Dispose() => Host.Close();
    }

    internal sealed class Received<T>
    {
        private readonly List<T> _values = new List<T>();

        public Received(SolutionHost host, string key)
        {
            host.Frontend.GetNCrunchForRiderModel();
            TestIde.Signal<T>(host, key).Advise(Lifetime.Eternal, value =>
            {
                lock (_values)
                    _values.Add(value);
            });
        }

        public List<T> Values
        {
            get
            {
                lock (_values)
                    return _values.ToList();
            }
        }
    }

    /// <summary>
    /// Plays the engine on the event router: keeps every event routed while it lives.
    /// </summary>
    internal sealed class TestEngine : IDisposable
    {
        private readonly List<RoutedEvent> _events = new List<RoutedEvent>();

        public TestEngine()
        {
            EventRouter.SubscribeTo<RoutedEvent>(record);
        }

        public List<RoutedEvent> Events
        {
            get
            {
                lock (_events)
                    return _events.ToList();
            }
        }

        public List<T> Of<T>() => Events.OfType<T>().ToList();

        public void Publish(RoutedEvent e) => EventRouter.Publish(e);

        public void Dispose() => EventRouter.UnsubscribeInstanceFromAll(this);

        private void record(RoutedEvent e)
        {
            lock (_events)
                _events.Add(e);
        }
    }

    internal static class Wait
    {
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
