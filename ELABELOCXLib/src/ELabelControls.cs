/*
 * Declares managed COM interop types for a label-printing ActiveX library: dispatch interfaces,
 * creatable coclasses whose extern members the runtime forwards to the COM object, enums of event
 * and status codes, and the connection-point plumbing that turns COM events into .NET delegates.
 * For batch events, a subscriber's delegate is wrapped in a sink helper, and the event provider
 * advises that sink on the COM object's connection point. The COM object then calls the sink's
 * methods by DispId, and the sink invokes the stored delegate. The provider shares its connection
 * point and sink list across all subscriptions, creating them on the first add and releasing them
 * when the last sink is removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace ELABELOCXLib
{
    /// <summary>
    /// Hidden from type-library browsers, and with no generated class interface, so COM reaches
    /// this sink only through _DELabelPrinterEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DELabelPrinterEvents_SinkHelper : _DELabelPrinterEvents
    {
        /// <summary>
        /// Internal, so only code in this assembly can create a sink; the cookie stays 0 until an
        /// Advise call supplies a real one.
        /// </summary>
        internal _DELabelPrinterEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }

        /// <summary>
        /// Holds the cookie returned by IConnectionPoint.Advise, which Unadvise needs to detach
        /// exactly this sink.
        /// </summary>
        public int m_dwCookie;
    }

    internal sealed partial class _DELabelPrinterEvents_EventProvider : _DELabelPrinterEvents_Event, IDisposable
    {
        /// <summary>
        /// The cast on an RCW performs a QueryInterface, so an object without
        /// IConnectionPointContainer throws InvalidCastException here. Looking up the connection
        /// point is deferred to Init.
        /// </summary>
        public _DELabelPrinterEvents_EventProvider(object RCWObject)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
        }

        /// <summary>
        /// Finds the connection point for the printer events interface, using the GUID that its
        /// Guid attribute gives the interface type, and starts an empty sink list.
        /// </summary>
        private void Init()
        {
            this.m_ConnectionPoint = null;
            Guid eventsInterfaceId = typeof(_DELabelPrinterEvents).GUID;
            // The out argument writes straight into the field, so after this call
            // m_ConnectionPoint is whatever the container returned.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out this.m_ConnectionPoint);
            // Replaces any earlier list, so previously tracked sinks are dropped from it.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Suppresses finalization; the provider has no finalizer cleanup of its own to run.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// These three fields form the provider's shared state: the container is fixed at
        /// construction, while the connection point and the sink list are set together by Init.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
    }

    /// <summary>
    /// Numeric event codes from 0 through 32 with no gaps. Casting a number outside that range to
    /// this enum succeeds but matches no named member.
    /// </summary>
    public enum ELabelEventIDs
    {
        elEvent_Waiting = 0,
        elEvent_Printing = 1,
        elEvent_Error = 2,
        elEvent_InvalidDevice = 3,
        elEvent_Unavailable = 4,
        elEvent_OutOfSpace = 5,
        elEvent_InsufficientMemory = 6,
        elEvent_PictureError = 7,
        elEvent_GraphicLoad = 8,
        elEvent_FontLoad = 9,
        elEvent_Busy = 10,
        elEvent_PaperOut = 11,
        elEvent_RibbonOut = 12,
        elEvent_PrinterPaused = 13,
        elEvent_Offline = 14,
        elEvent_CommError = 15,
        elEvent_Frozen = 16,
        elEvent_FontError = 17,
        elEvent_BufferFull = 18,
        elEvent_LabelPresented = 19,
        elEvent_Ready = 20,
        elEvent_CorruptRam = 21,
        elEvent_DatabaseError = 22,
        elEvent_CutterError = 23,
        elEvent_HeadUp = 24,
        elEvent_TempOutOfRange = 25,
        elEvent_ExcessFonts = 26,
        elEvent_ErrorReadingFile = 27,
        elEvent_Started = 28,
        elEvent_Ended = 29,
        elEvent_UnableToOpen = 30,
        elEvent_Canceled = 31,
        elEvent_Deleted = 32
    }

    /// <summary>
    /// Hidden job-events sink with no class interface, so COM sees it only as _DELabelJobEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DELabelJobEvents_SinkHelper : _DELabelJobEvents
    {
        /// <summary>
        /// Starts with a zero cookie until one is assigned from Advise.
        /// </summary>
        internal _DELabelJobEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }

        public int m_dwCookie;
    }

    internal sealed partial class _DELabelJobEvents_EventProvider : _DELabelJobEvents_Event, IDisposable
    {
        /// <summary>
        /// Keeps the RCW as its connection-point container; a COM object that does not implement
        /// IConnectionPointContainer fails this cast.
        /// </summary>
        public _DELabelJobEvents_EventProvider(object RCWObject)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
        }

        /// <summary>
        /// Resolves the job events connection point by the interface type's GUID and resets the
        /// sink list to empty.
        /// </summary>
        private void Init()
        {
            this.m_ConnectionPoint = null;
            Guid eventsInterfaceId = typeof(_DELabelJobEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Its only effect is to suppress finalization of this provider object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
    }

    /// <summary>
    /// Receives _DELabelBatchEvents calls from COM and forwards each one to a delegate. Each
    /// subscription gets its own helper, and each add method sets just one of its two delegate
    /// fields, so the other stays null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DELabelBatchEvents_SinkHelper : _DELabelBatchEvents
    {
        public void JobEvent(short JobNumber, short EventID, string EventDesc)
        {
            // Copying the field to a local means the null check and the call use the same
            // delegate, even if the field is changed between them.
            _DELabelBatchEvents_JobEventEventHandler jobEventDelegate = this.m_JobEventDelegate;
            if (jobEventDelegate != null)
            {
                jobEventDelegate(JobNumber, EventID, EventDesc);
            }
        }

        /// <summary>
        /// Forwards the remaining count to the subscribed delegate. When this helper was created
        /// for JobEvent, the delegate is null and the call is ignored.
        /// </summary>
        public void JobRemainCount(short JobNumber, int RemainCount)
        {
            _DELabelBatchEvents_JobRemainCountEventHandler jobRemainCountDelegate = this.m_JobRemainCountDelegate;
            if (jobRemainCountDelegate != null)
            {
                jobRemainCountDelegate(JobNumber, RemainCount);
            }
        }

        /// <summary>
        /// Both delegates start null, so a COM call that arrives before add_* assigns one is
        /// silently skipped.
        /// </summary>
        internal _DELabelBatchEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_JobEventDelegate = null;
            this.m_JobRemainCountDelegate = null;
        }

        /// <summary>
        /// Set from Advise, and passed back to Unadvise when the helper is removed.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// At most one of these two fields is non-null per helper; the remove methods rely on this
        /// to match a helper to an event kind.
        /// </summary>
        public _DELabelBatchEvents_JobEventEventHandler m_JobEventDelegate;
        public _DELabelBatchEvents_JobRemainCountEventHandler m_JobRemainCountDelegate;
    }

    /// <summary>
    /// Not exposed to COM. The description string arrives from COM as a BSTR.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DELabelBatchEvents_JobEventEventHandler(
        short JobNumber,
        short EventID,
        [MarshalAs(UnmanagedType.BStr)] string EventDesc);

    /// <summary>
    /// Handler for the remaining-count notification: the job number as a 16-bit value and the count
    /// as a 32-bit integer.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DELabelBatchEvents_JobRemainCountEventHandler(
        short JobNumber,
        int RemainCount);

    internal sealed partial class _DELabelBatchEvents_EventProvider :
        _DELabelBatchEvents_Event,
        IDisposable
    {
        /// <summary>
        /// The connection point is null before the first add and again after the last remove. The
        /// sink list is null in the same states, so the remove methods treat a null list as having
        /// nothing to remove.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only when m_ConnectionPoint is null, and it always creates a fresh list alongside
        /// the connection point it looks up.
        /// </summary>
        private void Init()
        {
            this.m_ConnectionPoint = null;
            Guid eventsInterfaceId = typeof(_DELabelBatchEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a new sink, even for a delegate already added, so adding the same
        /// handler twice makes COM call it twice.
        /// </summary>
        public void add_JobEvent(_DELabelBatchEvents_JobEventEventHandler Delegate)
        {
            // Locking on the provider serializes add and remove, so Init, Advise and the list
            // update cannot interleave with a concurrent remove.
            lock (this)
            {
                // Lazy setup: the first subscription, or the first after everything was removed,
                // looks up the connection point again.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                _DELabelBatchEvents_SinkHelper eventSinkHelper = new _DELabelBatchEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise runs before the delegate is stored. An event in that window reaches the
                // sink while its delegate is still null, and the null check drops it.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                eventSinkHelper.m_dwCookie = pdwCookie;
                eventSinkHelper.m_JobEventDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        /// Detaches the first sink whose JobEvent delegate equals the given one. When no sink
        /// matches, nothing changes.
        /// </summary>
        public void remove_JobEvent(_DELabelBatchEvents_JobEventEventHandler Delegate)
        {
            lock (this)
            {
                // Null before any add and after the last sink was removed, so removing in those
                // states does nothing.
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Taking the count once is enough, because the loop returns right after RemoveAt
                // and never reads a shifted index.
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++)
                {
                    _DELabelBatchEvents_SinkHelper eventSinkHelper = (_DELabelBatchEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    // Delegate Equals compares the target and method, so a newly created delegate
                    // for the same handler still matches. Sinks that hold only a remain-count
                    // delegate fail the null check and are skipped.
                    if (eventSinkHelper.m_JobEventDelegate != null &&
                        eventSinkHelper.m_JobEventDelegate.Equals(Delegate))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        // Removes the sink from the list first, then stops COM from calling it,
                        // using the cookie saved at Advise.
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // For example, with two sinks the count is 2 and the method returns,
                        // leaving one sink advised. With one sink the count is 1, and the
                        // connection point is released below.
                        if (count > 1)
                            return;
                        // Releases the RCW for the connection point. Nulling both fields makes the
                        // next add call Init again.
                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint = null;
                        this.m_aEventSinkHelpers = null;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence as add_JobEvent, but it stores the delegate in the remain-count field of a
        /// new sink.
        /// </summary>
        public void add_JobRemainCount(_DELabelBatchEvents_JobRemainCountEventHandler Delegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                _DELabelBatchEvents_SinkHelper eventSinkHelper = new _DELabelBatchEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                eventSinkHelper.m_dwCookie = pdwCookie;
                eventSinkHelper.m_JobRemainCountDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        /// The count includes sinks of both event kinds, so the connection point is released only
        /// when the matched sink was the last sink of any kind.
        /// </summary>
        public void remove_JobRemainCount(_DELabelBatchEvents_JobRemainCountEventHandler Delegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++)
                {
                    _DELabelBatchEvents_SinkHelper eventSinkHelper = (_DELabelBatchEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    // Matches only sinks created by add_JobRemainCount, since JobEvent sinks leave
                    // this field null.
                    if (eventSinkHelper.m_JobRemainCountDelegate != null &&
                        eventSinkHelper.m_JobRemainCountDelegate.Equals(Delegate))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (count > 1)
                            return;
                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint = null;
                        this.m_aEventSinkHelpers = null;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container; no connection point exists until the first add.
        /// </summary>
        public _DELabelBatchEvents_EventProvider(object RCWObject) => this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;

        /// <summary>
        /// Suppresses finalization; the provider has no finalizer cleanup of its own to run.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a single member whose value 1 occupies the lowest bit.
    /// </summary>
    public enum ELabelStatusBits
    {
        elStat_RequestPending = 1
    }

    /// <summary>
    /// Dispatch interface with DispIds 1 and 2; through IDispatch, calls bind by DispId rather than
    /// by declaration order.
    /// </summary>
    [Guid("79C8AF19-79CF-4284-A6FB-B5E0A18DE2AD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IMySink
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnJobHasNewRemainCount(short dwJobNumber, int lremain);

        /// <summary>
        /// Unlike _DELabelBatchEvents.JobEvent, the description here is passed by reference as a
        /// BSTR, so the callee may write back a new string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnJobHasNewEvent(
            short dwJobNumber,
            short dwEventID,
            [MarshalAs(UnmanagedType.BStr)]
            ref string EventDesc);        
    }

    /// <summary>
    /// COM-imported coclass: constructing it with new activates the COM class registered under this
    /// Guid, and its extern members are forwarded to that object.
    /// </summary>
    [Guid("78FEF349-6294-49D6-884E-E5E96C055BEC")]

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class MySinkClass : IMySink, MySink
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void OnJobHasNewRemainCount(short dwJobNumber, int lremain);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void OnJobHasNewEvent(
            short dwJobNumber,
            short dwEventID,
            [MarshalAs(UnmanagedType.BStr)]
            ref string EventDesc);
    }

    /// <summary>
    /// Hidden dispatch interface for the batch control. Most properties are write-only here; only
    /// LastJobNumber can be read.
    /// </summary>
    [ComImport]
    [Guid("51AE8D08-0F05-42EC-8DA3-C390367655DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface _DELabelBatch
    {
        [DispId(1)]
        string FormatName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(2)]
        bool IgnoreFieldError
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        int BatchSize
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(4)]
        int Batches
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(5)]
        string PrinterName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(6)]
        string JobDescription
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Declared as a method with DispId 7 that takes both the field name and its value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void set_Field(string FieldName, string Value);

        /// <summary>
        /// Read-only; the interface offers no setter for it.
        /// </summary>
        [DispId(8)]
        int LastJobNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The DispIds jump from 8 to 15, and 15 through 18 are not declared in numeric order;
        /// dispatch binding uses the DispId, so this order does not matter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void CreateJob(bool bfMonitorEvents);

        /// <summary>
        /// The error code comes back through the ref parameter, not a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void GetJobLastError(short dwJobNumber, ref int ErrorID);

        /// <summary>
        /// The command text is marshalled as a BSTR, and the result comes back as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        bool ProcessCommand(
          [MarshalAs(UnmanagedType.BStr)] string lpszCommands);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        bool ProcessCommandFile(
          [MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        void UpdatePreview();

        /// <summary>
        /// DispId -552 is the standard OLE control about-box dispatch ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// Source interface whose DispIds 1 and 2 match the methods that _DELabelBatchEvents_SinkHelper
    /// implements, so COM events reach those methods by DispId.
    /// </summary>
    [ComImport]
    [Guid("1F0CAA6F-311C-4A9B-AE4D-1BEDF3A2527A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DELabelBatchEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void JobEvent(
            short JobNumber,
            short EventID,
            [MarshalAs(UnmanagedType.BStr)] string EventDesc);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void JobRemainCount(short JobNumber, int RemainCount);
    }

    /// <summary>
    /// Creatable batch control whose events come from _DELabelBatchEvents, the interface named in
    /// ComSourceInterfaces. It implements _DELabelBatchEvents_Event for the managed event side.
    /// </summary>
    [Guid("92616693-1820-4E86-91D8-23FA4DD01466")]
    [ComImport]
    [ComSourceInterfaces("ELABELOCXLib._DELabelBatchEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ELabelBatchClass : _DELabelBatch, ELabelBatch, _DELabelBatchEvents_Event
    {
        /// <summary>
        /// Setter only, so a format name assigned here cannot be read back through this class.
        /// </summary>
        [DispId(1)]
        public virtual extern string FormatName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(2)]
        public virtual extern bool IgnoreFieldError
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        public virtual extern int BatchSize
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(4)]
        public virtual extern int Batches
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(5)]
        public virtual extern string PrinterName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(6)]
        public virtual extern string JobDescription
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Mirrors _DELabelBatch's set_Field with the same DispId, forwarding both arguments to the
        /// COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void set_Field(string FieldName, string Value);

        [DispId(8)]
        public virtual extern int LastJobNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void CreateJob(bool bfMonitorEvents);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void GetJobLastError(short dwJobNumber, ref int ErrorID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern bool ProcessCommand(
          [MarshalAs(UnmanagedType.BStr)] string lpszCommands);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern bool ProcessCommandFile(
          [MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern void UpdatePreview();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }
    /// <summary>
    /// Creatable printer control, with _DELabelPrinterEvents as its event source. Its methods use
    /// DispIds 10 to 26, plus the about-box ID.
    /// </summary>
    [Guid("BB32686D-AB0E-4B4E-8164-026D8BC3FDA0")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("ELABELOCXLib._DELabelPrinterEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ELabelPrinterClass : _DELabelPrinter, ELabelPrinter, _DELabelPrinterEvents_Event
    {
        /// <summary>
        /// Read-only 16-bit count from the COM object.
        /// </summary>
        [DispId(1)]
        public virtual extern short Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Write-only in this wrapper, while PrinterName below is read-only.
        /// </summary>
        [DispId(2)]
        public virtual extern short PrinterIndex
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        public virtual extern string PrinterName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void Clear();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void Cancel();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Pause();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void UnPause();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void Reset();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void TestPage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void SetClock();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void Recalibrate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void MemoryCard();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern void HardwareReset();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void FormFeed();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void EnterDump();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void ExitDump();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void RefreshStatus();

        /// <summary>
        /// Sends the string to the COM object as a BSTR, and no result comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void SendData([MarshalAs(UnmanagedType.BStr)] string lpctData);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void FreezeAll();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void UnFreezeAll();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// Creatable job control, with _DELabelJobEvents as its event source. Its method DispIds run
    /// from 16 to 23, plus the about-box ID.
    /// </summary>
    [Guid("2B6AC549-0A7D-4E1A-89E5-54C449B75CF4")]
    [ComImport]
    [ComSourceInterfaces("ELABELOCXLib._DELabelJobEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class ELabelJobClass : _DELabelJob, ELabelJob, _DELabelJobEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void Cancel();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void RefreshStatus();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void Freeze();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern void UnFreeze();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void MoveUp();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void MoveDown();

        /// <summary>
        /// Takes a 16-bit index and returns a 32-bit job ID from the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern int GetJobIDFromQueue(short JobIndex);

        /// <summary>
        /// Returns the COM object's bool result, so callers can check whether the changes were
        /// applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern bool ApplyChanges();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }
}
