/*
 * Registers the NCrunch client services into the global ServiceLocator for the Rider backend
 * process, then initialises the settings engine in standalone mode for Rider. The shared-memory
 * log buffer is created and handed to Logger first, so logging works for every later step.
 * Everything the settings engine call may resolve is registered before it runs. The tool window
 * tracker and log shut-off valve are added last.
 */
using nCrunch.Client;
using nCrunch.Client.Settings;
using nCrunch.Common;
using nCrunch.Common.IO;
using nCrunch.Common.Logging;
using nCrunch.Common.Threading;
using nCrunch.Core;
using nCrunch.Core.GlobalErrorHandling;
using nCrunch.Core.ProcessManagement;
using nCrunch.Core.Threading;
using nCrunch.RiderIntegration;
using EventRouter = nCrunch.Common.EventPiping.EventRouter;
using ICoreMessageDispatcher = nCrunch.Common.EventPiping.ICoreMessageDispatcher;
using IExpressMessageDispatcher = nCrunch.Common.EventPiping.IExpressMessageDispatcher;

namespace ReSharperPlugin.NCrunchForRider
{
    internal static class RiderBackendServiceInitialiser
    {
        public static void InitialiseServiceLocator()
        {
            var logBuffer = new SharedMemoryLogBuffer(0);
            ServiceLocator.Instance.AddInstance<SharedMemoryLogBuffer>(logBuffer);
            Logger.Initialise(logBuffer);
            Logger.MarkUIThread();
            // The parent IDE process id comes from this environment variable; int.Parse throws if
            // the variable is missing or not a number, which aborts the rest of the setup.
            var IDEProcessId = int.Parse(System.Environment.GetEnvironmentVariable("RESHARPER_HOST_PARENT_PROCESS_PID"));
            // Core affinity is assigned by physical core, relative to the parent IDE process.
            ServiceLocator.Instance.AddInstance<ICpuCoreAffinitiser>(new ClientCpuCoreAffinitiser(CpuAffinityAssignmentMode.PhysicalCore, IDEProcessId));
            ServiceLocator.Instance.AddType<IThreadFactory, ThreadFactory>();
            ServiceLocator.Instance.AddInstance<ICoreMessageDispatcher>(new CoreMessageDispatcher());
            ServiceLocator.Instance.AddInstance<IExpressMessageDispatcher>(new ExpressMessageDispatcher());
            ServiceLocator.Instance.AddType<GlobalErrorManager, GlobalErrorManager>(ServiceLocator.LifeStyleType.Singleton);
            ServiceLocator.Instance.AddType<ProcessPoolSizeCalculator, ClientSideProcessPoolSizeCalculator>(ServiceLocator.LifeStyleType.Singleton);
            ServiceLocator.Instance.AddType<IProcessPool, ProcessPool>(ServiceLocator.LifeStyleType.Singleton);
            ServiceLocator.Instance.AddType<IExternalProcessManager, RiderExternalProcessManager>(ServiceLocator.LifeStyleType.Singleton);
            // An IWorkingDirectory registered earlier is kept, so this Rider default applies only
            // when none exists.
            if (!ServiceLocator.Instance.Contains<IWorkingDirectory>())
                ServiceLocator.Instance.AddType<IWorkingDirectory, RiderWorkingDirectory>(ServiceLocator.LifeStyleType.Singleton);
            ServiceLocator.Instance.AddType<IVsInstallationFinder, VsInstallationFinder>(ServiceLocator.LifeStyleType.Singleton);
            Logger.LogLine(LogVerbosity.Informational, "Initialising Settings Engine");
            ServiceLocator.Instance.AddType<IRegistryWrapper, RegistryWrapper>();
            // Called after all the registrations above, so the settings engine starts with these
            // services already available.
            EngineServiceInitialiser.InitialiseSettingsEngine(ClientSettingsMode.Standalone, IDEVersion.Rider, null);
            ServiceLocator.Instance.AddInstance<RiderToolWindowTracker>(new RiderToolWindowTracker());
            ServiceLocator.Instance.AddInstance<LogSystemShutOffValve>(new LogSystemShutOffValve());
        }
    }
}
