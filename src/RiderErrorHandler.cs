/*
 * Reports NCrunch errors to the Rider frontend by raising an error event on the solution's
 * protocol model. Each event's header includes the error category.
 */
using System;
using System.Collections.Generic;
using JetBrains.ProjectModel;
using JetBrains.ReSharper.Feature.Services.Protocol;
using nCrunch.Common;
using ReSharperPlugin.NCrunchForRider.Rider.Model;

namespace ReSharperPlugin.NCrunchForRider
{
    internal class RiderErrorHandler: IErrorHandler
    {
        private readonly NCrunchForRiderModel _model;
        public RiderErrorHandler(ISolution solution)
        {
            _model = solution.GetProtocolSolution().GetNCrunchForRiderModel();
            StoredErrors = new List<CapturedError>();
        }

        public List<CapturedError> StoredErrors { get; }
        
        public void LogException(Exception exception, ErrorCategory category = ErrorCategory.Unknown, object context = null)
        {
            // The header holds only the category; the full exception text, including the stack
            // trace, becomes the details.
            _model.ErrorEvent(new IntelliJGlobalError($"NCrunch {category} error", exception.ToString()));
        }

        public void LogError(string message, ErrorCategory category = ErrorCategory.Unknown, object context = null,
            string details = null)
        {
            // When no details are given, the message is sent again as the details, so the frontend
            // never receives null details.
            _model.ErrorEvent(new IntelliJGlobalError($"NCrunch {category} error: {message}", details ?? message));
        }
    }
}
