/*
 * Declares a COM dispatch interface for a label-information object: a caller can set FormatName,
 * read FieldCount and fetch fields by index through get_Field.
 */
namespace ELABELINFOLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    [Guid("A8142275-A6AA-4869-88E3-C619EA9AD090")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DELabelInfo
    {
        /// <summary>
        /// Write-only, so the format name cannot be read back through this interface.
        /// </summary>
        [DispId(1)]
        string FormatName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only.
        /// </summary>
        [DispId(2)]
        int FieldCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Declared as a method taking an index rather than as an indexed property.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        ELabelField get_Field(int Index);


        /// <summary>
        /// Dispatch-only interface: calls bind by DispId, so -552 must match the control's
        /// about-box member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(-552)]
        void AboutBox();
    }
}
