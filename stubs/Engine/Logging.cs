// Stand-in for the test engine's log: Logger writes each line to the log buffer, which hands it
// to every listener registered with it.
using System;
using System.Collections.Generic;

namespace nCrunch.Common.Logging
{
    public enum LogVerbosity
    {
        Debug,
        Verbose,
        Informational,
        Warning,
        Critical
    }

    public class SharedMemoryLogBuffer
    {
        private readonly object _lock = new object();
        private readonly List<RiderLoggerListener> _listeners = new List<RiderLoggerListener>();

        /// <summary>
        /// The size is that of the shared memory that the engine's own processes write to; this
        /// stand-in hands lines on at once, so it keeps none.
        /// </summary>
        public SharedMemoryLogBuffer(int size)
        {
        }

        public void RegisterListener(RiderLoggerListener listener)
        {
            lock (_lock)
                _listeners.Add(listener);
        }

        public void Write(LogVerbosity verbosity, string line)
        {
            RiderLoggerListener[] listeners;
            lock (_lock)
                listeners = _listeners.ToArray();
            foreach (var listener in listeners)
                listener.OnLine(verbosity, line);
        }
    }

    public class RiderLoggerListener
    {
        private readonly Action<LogVerbosity, string> _onLine;

        public RiderLoggerListener(Action<LogVerbosity, string> onLine)
        {
            _onLine = onLine;
        }

        public void OnLine(LogVerbosity verbosity, string line) => _onLine(verbosity, line);
    }

    public static class Logger
    {
        private static SharedMemoryLogBuffer _buffer;

        public static void Initialise(SharedMemoryLogBuffer buffer) => _buffer = buffer;

        /// <summary>
        /// The engine checks UI-thread work against the thread marked here; this stand-in has no
        /// such checks, so there is nothing to mark.
        /// </summary>
        public static void MarkUIThread()
        {
        }

        public static void LogLine(string message) => LogLine(LogVerbosity.Informational, message);

        /// <summary>
        /// Each line ends with a line break, as the engine writes it. Before Initialise the line
        /// goes nowhere.
        /// </summary>
        public static void LogLine(LogVerbosity verbosity, string message)
        {
            _buffer?.Write(verbosity, message + Environment.NewLine);
        }
    }
}
