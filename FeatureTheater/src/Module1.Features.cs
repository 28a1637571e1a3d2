using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using FeatureTheater;
using ProgramTypeInBridge = Briverix.Easylabel.CSharpLibrary.ProgramType;
using PrinterDriversTypeInBridge = Briverix.Easylabel.CSharpLibrary.PrinterDriversType;
using UserInterfaceLanguageTypeInBridge = Briverix.Easylabel.CSharpLibrary.UserInterfaceLanguageType;
using FieldSourceTypeInBridge = Briverix.Easylabel.CSharpLibrary.FieldSourceType;
using CompanyContactInformationTypeInBridge = Briverix.Easylabel.CSharpLibrary.CompanyContactInformationType;

/// <summary>
/// Entry points called from native code. Every query first makes sure the shared feature object in
/// GlobalObjects exists. If it does not, the query builds the object with the lazy default, so call
/// order does not matter to the native side.
/// </summary>
internal unsafe partial class Module1
{
    [DllImport("msvcrt.dll", EntryPoint = "wcscpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int wcscpy_s(char* p0, uint p1, char* p2);

    [DllImport("msvcrt.dll", EntryPoint = "_strdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern SByte* _strdup(SByte* p0);

    [DllImport("user32.dll", EntryPoint = "CopyIcon", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern HICON__* CopyIcon(HICON__* p0);

    [DllImport("kernel32.dll", EntryPoint = "WideCharToMultiByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, SByte* p4, int p5, SByte* p6, int* p7);

    [DllImport("easy.exe", EntryPoint = "TGetMsgW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern char* TGetMsgW(tlangfile_tag* p0, uint p1);

    /// <summary>
    /// Sets up the shared feature object from integer flags sent by native code. Only the exact
    /// value 1 counts as true: 1 becomes true, while 0, 2 or -1 all become false. Calling this
    /// replaces any object already built by the lazy default, so later queries reflect these
    /// arguments.
    /// </summary>
    internal static void InitializeEasylabelFeatures(int AllowSwitchingToMultiUser, int EnablePolling, int showWindow)
    {
        byte flag3 = (byte)((showWindow == 1) ? 1 : 0);
        byte flag2 = (byte)((EnablePolling == 1) ? 1 : 0);
        byte flag = (byte)((AllowSwitchingToMultiUser == 1) ? 1 : 0);
        GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(flag != 0, flag2 != 0, flag3 != 0);
        GlobalObjects.Initialized = 1;
    }

    /// <summary>
    /// Returns the edition as the bridge enum. A value the bridge does not know maps to the zero
    /// value rather than being passed through.
    /// </summary>
    internal static ProgramTypeInBridge EasylabelProgramType()
    {
        // Lazy default used by every query in this class when InitializeEasylabelFeatures has not
        // run yet. It turns off multi-user switching and polling and passes true for the window
        // flag. After this the object stays as built until InitializeEasylabelFeatures replaces
        // it.
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        int programType = (int)GlobalObjects.mEZFeature.TheEasylabelProgramType;
        // Only the values 1 through 17 are passed through as ProgramTypeInBridge. For example, 5
        // comes back as 5, while 0, 18 or a negative value falls back to
        // default(ProgramTypeInBridge), which is the enum's zero value. If the component adds new
        // program types, both this range and the bridge enum have to be widened together.
        if (programType >= 1 && programType <= 17)
        {
            return (ProgramTypeInBridge)programType;
        }
        return default(ProgramTypeInBridge);
    }

    /// <summary>
    /// Returns the component's printer-driver value as it comes, with no range check. This is
    /// unlike EasylabelProgramType.
    /// </summary>
    internal static PrinterDriversTypeInBridge AvailablePrinterDrivers()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AvailablePrinterDrivers;
    }

    internal static int BarcodeAuxiliaryCharacters()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // Each feature query below converts the component's bool to 1 or 0 for native callers.
        // That is how these methods report feature flags to the native side.
        return GlobalObjects.mEZFeature.BarcodeAuxiliaryCharacters ? 1 : 0;
    }

    internal static int BarcodeDataInvalidate()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.BarcodeDataInvalidate ? 1 : 0;
    }

    internal static int TwoDimensionalBarcodes()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.TwoDimensionalBarcodes ? 1 : 0;
    }

    internal static int BarcodeWizard()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.BarcodeWizard ? 1 : 0;
    }

    internal static int BarcodeSourceLimit()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.BarcodeSourceLimit ? 1 : 0;
    }

    internal static int CommandFileProcessing()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.CommandFileProcessing ? 1 : 0;
    }

    internal static int CommandFileDestinationFilesAllowed()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.CommandFileDestinationFilesAllowed ? 1 : 0;
    }

    internal static int DataInputValidate()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DataInputValidate ? 1 : 0;
    }

    internal static int DatabaseSupport()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DatabaseSupport ? 1 : 0;
    }

    internal static int DatabaseCrossReferenceCheck()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DatabaseCrossReferenceCheck ? 1 : 0;
    }

    internal static int DateAndTimeOffset()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DateAndTimeOffset ? 1 : 0;
    }

    internal static int PrintFormatDefinition()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.PrintFormatDefinition ? 1 : 0;
    }

    internal static int CancelFormatEditWithoutSave()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.CancelFormatEditWithoutSave ? 1 : 0;
    }

    internal static int IncrementingFields()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.IncrementingFields ? 1 : 0;
    }

    internal static int CreateOrUseJobList()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.CreateOrUseJobList ? 1 : 0;
    }

    internal static int FieldLocking()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FieldLocking ? 1 : 0;
    }

    internal static int MemoryCardDownload()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.MemoryCardDownload ? 1 : 0;
    }

    internal static int PageHeaderSourceLimit()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.PageHeaderSourceLimit ? 1 : 0;
    }

    internal static int PictureFieldSourceLimit()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.PictureFieldSourceLimit ? 1 : 0;
    }

    internal static int PrintToFile()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.PrintToFile ? 1 : 0;
    }

    internal static int WindowsPrinters()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.WindowsPrinters ? 1 : 0;
    }

    internal static int ReplaceFiles()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ReplaceFiles ? 1 : 0;
    }

    internal static int ReportGeneration()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ReportGeneration ? 1 : 0;
    }

    internal static int RFIDTags()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.RFIDTags ? 1 : 0;
    }

    internal static int RFIDDataInvalidate()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.RFIDDataInvalidate ? 1 : 0;
    }

    internal static int SavePrintQueue()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.SavePrintQueue ? 1 : 0;
    }

    internal static int SearchPaths()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.SearchPaths ? 1 : 0;
    }

    internal static int SerialFiles()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.SerialFiles ? 1 : 0;
    }

    internal static int DemoTextOverlay()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DemoTextOverlay ? 1 : 0;
    }

    internal static int SwitchBoxes()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.SwitchBoxes ? 1 : 0;
    }

    internal static int ExecuteUnderTerminalServer()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ExecuteUnderTerminalServer ? 1 : 0;
    }

    internal static int DemoModeUnderTerminalServer()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DemoModeUnderTerminalServer ? 1 : 0;
    }

    internal static int MultisourceBarcodes()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.MultisourceBarcodes ? 1 : 0;
    }

    internal static int MultisourceTextField()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.MultisourceTextField ? 1 : 0;
    }

    internal static int ParagraphSourceLimit()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ParagraphSourceLimit ? 1 : 0;
    }

    internal static int TextAuxiliaryCharacters()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.TextAuxiliaryCharacters ? 1 : 0;
    }

    internal static int TextFieldFill()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.TextFieldFill ? 1 : 0;
    }

    internal static int ParagraphFields()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ParagraphFields ? 1 : 0;
    }

    internal static int SlantedOrCurvedText()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.SlantedOrCurvedText ? 1 : 0;
    }

    internal static int TextFieldSourceOfPrintedDateOrTime()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.TextFieldSourceOfPrintedDateOrTime ? 1 : 0;
    }

    internal static int TextCustomFormattingOnly()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.TextCustomFormattingOnly ? 1 : 0;
    }

    internal static int UserLogging()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.UserLogging ? 1 : 0;
    }

    internal static int UserProcedures()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.UserProcedures ? 1 : 0;
    }

    internal static int XMLPrinterCount()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // The XML printer count is returned as-is, with no clamping.
        return GlobalObjects.mEZFeature.XMLPrinterCount;
    }

    internal static int NetPrintServerPrinterCount()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // The net print server printer count is returned as-is. The same value feeds the about box
        // and the splash screen.
        return GlobalObjects.mEZFeature.NetPrintServerPrinterCount;
    }

    internal static int FormatIsPrintableByPrintOnlyVersion()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FormatIsPrintableByPrintOnlyVersion ? 1 : 0;
    }

    internal static int MirrorImagePrinting()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.MirrorImagePrinting ? 1 : 0;
    }

    internal static int AllowBlanks()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowBlanks ? 1 : 0;
    }

    internal static int ValidationOptions()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ValidationOptions ? 1 : 0;
    }

    internal static int ExternalFileSource()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.ExternalFileSource ? 1 : 0;
    }

    internal static int FieldIncrementDecrement()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FieldIncrementDecrement ? 1 : 0;
    }

    internal static int AllowActiveX()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowActiveX ? 1 : 0;
    }

    internal static int AllowLogReader()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowLogReader ? 1 : 0;
    }

    internal static int AllowXML()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowXML ? 1 : 0;
    }

    internal static int AllowNetPrintServer()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowNetPrintServer ? 1 : 0;
    }

    internal static int FormatHistory()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FormatHistory ? 1 : 0;
    }

    internal static int FileDeleteLogging()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FileDeleteLogging ? 1 : 0;
    }

    internal static int PrintImageLogging()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.PrintImageLogging ? 1 : 0;
    }

    internal static int DatabaseLogging()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DatabaseLogging ? 1 : 0;
    }

    internal static int FormatChangeReason()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FormatChangeReason ? 1 : 0;
    }

    internal static int VerifyUserBeforeSave()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.VerifyUserBeforeSave ? 1 : 0;
    }

    internal static int DuplicateSerialNumber()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DuplicateSerialNumber ? 1 : 0;
    }

    internal static int AllowLabelcom()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowLabelcom ? 1 : 0;
    }

    internal static int AllowVoiceCode()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowVoiceCode ? 1 : 0;
    }

    internal static int AllowChangingFixedFieldsWhenPrinting()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AllowChangingFixedFieldsWhenPrinting ? 1 : 0;
    }

    internal static unsafe int CommandFileRecordsAreLimited(int* maxRecords)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // result starts at 0, and *maxRecords is written whether or not a limit applies. When the
        // method returns 0, the native side receives whatever the component left in result, which
        // is 0 unless the component set it. maxRecords must point to writable memory, because the
        // pointer is dereferenced with no null check.
        int result = 0;
        bool flag = GlobalObjects.mEZFeature.CommandFileRecordsAreLimited(ref result);
        *maxRecords = result;
        return flag ? 1 : 0;
    }

    /// <summary>
    /// The language values are passed through unchanged from the component.
    /// </summary>
    internal static UserInterfaceLanguageTypeInBridge AvailableLanguages()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.AvailableLanguages;
    }

    internal static UserInterfaceLanguageTypeInBridge DefaultUserInterfaceLanguage()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.DefaultUserInterfaceLanguage;
    }

    internal static FieldSourceTypeInBridge FieldSources()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.FieldSources;
    }

    internal static unsafe int NumberofBatchesIsLimited(int* maxBatches)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // Same contract as CommandFileRecordsAreLimited. *maxBatches is always written, and the
        // return value is 1 only when the component reports a limit. The pointer must not be null.
        int result = 0;
        bool flag = GlobalObjects.mEZFeature.NumberofBatchesIsLimited(ref result);
        *maxBatches = result;
        return flag ? 1 : 0;
    }

    internal static unsafe int NumberofFieldsIsLimited(int* maxFields)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // *maxFields is always written, and the return value is 1 only when the number of fields
        // is limited. The pointer must be valid and writable.
        int result = 0;
        bool flag = GlobalObjects.mEZFeature.NumberofFieldsIsLimited(ref result);
        *maxFields = result;
        return flag ? 1 : 0;
    }

    internal static unsafe int NumberofLabelsPrintedIsLimited(int* maxLabelsPrinted)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // *maxLabelsPrinted is always written, and the return value is 1 only when printing is
        // limited. The pointer must be valid and writable.
        int result = 0;
        bool flag = GlobalObjects.mEZFeature.NumberofLabelsPrintedIsLimited(ref result);
        *maxLabelsPrinted = result;
        return flag ? 1 : 0;
    }

    /// <summary>
    /// The contact information is returned as the component's bridge type, with no conversion here.
    /// </summary>
    internal static CompanyContactInformationTypeInBridge CompanyContactInformation()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        return GlobalObjects.mEZFeature.CompanyContactInformation;
    }

    internal static unsafe void ShowAboutBox(SByte* Language, SByte* VersionLabel)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // Marshal.PtrToStringAnsi returns null for a null pointer, so a null Language reaches the
        // about box as a null string. Otherwise both arguments must be NUL-terminated ANSI
        // strings.
        string lang = Marshal.PtrToStringAnsi((IntPtr)Language);
        string versionLabel = Marshal.PtrToStringAnsi((IntPtr)VersionLabel);
        // Show is non-modal, so this call returns to native code while the about box stays open.
        // The about box gets the same program type and printer counts that the separate queries in
        // this class report.
        new Briverix.Easylabel.Features.EasylabelAboutBox(EasylabelProgramType(), lang, versionLabel, GlobalObjects.mEZFeature.XMLPrinterCount, GlobalObjects.mEZFeature.NetPrintServerPrinterCount).Show();
    }

    internal static unsafe HICON__* ProgramIcon()
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // CopyIcon hands the native caller its own icon handle, which does not depend on the
        // managed Icon returned by GetProgramIcon. The caller owns this copy and must release it
        // with DestroyIcon. A return of null means the copy failed.
        return CopyIcon((HICON__*)(void*)Briverix.Easylabel.Features.ProgramIcon.GetProgramIcon(EasylabelProgramType()).Handle);
    }

    internal static unsafe HBITMAP__* SplashScreen(SByte* VersionLabel)
    {
        if (GlobalObjects.Initialized == 0)
        {
            GlobalObjects.mEZFeature = new Briverix.Easylabel.Features.EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
        // VersionLabel is read as a NUL-terminated ANSI string; a null pointer yields a null
        // string.
        string versionLabel = Marshal.PtrToStringAnsi((IntPtr)VersionLabel);
        // GetHbitmap creates a new GDI bitmap each time this is called, so every call gives the
        // native caller a fresh HBITMAP. The caller owns it and must release it with DeleteObject;
        // the managed bitmap it is copied from is released here.
        // The bitmap is built from the current program type and the XML and net print server
        // printer counts, so it matches what the about box shows.
        using (System.Drawing.Bitmap splash = new Briverix.Easylabel.Features.SplashScreen().GetSplashScreen(EasylabelProgramType(), versionLabel, GlobalObjects.mEZFeature.XMLPrinterCount, GlobalObjects.mEZFeature.NetPrintServerPrinterCount))
            return (HBITMAP__*)(void*)splash.GetHbitmap();
    }
}
