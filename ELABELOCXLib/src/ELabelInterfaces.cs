using System.Runtime.InteropServices;

namespace ELABELOCXLib
{
    /// <summary>
    /// The coclass interfaces of the controls, and their event interfaces. The event interfaces
    /// of the printer and job controls are handled by no sink, so they have no members; the
    /// _Event interfaces are implemented by the event providers' own add_ and remove_ methods.
    /// </summary>
    [Guid("51AE8D08-0F05-42EC-8DA3-C390367655DD")]
    [CoClass(typeof(ELabelBatchClass))]
    [ComImport]
    public interface ELabelBatch : _DELabelBatch
    {
    }

    [Guid("DABC5E3C-98DD-41D1-ACB0-7C3A2E3A0A32")]
    [CoClass(typeof(ELabelPrinterClass))]
    [ComImport]
    public interface ELabelPrinter : _DELabelPrinter
    {
    }

    [Guid("F9A9EE6E-8A0A-47F3-8EF8-42A5DB9B0C78")]
    [CoClass(typeof(ELabelJobClass))]
    [ComImport]
    public interface ELabelJob : _DELabelJob
    {
    }

    [Guid("79C8AF19-79CF-4284-A6FB-B5E0A18DE2AD")]
    [CoClass(typeof(MySinkClass))]
    [ComImport]
    public interface MySink : IMySink
    {
    }

    [Guid("60C4D2DE-8E2A-4FC7-8578-3E32E34CF46C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DELabelPrinterEvents
    {
    }

    [Guid("90B1E0D7-4F65-447B-9F0E-07D57DF20923")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DELabelJobEvents
    {
    }

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DELabelBatchEvents_Event
    {
    }

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DELabelPrinterEvents_Event
    {
    }

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DELabelJobEvents_Event
    {
    }
}
