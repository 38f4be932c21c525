// Stand-in for the test engine's timers.
using System;
using System.Threading;
using nCrunch.Common.Logging;

namespace nCrunch.Common
{
    public interface ITimer
    {
        void Start();

        void Stop();
    }

    public class TimerFactory
    {
        /// <summary>
        /// A timer that calls elapsed one interval after each Start, or after every interval when
        /// autoReset is set. With handleErrors an exception from elapsed is logged, not thrown.
        /// </summary>
        public ITimer CreateTimer(TimeSpan interval, Action elapsed, bool startImmediately, bool handleErrors, bool autoReset)
        {
            var timer = new ThreadingTimer(interval, elapsed, handleErrors, autoReset);
            if (startImmediately)
                timer.Start();
            return timer;
        }

        private sealed class ThreadingTimer : ITimer
        {
            private readonly TimeSpan _interval;
            private readonly bool _autoReset;
            private readonly Timer _timer;

            public ThreadingTimer(TimeSpan interval, Action elapsed, bool handleErrors, bool autoReset)
            {
                _interval = interval;
                _autoReset = autoReset;
                _timer = new Timer(_ =>
                {
                    try
                    {
                        elapsed();
                    }
                    catch (Exception e) when (handleErrors)
                    {
                        Logger.LogLine(LogVerbosity.Warning, $"Timer action failed: {e}");
                    }
                });
            }

            public void Start() => _timer.Change(_interval, _autoReset ? _interval : Timeout.InfiniteTimeSpan);

            public void Stop() => _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
        }
    }
}
