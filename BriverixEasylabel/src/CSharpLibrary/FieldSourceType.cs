/*
 * Bit flags naming where a label field's value comes from; each member takes its own bit, so
 * several sources can be combined with OR in one uint.
 */
namespace Briverix.Easylabel.CSharpLibrary
{
    using System;

    /// <summary>
    /// field source types which may be used
    /// </summary>
    [Flags]
    public enum FieldSourceType : uint
    {
        MultiSource         = 0x0001,
        Fixed               = 0x0002,
        WhenPrinted         = 0x0004,
        Database            = 0x0008,
        Copy                = 0x0010,
        Linked              = 0x0020,
        Serialized          = 0x0040,
        Date                = 0x0080,
        Time                = 0x0100,
        Arithmetic          = 0x0200,
        ExternalFile        = 0x0400,
        NameWhenPrinted     = 0x0800,
        DatabaseIndirect    = 0x1000,
        RFIDRead            = 0x2000,
        /// <summary>
        /// 0x3FFF is the OR of the fourteen single bits 0x0001 through 0x2000 above.
        /// </summary>
        AllFieldSources     = 0x3FFF
    }
}
