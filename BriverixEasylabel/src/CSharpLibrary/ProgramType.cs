/*
 * Software license kinds as a plain, non-flag enum: Invalid is 0 and each later member counts up
 * by one, so BriverixSuper is 1 and Reseller is 2.
 */
namespace Briverix.Easylabel.CSharpLibrary
{
    /// <summary>
    /// software license key type
    /// </summary>
    public enum ProgramType
    {
        Invalid = 0,
        BriverixSuper,
        Reseller,
        PrintOnly,
        TerminalServer,			// 终端服务器模块
        BriverixStart,	
        GodexStart,				
        TradexStart,			
        Silver,
        Gold,
        Platinum,
        PlatinumDemo,
        MultiUser,
        TradexStartApolloOnly,
        TradexStartFargoOnly,
        TradexStartTSCOnly,
        NetPrintServer,
        MicroplexStart
    } 
}
