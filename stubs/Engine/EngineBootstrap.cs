// Stand-in for the test engine itself, which runs in a process of its own: a small engine in this
// process that answers on the event router as the plugin expects the engine to.
using System;
using System.IO;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.Common.Logging;
using nCrunch.RiderIntegration.Events;
using nCrunch.VSAddIn;

namespace nCrunch.RiderIntegration
{
    public static class RiderEngineBootstrap
    {
        /// <summary>
        /// Starts an engine for the solution whose database sits beside the given path, or gives
        /// null when that folder does not exist.
        /// </summary>
        public static RiderRemoteBootstrap StartRemoteEngine(FilePath database, Action<string> onError, Action onExit)
        {
            if (!Directory.Exists(Path.GetDirectoryName(database.AbsolutePath)))
                return null;
            var engine = new RiderRemoteBootstrap(onError, onExit);
            EventRouter.Publish(new RiderEngineBootstrapCompletedEvent());
            return engine;
        }
    }

    public class RiderRemoteBootstrap
    {
        private readonly Action<string> _onError;
        private readonly Action _onExit;
        private volatile bool _fullyLoaded;

        internal RiderRemoteBootstrap(Action<string> onError, Action onExit)
        {
            _onError = onError;
            _onExit = onExit;
            EventRouter.SubscribeTo<RoutedEvent>(e => guarded(() => Logger.LogLine(LogVerbosity.Informational, $"Engine received {e}")));
            EventRouter.SubscribeTo<RiderSolutionIsFullyLoaded>(_ => _fullyLoaded = true);
            EventRouter.SubscribeTo<RiderBuildEngineChangedEvent>(_ => _fullyLoaded = true);
            EventRouter.SubscribeTo<VsColorSchemeChangedEvent>(_ => guarded(() => EventRouter.Publish(new UIColorsChangedEvent())));
            // It has bootstrapped by the time anything reaches it, so the main window is all that
            // tool windows wait for.
            EventRouter.SubscribeTo<RiderMainWindowEventHandleReceivedEvent>(_ => guarded(() => EventRouter.Publish(new RiderReadyToAcceptToolWindowRequests())));
        }

        public bool IsSolutionFullyLoaded() => _fullyLoaded;

        public string GetRemoteEngineAssemblyVersion() => typeof(RiderRemoteBootstrap).Assembly.GetName().Version.ToString();

        public void Shutdown()
        {
            EventRouter.UnsubscribeInstanceFromAll(this);
            _onExit();
        }

        private void guarded(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                _onError(e.ToString());
            }
        }
    }
}
