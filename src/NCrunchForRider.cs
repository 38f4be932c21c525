/*
 * Starts NCrunch for a solution inside the Rider backend. It checks for a .NET 8 runtime,
 * registers shared services once per process, and starts the protocol hub. It then launches a
 * remote engine for the solution file path. A background thread waits for the engine to finish
 * loading the solution and sends the engine version to the frontend. Startup failures are sent to
 * the frontend as delayed error events instead of being thrown. When the solution lifetime ends, a
 * shutdown flag is set before the engine stops, so the exit callback stays silent.
 */
using System;
using System.Diagnostics;
using System.Threading;
using JetBrains.Application.changes;
using JetBrains.Application.Parts;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.ProjectModel;
using JetBrains.RdBackend.Common.Features.Toolset;
using JetBrains.ReSharper.Feature.Services.Protocol;
using JetBrains.Util;
using nCrunch.Client;
using nCrunch.Common;
using nCrunch.Common.IO;
using nCrunch.Common.Logging;
using nCrunch.Common.Threading;
using nCrunch.Core;
using nCrunch.Core.GlobalErrorHandling;
using nCrunch.Core.ProcessManagement;
using nCrunch.RiderIntegration;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using EventRouter = nCrunch.Common.EventPiping.EventRouter;
using ICoreMessageDispatcher = nCrunch.Common.EventPiping.ICoreMessageDispatcher;
using IExpressMessageDispatcher = nCrunch.Common.EventPiping.IExpressMessageDispatcher;

namespace ReSharperPlugin.NCrunchForRider
{
    [SolutionComponent(Instantiation.DemandAnyThread)]
    internal class NCrunchForRider
    {
        private readonly RiderRemoteBootstrap _remoteEngine;
        /// <summary>
        /// Both flags are static, so every instance in the process shares them: services are
        /// registered only by the first solution opened, and a shutdown flag set by one solution's
        /// termination also silences exit errors for any other.
        /// </summary>
        private static bool _ideServicesInitialised;
        private static bool _riderShuttingDown;

        public NCrunchForRider(ILogger logger, ISolution solution, Lifetime lifetime, ChangeManager changeManager, RiderSolutionToolset toolset)
        {
            try
            {
                // Without a .NET 8 runtime nothing else is set up, not even the termination hook.
                if (!FrameworkDetection.ContainsRuntimeWithMajorVersion(8))
                {
                    writeExceptionToRider(solution, "NCrunch for Rider requires .NET 8 to run. Please install it from https://dotnet.microsoft.com/download/dotnet/8.0");
                    return;
                }
                // Registered before anything else can fail, so the shutdown handler runs even when
                // the engine never starts; in that case _remoteEngine is null and the handler's
                // catch absorbs the resulting exception.
                lifetime.OnTermination(riderShuttingDown);
                if (!_ideServicesInitialised)
                {
                    RiderBackendServiceInitialiser.InitialiseServiceLocator();
                    ServiceLocator.Instance.AddInstance<IErrorHandler>(new RiderErrorHandler(solution));
                    hookupNCrunchLogToRiderLog(logger);
                    _ideServicesInitialised = true;
                }

                RiderProtocolHub.Start(solution.GetProtocolSolution().GetNCrunchForRiderModel(), lifetime, solution, changeManager, toolset);
                toolset.Refresh();
                FilePath databasePath;
                // A solution with no file on disk gets a DummySolution.sln path inside the
                // solution project's folder, so the engine still receives a file path.
                if (StringUtil.IsNullOrEmpty(solution.SolutionFilePath.FileAccessPath))
                {
                    databasePath = DirectoryPath.FromAbsolutePath(solution.SolutionProject.Location.FullPath)
                        .GetFile("DummySolution.sln");
                }
                else
                {
                    databasePath =
                        FilePath.FromAbsoluteOrRelativePath(solution.SolutionFilePath.FileAccessPath, null);
                }

                // The first callback forwards engine error details; the second runs when the
                // engine exits and reports it only if the IDE is not shutting down.
                _remoteEngine = RiderEngineBootstrap.StartRemoteEngine(databasePath, errorDetails => { writeExceptionToRider(solution, errorDetails); }, () =>
                {
                    if (!_riderShuttingDown)
                    {
                        writeExceptionToRider(solution,
                            "The NCrunch engine has terminated unexpectedly, please restart the IDE. If the problem reoccurs please submit a bug report.", "NCrunch engine terminated");
                    }
                });
                if (_remoteEngine == null)
                {
                    writeExceptionToRider(solution, "Failed to start the NCrunch engine");
                    return;
                }


                // Polls every 50 ms with no timeout until the engine reports the solution loaded;
                // the thread is a background thread, so it does not keep the process alive.
                new Thread(() =>
                {
                    try
                    {
                        while (!_remoteEngine.IsSolutionFullyLoaded())
                            Thread.Sleep(50);
                        solution.GetProtocolSolution().GetNCrunchForRiderModel()
                            .NCrunchVersion(_remoteEngine.GetRemoteEngineAssemblyVersion());
                    }
                    catch (Exception e)
                    {
                        writeExceptionToRider(solution, e.ToString());
                    }
                })
                { IsBackground = true }.Start();
            }
            catch (Exception e)
            {
                writeExceptionToRider(solution, e.ToString());
            }

        }

        /// <summary>
        /// Sends the error from a new thread after a 5 second wait, so the caller never blocks; any
        /// exception while sending is dropped.
        /// </summary>
        private static void writeExceptionToRider(ISolution solution, string errorDetails, string errorHeader = "NCrunch encountered an error during the initialisation")
        {
            NCrunchForRiderModel model = solution.GetProtocolSolution().GetNCrunchForRiderModel();
            new Thread(() =>
            {
                Thread.Sleep(5000);
                try
                {
                    model.ErrorEvent(new IntelliJGlobalError(errorHeader, errorDetails));
                }
                catch { }
            }).Start();
        }

        private void riderShuttingDown()
        {
            try
            {
                _riderShuttingDown = true;
                // Any exception here is swallowed, so a failed engine shutdown never propagates
                // into lifetime termination.
                _remoteEngine.Shutdown();
            }
            catch
            {
            }
        }

        private static void hookupNCrunchLogToRiderLog(ILog logger)
        {
            ServiceLocator.Get<SharedMemoryLogBuffer>().RegisterListener(new RiderLoggerListener((verbosity, message) =>
            {
                LoggingLevel logLevel;
                // Engine verbosity levels are mapped one step down onto IDE levels, so Debug and
                // Verbose both become TRACE, and Warning and Critical both become INFO. Any unknown
                // value becomes ERROR.
                switch (verbosity)
                {
                    case LogVerbosity.Debug:
                    case LogVerbosity.Verbose:
                        logLevel = LoggingLevel.TRACE;
                        break;
                    case LogVerbosity.Informational:
                        logLevel = LoggingLevel.VERBOSE;
                        break;
                    case LogVerbosity.Warning:
                        logLevel = LoggingLevel.INFO;
                        break;
                    case LogVerbosity.Critical:
                        logLevel = LoggingLevel.INFO;
                        break;
                    default:
                        logLevel = LoggingLevel.ERROR;
                        break;
                }
                // Trims trailing characters found in Environment.NewLine, so "done\r\n" becomes
                // "done" on Windows.
                logger.Log(logLevel, message.TrimEnd(Environment.NewLine.ToCharArray()), null);
            }));
        }
    }
}
