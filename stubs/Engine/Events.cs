// Stand-in for the test engine's events that the plugin relays, each with the values it carries.
using System;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.Compiler;
using nCrunch.VSAddIn.WpfUI;

namespace nCrunch.Core
{
    public record DebuggerAttachCompletedEvent(int ProcessId) : RoutedEvent;
}

namespace nCrunch.Client.UI
{
    public record SystemDisabledEvent(bool ForcedByUser) : RoutedEvent;
}

namespace nCrunch.Client.UI.ContextualCommands.Commands
{
    public record JumpToDocumentLineRequestedEvent(FilePath DocumentFilePath, int LineNumber, int ColumnNumber) : RoutedEvent;

    public record JumpToDocumentRequestedEvent(FilePath DocumentFilePath) : RoutedEvent;
}

namespace nCrunch.VSAddIn
{
    public record VsColorSchemeChangedEvent(LightweightColor Foreground, LightweightColor Background) : RoutedEvent;

    public record UIColorsChangedEvent : RoutedEvent;
}

namespace nCrunch.VSAddIn.Menu
{
    public record MenuItemTriggeredEvent(Guid Guid, int Id) : RoutedEvent;

    public record RiderMenuStatusUpdateRequested(int Id) : RoutedEvent;

    public record RiderMenuStatusUpdatedEvent(int Id, bool Enabled, bool Visible, bool CheckedState) : RoutedEvent;

    public record RiderMenuTextUpdatedEvent(int Id, string Text) : RoutedEvent;
}

namespace nCrunch.RiderIntegration.Events
{
    public record RiderEngineBootstrapCompletedEvent : RoutedEvent;

    public record RiderReadyToAcceptToolWindowRequests : RoutedEvent;

    public record RiderSolutionIsFullyLoaded(BuildEngineId BuildEngine) : RoutedEvent;

    public record RiderBuildEngineChangedEvent(BuildEngineId BuildEngine) : RoutedEvent;

    public record RiderMainWindowEventHandleReceivedEvent(IntPtr Handle) : RoutedEvent;

    public record RiderUnifiedLogStatement(string Message) : RoutedEvent;

    public record RiderSystemEnabledEvent : RoutedEvent;

    public record RiderShowToolWindowEvent(string ToolWindowName) : RoutedEvent;

    public record RiderToolWindowTransfer(string ToolWindowName, IntPtr WindowHandle) : RoutedEvent;

    public record RiderToolWindowActivatedEvent(string ToolWindowName) : RoutedEvent;

    public record RiderToolWindowOpenRequested(string ToolWindowName) : RoutedEvent;

    public record RiderToolWindowVisibilityChanged(bool IsVisible, string ToolWindowName) : RoutedEvent;

    public record RiderToolWindowFocusChangedEvent(string ToolWindowName, bool Focused, IntPtr ParentWindow, bool Floating) : RoutedEvent;

    public record RiderToolWindowScalingChangedEvent(string ToolWindowName, double Scale, int Width, int Height) : RoutedEvent;

    public record RiderRdiOverlayOpen(Guid Guid) : RoutedEvent;

    public record RiderRdiOverlayClosed(Guid Guid) : RoutedEvent;

    public record RiderRdiMouseLeaveEvent(Guid Guid) : RoutedEvent;

    public record RiderRdiMouseEvent(Guid Guid, int X, int Y, int Button, RiderRdiMouseEvent.MouseButtonState ButtonState, bool IsMove) : RoutedEvent
    {
        public enum MouseButtonState
        {
            None,
            Pressed,
            Released
        }
    }
}

namespace nCrunch.RiderIntegration.Events.RiderCornerPopup
{
    public record RiderCornerPopupLabel(string Text, Guid GlobalIdentifier, bool IsLink);

    public record RiderCornerPopupShowEvent(RiderCornerPopupLabel[] Labels, string Content, int Width, int Height) : RoutedEvent;

    public record RiderCornerPopupHideEvent : RoutedEvent;

    public record RiderCornerPopupCallBackEvent(Guid Guid) : RoutedEvent;
}

namespace nCrunch.RiderIntegration.Debugger
{
    public record RiderAttachToProcess(int ProcessId) : RoutedEvent;

    public record RiderDetachFromProcess(int ProcessId) : RoutedEvent;

    public record RiderSetBreakpoint(FilePath DocumentFilePath, int LineNumber) : RoutedEvent;
}

namespace nCrunch.RiderIntegration.StatusIcon
{
    public record RiderStatusIconBinding : RoutedEvent;

    public record RiderStatusIconHeightEvent(int Height) : RoutedEvent;

    public record RiderStatusIconWindowRequestedEvent(int X, int Y) : RoutedEvent;

    public record RiderStatusIconWindowClosedEvent : RoutedEvent;

    public record RiderStatusIconOpenMemoryMapEvent(Guid Guid) : RoutedEvent;
}

namespace nCrunch.RiderIntegration.Editor
{
    /// <summary>
    /// An editor's metrics, as the engine draws over the editor with them.
    /// </summary>
    public class RiderEditorDetails
    {
        public Guid EditorGuid { get; set; }
        public LightweightColor BackgroundColor { get; set; }
        public string Font { get; set; }
        public double FontSize { get; set; }
        public double CharWidth { get; set; }
        public double LineHeight { get; set; }
        public double ViewportHeight { get; set; }
        public double ViewportWidth { get; set; }
        public double[] TextCoordinates { get; set; }
        public int XOffset { get; set; }
        public int YOffset { get; set; }
        public int TabSize { get; set; }
        public IntPtr EditorWindowHandle { get; set; }
        public double ScalingFactor { get; set; }
        public int ScrollPosition { get; set; }
        public RiderInlayCoordinate[] InlayCoordinates { get; set; }

        public class RiderInlayCoordinate
        {
            public int Line { get; set; }
            public int Column { get; set; }
            public int Width { get; set; }
        }
    }

    public record RiderEditorDetailsProvidedEvent(RiderEditorDetails Details) : RoutedEvent;

    public record RiderEditorInformationRequestEvent(Guid Guid) : RoutedEvent;

    public record RiderEditorIsBackgroundEvent(Guid EditorGuid) : RoutedEvent;

    public record RiderEditorIsForegroundEvent(Guid EditorGuid) : RoutedEvent;

    public record RiderEditorOpenedEvent(string DocumentFilePath, string Content, double LineHeight, Guid EditorGuid) : RoutedEvent;

    public record RiderEditorClosedEvent(string EditorId) : RoutedEvent;

    public record RiderContentChangedEvent(FilePath DocumentFilePath, int MoveOffset, int Offset, bool IsWholeTextReplaced, string NewFragment, string OldFragment, string NewText) : RoutedEvent;

    public record RiderCaretChangedEvent(Guid EditorGuid, int Line, int Column, int X, int Y) : RoutedEvent;

    public record RiderEditorFileNameRenamedEvent(string OldPath, string NewPath) : RoutedEvent;

    public record RiderEditorLineHeightChangedEvent(FilePath DocumentFilePath, double LineHeight) : RoutedEvent;

    public record RiderMarkerMouseEvent(FilePath DocumentFilePath, int Line, IntPtr Handle, int ScreenX, int ScreenY, int MarkerX, int MarkerY, int Button) : RoutedEvent;

    public record RiderMarkerMouseLeaveEvent(FilePath DocumentFilePath, int Line) : RoutedEvent;
}
