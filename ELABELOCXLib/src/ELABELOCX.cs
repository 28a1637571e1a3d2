/*
 * Declares two dispatch-only COM interfaces for a label-printer ActiveX control: one for
 * printer-wide commands and one for jobs in a print queue. Neither interface has a managed body.
 * The runtime sends each member call through IDispatch using its DispId, so the DispIds, not the
 * member names or their order, must match the control's type library. PrinterIndex can only be
 * set, so code that needs the current selection has to keep its own copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ELABELOCXLib
{
    /// <summary>
    /// The Guid is the interface ID that the runtime asks the COM object for when it is cast to
    /// this type. If it differs from the registered control's ID, that cast fails.
    /// </summary>
    [ComImport]
    [Guid("DABC5E3C-98DD-41D1-ACB0-7C3A2E3A0A32")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DELabelPrinter
    {
        /// <summary>
        /// Reading Count is a late-bound call to DispId 1. The 16-bit return type limits the values
        /// the control can report to the short range.
        /// </summary>
        [DispId(1)]
        short Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PrinterIndex has a setter only, so the interface offers no way to read the selection
        /// back.
        /// </summary>
        [DispId(2)]
        short PrinterIndex
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        string PrinterName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PreserveSig and InternalCall mean there is no managed implementation: the runtime
        /// forwards the call to the COM object. The same pair is used on every member below.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Clear();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        void Cancel();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        void Pause();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        void UnPause();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void Reset();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void TestPage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        void SetClock();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void Recalibrate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        void MemoryCard();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        void HardwareReset();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void FormFeed();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void EnterDump();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        void ExitDump();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        void RefreshStatus();

        /// <summary>
        /// The string is marshalled as a BSTR, and a null string is passed as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        void SendData([MarshalAs(UnmanagedType.BStr)] string lpctData);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void FreezeAll();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        void UnFreezeAll();

        /// <summary>
        /// -552 is the standard ActiveX DispId for showing a control's About box, so it must stay
        /// negative and unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// Each dispatch interface has its own DispId space. IDs 16–23 here name different members from
    /// the same numbers in _DELabelPrinter.
    /// </summary>
    [ComImport]
    [Guid("F9A9EE6E-8A0A-47F3-8EF8-42A5DB9B0C78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _DELabelJob
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        void Cancel();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void RefreshStatus();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        void Freeze();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        void UnFreeze();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void MoveUp();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void MoveDown();

        /// <summary>
        /// The job index is a 16-bit short and the returned ID is a 32-bit int, so the two values
        /// are not interchangeable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        int GetJobIDFromQueue(short JobIndex);

        /// <summary>
        /// This is the only member in either interface that returns a result from an action. The
        /// COM boolean is converted to a managed bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        bool ApplyChanges();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
    }
}
