/*
 * Bit flags for printer driver families, one bit per family from 0x00001 to 0x20000, so a set of
 * allowed families fits in one uint mask.
 */
namespace Briverix.Easylabel.CSharpLibrary
{
    using System;

    /// <summary>
    /// printer driver families which may be used
    /// </summary>
    [Flags]
    public enum PrinterDriversType : uint
    {
        CAB         = 0x00001,
        GODEX       = 0x00002,
        TSC         = 0x00004,
        DATAMAX     = 0x00008,
        FARGO       = 0x00010,
        GEMINI      = 0x00020,
        HP          = 0x00040,
        INTERMEC    = 0x00080,
        RICOH       = 0x00100,
        NOVEXX      = 0x00200,
        POSTSCRIPT  = 0x00400,
        RJS         = 0x00800,
        SATO        = 0x01000,
        TEC         = 0x02000,
        PRINTRONIX  = 0x04000,
        ZEBRA       = 0x08000,
        MICROPLEX   = 0x10000,
        ELTRON      = 0x20000,
        /// <summary>
        /// 0x3FFFF is the OR of all eighteen family bits above, so it passes any single-family
        /// test.
        /// </summary>
        ALLDRIVERS  = 0x3FFFF
    }
}
