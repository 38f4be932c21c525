using System;
using System.Threading;
using JetBrains.Core;
using JetBrains.IdeHost;
using JetBrains.Lifetimes;
using ReSharperPlugin.NCrunchForRider;
using ReSharperPlugin.NCrunchForRider.Rider.Model;

namespace Example
{
    /// <summary>
    /// Does the IDE's part: opens a solution through the host stand-in, plays the front end on its
    /// protocol end, and prints what the plugin sends it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- PATH.sln");
                return 2;
            }

            var answered = new ManualResetEventSlim();
            var versionArrived = false;
            using var host = SolutionHost.Open(args[0], typeof(RiderProtocolHub).Assembly);
            var frontend = host.Frontend.GetNCrunchForRiderModel();
            host.Frontend.GetSignal<IntelliJGlobalError>("nCrunchForRiderModel", "errorEvent").Advise(Lifetime.Eternal, error =>
            {
                Console.WriteLine($"Front end got an error: {error.Message}: {error.Details}");
                answered.Set();
            });
            host.Frontend.GetSignal<string>("nCrunchForRiderModel", "nCrunchVersion").Advise(Lifetime.Eternal, version =>
            {
                Console.WriteLine($"Front end got the engine's version: {version}");
                versionArrived = true;
                answered.Set();
            });

            // Once a solution has loaded, the IDE hands over its main window and says so.
            frontend.SendMainWindowHandle.Fire(1);
            frontend.SolutionIsLoaded.Fire(Unit.Instance);

            if (!answered.Wait(TimeSpan.FromSeconds(15)))
                Console.WriteLine("Front end got neither a version nor an error within 15 seconds");
            host.Close();
            Console.WriteLine("Solution closed");
            return versionArrived ? 0 : 1;
        }
    }
}
