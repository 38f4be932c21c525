// Stand-in for the test engine's error handling: the error handler interface that the plugin
// implements, the error event, and the global error list.
using System;
using System.Collections.Generic;
using nCrunch.Common.EventPiping;

namespace nCrunch.Common
{
    public enum ErrorCategory
    {
        Unknown,
        NCrunchError
    }

    public record CapturedError(ErrorCategory Category, string Message, string Details);

    public interface IErrorHandler
    {
        List<CapturedError> StoredErrors { get; }

        void LogException(Exception exception, ErrorCategory category = ErrorCategory.Unknown, object context = null);

        void LogError(string message, ErrorCategory category = ErrorCategory.Unknown, object context = null, string details = null);
    }

    public static class ErrorHandler
    {
        /// <summary>
        /// Runs the action; an exception goes to the registered IErrorHandler instead of the caller.
        /// </summary>
        public static void DoWithErrorHandling(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                ServiceLocator.Get<IErrorHandler>().LogException(e);
            }
        }
    }
}

namespace nCrunch.Core.Events
{
    public record ErrorEvent(nCrunch.Common.CapturedError Error) : RoutedEvent;
}

namespace nCrunch.Core.GlobalErrorHandling
{
    public record GlobalError(string Text);

    public class GlobalErrorManager
    {
        public List<GlobalError> Errors { get; } = new List<GlobalError>();
    }

    public record GlobalErrorsUpdatedEvent : RoutedEvent;
}
