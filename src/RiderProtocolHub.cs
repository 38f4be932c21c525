/*
 * Connects the Rider protocol model with the NCrunch event system in both directions. Rider model
 * signals are advised for the hub's lifetime and republished into NCrunch, mostly through two
 * EventBuffers. NCrunch events received through EventRouter become calls on the model.
 * Project-model changes from the ChangeManager are walked recursively and turned into project
 * added, removed and changed events. A one-second timer keeps asking for or re-publishing the
 * Rider theme until a UIColorsChangedEvent confirms it. A build engine change sets a flag and asks
 * Rider whether the solution is loaded, and the SolutionIsLoaded reply then picks which event to
 * publish.
 */
using System;
using System.Linq;
using System.Text;
using JetBrains.Application.changes;
using JetBrains.Collections.Viewable;
using JetBrains.Lifetimes;
using JetBrains.ProjectModel;
using JetBrains.RdBackend.Common.Features.Toolset;
using JetBrains.Rider.Model;
using JetBrains.Rider.Model.Notifications;
using JetBrains.Util;
using nCrunch.Client;
using nCrunch.Client.Synchronisation.SynchronisationEvents;
using nCrunch.Client.UI;
using nCrunch.Client.UI.ContextualCommands.Commands;
using nCrunch.Common;
using nCrunch.Common.EventPiping;
using nCrunch.Common.IO;
using nCrunch.Common.Logging;
using nCrunch.Compiler;
using nCrunch.Core;
using nCrunch.Core.ChangeTracking;
using nCrunch.Core.Events;
using nCrunch.Core.GlobalErrorHandling;
using nCrunch.RiderIntegration;
using nCrunch.RiderIntegration.Debugger;
using nCrunch.RiderIntegration.Editor;
using nCrunch.RiderIntegration.Events;
using nCrunch.RiderIntegration.Events.RiderCornerPopup;
using nCrunch.RiderIntegration.StatusIcon;
using nCrunch.VSAddIn;
using nCrunch.VSAddIn.Menu;
using nCrunch.VSAddIn.WpfUI;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
using CornerPopupLabelWrapper = ReSharperPlugin.NCrunchForRider.Rider.Model.CornerPopupLabelWrapper;
using InlayCoordinate = ReSharperPlugin.NCrunchForRider.Rider.Model.InlayCoordinate;
using BreakPoint = ReSharperPlugin.NCrunchForRider.Rider.Model.BreakPoint;


namespace ReSharperPlugin.NCrunchForRider
{
    /// <summary>
    /// Only the instance created by Start is kept in _instance, and the constructor wires every
    /// subscription, so creating the hub is the only call it needs.
    /// </summary>
    public class RiderProtocolHub
    {
        /// <summary>
        /// Set by any UIColorsChangedEvent. Together with the tracker's ThemeIsSet, it is what lets
        /// the theme timer stop.
        /// </summary>
        private bool _themeHasBeenApplied;
        /// <summary>
        /// MarkReady is called on this buffer when RiderEngineBootstrapCompletedEvent arrives. Most
        /// Rider signals and all project-model notifications are published through it.
        /// </summary>
        private readonly EventBuffer _engineEvents = new EventBuffer("Engine Events");
        /// <summary>
        /// MarkReady is called on this buffer on RiderReadyToAcceptToolWindowRequests. Its IsReady
        /// value also gates theme updates in the UpdateRiderThemeInfo handler.
        /// </summary>
        private readonly EventBuffer _toolWindowEvents = new EventBuffer("ToolWindow Events");

        private readonly NCrunchForRiderModel _model;
        private readonly Lifetime _lifetime;
        private readonly nCrunch.Common.ITimer _themeTimer;
        private readonly RiderToolWindowTracker _toolWindowTracker;
        private readonly RiderSolutionToolset _riderSolutionToolset;
        /// <summary>
        /// Set by the toolset Changed handler and cleared by the SolutionIsLoaded handler, which
        /// decides from it which event to publish.
        /// </summary>
        private bool _buildEngineHasChanged;
        /// <summary>
        /// The last non-null engine reported by the toolset, compared with object.Equals so that
        /// repeated notifications about the same engine are ignored.
        /// </summary>
        private BuildEngineId _buildEngine;
        /// <summary>
        /// The hub built by the most recent Start call, which Start uses to detach the earlier hub.
        /// </summary>
        private static RiderProtocolHub _instance;

        /// <summary>
        /// The ISolution is kept only as the IChangeProvider key used to pick this solution's
        /// ProjectModelChange out of each change map.
        /// </summary>
        public static void Start(NCrunchForRiderModel model, Lifetime lifetime, ISolution solution, ChangeManager changeManager,
            RiderSolutionToolset riderSolutionToolset)
        {
            // Start may run again, for example for a new solution. The previous hub's EventRouter
            // subscriptions are dropped first so events are not relayed twice; that drops its
            // colour confirmation too, so its theme timer is stopped here instead.
            if (_instance != null)
            {
                EventRouter.UnsubscribeInstanceFromAll(_instance);
                _instance._themeTimer.Stop();
            }
            _instance = new RiderProtocolHub(model, lifetime, solution, changeManager, riderSolutionToolset);
        }

        RiderProtocolHub(NCrunchForRiderModel model, Lifetime lifetime, IChangeProvider solution, ChangeManager changeManager,
            RiderSolutionToolset riderSolutionToolset)
        {
            _riderSolutionToolset = riderSolutionToolset;
            _toolWindowTracker = ServiceLocator.Get<RiderToolWindowTracker>();
            _lifetime = lifetime;
            _model = model;
            _themeHasBeenApplied = false;
            
            // These readiness and confirmation subscriptions are registered before the relays, so
            // readiness events are not missed once relaying begins.
            EventRouter.SubscribeTo<RiderEngineBootstrapCompletedEvent>( _ => _engineEvents.MarkReady());
            EventRouter.SubscribeTo<RiderReadyToAcceptToolWindowRequests>(_ => _toolWindowEvents.MarkReady());
            EventRouter.SubscribeTo<UIColorsChangedEvent>(_ => _themeHasBeenApplied = true);
            
            listenToRiderEventsAndRelayToNCrunch();
            listenToNCrunchEventsAndRelayToRider();
            
             // Every tick either stops the timer or calls Start again, so the timer keeps running
             // until a theme is both received and confirmed. For example, on the first tick with
             // no theme, RequestRiderTheme is sent and the timer restarts. Once
             // UpdateRiderThemeInfo stores colours and a UIColorsChangedEvent follows, the next
             // tick logs and stops. The field is read with ?. because it is still null until
             // CreateTimer returns.
             _themeTimer = new TimerFactory().CreateTimer(TimeSpan.FromMilliseconds(1000), () =>
            {
                if (_toolWindowTracker.ThemeIsSet)
                {
                    if (_themeHasBeenApplied)
                    {
                        Logger.LogLine(LogVerbosity.Debug, "Theme has been set, stopping timer");
                        // Stops only when both conditions hold. A theme that was received but
                        // never confirmed falls through to the re-publish step below.
                        _themeTimer?.Stop();
                        return;
                    }
                }
                else
                {
                    Logger.LogLine(LogVerbosity.Debug, "Theme hasn't been sent yet, requesting it");
                    // No theme has reached the tracker yet, so Rider is asked again each second.
                    // The second check below is false in this branch.
                    _model.RequestRiderTheme();
                }

                if (_toolWindowTracker.ThemeIsSet && !_themeHasBeenApplied)
                {
                    Logger.LogLine(LogVerbosity.Debug, "Theme has been sent, but not applied");
                    // Re-sends the colours stored in the tracker, not a new request to Rider, and
                    // repeats every tick until a UIColorsChangedEvent sets the applied flag.
                    EventRouter.Publish(new VsColorSchemeChangedEvent(_toolWindowTracker.ForeGroundColor, _toolWindowTracker.BackroundGroundColor));
                }
                _themeTimer?.Start();
                
            }, true, true, false);
            
           

            // Advised for the hub's lifetime. GetChange returns null when a change set holds
            // nothing for this solution, and such sets are skipped.
            changeManager.Changed.Advise(lifetime, (args) =>
            {
                var change = args.ChangeMap.GetChange<ProjectModelChange>(solution);
                if (change != null)
                {
                    processProjectChange(change);
                }
            });

            // Refresh runs before GetBuildTool so the engine is read after the toolset has
            // updated. A null engine or an unchanged engine returns early without requesting
            // anything.
            _riderSolutionToolset.Changed.Advise(lifetime, _ =>
            {
                _riderSolutionToolset.Refresh();
                var changedEngine = _riderSolutionToolset.GetBuildTool().GetBuildEngine();
                if (changedEngine == null)
                {
                    return;
                }

                if (object.Equals(changedEngine, _buildEngine))
                {
                    return;
                }
                _buildEngineHasChanged = true;
                _buildEngine = changedEngine;
                // Only starts a round trip. The flag set above is consumed when Rider answers on
                // SolutionIsLoaded, which then publishes RiderBuildEngineChangedEvent instead of
                // RiderSolutionIsFullyLoaded.
                _model.RequestSolutionIsLoaded();
            });
        }

        /// <summary>
        /// Handles one change node and then recurses into all its children, depth first. For a
        /// project node the flags are checked in a fixed order: removed, added, target framework,
        /// subtree, then externally changed. Only the first match is acted on, and every case other
        /// than removal needs the project file to exist on disk.
        /// </summary>
        void processProjectChange(ProjectModelChange change)
        {
            if (change.ProjectModelElement is IProject project)
            {
                var projectFile = getProjectPathFromIProject(project);
                if (projectFile != null)
                {
                    if (change.IsRemoved)
                    {
                        Logger.LogLine($"Rider PMG notification of removed project: {projectFile}");

                        // Published without an Exists check, so a removal is reported even when
                        // the project file is already gone.
                        _engineEvents.Publish(new DteProjectRemovedEvent(projectFile));
                        
                    }
                    else if (projectFile.Exists())
                    {
                        if (change.IsAdded)
                        {
                            Logger.LogLine($"Rider PMG notification of new project: {projectFile}");

                            //we need to add project first as messages will be send async
                            _engineEvents.Publish(new DteProjectAddedEvent(projectFile));

                            // The project file is read as UTF-8 at the time of the notification.
                            // The build engine sent with the event is the toolset's current one,
                            // not the cached _buildEngine.
                            var buildXml = new BuildXml(projectFile.ReadContentAsString(Encoding.UTF8), null);
                            _engineEvents.Publish(new DteProjectsAddedWithBuildXmlEvent(projectFile, buildXml, new nCrunch.Common.IDEDescriptor(IDEVersion.Rider20202, false),
                                _riderSolutionToolset.GetBuildTool().GetBuildEngine()));
                        }
                        else if (change.IsTargetFrameworkChanged)
                        {
                            Logger.LogLine($"Rider PMG notification of changed target framework: {projectFile}");
                            
                            // Every changed case uses OnFileChange.Do with 2000. Its callback
                            // receives the file and its content, which is wrapped in a new
                            // BuildXml for the changed event.
                            OnFileChange.Do(projectFile, 2000, (file, content) =>
                            {
                                _engineEvents.Publish(new
                                    DteProjectChangedEvent(file, ProjectChangeSource.Unknown, new BuildXml(content)));
                            });
                        }
                        else if (change.IsSubtreeChanged)
                        {
                            Logger.LogLine($"Rider PMG notification of changed subtree: {projectFile}");
                            
                            OnFileChange.Do(projectFile, 2000, (file, content) =>
                            {
                                _engineEvents.Publish(new
                                    DteProjectChangedEvent(file, ProjectChangeSource.Unknown, new BuildXml(content)));
                            });
                        }
                        else if (change.IsExternallyChanged)
                        {
                            Logger.LogLine($"Rider PMG notification of changed project: {projectFile}");
                            OnFileChange.Do(projectFile, 2000, (file, content) =>
                            {
                                // Only this external-change path marks the source as
                                // ProjectChangeSource.File. The target-framework, subtree and item
                                // paths use Unknown.
                                _engineEvents.Publish(new
                                    DteProjectChangedEvent(file, ProjectChangeSource.File, new BuildXml(content)));
                            });
                        }
                    }
                }
            }
            else if(change is ProjectItemChange itemChange && change.IsExternallyChanged)
            {
                // Covers an external edit reported as a change to an item whose old location is
                // the project file itself. Edits to any other item of the project are ignored.
                if (itemChange.ParentDelta.ProjectModelElement is IProject parentProject)
                {
                    var projectFile = getProjectPathFromIProject(parentProject);
                    var localFile = FilePath.FromAbsoluteOrRelativePath(itemChange.OldLocation.FileAccessPath);
                    if (projectFile != null && projectFile.Exists() && localFile == projectFile)
                    {
                        Logger.LogLine("Rider PMG notification project has changed");
                        OnFileChange.Do(localFile, 2000, (file, content) =>
                        {
                            _engineEvents.Publish(new
                                DteProjectChangedEvent(file, ProjectChangeSource.Unknown, new BuildXml(content)));
                        });
                    }
                }
            }


            // Children are visited for every node, including nodes that matched none of the cases
            // above, so nested project changes inside a solution-level change are still reached.
            foreach (var child in change.GetChildren())
            {
                processProjectChange(child);
            }
        }

        private static FilePath getProjectPathFromIProject(IProject project)
        {
            return FilePath.FromAbsoluteOrRelativePath(project.ProjectFileLocation.FullPath);
        }

        private static int convertToZeroBased(int index)
        {
            if (index == 0)
                return 0;
            return index - 1;
        }
        
        /// <summary>
        /// Each subscription maps one NCrunch event to one model call on the Rider side. None of
        /// them go through the event buffers.
        /// </summary>
        void listenToNCrunchEventsAndRelayToRider()
        {
            EventRouter.SubscribeTo<RiderUnifiedLogStatement>(e => _model.LogUnified(e.Message));
            EventRouter.SubscribeTo<RiderCornerPopupHideEvent>(_ => _model.HideCornerPopup());
            EventRouter.SubscribeTo<RiderCornerPopupShowEvent>(e =>
            {
                // Label text, identifier and link flag are copied into protocol wrappers, because
                // the model call takes only its own types.
                var labelWrappers = e.Labels.Select(l => new CornerPopupLabelWrapper(
                    l.Text, l.GlobalIdentifier,
                    l.IsLink)).ToArray();
                _model.ShowCornerPopup(new Rider.Model.CornerPopup(labelWrappers, e.Content, e.Width, e.Height));
            });
            EventRouter.SubscribeTo<SystemDisabledEvent>(e =>
                _model.SystemDisabled(new NCrunchSystemDisabledEvent(e.ForcedByUser)));
            EventRouter.SubscribeTo<RiderSystemEnabledEvent>(_ => _model.SystemEnabled(new NCrunchSystemEnabledEvent()));
            EventRouter.SubscribeTo<RiderRdiOverlayClosed>(e => _model.CloseRdiOverlay(e.Guid));
            EventRouter.SubscribeTo<RiderRdiOverlayOpen>(e => _model.OpenRdiOverlay(e.Guid));
            EventRouter.SubscribeTo<RiderEditorInformationRequestEvent>(e => _model.RequestEditorInformation(e.Guid));
            EventRouter.SubscribeTo<RiderToolWindowActivatedEvent>(e => _model.ToolWindowFocussedFromNCrunch(e.ToolWindowName));
            
            EventRouter.SubscribeTo<RiderStatusIconOpenMemoryMapEvent>(e => _model.OpenStatusIconMemoryMap(e.Guid));

            // Debugger
            EventRouter.SubscribeTo<RiderAttachToProcess>(e =>
            {
                Logger.LogLine(LogVerbosity.Verbose, $"Attempting to attach debugger to: {e.ProcessId}");
                _model.AttachToProcess(new ProcessId(e.ProcessId));
            });
            EventRouter.SubscribeTo<RiderDetachFromProcess>(e =>
            {
                Logger.LogLine(LogVerbosity.Verbose, $"Attempting to detach debugger from: {e.ProcessId}");
                _model.DetachFromProcess(new ProcessId(e.ProcessId));
            });
            EventRouter.SubscribeTo<RiderSetBreakpoint>(e =>
            {
                Logger.LogLine(LogVerbosity.Verbose,
                    $"Attempting to set breakpoint on {e.LineNumber}: {e.DocumentFilePath.AbsolutePath}");
                // The breakpoint line number is passed through unchanged, unlike the jump handlers
                // below, which convert to zero-based.
                _model.SetBreakPoint(new BreakPoint(e.DocumentFilePath.AbsolutePath, e.LineNumber));
            });
            
            EventRouter.SubscribeTo<RiderShowToolWindowEvent>(e =>
            {
                Logger.LogLine($"Rider requested toolwindow {e.ToolWindowName}");
                _model.ShowToolWindow(e.ToolWindowName);
            });

            EventRouter.SubscribeTo<JumpToDocumentLineRequestedEvent>(e =>
            {
               // Line and column are both converted with convertToZeroBased before the protocol
               // event is built.
               _model.JumpToDocument(new JumpToDocumentLineEvent(e.DocumentFilePath.AbsolutePath,
                    convertToZeroBased(e.LineNumber), convertToZeroBased(e.ColumnNumber)));
            });
            
            EventRouter.SubscribeTo<JumpToDocumentRequestedEvent>(e =>
            {
                _model.JumpToDocument(new JumpToDocumentLineEvent(e.DocumentFilePath.AbsolutePath, 0, 0)); });
            
            EventRouter.SubscribeTo<GlobalErrorsUpdatedEvent>( _ =>
            {
                // Rebuilds the full error text from GlobalErrorManager on every update, one line
                // per error. With no errors an empty string is sent, which replaces the previous
                // text.
                var gem = ServiceLocator.Get<GlobalErrorManager>();
                var errorBuilder = new StringBuilder();
                foreach (var error in gem.Errors)
                {
                    errorBuilder.AppendLine(error.Text);
                }
                _model.UpdateGlobalErrors(errorBuilder.ToString());
            });

            EventRouter.SubscribeTo<ErrorEvent>(e =>
             {
                 // Only errors in the NCrunchError category reach Rider. A null Details value is
                 // sent as an empty string.
                 if (e.Error.Category == ErrorCategory.NCrunchError)
                 {
                     _model.ErrorEvent(new IntelliJGlobalError("NCrunch internal error: " + e.Error.Message, e.Error.Details ?? "")); 
                 }
             });
                
          EventRouter.SubscribeTo<RiderToolWindowTransfer>(e =>
            {
                Logger.LogLine($"NCrunch has prepared toolwindow {e.ToolWindowName} and it can be loaded under rider");
                // The window handle is widened to Int64 for the protocol.
                _model.BindToolWindow(new BindToolWindow(e.WindowHandle.ToInt64(), e.ToolWindowName));
            });
            
            // The protocol MenuStatus and MenuText types are fully qualified, so these
            // constructors resolve to the model types and not to a same-named type from the
            // imported namespaces.
            EventRouter.SubscribeTo<RiderMenuStatusUpdatedEvent>(e => _model.GetMenuStatus(new global::ReSharperPlugin.NCrunchForRider.Rider.Model.MenuStatus(e.Id, e.Enabled, e.Visible, e.CheckedState)));
            EventRouter.SubscribeTo<RiderMenuTextUpdatedEvent>(e => _model.GetMenuText(new global::ReSharperPlugin.NCrunchForRider.Rider.Model.MenuText(e.Id, e.Text)));
        }

        /// <summary>
        /// Rider to NCrunch direction. Editor, marker, debugger and menu-click signals go into
        /// _engineEvents, while status-icon window, menu-status and tool-window requests go into
        /// _toolWindowEvents. SolutionIsLoaded, the main window handle and theme updates are
        /// published straight through EventRouter.
        /// </summary>
        void listenToRiderEventsAndRelayToNCrunch()
        {
            _model.BindingStatusIcon.Advise(_lifetime, _ => _engineEvents.Publish(new RiderStatusIconBinding()));
            _model.SendStatusIconHeight.Advise(_lifetime,
                e => _engineEvents.Publish(new RiderStatusIconHeightEvent(e)));
           
                
             _model.ScalingChangedForToolWindow.Advise(_lifetime, e => _engineEvents.Publish(new RiderToolWindowScalingChangedEvent(e.WindowName, e.Scale, e.Width, e.Height)));
            _model.EditorIsBackground.Advise(_lifetime, e =>_engineEvents.Publish(new RiderEditorIsBackgroundEvent(e)));
            _model.EditorIsForeground.Advise(_lifetime,
                e => _engineEvents.Publish(new RiderEditorIsForegroundEvent(e)));
            _model.CornerPopupCallBack.Advise(_lifetime,e=>_engineEvents.Publish(new RiderCornerPopupCallBackEvent(e)));
            // The protocol button state is mapped one-to-one onto NCrunch's enum, and any value
            // not listed falls back to None.
            _model.SendRdiMouseEvent.Advise(_lifetime,e => _engineEvents.Publish(new RiderRdiMouseEvent(e.Guid,e.MouseLocation.X, e.MouseLocation.Y,e.Button,e.ButtonState switch
            {
                RdiMouseButtonState.None => RiderRdiMouseEvent.MouseButtonState.None,
                RdiMouseButtonState.Pressed => RiderRdiMouseEvent.MouseButtonState.Pressed,
                RdiMouseButtonState.Released => RiderRdiMouseEvent.MouseButtonState.Released,
                _ => RiderRdiMouseEvent.MouseButtonState.None
            },e.IsMove)));
           _model.SendRdiMouseLeaveEvent.Advise(_lifetime,e=>_engineEvents.Publish(new RiderRdiMouseLeaveEvent(e.Guid)));
            _model.SendEditorInformation.Advise(_lifetime, provided =>
            {
                // ReSharper disable once LocalFunctionHidesMethod
                void publishEditorInformation(RiderEditorDetails details) => _engineEvents.Publish(new RiderEditorDetailsProvidedEvent(details));

                // Inlay coordinates are copied into NCrunch's own coordinate type before the
                // details object is built.
                var lineCoords = provided.InlayCoordinates.Select(c => new RiderEditorDetails.RiderInlayCoordinate
                {
                    Column = c.Column, Line = c.Line, Width = c.Width
                }).ToArray();

                // Colours are wrapped in LightweightColor and the editor window handle in IntPtr.
                // All other editor metrics are copied across unchanged.
                publishEditorInformation(new RiderEditorDetails
                {
                    EditorGuid = provided.EditorGuid, BackgroundColor = new LightweightColor(provided.BackgroundColor),
                    Font = provided.Font, FontSize = provided.FontSize, CharWidth = provided.CharWidth,
                    LineHeight = provided.LineHeight, ViewportHeight = provided.ViewPortHeight,
                    ViewportWidth = provided.ViewPortWidth, TextCoordinates = provided.TextCoordinates,
                    XOffset = provided.XOffset, YOffset = provided.YOffset, TabSize = provided.TabSize,
                    EditorWindowHandle = new IntPtr(provided.EditorWindowHandle), ScalingFactor = provided.ScalingFactor,
                    ScrollPosition = provided.ScrollPosition,
                    InlayCoordinates = lineCoords
                });
            });
            _model.ToolWindowFocusChangeFromRider.Advise(_lifetime, focus => _engineEvents.Publish(
                new RiderToolWindowFocusChangedEvent(focus.WindowName, focus.Focused, new IntPtr(focus.ParentPointer),
                    focus.Floating)));

            // Answers the request made when the build engine changed. When the flag is set, it is
            // cleared and the cached engine is published as a change. Otherwise the reply is taken
            // as a plain load notification and reports the toolset's current engine.
            _model.SolutionIsLoaded.Advise(_lifetime, _ =>
            {
                if (_buildEngineHasChanged)
                {
                    _buildEngineHasChanged = false;
                    EventRouter.Publish(new RiderBuildEngineChangedEvent(_buildEngine));
                }
                else
                {
                    EventRouter.Publish(new RiderSolutionIsFullyLoaded(_riderSolutionToolset.GetBuildTool().GetBuildEngine()));
                }
            });

            _model.DebuggerAttached.Advise(_lifetime, e =>
            {
                _engineEvents.Publish(new DebuggerAttachCompletedEvent(e.Id));
            });
            
            // Status-icon window requests carry screen coordinates and go to the tool-window
            // buffer, not the engine buffer.
            _model.RequestStatusIconWindow.Advise(_lifetime, l =>
            {
                _toolWindowEvents.Publish(new RiderStatusIconWindowRequestedEvent(l.XOnScreen, l.YOnScreen));
            });
            _model.HideStatusIconWindow.Advise(_lifetime, _ =>
            {
                _toolWindowEvents.Publish(new RiderStatusIconWindowClosedEvent());
            });
            
            _model.RequestMenuStatus.Advise(_lifetime, id => _toolWindowEvents.Publish(new RiderMenuStatusUpdateRequested(id)));
            // The main window handle is published straight to EventRouter rather than through a
            // buffer.
            _model.SendMainWindowHandle.Advise(_lifetime, handle => EventRouter.Publish(new RiderMainWindowEventHandleReceivedEvent(new IntPtr(handle))));
            _model.MenuClicked.Advise(_lifetime, s => _engineEvents.Publish(new MenuItemTriggeredEvent(s.Guid, s.Id)));
            _model.EditorClosed.Advise(_lifetime, s => _engineEvents.Publish(new RiderEditorClosedEvent(s)));
           
            _model.EditorOpened.Advise(_lifetime, s =>
            {
                _engineEvents.Publish(new RiderEditorOpenedEvent(s.DocumentFilePath, s.Content, s.LineHeight, s.Guid));
            });
            _model.DocumentChanged.Advise(_lifetime, e =>
            {
                _engineEvents.Publish(
                    new RiderContentChangedEvent(
                        FilePath.FromAbsoluteOrRelativePath(e.DocumentFilePath), e.MoveOffset,
                        e.Offset, e.IsWholeTextReplaced, e.NewFragment, e.OldFragment, e.NewText));
            });
            _model.CaretChanged.Advise(_lifetime,
                e => _engineEvents.Publish(new RiderCaretChangedEvent(e.EditorGuid, e.Line, e.Column, e.X, e.Y)));
            _model.EditorFileNameRenamed.Advise(_lifetime, e => _engineEvents.Publish(new RiderEditorFileNameRenamedEvent(e.OldPath, e.NewPath)));
            
            
            
            _model.SendMouseEvent.Advise(_lifetime,
                e => _engineEvents.Publish(new RiderMarkerMouseEvent(FilePath.FromAbsoluteOrRelativePath(e.DocumentFilePath), e.Line, new IntPtr(e.Handle)
                    , e.LocationOnScreen.X, e.LocationOnScreen.Y,  e.LocationOnMarker.X, e.LocationOnMarker.Y, e.Button)));
            _model.SendMouseLeaveEvent.Advise(_lifetime, 
                e => _engineEvents.Publish(new RiderMarkerMouseLeaveEvent(FilePath.FromAbsoluteOrRelativePath(e.Path), e.Line)));
            // If no theme has been stored yet, one is requested before the window opens. The
            // tracker records the window before the open request is published. Any exception is
            // handled by ErrorHandler and does not propagate to the protocol.
            _model.ToolWindowOpened.Advise(_lifetime, e =>
            {
                ErrorHandler.DoWithErrorHandling(() =>
                {
                    Logger.LogLine($"Toolwindow {e} was opened");
                    
                    if (!_toolWindowTracker.ThemeIsSet)
                    {
                        Logger.LogLine($"Requesting theme, not set during popup request");
                        _model.RequestRiderTheme();
                    }
                    _toolWindowTracker.OpenWindow(e);
                    _toolWindowEvents.Publish(new RiderToolWindowOpenRequested(e));
                });
            });
            _model.ToolWindowVisibilityChanged.Advise(_lifetime, e =>
            {
                ErrorHandler.DoWithErrorHandling(() =>
                {
                    // The tracker is updated first, and only then is the visibility change
                    // published to the tool-window buffer.
                    _toolWindowTracker.VisibilityChanged(e.WindowName, e.IsVisible);
                    _toolWindowEvents.Publish(new RiderToolWindowVisibilityChanged(e.IsVisible, e.WindowName));
                });
            });
          
            // A theme update is dropped only when a theme is already stored and the tool-window
            // buffer is not yet ready, so the first theme is always applied. Otherwise the colours
            // are stored in the tracker and published, and the theme timer then waits for the
            // UIColorsChangedEvent that confirms them.
            _model.UpdateRiderThemeInfo.Advise(_lifetime, t =>
            {
                ErrorHandler.DoWithErrorHandling(() =>
                    {
                        if (_toolWindowTracker.ThemeIsSet && !_toolWindowEvents.IsReady)
                        {
                            return;
                        }
                        
                        Logger.LogLine("Applying rider theme");
                        var fontColor = new LightweightColor(t.Foreground);
                        var bgColor = new LightweightColor(t.Background);
                        _toolWindowTracker.ThemeSet(fontColor, bgColor);
                        EventRouter.Publish(new VsColorSchemeChangedEvent(fontColor, bgColor));
                    }
                );
            });

            // The document path is turned into a FilePath so the engine receives the same path
            // type used by the other editor events.
            _model.EditorLineHeightChanged.Advise(_lifetime,
                e => _engineEvents.Publish(
                    new RiderEditorLineHeightChangedEvent(FilePath.FromAbsoluteOrRelativePath(e.DocumentFilePath),
                        e.LineHeight)));
        }
    }
}
