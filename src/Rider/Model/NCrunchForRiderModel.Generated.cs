/*
 * Defines a JetBrains rd protocol extension that carries messages between this process and its
 * bound peer over named signals, one RdSignal per message, each built with the read and write
 * serializers for its payload type. Methods that take a value hand it to the matching signal's
 * Fire. Properties return the signal object itself so callers can advise handlers on it. The
 * public-facing constructor creates every signal and the private one null-checks, stores, marks
 * most as Async and registers each under a string key in BindableChildren. SerializationHash, the
 * IdeRoot serializer registration and the pretty printer supply the rest of what RdExtBase
 * expects.
 */
using System;
using JetBrains.Collections.Viewable;
using JetBrains.Core;
using JetBrains.Diagnostics;
using JetBrains.Rd;
using JetBrains.Rd.Base;
using JetBrains.Rd.Impl;
using JetBrains.Rd.Tasks;
using JetBrains.Rd.Util;
using JetBrains.Rider.Model;
using JetBrains.Serialization;
using JetBrains.Util;
using JetBrains.Util.Special;
using System.Runtime.InteropServices;
using System.Collections.Generic;

// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming

namespace ReSharperPlugin.NCrunchForRider.Rider.Model
{
  /// <summary>
  /// Every signal field is readonly and is set once in the private constructor, so the set of
  /// messages and their keys stays fixed for the life of an instance. Adding or removing a message
  /// means editing the field list, the argument list of the internal constructor, the private
  /// constructor's parameters, assignments, Async flags, BindableChildren entries and Print, all in
  /// step.
  /// </summary>
  public class NCrunchForRiderModel : RdExtBase
  {
    //fields
    private readonly RdSignal<String> _LogUnified;
    /// <summary>
    /// Unit payload: the message carries no data beyond the fact that it fired, and it is
    /// serialized with ReadVoid and WriteVoid in the internal constructor.
    /// </summary>
    private readonly RdSignal<Unit> _HideCornerPopup;
    /// <summary>
    /// Guid payload, serialized with ReadGuid and WriteGuid; unlike the Fire wrappers around it,
    /// this one is reached through a property so handlers can be advised on it.
    /// </summary>
    private readonly RdSignal<System.Guid> _CornerPopupCallBack;
    /// <summary>
    /// CornerPopup supplies its own static Read and Write, which the internal constructor passes
    /// in; a change to that type's wire layout has to match on the peer.
    /// </summary>
    private readonly RdSignal<CornerPopup> _ShowCornerPopup;
    /// <summary>
    /// String payload using the shared ReadString and WriteString serializers, the same pair used
    /// by every other String signal here.
    /// </summary>
    private readonly RdSignal<String> _NCrunchVersion;
    /// <summary>
    /// One of the few signals not marked Async in the private constructor, so it keeps rd's default
    /// threading checks instead of being fireable from any thread.
    /// </summary>
    private readonly RdSignal<BreakPoint> _SetBreakPoint;
    /// <summary>
    /// Shares the ProcessId payload type with the next two fields; because the types match, a swap
    /// between these three in either constructor's argument order would still compile while routing
    /// messages to the wrong key.
    /// </summary>
    private readonly RdSignal<ProcessId> _AttachToProcess;
    private readonly RdSignal<ProcessId> _DetachFromProcess;
    /// <summary>
    /// Not marked Async, like the two fields before it and SetBreakPoint, and exposed below only as
    /// ISource.
    /// </summary>
    private readonly RdSignal<ProcessId> _DebuggerAttached;
    private readonly RdSignal<String> _UpdateGlobalErrors;
    /// <summary>
    /// IntelliJGlobalError supplies the serializers; the field is only fired through the ErrorEvent
    /// method.
    /// </summary>
    private readonly RdSignal<IntelliJGlobalError> _ErrorEvent;
    /// <summary>
    /// Unit signal exposed as a property, while the next field, also Unit, is only fired through a
    /// method; both are Async.
    /// </summary>
    private readonly RdSignal<Unit> _SolutionIsLoaded;
    private readonly RdSignal<Unit> _RequestSolutionIsLoaded;
    /// <summary>
    /// The disabled and enabled events have separate payload types, each with its own Read and
    /// Write.
    /// </summary>
    private readonly RdSignal<NCrunchSystemDisabledEvent> _SystemDisabled;
    private readonly RdSignal<NCrunchSystemEnabledEvent> _SystemEnabled;
    private readonly RdSignal<FileRenamedEvent> _EditorFileNameRenamed;
    private readonly RdSignal<EditorOpenedEvent> _EditorOpened;
    private readonly RdSignal<EditorLineHeightChangedEvent> _EditorLineHeightChanged;
    /// <summary>
    /// String payload, exposed as ISignal; the string is passed through as given, with no check on
    /// its content here.
    /// </summary>
    private readonly RdSignal<String> _EditorClosed;
    private readonly RdSignal<DocumentChangedEvent> _DocumentChanged;
    private readonly RdSignal<JumpToDocumentLineEvent> _JumpToDocument;
    private readonly RdSignal<MarkerMouseEvent> _SendMouseEvent;
    private readonly RdSignal<MarkerMouseLeaveEvent> _SendMouseLeaveEvent;
    private readonly RdSignal<EditorCaretChange> _CaretChanged;
    /// <summary>
    /// This field and the next two are all Guid signals, so their relative order in both
    /// constructors matters just as for the ProcessId group.
    /// </summary>
    private readonly RdSignal<System.Guid> _EditorIsBackground;
    private readonly RdSignal<System.Guid> _EditorIsForeground;
    private readonly RdSignal<System.Guid> _RequestEditorInformation;
    /// <summary>
    /// EditorInformationProvided is exposed as a property; RequestEditorInformation is a separate
    /// signal with its own key, and nothing in this class links a request to a reply.
    /// </summary>
    private readonly RdSignal<EditorInformationProvided> _SendEditorInformation;
    /// <summary>
    /// Close and open overlay signals are both Guid payloads fired through methods.
    /// </summary>
    private readonly RdSignal<System.Guid> _CloseRdiOverlay;
    private readonly RdSignal<System.Guid> _OpenRdiOverlay;
    private readonly RdSignal<RdiMouseEvent> _SendRdiMouseEvent;
    private readonly RdSignal<RdiMouseLeaveEvent> _SendRdiMouseLeaveEvent;
    /// <summary>
    /// Unit signal fired through RequestRiderTheme; UpdateRiderThemeInfo is a distinct signal with
    /// a RiderThemeInfo payload.
    /// </summary>
    private readonly RdSignal<Unit> _RequestRiderTheme;
    private readonly RdSignal<RiderThemeInfo> _UpdateRiderThemeInfo;
    private readonly RdSignal<String> _ToolWindowOpened;
    private readonly RdSignal<ToolWindowVisibilityChange> _ToolWindowVisibilityChanged;
    private readonly RdSignal<BindToolWindow> _BindToolWindow;
    private readonly RdSignal<String> _ShowToolWindow;
    private readonly RdSignal<ToolWindowFocus> _ToolWindowFocusChangeFromRider;
    private readonly RdSignal<String> _ToolWindowFocussedFromNCrunch;
    /// <summary>
    /// Not marked Async, unlike the other tool window signals, and exposed only as ISource.
    /// </summary>
    private readonly RdSignal<ToolWindowScalingChanged> _ScalingChangedForToolWindow;
    private readonly RdSignal<MenuItemId> _MenuClicked;
    private readonly RdSignal<MenuStatus> _GetMenuStatus;
    private readonly RdSignal<MenuText> _GetMenuText;
    /// <summary>
    /// Int32 payload using ReadInt and WriteInt; the last field, SendStatusIconHeight, uses the
    /// same pair.
    /// </summary>
    private readonly RdSignal<Int32> _RequestMenuStatus;
    /// <summary>
    /// Int64 payload using ReadLong and WriteLong, the only 64-bit integer signal in the model.
    /// </summary>
    private readonly RdSignal<Int64> _SendMainWindowHandle;
    private readonly RdSignal<WindowLocation> _RequestStatusIconWindow;
    private readonly RdSignal<Unit> _HideStatusIconWindow;
    /// <summary>
    /// Guid payload fired through OpenStatusIconMemoryMap; the Guid is serialized as is.
    /// </summary>
    private readonly RdSignal<System.Guid> _OpenStatusIconMemoryMap;
    private readonly RdSignal<Unit> _BindingStatusIcon;
    private readonly RdSignal<Int32> _SendStatusIconHeight;
    
    //methods
    public void LogUnified(String value)
    {
      // Fire passes the value to the signal, which writes it with WriteString; the method returns
      // nothing and does not wait for any reply.
      _LogUnified.Fire(value);
    }
    public void HideCornerPopup()
    {
      // The no-argument Fire is the Unit form, so only the signal's identity goes out with no
      // payload bytes of its own.
      _HideCornerPopup.Fire();
    }
    
    /// <summary>
    /// Returned as ISignal, so a holder can both advise a handler to react to incoming Guids and
    /// fire the signal itself; each call returns the same instance stored by the constructor.
    /// </summary>
    public ISignal<System.Guid> CornerPopupCallBack
    {
      get
      {
        return _CornerPopupCallBack;
      }
    }
    /// <summary>
    /// Wraps Fire so callers never see the signal object; a handler on this side can only be
    /// attached by code inside this class.
    /// </summary>
    public void ShowCornerPopup(CornerPopup value)
    {
      // The CornerPopup value is written with CornerPopup.Write, the serializer given in the
      // internal constructor.
      _ShowCornerPopup.Fire(value);
    }
    /// <summary>
    /// Despite the name, this is a fire-only method: it sends a String and yields no version back
    /// to the caller.
    /// </summary>
    public void NCrunchVersion(String value)
    {
      _NCrunchVersion.Fire(value);
    }
    /// <summary>
    /// Fires a signal that keeps rd's default threading rules, since the constructor does not set
    /// Async on it.
    /// </summary>
    public void SetBreakPoint(BreakPoint value)
    {
      _SetBreakPoint.Fire(value);
    }
    /// <summary>
    /// Same threading note as SetBreakPoint: the attach signal is not Async.
    /// </summary>
    public void AttachToProcess(ProcessId value)
    {
      _AttachToProcess.Fire(value);
    }
    /// <summary>
    /// The detach signal is not Async either; the same ProcessId serializers are used for attach,
    /// detach and DebuggerAttached.
    /// </summary>
    public void DetachFromProcess(ProcessId value)
    {
      _DetachFromProcess.Fire(value);
    }
    
    /// <summary>
    /// Typed as ISource, which offers subscription but not Fire, so code outside the class can only
    /// listen on DebuggerAttached.
    /// </summary>
    public ISource<ProcessId> DebuggerAttached
    {
      get
      {
        return _DebuggerAttached;
      }
    }
    
    /// <summary>
    /// Sends a plain String; any structure inside it is up to the two sides, since only ReadString
    /// and WriteString touch it here.
    /// </summary>
    public void UpdateGlobalErrors(String value)
    {
      _UpdateGlobalErrors.Fire(value);
    }
    /// <summary>
    /// Fires an IntelliJGlobalError, serialized through that type's own Write.
    /// </summary>
    public void ErrorEvent(IntelliJGlobalError value)
    {
      _ErrorEvent.Fire(value);
    }
    /// <summary>
    /// Exposed as ISignal with a Unit payload, so a handler learns only that it fired.
    /// </summary>
    public ISignal<Unit> SolutionIsLoaded
    {
      get
      {
        return _SolutionIsLoaded;
      }
    }
    /// <summary>
    /// Fire returns nothing, so no result comes back through this method; any answer has to arrive
    /// on a separately advised signal.
    /// </summary>
    public void RequestSolutionIsLoaded()
    {
      _RequestSolutionIsLoaded.Fire();
    }
    
    /// <summary>
    /// Fires the disabled event through its own serializer; the matching enabled event is fired by
    /// SystemEnabled just below.
    /// </summary>
    public void SystemDisabled(NCrunchSystemDisabledEvent value)
    {
      _SystemDisabled.Fire(value);
    }
    public void SystemEnabled(NCrunchSystemEnabledEvent value)
    {
      _SystemEnabled.Fire(value);
    }
    /// <summary>
    /// Handlers advised here receive FileRenamedEvent values read with FileRenamedEvent.Read.
    /// </summary>
    public ISignal<FileRenamedEvent> EditorFileNameRenamed
    {
      get
      {
        return _EditorFileNameRenamed;
      }
    }
    /// <summary>
    /// Each get returns the stored field, so advising twice through this property attaches two
    /// handlers to one signal.
    /// </summary>
    public ISignal<EditorOpenedEvent> EditorOpened
    {
      get
      {
        return _EditorOpened;
      }
    }
    /// <summary>
    /// Exposed as ISignal with an EditorLineHeightChangedEvent payload.
    /// </summary>
    public ISignal<EditorLineHeightChangedEvent> EditorLineHeightChanged
    {
      get
      {
        return _EditorLineHeightChanged;
      }
    }
    /// <summary>
    /// String payload exposed as ISignal, unlike the String signals that are only fired through
    /// methods.
    /// </summary>
    public ISignal<String> EditorClosed
    {
      get
      {
        return _EditorClosed;
      }
    }
    /// <summary>
    /// DocumentChangedEvent values are read and written by that type's static pair.
    /// </summary>
    public ISignal<DocumentChangedEvent> DocumentChanged
    {
      get
      {
        return _DocumentChanged;
      }
    }
    /// <summary>
    /// Fire-only wrapper; the JumpToDocumentLineEvent is serialized with its own Write.
    /// </summary>
    public void JumpToDocument(JumpToDocumentLineEvent value)
    {
      _JumpToDocument.Fire(value);
    }
    /// <summary>
    /// The mouse event and the mouse leave event below are separate signals with separate keys and
    /// payload types.
    /// </summary>
    public ISignal<MarkerMouseEvent> SendMouseEvent
    {
      get
      {
        return _SendMouseEvent;
      }
    }
    public ISignal<MarkerMouseLeaveEvent> SendMouseLeaveEvent
    {
      get
      {
        return _SendMouseLeaveEvent;
      }
    }
    /// <summary>
    /// Exposed as ISignal carrying EditorCaretChange values.
    /// </summary>
    public ISignal<EditorCaretChange> CaretChanged
    {
      get
      {
        return _CaretChanged;
      }
    }
    /// <summary>
    /// This property and EditorIsForeground both return Guid signals, so a handler has to be
    /// advised on the right one; the payload type alone does not tell them apart.
    /// </summary>
    public ISignal<System.Guid> EditorIsBackground
    {
      get
      {
        return _EditorIsBackground;
      }
    }
    public ISignal<System.Guid> EditorIsForeground
    {
      get
      {
        return _EditorIsForeground;
      }
    }
    /// <summary>
    /// Fires a Guid request; the reply type EditorInformationProvided travels on the
    /// SendEditorInformation signal, which is advised separately.
    /// </summary>
    public void RequestEditorInformation(System.Guid value)
    {
      _RequestEditorInformation.Fire(value);
    }
    /// <summary>
    /// Returned as ISignal so handlers can be attached for EditorInformationProvided values.
    /// </summary>
    public ISignal<EditorInformationProvided> SendEditorInformation
    {
      get
      {
        return _SendEditorInformation;
      }
    }
    /// <summary>
    /// Close and open overlay both fire Guid signals from methods and expose no way to listen on
    /// this side.
    /// </summary>
    public void CloseRdiOverlay(System.Guid value)
    {
      _CloseRdiOverlay.Fire(value);
    }
    public void OpenRdiOverlay(System.Guid value)
    {
      _OpenRdiOverlay.Fire(value);
    }
    /// <summary>
    /// The Rdi mouse signals mirror the marker mouse signals but carry their own payload types.
    /// </summary>
    public ISignal<RdiMouseEvent> SendRdiMouseEvent
    {
      get
      {
        return _SendRdiMouseEvent;
      }
    }
    public ISignal<RdiMouseLeaveEvent> SendRdiMouseLeaveEvent
    {
      get
      {
        return _SendRdiMouseLeaveEvent;
      }
    }
    /// <summary>
    /// Unit fire with no payload; results come on UpdateRiderThemeInfo if the peer sends them.
    /// </summary>
    public void RequestRiderTheme()
    {
      _RequestRiderTheme.Fire();
    }
    /// <summary>
    /// Exposed as ISignal carrying RiderThemeInfo.
    /// </summary>
    public ISignal<RiderThemeInfo> UpdateRiderThemeInfo
    {
      get
      {
        return _UpdateRiderThemeInfo;
      }
    }
    /// <summary>
    /// String payload, exposed for advising.
    /// </summary>
    public ISignal<String> ToolWindowOpened
    {
      get
      {
        return _ToolWindowOpened;
      }
    }
    /// <summary>
    /// Exposed as ISignal with ToolWindowVisibilityChange values.
    /// </summary>
    public ISignal<ToolWindowVisibilityChange> ToolWindowVisibilityChanged
    {
      get
      {
        return _ToolWindowVisibilityChanged;
      }
    }
    /// <summary>
    /// The parameter type and the method share the name BindToolWindow, which is why the internal
    /// constructor names the serializers with the fully qualified type.
    /// </summary>
    public void BindToolWindow(BindToolWindow value)
    {
      _BindToolWindow.Fire(value);
    }
    /// <summary>
    /// Fire-only String signal.
    /// </summary>
    public void ShowToolWindow(String value)
    {
      _ShowToolWindow.Fire(value);
    }
    /// <summary>
    /// Focus changes arrive as ToolWindowFocus values on this signal; the opposite direction uses
    /// the String-based method just below.
    /// </summary>
    public ISignal<ToolWindowFocus> ToolWindowFocusChangeFromRider
    {
      get
      {
        return _ToolWindowFocusChangeFromRider;
      }
    }
    /// <summary>
    /// Fires a String, not a ToolWindowFocus, so the two focus signals carry different payload
    /// shapes.
    /// </summary>
    public void ToolWindowFocussedFromNCrunch(String value)
    {
      _ToolWindowFocussedFromNCrunch.Fire(value);
    }
    
    /// <summary>
    /// Typed as ISource, so outside code can only subscribe; this signal is also left out of the
    /// Async list.
    /// </summary>
    public ISource<ToolWindowScalingChanged> ScalingChangedForToolWindow
    {
      get
      {
        return _ScalingChangedForToolWindow;
      }
    }
    /// <summary>
    /// MenuItemId payload exposed for advising.
    /// </summary>
    public ISignal<MenuItemId> MenuClicked
    {
      get
      {
        return _MenuClicked;
      }
    }
    /// <summary>
    /// Despite the Get prefix, this method fires a MenuStatus and returns nothing.
    /// </summary>
    public void GetMenuStatus(MenuStatus value)
    {
      _GetMenuStatus.Fire(value);
    }
    /// <summary>
    /// Likewise fires a MenuText and returns nothing.
    /// </summary>
    public void GetMenuText(MenuText value)
    {
      _GetMenuText.Fire(value);
    }
    /// <summary>
    /// Int32 payload exposed as ISignal; the integer is passed through without range checks here.
    /// </summary>
    public ISignal<Int32> RequestMenuStatus
    {
      get
      {
        return _RequestMenuStatus;
      }
    }
    /// <summary>
    /// Int64 payload exposed as ISignal, read and written with ReadLong and WriteLong.
    /// </summary>
    public ISignal<Int64> SendMainWindowHandle
    {
      get
      {
        return _SendMainWindowHandle;
      }
    }
    /// <summary>
    /// WindowLocation payload exposed as ISignal.
    /// </summary>
    public ISignal<WindowLocation> RequestStatusIconWindow
    {
      get
      {
        return _RequestStatusIconWindow;
      }
    }
    /// <summary>
    /// Unit signal exposed as ISignal, so the holder only learns that it fired.
    /// </summary>
    public ISignal<Unit> HideStatusIconWindow
    {
      get
      {
        return _HideStatusIconWindow;
      }
    }
    /// <summary>
    /// Fires the Guid as given; this class does not open or manage any memory map itself.
    /// </summary>
    public void OpenStatusIconMemoryMap(System.Guid value)
    {
      _OpenStatusIconMemoryMap.Fire(value);
    }
    /// <summary>
    /// Unit signal exposed as ISignal.
    /// </summary>
    public ISignal<Unit> BindingStatusIcon
    {
      get
      {
        return _BindingStatusIcon;
      }
    }
    /// <summary>
    /// Int32 payload exposed as ISignal, the last member in field order.
    /// </summary>
    public ISignal<Int32> SendStatusIconHeight
    {
      get
      {
        return _SendStatusIconHeight;
      }
    }
    
    //constructors
    internal NCrunchForRiderModel() : this(
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<CornerPopup>(CornerPopup.Read, CornerPopup.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<BreakPoint>(BreakPoint.Read, BreakPoint.Write),
      new RdSignal<ProcessId>(ProcessId.Read, ProcessId.Write),
      new RdSignal<ProcessId>(ProcessId.Read, ProcessId.Write),
      new RdSignal<ProcessId>(ProcessId.Read, ProcessId.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<IntelliJGlobalError>(IntelliJGlobalError.Read, IntelliJGlobalError.Write),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<NCrunchSystemDisabledEvent>(NCrunchSystemDisabledEvent.Read, NCrunchSystemDisabledEvent.Write),
      new RdSignal<NCrunchSystemEnabledEvent>(NCrunchSystemEnabledEvent.Read, NCrunchSystemEnabledEvent.Write),
      new RdSignal<FileRenamedEvent>(FileRenamedEvent.Read, FileRenamedEvent.Write),
      new RdSignal<EditorOpenedEvent>(EditorOpenedEvent.Read, EditorOpenedEvent.Write),
      new RdSignal<EditorLineHeightChangedEvent>(EditorLineHeightChangedEvent.Read, EditorLineHeightChangedEvent.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<DocumentChangedEvent>(DocumentChangedEvent.Read, DocumentChangedEvent.Write),
      new RdSignal<JumpToDocumentLineEvent>(JumpToDocumentLineEvent.Read, JumpToDocumentLineEvent.Write),
      new RdSignal<MarkerMouseEvent>(MarkerMouseEvent.Read, MarkerMouseEvent.Write),
      new RdSignal<MarkerMouseLeaveEvent>(MarkerMouseLeaveEvent.Read, MarkerMouseLeaveEvent.Write),
      new RdSignal<EditorCaretChange>(EditorCaretChange.Read, EditorCaretChange.Write),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<EditorInformationProvided>(EditorInformationProvided.Read, EditorInformationProvided.Write),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<RdiMouseEvent>(RdiMouseEvent.Read, RdiMouseEvent.Write),
      new RdSignal<RdiMouseLeaveEvent>(RdiMouseLeaveEvent.Read, RdiMouseLeaveEvent.Write),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<RiderThemeInfo>(RiderThemeInfo.Read, RiderThemeInfo.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<ToolWindowVisibilityChange>(ToolWindowVisibilityChange.Read, ToolWindowVisibilityChange.Write),
      new RdSignal<BindToolWindow>(ReSharperPlugin.NCrunchForRider.Rider.Model.BindToolWindow.Read, ReSharperPlugin.NCrunchForRider.Rider.Model.BindToolWindow.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<ToolWindowFocus>(ToolWindowFocus.Read, ToolWindowFocus.Write),
      new RdSignal<String>(JetBrains.Rd.Impl.Serializers.ReadString, JetBrains.Rd.Impl.Serializers.WriteString),
      new RdSignal<ToolWindowScalingChanged>(ToolWindowScalingChanged.Read, ToolWindowScalingChanged.Write),
      new RdSignal<MenuItemId>(MenuItemId.Read, MenuItemId.Write),
      new RdSignal<MenuStatus>(MenuStatus.Read, MenuStatus.Write),
      new RdSignal<MenuText>(MenuText.Read, MenuText.Write),
      new RdSignal<Int32>(JetBrains.Rd.Impl.Serializers.ReadInt, JetBrains.Rd.Impl.Serializers.WriteInt),
      new RdSignal<Int64>(JetBrains.Rd.Impl.Serializers.ReadLong, JetBrains.Rd.Impl.Serializers.WriteLong),
      new RdSignal<WindowLocation>(WindowLocation.Read, WindowLocation.Write),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<System.Guid>(JetBrains.Rd.Impl.Serializers.ReadGuid, JetBrains.Rd.Impl.Serializers.WriteGuid),
      new RdSignal<Unit>(JetBrains.Rd.Impl.Serializers.ReadVoid, JetBrains.Rd.Impl.Serializers.WriteVoid),
      new RdSignal<Int32>(JetBrains.Rd.Impl.Serializers.ReadInt, JetBrains.Rd.Impl.Serializers.WriteInt)
    )
    {}
    
    /// <summary>
    /// Parameters follow field order and the internal constructor supplies them positionally.
    /// Several share a type, such as logUnified and nCrunchVersion, both RdSignal of String, so
    /// reordering one list without the other compiles yet binds a serializer pair and a key to the
    /// wrong message.
    /// </summary>
    private NCrunchForRiderModel(RdSignal<String> logUnified, RdSignal<Unit> hideCornerPopup, RdSignal<System.Guid> cornerPopupCallBack, RdSignal<CornerPopup> showCornerPopup, RdSignal<String> nCrunchVersion, RdSignal<BreakPoint> setBreakPoint, RdSignal<ProcessId> attachToProcess, RdSignal<ProcessId> detachFromProcess, RdSignal<ProcessId> debuggerAttached, RdSignal<String> updateGlobalErrors, RdSignal<IntelliJGlobalError> errorEvent, RdSignal<Unit> solutionIsLoaded, RdSignal<Unit> requestSolutionIsLoaded, RdSignal<NCrunchSystemDisabledEvent> systemDisabled, RdSignal<NCrunchSystemEnabledEvent> systemEnabled, RdSignal<FileRenamedEvent> editorFileNameRenamed, RdSignal<EditorOpenedEvent> editorOpened, RdSignal<EditorLineHeightChangedEvent> editorLineHeightChanged, RdSignal<String> editorClosed, RdSignal<DocumentChangedEvent> documentChanged, RdSignal<JumpToDocumentLineEvent> jumpToDocument, RdSignal<MarkerMouseEvent> sendMouseEvent, RdSignal<MarkerMouseLeaveEvent> sendMouseLeaveEvent, RdSignal<EditorCaretChange> caretChanged, RdSignal<System.Guid> editorIsBackground, RdSignal<System.Guid> editorIsForeground, RdSignal<System.Guid> requestEditorInformation, RdSignal<EditorInformationProvided> sendEditorInformation, RdSignal<System.Guid> closeRdiOverlay, RdSignal<System.Guid> openRdiOverlay, RdSignal<RdiMouseEvent> sendRdiMouseEvent, RdSignal<RdiMouseLeaveEvent> sendRdiMouseLeaveEvent, RdSignal<Unit> requestRiderTheme, RdSignal<RiderThemeInfo> updateRiderThemeInfo, RdSignal<String> toolWindowOpened, RdSignal<ToolWindowVisibilityChange> toolWindowVisibilityChanged, RdSignal<BindToolWindow> bindToolWindow, RdSignal<String> showToolWindow, RdSignal<ToolWindowFocus> toolWindowFocusChangeFromRider, RdSignal<String> toolWindowFocussedFromNCrunch, RdSignal<ToolWindowScalingChanged> scalingChangedForToolWindow, RdSignal<MenuItemId> menuClicked, RdSignal<MenuStatus> getMenuStatus, RdSignal<MenuText> getMenuText, RdSignal<Int32> requestMenuStatus, RdSignal<Int64> sendMainWindowHandle, RdSignal<WindowLocation> requestStatusIconWindow, RdSignal<Unit> hideStatusIconWindow, RdSignal<System.Guid> openStatusIconMemoryMap, RdSignal<Unit> bindingStatusIcon, RdSignal<Int32> sendStatusIconHeight)
    {
      // Every argument is checked before any field is assigned, so a null throws
      // ArgumentNullException naming that parameter and no partly filled model is returned.
      if (logUnified == null) throw new ArgumentNullException("logUnified");
      if (hideCornerPopup == null) throw new ArgumentNullException("hideCornerPopup");
      if (cornerPopupCallBack == null) throw new ArgumentNullException("cornerPopupCallBack");
      if (showCornerPopup == null) throw new ArgumentNullException("showCornerPopup");
      if (nCrunchVersion == null) throw new ArgumentNullException("nCrunchVersion");
      if (setBreakPoint == null) throw new ArgumentNullException("setBreakPoint");
      if (attachToProcess == null) throw new ArgumentNullException("attachToProcess");
      if (detachFromProcess == null) throw new ArgumentNullException("detachFromProcess");
      if (debuggerAttached == null) throw new ArgumentNullException("debuggerAttached");
      if (updateGlobalErrors == null) throw new ArgumentNullException("updateGlobalErrors");
      if (errorEvent == null) throw new ArgumentNullException("errorEvent");
      if (solutionIsLoaded == null) throw new ArgumentNullException("solutionIsLoaded");
      if (requestSolutionIsLoaded == null) throw new ArgumentNullException("requestSolutionIsLoaded");
      if (systemDisabled == null) throw new ArgumentNullException("systemDisabled");
      if (systemEnabled == null) throw new ArgumentNullException("systemEnabled");
      if (editorFileNameRenamed == null) throw new ArgumentNullException("editorFileNameRenamed");
      if (editorOpened == null) throw new ArgumentNullException("editorOpened");
      if (editorLineHeightChanged == null) throw new ArgumentNullException("editorLineHeightChanged");
      if (editorClosed == null) throw new ArgumentNullException("editorClosed");
      if (documentChanged == null) throw new ArgumentNullException("documentChanged");
      if (jumpToDocument == null) throw new ArgumentNullException("jumpToDocument");
      if (sendMouseEvent == null) throw new ArgumentNullException("sendMouseEvent");
      if (sendMouseLeaveEvent == null) throw new ArgumentNullException("sendMouseLeaveEvent");
      if (caretChanged == null) throw new ArgumentNullException("caretChanged");
      if (editorIsBackground == null) throw new ArgumentNullException("editorIsBackground");
      if (editorIsForeground == null) throw new ArgumentNullException("editorIsForeground");
      if (requestEditorInformation == null) throw new ArgumentNullException("requestEditorInformation");
      if (sendEditorInformation == null) throw new ArgumentNullException("sendEditorInformation");
      if (closeRdiOverlay == null) throw new ArgumentNullException("closeRdiOverlay");
      if (openRdiOverlay == null) throw new ArgumentNullException("openRdiOverlay");
      if (sendRdiMouseEvent == null) throw new ArgumentNullException("sendRdiMouseEvent");
      if (sendRdiMouseLeaveEvent == null) throw new ArgumentNullException("sendRdiMouseLeaveEvent");
      if (requestRiderTheme == null) throw new ArgumentNullException("requestRiderTheme");
      if (updateRiderThemeInfo == null) throw new ArgumentNullException("updateRiderThemeInfo");
      if (toolWindowOpened == null) throw new ArgumentNullException("toolWindowOpened");
      if (toolWindowVisibilityChanged == null) throw new ArgumentNullException("toolWindowVisibilityChanged");
      if (bindToolWindow == null) throw new ArgumentNullException("bindToolWindow");
      if (showToolWindow == null) throw new ArgumentNullException("showToolWindow");
      if (toolWindowFocusChangeFromRider == null) throw new ArgumentNullException("toolWindowFocusChangeFromRider");
      if (toolWindowFocussedFromNCrunch == null) throw new ArgumentNullException("toolWindowFocussedFromNCrunch");
      if (scalingChangedForToolWindow == null) throw new ArgumentNullException("scalingChangedForToolWindow");
      if (menuClicked == null) throw new ArgumentNullException("menuClicked");
      if (getMenuStatus == null) throw new ArgumentNullException("getMenuStatus");
      if (getMenuText == null) throw new ArgumentNullException("getMenuText");
      if (requestMenuStatus == null) throw new ArgumentNullException("requestMenuStatus");
      if (sendMainWindowHandle == null) throw new ArgumentNullException("sendMainWindowHandle");
      if (requestStatusIconWindow == null) throw new ArgumentNullException("requestStatusIconWindow");
      if (hideStatusIconWindow == null) throw new ArgumentNullException("hideStatusIconWindow");
      if (openStatusIconMemoryMap == null) throw new ArgumentNullException("openStatusIconMemoryMap");
      if (bindingStatusIcon == null) throw new ArgumentNullException("bindingStatusIcon");
      if (sendStatusIconHeight == null) throw new ArgumentNullException("sendStatusIconHeight");
      
      // Each field takes the reference passed in, so the object built by the internal constructor
      // is the one later fired, advised, bound and printed.
      _LogUnified = logUnified;
      _HideCornerPopup = hideCornerPopup;
      _CornerPopupCallBack = cornerPopupCallBack;
      _ShowCornerPopup = showCornerPopup;
      _NCrunchVersion = nCrunchVersion;
      _SetBreakPoint = setBreakPoint;
      _AttachToProcess = attachToProcess;
      _DetachFromProcess = detachFromProcess;
      _DebuggerAttached = debuggerAttached;
      _UpdateGlobalErrors = updateGlobalErrors;
      _ErrorEvent = errorEvent;
      _SolutionIsLoaded = solutionIsLoaded;
      _RequestSolutionIsLoaded = requestSolutionIsLoaded;
      _SystemDisabled = systemDisabled;
      _SystemEnabled = systemEnabled;
      _EditorFileNameRenamed = editorFileNameRenamed;
      _EditorOpened = editorOpened;
      _EditorLineHeightChanged = editorLineHeightChanged;
      _EditorClosed = editorClosed;
      _DocumentChanged = documentChanged;
      _JumpToDocument = jumpToDocument;
      _SendMouseEvent = sendMouseEvent;
      _SendMouseLeaveEvent = sendMouseLeaveEvent;
      _CaretChanged = caretChanged;
      _EditorIsBackground = editorIsBackground;
      _EditorIsForeground = editorIsForeground;
      _RequestEditorInformation = requestEditorInformation;
      _SendEditorInformation = sendEditorInformation;
      _CloseRdiOverlay = closeRdiOverlay;
      _OpenRdiOverlay = openRdiOverlay;
      _SendRdiMouseEvent = sendRdiMouseEvent;
      _SendRdiMouseLeaveEvent = sendRdiMouseLeaveEvent;
      _RequestRiderTheme = requestRiderTheme;
      _UpdateRiderThemeInfo = updateRiderThemeInfo;
      _ToolWindowOpened = toolWindowOpened;
      _ToolWindowVisibilityChanged = toolWindowVisibilityChanged;
      _BindToolWindow = bindToolWindow;
      _ShowToolWindow = showToolWindow;
      _ToolWindowFocusChangeFromRider = toolWindowFocusChangeFromRider;
      _ToolWindowFocussedFromNCrunch = toolWindowFocussedFromNCrunch;
      _ScalingChangedForToolWindow = scalingChangedForToolWindow;
      _MenuClicked = menuClicked;
      _GetMenuStatus = getMenuStatus;
      _GetMenuText = getMenuText;
      _RequestMenuStatus = requestMenuStatus;
      _SendMainWindowHandle = sendMainWindowHandle;
      _RequestStatusIconWindow = requestStatusIconWindow;
      _HideStatusIconWindow = hideStatusIconWindow;
      _OpenStatusIconMemoryMap = openStatusIconMemoryMap;
      _BindingStatusIcon = bindingStatusIcon;
      _SendStatusIconHeight = sendStatusIconHeight;
      
      // Async lets these signals be fired off rd's scheduler thread. SetBreakPoint,
      // AttachToProcess, DetachFromProcess, DebuggerAttached and ScalingChangedForToolWindow are
      // not in this list and keep the default threading checks.
      _LogUnified.Async = true;
      _HideCornerPopup.Async = true;
      _CornerPopupCallBack.Async = true;
      _ShowCornerPopup.Async = true;
      _NCrunchVersion.Async = true;
      _UpdateGlobalErrors.Async = true;
      _ErrorEvent.Async = true;
      _SolutionIsLoaded.Async = true;
      _RequestSolutionIsLoaded.Async = true;
      _SystemDisabled.Async = true;
      _SystemEnabled.Async = true;
      _EditorFileNameRenamed.Async = true;
      _EditorOpened.Async = true;
      _EditorLineHeightChanged.Async = true;
      _EditorClosed.Async = true;
      _DocumentChanged.Async = true;
      _JumpToDocument.Async = true;
      _SendMouseEvent.Async = true;
      _SendMouseLeaveEvent.Async = true;
      _CaretChanged.Async = true;
      _EditorIsBackground.Async = true;
      _EditorIsForeground.Async = true;
      _RequestEditorInformation.Async = true;
      _SendEditorInformation.Async = true;
      _CloseRdiOverlay.Async = true;
      _OpenRdiOverlay.Async = true;
      _SendRdiMouseEvent.Async = true;
      _SendRdiMouseLeaveEvent.Async = true;
      _RequestRiderTheme.Async = true;
      _UpdateRiderThemeInfo.Async = true;
      _ToolWindowOpened.Async = true;
      _ToolWindowVisibilityChanged.Async = true;
      _BindToolWindow.Async = true;
      _ShowToolWindow.Async = true;
      _ToolWindowFocusChangeFromRider.Async = true;
      _ToolWindowFocussedFromNCrunch.Async = true;
      _MenuClicked.Async = true;
      _GetMenuStatus.Async = true;
      _GetMenuText.Async = true;
      _RequestMenuStatus.Async = true;
      _SendMainWindowHandle.Async = true;
      _RequestStatusIconWindow.Async = true;
      _HideStatusIconWindow.Async = true;
      _OpenStatusIconMemoryMap.Async = true;
      _BindingStatusIcon.Async = true;
      _SendStatusIconHeight.Async = true;
      // Each key is the name rd uses for this child when the extension is bound, so the strings
      // must stay identical to the peer's model; renaming a field in C# leaves the key alone,
      // while editing a key string changes the wire identity.
      BindableChildren.Add(new KeyValuePair<string, object>("logUnified", _LogUnified));
      BindableChildren.Add(new KeyValuePair<string, object>("hideCornerPopup", _HideCornerPopup));
      BindableChildren.Add(new KeyValuePair<string, object>("cornerPopupCallBack", _CornerPopupCallBack));
      BindableChildren.Add(new KeyValuePair<string, object>("showCornerPopup", _ShowCornerPopup));
      BindableChildren.Add(new KeyValuePair<string, object>("nCrunchVersion", _NCrunchVersion));
      BindableChildren.Add(new KeyValuePair<string, object>("setBreakPoint", _SetBreakPoint));
      BindableChildren.Add(new KeyValuePair<string, object>("attachToProcess", _AttachToProcess));
      BindableChildren.Add(new KeyValuePair<string, object>("detachFromProcess", _DetachFromProcess));
      BindableChildren.Add(new KeyValuePair<string, object>("debuggerAttached", _DebuggerAttached));
      BindableChildren.Add(new KeyValuePair<string, object>("updateGlobalErrors", _UpdateGlobalErrors));
      BindableChildren.Add(new KeyValuePair<string, object>("errorEvent", _ErrorEvent));
      BindableChildren.Add(new KeyValuePair<string, object>("solutionIsLoaded", _SolutionIsLoaded));
      BindableChildren.Add(new KeyValuePair<string, object>("requestSolutionIsLoaded", _RequestSolutionIsLoaded));
      BindableChildren.Add(new KeyValuePair<string, object>("systemDisabled", _SystemDisabled));
      BindableChildren.Add(new KeyValuePair<string, object>("systemEnabled", _SystemEnabled));
      BindableChildren.Add(new KeyValuePair<string, object>("editorFileNameRenamed", _EditorFileNameRenamed));
      BindableChildren.Add(new KeyValuePair<string, object>("editorOpened", _EditorOpened));
      BindableChildren.Add(new KeyValuePair<string, object>("editorLineHeightChanged", _EditorLineHeightChanged));
      BindableChildren.Add(new KeyValuePair<string, object>("editorClosed", _EditorClosed));
      BindableChildren.Add(new KeyValuePair<string, object>("documentChanged", _DocumentChanged));
      BindableChildren.Add(new KeyValuePair<string, object>("jumpToDocument", _JumpToDocument));
      BindableChildren.Add(new KeyValuePair<string, object>("sendMouseEvent", _SendMouseEvent));
      BindableChildren.Add(new KeyValuePair<string, object>("sendMouseLeaveEvent", _SendMouseLeaveEvent));
      BindableChildren.Add(new KeyValuePair<string, object>("caretChanged", _CaretChanged));
      BindableChildren.Add(new KeyValuePair<string, object>("editorIsBackground", _EditorIsBackground));
      BindableChildren.Add(new KeyValuePair<string, object>("editorIsForeground", _EditorIsForeground));
      BindableChildren.Add(new KeyValuePair<string, object>("requestEditorInformation", _RequestEditorInformation));
      BindableChildren.Add(new KeyValuePair<string, object>("sendEditorInformation", _SendEditorInformation));
      BindableChildren.Add(new KeyValuePair<string, object>("closeRdiOverlay", _CloseRdiOverlay));
      BindableChildren.Add(new KeyValuePair<string, object>("openRdiOverlay", _OpenRdiOverlay));
      BindableChildren.Add(new KeyValuePair<string, object>("sendRdiMouseEvent", _SendRdiMouseEvent));
      BindableChildren.Add(new KeyValuePair<string, object>("sendRdiMouseLeaveEvent", _SendRdiMouseLeaveEvent));
      BindableChildren.Add(new KeyValuePair<string, object>("requestRiderTheme", _RequestRiderTheme));
      BindableChildren.Add(new KeyValuePair<string, object>("updateRiderThemeInfo", _UpdateRiderThemeInfo));
      BindableChildren.Add(new KeyValuePair<string, object>("toolWindowOpened", _ToolWindowOpened));
      BindableChildren.Add(new KeyValuePair<string, object>("toolWindowVisibilityChanged", _ToolWindowVisibilityChanged));
      BindableChildren.Add(new KeyValuePair<string, object>("bindToolWindow", _BindToolWindow));
      BindableChildren.Add(new KeyValuePair<string, object>("showToolWindow", _ShowToolWindow));
      BindableChildren.Add(new KeyValuePair<string, object>("toolWindowFocusChangeFromRider", _ToolWindowFocusChangeFromRider));
      BindableChildren.Add(new KeyValuePair<string, object>("toolWindowFocussedFromNCrunch", _ToolWindowFocussedFromNCrunch));
      BindableChildren.Add(new KeyValuePair<string, object>("scalingChangedForToolWindow", _ScalingChangedForToolWindow));
      BindableChildren.Add(new KeyValuePair<string, object>("menuClicked", _MenuClicked));
      BindableChildren.Add(new KeyValuePair<string, object>("getMenuStatus", _GetMenuStatus));
      BindableChildren.Add(new KeyValuePair<string, object>("getMenuText", _GetMenuText));
      BindableChildren.Add(new KeyValuePair<string, object>("requestMenuStatus", _RequestMenuStatus));
      BindableChildren.Add(new KeyValuePair<string, object>("sendMainWindowHandle", _SendMainWindowHandle));
      BindableChildren.Add(new KeyValuePair<string, object>("requestStatusIconWindow", _RequestStatusIconWindow));
      BindableChildren.Add(new KeyValuePair<string, object>("hideStatusIconWindow", _HideStatusIconWindow));
      BindableChildren.Add(new KeyValuePair<string, object>("openStatusIconMemoryMap", _OpenStatusIconMemoryMap));
      BindableChildren.Add(new KeyValuePair<string, object>("bindingStatusIcon", _BindingStatusIcon));
      BindableChildren.Add(new KeyValuePair<string, object>("sendStatusIconHeight", _SendStatusIconHeight));
    }
    
    //constants
    protected override long SerializationHash => 5949327839691394961L;
    
    /// <summary>
    /// RdExtBase calls Register with the protocol's serializers so that the types this model
    /// depends on are known before its signals carry data.
    /// </summary>
    protected override Action<ISerializers> Register => RegisterDeclaredTypesSerializers;
    
    //custom serializers
    public static  void RegisterDeclaredTypesSerializers(ISerializers serializers)
    {
      // RegisterToplevelOnce keys on the IdeRoot type, so repeated calls with the same serializers
      // register IdeRoot's types only once.
      serializers.RegisterToplevelOnce(typeof(IdeRoot), JetBrains.Rider.Model.IdeRoot.RegisterDeclaredTypesSerializers);
    }
    
    //pretty print
    public override void Print(PrettyPrinter printer)
    {
      // Print writes the model name, then one indented line per signal in field order, then a
      // closing parenthesis.
      printer.Println("NCrunchForRiderModel (");
      // IndentCookie is disposed at the end of the using block, which restores the indent before
      // the closing parenthesis is printed.
      using (printer.IndentCookie())
      {
        // Each entry prints its key followed by the signal's own PrintEx output, with a newline
        // after each.
        printer.Print("logUnified = "); _LogUnified.PrintEx(printer);  printer.Println();
        printer.Print("hideCornerPopup = "); _HideCornerPopup.PrintEx(printer);  printer.Println();
        printer.Print("cornerPopupCallBack = "); _CornerPopupCallBack.PrintEx(printer);  printer.Println();
        printer.Print("showCornerPopup = "); _ShowCornerPopup.PrintEx(printer);  printer.Println();
        printer.Print("nCrunchVersion = "); _NCrunchVersion.PrintEx(printer);  printer.Println();
        printer.Print("setBreakPoint = "); _SetBreakPoint.PrintEx(printer);  printer.Println();
        printer.Print("attachToProcess = "); _AttachToProcess.PrintEx(printer);  printer.Println();
        printer.Print("detachFromProcess = "); _DetachFromProcess.PrintEx(printer);  printer.Println();
        printer.Print("debuggerAttached = "); _DebuggerAttached.PrintEx(printer);  printer.Println();
        printer.Print("updateGlobalErrors = "); _UpdateGlobalErrors.PrintEx(printer);  printer.Println();
        printer.Print("errorEvent = "); _ErrorEvent.PrintEx(printer);  printer.Println();
        printer.Print("solutionIsLoaded = "); _SolutionIsLoaded.PrintEx(printer);  printer.Println();
        printer.Print("requestSolutionIsLoaded = "); _RequestSolutionIsLoaded.PrintEx(printer);  printer.Println();
        printer.Print("systemDisabled = "); _SystemDisabled.PrintEx(printer);  printer.Println();
        printer.Print("systemEnabled = "); _SystemEnabled.PrintEx(printer);  printer.Println();
        printer.Print("editorFileNameRenamed = "); _EditorFileNameRenamed.PrintEx(printer);  printer.Println();
        printer.Print("editorOpened = "); _EditorOpened.PrintEx(printer);  printer.Println();
        printer.Print("editorLineHeightChanged = "); _EditorLineHeightChanged.PrintEx(printer);  printer.Println();
        printer.Print("editorClosed = "); _EditorClosed.PrintEx(printer);  printer.Println();
        printer.Print("documentChanged = "); _DocumentChanged.PrintEx(printer);  printer.Println();
        printer.Print("jumpToDocument = "); _JumpToDocument.PrintEx(printer);  printer.Println();
        printer.Print("sendMouseEvent = "); _SendMouseEvent.PrintEx(printer);  printer.Println();
        printer.Print("sendMouseLeaveEvent = "); _SendMouseLeaveEvent.PrintEx(printer);  printer.Println();
        printer.Print("caretChanged = "); _CaretChanged.PrintEx(printer);  printer.Println();
        printer.Print("editorIsBackground = "); _EditorIsBackground.PrintEx(printer);  printer.Println();
        printer.Print("editorIsForeground = "); _EditorIsForeground.PrintEx(printer);  printer.Println();
        printer.Print("requestEditorInformation = "); _RequestEditorInformation.PrintEx(printer);  printer.Println();
        printer.Print("sendEditorInformation = "); _SendEditorInformation.PrintEx(printer);  printer.Println();
        printer.Print("closeRdiOverlay = "); _CloseRdiOverlay.PrintEx(printer);  printer.Println();
        printer.Print("openRdiOverlay = "); _OpenRdiOverlay.PrintEx(printer);  printer.Println();
        printer.Print("sendRdiMouseEvent = "); _SendRdiMouseEvent.PrintEx(printer);  printer.Println();
        printer.Print("sendRdiMouseLeaveEvent = "); _SendRdiMouseLeaveEvent.PrintEx(printer);  printer.Println();
        printer.Print("requestRiderTheme = "); _RequestRiderTheme.PrintEx(printer);  printer.Println();
        printer.Print("updateRiderThemeInfo = "); _UpdateRiderThemeInfo.PrintEx(printer);  printer.Println();
        printer.Print("toolWindowOpened = "); _ToolWindowOpened.PrintEx(printer);  printer.Println();
        printer.Print("toolWindowVisibilityChanged = "); _ToolWindowVisibilityChanged.PrintEx(printer);  printer.Println();
        printer.Print("bindToolWindow = "); _BindToolWindow.PrintEx(printer);  printer.Println();
        printer.Print("showToolWindow = "); _ShowToolWindow.PrintEx(printer);  printer.Println();
        printer.Print("toolWindowFocusChangeFromRider = "); _ToolWindowFocusChangeFromRider.PrintEx(printer);  printer.Println();
        printer.Print("toolWindowFocussedFromNCrunch = "); _ToolWindowFocussedFromNCrunch.PrintEx(printer);  printer.Println();
        printer.Print("scalingChangedForToolWindow = "); _ScalingChangedForToolWindow.PrintEx(printer);  printer.Println();
        printer.Print("menuClicked = "); _MenuClicked.PrintEx(printer);  printer.Println();
        printer.Print("getMenuStatus = "); _GetMenuStatus.PrintEx(printer);  printer.Println();
        printer.Print("getMenuText = "); _GetMenuText.PrintEx(printer);  printer.Println();
        printer.Print("requestMenuStatus = "); _RequestMenuStatus.PrintEx(printer);  printer.Println();
        printer.Print("sendMainWindowHandle = "); _SendMainWindowHandle.PrintEx(printer);  printer.Println();
        printer.Print("requestStatusIconWindow = "); _RequestStatusIconWindow.PrintEx(printer);  printer.Println();
        printer.Print("hideStatusIconWindow = "); _HideStatusIconWindow.PrintEx(printer);  printer.Println();
        printer.Print("openStatusIconMemoryMap = "); _OpenStatusIconMemoryMap.PrintEx(printer);  printer.Println();
        printer.Print("bindingStatusIcon = "); _BindingStatusIcon.PrintEx(printer);  printer.Println();
        printer.Print("sendStatusIconHeight = "); _SendStatusIconHeight.PrintEx(printer);  printer.Println();
      }
      // The closing parenthesis is printed without a trailing newline, so whatever follows
      // continues on the same line.
      printer.Print(")");
    }
    
    /// <summary>
    /// ToString reuses Print with a SingleLinePrettyPrinter, so the text matches the multi-line
    /// Print output laid out on one line.
    /// </summary>
    public override string ToString()
    {
      // A fresh printer per call, so concurrent or repeated ToString calls do not share output
      // state.
      var printer = new SingleLinePrettyPrinter();
      Print(printer);
      return printer.ToString();
    }
  }
}
