/*
 * Checks that front-end signals fired on the model reach the engine as routed events with their
 * fields converted. Events from the front end are held until the engine publishes
 * RiderEngineBootstrapCompletedEvent and then arrive in firing order. Tool-window and status-icon
 * requests are held further, until RiderReadyToAcceptToolWindowRequests, while the main window
 * handle and menu clicks pass at once. Here the engine is started before the IDE, and
 * engine.Events is filtered to the expected events because other events arrive too.
 */
using System;
using System.Linq;
using JetBrains.Core;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.RiderIntegration.Editor;
using nCrunch.RiderIntegration.Events;
using nCrunch.RiderIntegration.Events.RiderCornerPopup;
using nCrunch.RiderIntegration.StatusIcon;
using nCrunch.VSAddIn.Menu;
using nCrunch.VSAddIn.WpfUI;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using ReSharperPlugin.NCrunchForRider.Tests.Support;
using Xunit;

namespace ReSharperPlugin.NCrunchForRider.Tests
{
    public class IdeToEngineTests
    {
        private static readonly Guid Id = Guid.NewGuid();

        [Fact]
        public void EditorEventsReachTheEngineInOrderOnceItHasBootstrapped()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.OpenWithoutEngine();
            var frontend = ide.Frontend;
            var file = FilePath.FromAbsoluteOrRelativePath("Code.cs");

            // Paths cross as strings and come back as FilePath wherever the engine event takes
            // one, as in RiderContentChangedEvent and RiderEditorLineHeightChangedEvent.
            frontend.EditorOpened.Fire(new EditorOpenedEvent(file.AbsolutePath, "class C {}", 16.5, Id));
            frontend.DocumentChanged.Fire(new DocumentChangedEvent(file.AbsolutePath, 2, 6, false, "D", "C", "class D {}"));
            frontend.CaretChanged.Fire(new EditorCaretChange(Id, 3, 4, 50, 60));
            frontend.EditorFileNameRenamed.Fire(new FileRenamedEvent("Old.cs", "New.cs"));
            frontend.EditorLineHeightChanged.Fire(new EditorLineHeightChangedEvent(file.AbsolutePath, 18));
            frontend.EditorIsBackground.Fire(Id);
            frontend.EditorIsForeground.Fire(Id);
            // The 77 becomes an IntPtr, and the two points are flattened, so (1, 2) and (3, 4)
            // become the arguments 1, 2, 3, 4.
            frontend.SendMouseEvent.Fire(new MarkerMouseEvent(file.AbsolutePath, 9, 77, new MousePoint(1, 2), new MousePoint(3, 4), 1));
            frontend.SendMouseLeaveEvent.Fire(new MarkerMouseLeaveEvent(file.AbsolutePath, 9));
            // The three button states map by name onto RiderRdiMouseEvent.MouseButtonState, and
            // the point (5, 6) is flattened to 5, 6.
            frontend.SendRdiMouseEvent.Fire(new RdiMouseEvent(Id, new MousePoint(5, 6), 2, RdiMouseButtonState.Pressed, false));
            frontend.SendRdiMouseEvent.Fire(new RdiMouseEvent(Id, new MousePoint(5, 6), 2, RdiMouseButtonState.Released, true));
            frontend.SendRdiMouseEvent.Fire(new RdiMouseEvent(Id, new MousePoint(5, 6), 0, RdiMouseButtonState.None, true));
            frontend.SendRdiMouseLeaveEvent.Fire(new RdiMouseLeaveEvent(Id));
            frontend.CornerPopupCallBack.Fire(Id);
            frontend.SendStatusIconHeight.Fire(22);
            frontend.EditorClosed.Fire("editor 1");
            // The list starts with the bootstrap event that this test publishes itself, so the
            // later comparison also proves that every held event comes after it.
            var expected = new RoutedEvent[]
            {
                new RiderEngineBootstrapCompletedEvent(),
                new RiderEditorOpenedEvent(file.AbsolutePath, "class C {}", 16.5, Id),
                new RiderContentChangedEvent(file, 2, 6, false, "D", "C", "class D {}"),
                new RiderCaretChangedEvent(Id, 3, 4, 50, 60),
                new RiderEditorFileNameRenamedEvent("Old.cs", "New.cs"),
                new RiderEditorLineHeightChangedEvent(file, 18),
                new RiderEditorIsBackgroundEvent(Id),
                new RiderEditorIsForegroundEvent(Id),
                new RiderMarkerMouseEvent(file, 9, new IntPtr(77), 1, 2, 3, 4, 1),
                new RiderMarkerMouseLeaveEvent(file, 9),
                new RiderRdiMouseEvent(Id, 5, 6, 2, RiderRdiMouseEvent.MouseButtonState.Pressed, false),
                new RiderRdiMouseEvent(Id, 5, 6, 2, RiderRdiMouseEvent.MouseButtonState.Released, true),
                new RiderRdiMouseEvent(Id, 5, 6, 0, RiderRdiMouseEvent.MouseButtonState.None, true),
                new RiderRdiMouseLeaveEvent(Id),
                new RiderCornerPopupCallBackEvent(Id),
                new RiderStatusIconHeightEvent(22),
                new RiderEditorClosedEvent("editor 1")
            };
            // Intersect relies on the events' value equality: none of them, the bootstrap event
            // included, has reached the engine yet.
            Assert.Empty(engine.Events.Intersect(expected));

            engine.Publish(new RiderEngineBootstrapCompletedEvent());

            // Where keeps engine order, so this checks that the held events come out in the order
            // they were fired.
            Assert.Equal(expected, engine.Events.Where(expected.Contains));
        }

        [Fact]
        public void EditorInformationReachesTheEngineWithColourHandleAndInlays()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.OpenWithoutEngine();
            // Bootstrap is published first, so the signal is passed on at once.
            engine.Publish(new RiderEngineBootstrapCompletedEvent());

            // The ints 12, 16, 800 and 600 arrive as doubles, 0x102030 arrives as a
            // LightweightColor, and 0x7777 arrives as the editor window handle. Each
            // InlayCoordinate becomes a Line, Column, Width triple, in order.
            ide.Frontend.SendEditorInformation.Fire(new EditorInformationProvided(Id, "Mono", 12, 7.5, 16, 800, 600, 0x102030,
                new[] { 1.5, 2.5 }, 10, 20, 4, 0x7777, 1.25, 33, new[] { new InlayCoordinate(4, 8, 30), new InlayCoordinate(5, 1, 12) }));

            var details = Assert.Single(engine.Of<RiderEditorDetailsProvidedEvent>()).Details;
            Assert.Equal((Id, "Mono", 12.0, 7.5, 16.0, 800.0, 600.0), (details.EditorGuid, details.Font, details.FontSize, details.CharWidth, details.LineHeight, details.ViewportWidth, details.ViewportHeight));
            Assert.Equal(new LightweightColor(0x102030), details.BackgroundColor);
            Assert.Equal(new[] { 1.5, 2.5 }, details.TextCoordinates);
            Assert.Equal((10, 20, 4, new IntPtr(0x7777), 1.25, 33), (details.XOffset, details.YOffset, details.TabSize, details.EditorWindowHandle, details.ScalingFactor, details.ScrollPosition));
            Assert.Equal(new[] { (4, 8, 30), (5, 1, 12) }, details.InlayCoordinates.Select(c => (c.Line, c.Column, c.Width)));
        }

        [Fact]
        public void ToolWindowRequestsWaitUntilToolWindowsCanBeCreated()
        {
            using var engine = new TestEngine();
            using var ide = TestIde.OpenWithoutEngine();
            var frontend = ide.Frontend;
            // With bootstrap already done, the tool-window hold is the only one left to test.
            engine.Publish(new RiderEngineBootstrapCompletedEvent());

            frontend.ToolWindowOpened.Fire("Tests");
            // The visibility change arrives with its arguments swapped, as (false, "Tests"), and
            // the hide signal's Unit becomes RiderStatusIconWindowClosedEvent.
            frontend.ToolWindowVisibilityChanged.Fire(new ToolWindowVisibilityChange("Tests", false));
            frontend.RequestStatusIconWindow.Fire(new WindowLocation(100, 200));
            frontend.HideStatusIconWindow.Fire(Unit.Instance);
            frontend.RequestMenuStatus.Fire(7);
            frontend.SendMainWindowHandle.Fire(0x4242);
            frontend.MenuClicked.Fire(new MenuItemId(Id, 7));
            var held = new RoutedEvent[]
            {
                new RiderToolWindowOpenRequested("Tests"),
                new RiderToolWindowVisibilityChanged(false, "Tests"),
                new RiderStatusIconWindowRequestedEvent(100, 200),
                new RiderStatusIconWindowClosedEvent(),
                new RiderMenuStatusUpdateRequested(7)
            };
            // The five requests are still held, yet the main window handle (0x4242 as an IntPtr)
            // and the menu click have already gone through.
            Assert.Empty(engine.Events.Intersect(held));
            Assert.Contains(new RiderMainWindowEventHandleReceivedEvent(new IntPtr(0x4242)), engine.Events);
            Assert.Contains(new MenuItemTriggeredEvent(Id, 7), engine.Events);

            engine.Publish(new RiderReadyToAcceptToolWindowRequests());

            Assert.Equal(held, engine.Events.Where(held.Contains));
            var trackerKnewWindow = false;
            // The handler runs while the event is routed, so it sees whether ide.Tracker has
            // marked the window open before the engine is told.
            Action<RiderToolWindowOpenRequested> checkTracker = e => trackerKnewWindow = ide.Tracker.IsWindowOpen(e.ToolWindowName);
            EventRouter.SubscribeTo(checkTracker);
            // Fired after the ready event, so it is routed at once and the handler has already run
            // when Fire returns.
            frontend.ToolWindowOpened.Fire("Coverage");
            // checkTracker.Target is the object that holds the lambda's captured variables, and it
            // is what is passed to unsubscribe this handler.
            EventRouter.UnsubscribeInstanceFromAll(checkTracker.Target);
            Assert.True(trackerKnewWindow);
        }
    }
}
