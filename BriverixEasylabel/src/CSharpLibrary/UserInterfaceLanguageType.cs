/*
 * Bit flags for interface languages, one bit per language, so a set of allowed languages fits in
 * one uint mask.
 */
namespace Briverix.Easylabel.CSharpLibrary
{
    using System;

    /// <summary>
    /// user interface languages which may be used
    /// </summary>
    [Flags]
    public enum UserInterfaceLanguageType : uint
    {
        Catalan             = 0x0001,
        Czech               = 0x0002,
        Dutch               = 0x0004,
        English             = 0x0008,
        French              = 0x0010,
        German              = 0x0020,
        Hungarian           = 0x0040,
        Italian             = 0x0080,
        Japanese            = 0x0100,
        Polish              = 0x0200,
        Russian             = 0x0400,
        SimplifiedChinese   = 0x0800,
        Spanish             = 0x1000,
        TraditionalChinese  = 0x2000,
        /// <summary>
        /// 0x2800 is SimplifiedChinese 0x0800 OR TraditionalChinese 0x2000, not a separate language
        /// bit.
        /// </summary>
        BothChinese         = 0x2800,
        /// <summary>
        /// 0x3FFF is the OR of the fourteen single-language bits, Catalan 0x0001 through
        /// TraditionalChinese 0x2000.
        /// </summary>
        AllLanguages        = 0x3FFF
    }
}
