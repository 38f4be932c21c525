/*
 * Checks that events the engine publishes come out on the front end's model signals with their
 * fields carried over. Each test opens an IDE without an engine, starts a TestEngine, takes one
 * receiver per signal name with ide.Receive, publishes engine events, and then compares each
 * receiver's Values, in arrival order, with the model values expected. The last test also checks
 * the reverse direction: a front-end signal fired after the bootstrap event reaches the engine.
 */
using System;
using nCrunch.Client.UI;
using nCrunch.Client.UI.ContextualCommands.Commands;
using nCrunch.Common.IO;
using nCrunch.Core;
using nCrunch.RiderIntegration.Debugger;
using nCrunch.RiderIntegration.Editor;
using nCrunch.RiderIntegration.Events;
using nCrunch.RiderIntegration.Events.RiderCornerPopup;
using nCrunch.RiderIntegration.StatusIcon;
using nCrunch.VSAddIn.Menu;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;
using JetBrains.Core;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class EngineToIdeTests
    {
        /// <summary>
        /// Static, so one random value is shared by every test in the class for a run. The equality
        /// checks hold because the same Guid goes into the engine event and into the expected model
        /// value.
        /// </summary>
        private static readonly Guid Id = Guid.NewGuid();

        [Fact]
        public void CornerPopupIsShownWithItsLabelsAndHidden()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            // Receivers are taken before anything is published, and each later assertion reads
            // what its signal got. The hide signal carries only Unit, so its count is all that is
            // checked.
            var shown = ide.Receive<CornerPopup>("showCornerPopup");
            var hidden = ide.Receive<Unit>("hideCornerPopup");

            // The labels map one to one, and in order, into CornerPopupLabelWrapper with text, id
            // and flag kept, the Guid.Empty label included. The content and the two sizes, 300 and
            // 200, keep their order.
            engine.Publish(new RiderCornerPopupShowEvent(new[] { new RiderCornerPopupLabel("Run", Id, true), new RiderCornerPopupLabel("text", Guid.Empty, false) }, "content", 300, 200));
            engine.Publish(new RiderCornerPopupHideEvent());

            Assert.Equal(new[] { new CornerPopup(new[] { new CornerPopupLabelWrapper("Run", Id, true), new CornerPopupLabelWrapper("text", Guid.Empty, false) }, "content", 300, 200) }, shown.Values);
            Assert.Single(hidden.Values);
        }

        [Fact]
        public void ToolWindowIsShownBoundAndFocused()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            var shown = ide.Receive<string>("showToolWindow");
            var bound = ide.Receive<BindToolWindow>("bindToolWindow");
            var focused = ide.Receive<string>("toolWindowFocussedFromNCrunch");

            engine.Publish(new RiderShowToolWindowEvent("Tests"));
            // 0x1234_5678_9ABC needs more than 32 bits, so this checks that BindToolWindow carries
            // the whole handle as a number; new IntPtr with a long that large throws
            // OverflowException in a 32-bit process. BindToolWindow takes the handle first and the
            // name second, which is the reverse of the transfer event.
            engine.Publish(new RiderToolWindowTransfer("Tests", new IntPtr(0x1234_5678_9ABC)));
            engine.Publish(new RiderToolWindowActivatedEvent("Tests"));

            Assert.Equal(new[] { "Tests" }, shown.Values);
            Assert.Equal(new[] { new BindToolWindow(0x1234_5678_9ABC, "Tests") }, bound.Values);
            Assert.Equal(new[] { "Tests" }, focused.Values);
        }

        [Fact]
        public void MenuStatusAndTextReachTheFrontEnd()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            var statuses = ide.Receive<MenuStatus>("getMenuStatus");
            var texts = ide.Receive<MenuText>("getMenuText");

            // Menu id 7 is kept in both messages, so a status and a text can be matched to one
            // item. The three flags arrive in the same order.
            engine.Publish(new RiderMenuStatusUpdatedEvent(7, true, false, true));
            engine.Publish(new RiderMenuTextUpdatedEvent(7, "Run all tests"));

            Assert.Equal(new[] { new MenuStatus(7, true, false, true) }, statuses.Values);
            Assert.Equal(new[] { new MenuText(7, "Run all tests") }, texts.Values);
        }

        [Fact]
        public void EngineStateAndRequestsReachTheFrontEnd()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            var opened = ide.Receive<Guid>("openRdiOverlay");
            var closed = ide.Receive<Guid>("closeRdiOverlay");
            var disabled = ide.Receive<NCrunchSystemDisabledEvent>("systemDisabled");
            var enabled = ide.Receive<NCrunchSystemEnabledEvent>("systemEnabled");
            var log = ide.Receive<string>("logUnified");
            var memoryMaps = ide.Receive<Guid>("openStatusIconMemoryMap");
            var editorRequests = ide.Receive<Guid>("requestEditorInformation");

            // Each engine event goes to its own signal. The overlay, memory-map and
            // editor-information events carry only Id, the log statement carries only its text,
            // and SystemDisabledEvent(true) becomes NCrunchSystemDisabledEvent(true).
            engine.Publish(new RiderRdiOverlayOpen(Id));
            engine.Publish(new RiderRdiOverlayClosed(Id));
            engine.Publish(new SystemDisabledEvent(true));
            engine.Publish(new RiderSystemEnabledEvent());
            engine.Publish(new RiderUnifiedLogStatement("a statement"));
            engine.Publish(new RiderStatusIconOpenMemoryMapEvent(Id));
            engine.Publish(new RiderEditorInformationRequestEvent(Id));

            Assert.Equal(new[] { Id }, opened.Values);
            Assert.Equal(new[] { Id }, closed.Values);
            Assert.Equal(new[] { new NCrunchSystemDisabledEvent(true) }, disabled.Values);
            // The enabled event carries nothing that is compared here, so only its count is
            // checked.
            Assert.Single(enabled.Values);
            Assert.Equal(new[] { "a statement" }, log.Values);
            Assert.Equal(new[] { Id }, memoryMaps.Values);
            Assert.Equal(new[] { Id }, editorRequests.Values);
        }

        [Fact]
        public void JumpsArriveZeroBased()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            var jumps = ide.Receive<JumpToDocumentLineEvent>("jumpToDocument");
            var file = FilePath.FromAbsoluteOrRelativePath("Code.cs");

            engine.Publish(new JumpToDocumentLineRequestedEvent(file, 5, 3));
            engine.Publish(new JumpToDocumentLineRequestedEvent(file, 0, 0));
            engine.Publish(new JumpToDocumentRequestedEvent(file));

            Assert.Equal(new[]
            {
                new JumpToDocumentLineEvent(file.AbsolutePath, 4, 2),
                new JumpToDocumentLineEvent(file.AbsolutePath, 0, 0),
                new JumpToDocumentLineEvent(file.AbsolutePath, 0, 0)
            }, jumps.Values);
        }

        [Fact]
        public void DebuggerRequestsGoToTheFrontEndAndItsAttachToTheEngine()
        {
            using var ide = TestIde.OpenWithoutEngine();
            using var engine = new TestEngine();
            var breakpoints = ide.Receive<BreakPoint>("setBreakPoint");
            var attaches = ide.Receive<ProcessId>("attachToProcess");
            var detaches = ide.Receive<ProcessId>("detachFromProcess");
            var file = FilePath.FromAbsoluteOrRelativePath("Code.cs");

            engine.Publish(new RiderSetBreakpoint(file, 12));
            engine.Publish(new RiderAttachToProcess(4321));
            engine.Publish(new RiderDetachFromProcess(4321));
            // Published before the front end fires, because IdeToEngineTests shows that front-end
            // events are held until the engine reports bootstrap completed; without it the reply
            // would not yet show in engine.Of.
            engine.Publish(new RiderEngineBootstrapCompletedEvent());
            // The front end's reply to the attach request goes back as a
            // DebuggerAttachCompletedEvent with the same process id, 4321.
            ide.Signal<ProcessId>("debuggerAttached").Fire(new ProcessId(4321));

            Assert.Equal(new[] { new BreakPoint(file.AbsolutePath, 12) }, breakpoints.Values);
            Assert.Equal(new[] { new ProcessId(4321) }, attaches.Values);
            Assert.Equal(new[] { new ProcessId(4321) }, detaches.Values);
            Assert.Equal(new[] { new DebuggerAttachCompletedEvent(4321) }, engine.Of<DebuggerAttachCompletedEvent>());
        }
    }
}
