/*
 * Checks the paths by which errors and log lines leave the engine. Log lines are written to the
 * console with a level name, ErrorEvent reports go to the front end's errorEvent signal, the
 * global error list goes as one text, and the IErrorHandler taken from ServiceLocator reports to
 * the front end. Several tests touch shared state (Console.Out, the GlobalErrorManager and the
 * first solution's signals), so they either restore it or filter what they assert on.
 */
using System;
using System.IO;
using System.Linq;
using nCrunch.Common;
using nCrunch.Common.Logging;
using nCrunch.Core.Events;
using nCrunch.Core.GlobalErrorHandling;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class ErrorAndLogTests
    {
        [Theory]
        [InlineData(LogVerbosity.Debug, "TRACE")]
        [InlineData(LogVerbosity.Informational, "VERBOSE")]
        [InlineData(LogVerbosity.Warning, "INFO")]
        [InlineData(LogVerbosity.Critical, "INFO")]
        [InlineData(LogVerbosity.Verbose, "TRACE")]
        public void EngineLogLinesReachTheIdeLogAtTheMappedLevelWithoutTheirLineBreak(LogVerbosity verbosity, string level)
        {
            // The value is discarded, so only the read's side effects matter: whatever TestIde
            // does on first use is in place before Logger is called.
            _ = TestIde.FirstSolution;
            // A fresh Guid keeps the Contains check from matching output left by another case.
            var message = "line " + Guid.NewGuid();
            var log = new StringWriter();
            // Console.Out is swapped for the StringWriter and put back in finally, so a throwing
            // LogLine cannot leave later tests writing into this writer.
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                Logger.LogLine(verbosity, message);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Debug and Verbose map to TRACE, Informational maps to VERBOSE, and Warning and
            // Critical map to INFO. The line must end in a single line break, not a doubled one.
            Assert.Contains($"{level} {message}{Environment.NewLine}", log.ToString());
            Assert.DoesNotContain($"{message}{Environment.NewLine}{Environment.NewLine}", log.ToString());
        }

        [Fact]
        public void OnlyInternalEngineErrorsReachTheFrontEnd()
        {
            using var ide = TestIde.OpenWithoutEngine();
            var errors = ide.Receive<IntelliJGlobalError>("errorEvent");
            using var engine = new TestEngine();

            // An NCrunchError becomes a message prefixed with "NCrunch internal error: " and keeps
            // its details, while null details arrive as an empty string. Only errors with that
            // prefix are compared, in order, so the Unknown one must not come out under it.
            engine.Publish(new ErrorEvent(new CapturedError(ErrorCategory.NCrunchError, "broken", "at somewhere")));
            engine.Publish(new ErrorEvent(new CapturedError(ErrorCategory.NCrunchError, "no details", null)));
            engine.Publish(new ErrorEvent(new CapturedError(ErrorCategory.Unknown, "user's", "details")));

            Assert.Equal(new[]
            {
                new IntelliJGlobalError("NCrunch internal error: broken", "at somewhere"),
                new IntelliJGlobalError("NCrunch internal error: no details", "")
            }, errors.Values.Where(e => e.Message.StartsWith("NCrunch internal")));
        }

        [Fact]
        public void GlobalErrorsGoToTheFrontEndALineEach()
        {
            using var ide = TestIde.OpenWithoutEngine();
            var updates = ide.Receive<string>("updateGlobalErrors");
            // The manager comes from ServiceLocator and is shared, so the finally empties its list
            // for later tests.
            var manager = ServiceLocator.Get<GlobalErrorManager>();
            using var engine = new TestEngine();
            try
            {
                engine.Publish(new GlobalErrorsUpdatedEvent());
                manager.Errors.Add(new GlobalError("first"));
                manager.Errors.Add(new GlobalError("second"));
                engine.Publish(new GlobalErrorsUpdatedEvent());
            }
            finally
            {
                manager.Errors.Clear();
            }

            // The empty list is sent as an empty string. With two errors, each one is followed by
            // a line break, the last one included.
            Assert.Equal(new[] { "", "first" + Environment.NewLine + "second" + Environment.NewLine }, updates.Values);
        }

        [Fact]
        public void TheRegisteredErrorHandlerReportsToTheFrontEnd()
        {
            // Listens on the shared first solution rather than on a new IDE, which is why only
            // messages containing "cannot" are compared.
            var errors = new Received<IntelliJGlobalError>(TestIde.FirstSolution, "errorEvent");

            ServiceLocator.Get<IErrorHandler>().LogError("cannot build");
            ServiceLocator.Get<IErrorHandler>().LogError("cannot test", ErrorCategory.NCrunchError, null, "the details");

            // Here the category's name goes into the message. A call with no category gives
            // Unknown, and a call with no details sends the message itself as details.
            Assert.Equal(new[]
            {
                new IntelliJGlobalError("NCrunch Unknown error: cannot build", "cannot build"),
                new IntelliJGlobalError("NCrunch NCrunchError error: cannot test", "the details")
            }, errors.Values.Where(e => e.Message.Contains("cannot")));
        }
    }
}
