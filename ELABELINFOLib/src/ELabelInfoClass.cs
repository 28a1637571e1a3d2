/*
 * Declares a COM-imported control class whose members have no managed bodies; each extern call
 * goes to the COM object by its DispId. FormatName is write-only, while FieldCount and get_Field
 * are read-only.
 */
namespace ELABELINFOLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;


    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so callers reach members
    /// through the listed interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("B87F44E3-191A-4655-B582-D2E176A09BCF"), ComSourceInterfaces(typeof(_DELabelInfoEvents))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComImport]
    public class ELabelInfoClass : _DELabelInfo, ELabelInfo, _DELabelInfoEvents_Event
    {
        /// <summary>
        /// FormatName has only a setter, so it cannot be read back through this class.
        /// </summary>
        [DispId(1)]
        public virtual extern string FormatName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(2)]
        public virtual extern int FieldCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Index is passed to the control unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern ELabelField get_Field(int Index);


        /// <summary>
        /// -552 is the standard ActiveX about-box dispatch id; the body lives in the control, so
        /// this stays extern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(-552)]
        public virtual extern void AboutBox();

    }
}
