namespace ELABELINFOLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface of ELabelInfoClass.
    /// </summary>
    [Guid("A8142275-A6AA-4869-88E3-C619EA9AD090")]
    [CoClass(typeof(ELabelInfoClass))]
    [ComImport]
    public interface ELabelInfo : _DELabelInfo
    {
    }

    /// <summary>
    /// The control's event interface; the sink helper handles no events, so it has no members.
    /// </summary>
    [Guid("CD314F14-9A50-4EA0-BDB1-54379DD38D11")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DELabelInfoEvents
    {
    }

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DELabelInfoEvents_Event
    {
    }

    /// <summary>
    /// One variable field of the format that ELabelInfoClass reads; Field(n) counts from 1.
    /// </summary>
    [Guid("3C1C2E1B-5D0B-4F0E-9B53-2E0D6E1A7C41")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ELabelField
    {
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }
    }
}
