// Stand-in for the test engine's services that the plugin registers and the settings engine that
// it starts. Nothing of them is called in this stand-in, so they are empty.
using nCrunch.Common;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;

namespace nCrunch.Common
{
    public interface IVsInstallationFinder
    {
    }

    public class VsInstallationFinder : IVsInstallationFinder
    {
    }

    public interface IRegistryWrapper
    {
    }

    public class RegistryWrapper : IRegistryWrapper
    {
    }
}

namespace nCrunch.Common.IO
{
    public interface IWorkingDirectory
    {
    }
}

namespace nCrunch.Common.Threading
{
    public interface IThreadFactory
    {
    }

    public class ThreadFactory : IThreadFactory
    {
    }
}

namespace nCrunch.Core
{
    public class ProcessPoolSizeCalculator
    {
    }

    public class LogSystemShutOffValve
    {
    }
}

namespace nCrunch.Core.Threading
{
    public interface ICpuCoreAffinitiser
    {
    }

    public class CoreMessageDispatcher : ICoreMessageDispatcher
    {
    }

    public class ExpressMessageDispatcher : IExpressMessageDispatcher
    {
    }
}

namespace nCrunch.Core.ProcessManagement
{
    public interface IProcessPool
    {
    }

    public class ProcessPool : IProcessPool
    {
    }

    public interface IExternalProcessManager
    {
    }
}

namespace nCrunch.Client
{
    public enum CpuAffinityAssignmentMode
    {
        PhysicalCore
    }

    public class ClientCpuCoreAffinitiser : nCrunch.Core.Threading.ICpuCoreAffinitiser
    {
        public ClientCpuCoreAffinitiser(CpuAffinityAssignmentMode mode, int ideProcessId)
        {
        }
    }

    public class ClientSideProcessPoolSizeCalculator : nCrunch.Core.ProcessPoolSizeCalculator
    {
    }
}

namespace nCrunch.Client.Settings
{
    public enum ClientSettingsMode
    {
        Standalone
    }

    public static class EngineServiceInitialiser
    {
        public static void InitialiseSettingsEngine(ClientSettingsMode mode, IDEVersion ideVersion, DirectoryPath settingsFolder)
        {
        }
    }
}

namespace nCrunch.RiderIntegration
{
    public class RiderExternalProcessManager : nCrunch.Core.ProcessManagement.IExternalProcessManager
    {
    }

    public class RiderWorkingDirectory : IWorkingDirectory
    {
    }
}
