/*
 * Exposes the feature set of the EasylabelFeatures component to native callers through static
 * methods on Module1, turning managed values into plain ints, enum values, pointers and GDI
 * handles. Every query reads one shared EasylabelFeatures instance held in
 * GlobalObjects.mEZFeature, and the GlobalObjects.Initialized flag records whether it has been
 * built. A host can call InitializeEasylabelFeatures first to choose the constructor options;
 * otherwise the first query builds the instance with fixed defaults. Boolean features come back as
 * 1 or 0, and limit queries return a flag while writing the limit through a pointer. The about
 * box, icon and splash screen methods build their output from the same program type and printer
 * counts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Features;
using FeatureTheater;

internal unsafe partial class Module1
{
    /// <summary>
    /// Bound with cdecl from the C runtime. The size argument counts wide characters, including
    /// room for the terminating null, not bytes; the copy fails with a nonzero result if the source
    /// does not fit.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "wcscpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int wcscpy_s(char* destination, uint destinationSize, char* source);

    /// <summary>
    /// Returns a copy allocated by the C runtime's malloc, so whoever receives it must release it
    /// with free from the same runtime.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "_strdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern SByte* _strdup(SByte* source);

    /// <summary>
    /// CopyIcon creates a new icon handle that is independent of the source, and the holder of the
    /// copy must destroy it with DestroyIcon. SetLastError lets Marshal.GetLastWin32Error report
    /// why a null handle came back.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "CopyIcon", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern HICON__* CopyIcon(HICON__* icon);

    /// <summary>
    /// Passing -1 as wideLength converts up to and including the null terminator, and passing 0 as
    /// multiByteLength returns the buffer size needed instead of converting, which allows a
    /// size-then-convert pair of calls.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "WideCharToMultiByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int WideCharToMultiByte(uint codePage, uint flags, char* wideText, int wideLength, SByte* multiByteText, int multiByteLength, SByte* defaultCharacter, int* usedDefaultCharacter);

    /// <summary>
    /// Resolved from easy.exe by entry point name with cdecl, taking a tlangfile_tag pointer and a
    /// number and returning a wide-character pointer.
    /// </summary>
    [DllImport("easy.exe", EntryPoint = "TGetMsgW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern char* TGetMsgW(tlangfile_tag* languageFile, uint messageNumber);

    /// <summary>
    /// Lets the host choose the constructor options before any query runs; calling it later still
    /// replaces the shared instance and affects all queries that follow.
    /// </summary>
    internal static void InitializeEasylabelFeatures(int AllowSwitchingToMultiUser, int EnablePolling, int showWindow)
    {
        // Only exactly 1 counts as true, so arguments of 2 or -1 become false, not true.
        GlobalObjects.mEZFeature = new EasylabelFeatures(AllowSwitchingToMultiUser == 1, EnablePolling == 1, showWindow == 1);
        // The flag is set only after the constructor returns, so if construction throws,
        // Initialized stays 0 and the next query falls back to the lazy defaults.
        GlobalObjects.Initialized = 1;
    }

    /// <summary>
    /// Called at the start of every query so that a query made before InitializeEasylabelFeatures
    /// still has an instance to read.
    /// </summary>
    private static void InitializeFeaturesIfNeeded()
    {
        // The test is on the flag rather than on mEZFeature, so an instance set up by
        // InitializeEasylabelFeatures is never overwritten here.
        if (GlobalObjects.Initialized == 0)
        {
            // These arguments match calling InitializeEasylabelFeatures(0, 0, 1).
            GlobalObjects.mEZFeature = new EasylabelFeatures(false, false, true);
            GlobalObjects.Initialized = 1;
        }
    }

    /// <summary>
    /// Returns the edition. A value outside the known editions maps to the zero value rather than
    /// being passed through.
    /// </summary>
    internal static ProgramType EasylabelProgramType()
    {
        // Needed because this method is also called from ShowAboutBox, ProgramIcon and
        // SplashScreen; a second call there does nothing once the flag is set.
        InitializeFeaturesIfNeeded();
        int programType = (int)GlobalObjects.mEZFeature.TheEasylabelProgramType;
        // Only the values BriverixSuper (1) through MicroplexStart (17) are passed through. For
        // example, 5 comes back as 5, while 0, 18 or a negative value falls back to
        // default(ProgramType), which is the enum's zero value. If new program types are added
        // after MicroplexStart, this range has to be widened with them.
        if (programType >= (int)ProgramType.BriverixSuper && programType <= (int)ProgramType.MicroplexStart)
        {
            return (ProgramType)programType;
        }
        return default(ProgramType);
    }

    /// <summary>
    /// Returns the component's PrinterDriversType value as is, with no range check like the one
    /// applied to the program type.
    /// </summary>
    internal static PrinterDriversType AvailablePrinterDrivers()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AvailablePrinterDrivers;
    }

    /// <summary>
    /// Like most of the boolean queries below, this turns the component's bool into 1 for true and
    /// 0 for false, so native callers test an int, not a managed bool.
    /// </summary>
    internal static int BarcodeAuxiliaryCharacters()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.BarcodeAuxiliaryCharacters ? 1 : 0;
    }

    internal static int BarcodeDataInvalidate()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.BarcodeDataInvalidate ? 1 : 0;
    }

    internal static int TwoDimensionalBarcodes()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.TwoDimensionalBarcodes ? 1 : 0;
    }

    internal static int BarcodeWizard()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.BarcodeWizard ? 1 : 0;
    }

    internal static int BarcodeSourceLimit()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.BarcodeSourceLimit ? 1 : 0;
    }

    internal static int CommandFileProcessing()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.CommandFileProcessing ? 1 : 0;
    }

    internal static int CommandFileDestinationFilesAllowed()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.CommandFileDestinationFilesAllowed ? 1 : 0;
    }

    internal static int DataInputValidate()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DataInputValidate ? 1 : 0;
    }

    internal static int DatabaseSupport()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DatabaseSupport ? 1 : 0;
    }

    internal static int DatabaseCrossReferenceCheck()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DatabaseCrossReferenceCheck ? 1 : 0;
    }

    internal static int DateAndTimeOffset()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DateAndTimeOffset ? 1 : 0;
    }

    internal static int PrintFormatDefinition()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.PrintFormatDefinition ? 1 : 0;
    }

    internal static int CancelFormatEditWithoutSave()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.CancelFormatEditWithoutSave ? 1 : 0;
    }

    internal static int IncrementingFields()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.IncrementingFields ? 1 : 0;
    }

    internal static int CreateOrUseJobList()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.CreateOrUseJobList ? 1 : 0;
    }

    internal static int FieldLocking()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FieldLocking ? 1 : 0;
    }

    internal static int MemoryCardDownload()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.MemoryCardDownload ? 1 : 0;
    }

    internal static int PageHeaderSourceLimit()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.PageHeaderSourceLimit ? 1 : 0;
    }

    internal static int PictureFieldSourceLimit()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.PictureFieldSourceLimit ? 1 : 0;
    }

    internal static int PrintToFile()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.PrintToFile ? 1 : 0;
    }

    internal static int WindowsPrinters()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.WindowsPrinters ? 1 : 0;
    }

    internal static int ReplaceFiles()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ReplaceFiles ? 1 : 0;
    }

    internal static int ReportGeneration()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ReportGeneration ? 1 : 0;
    }

    internal static int RFIDTags()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.RFIDTags ? 1 : 0;
    }

    internal static int RFIDDataInvalidate()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.RFIDDataInvalidate ? 1 : 0;
    }

    internal static int SavePrintQueue()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.SavePrintQueue ? 1 : 0;
    }

    internal static int SearchPaths()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.SearchPaths ? 1 : 0;
    }

    internal static int SerialFiles()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.SerialFiles ? 1 : 0;
    }

    internal static int DemoTextOverlay()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DemoTextOverlay ? 1 : 0;
    }

    internal static int SwitchBoxes()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.SwitchBoxes ? 1 : 0;
    }

    internal static int ExecuteUnderTerminalServer()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ExecuteUnderTerminalServer ? 1 : 0;
    }

    internal static int DemoModeUnderTerminalServer()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DemoModeUnderTerminalServer ? 1 : 0;
    }

    internal static int MultisourceBarcodes()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.MultisourceBarcodes ? 1 : 0;
    }

    internal static int MultisourceTextField()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.MultisourceTextField ? 1 : 0;
    }

    internal static int ParagraphSourceLimit()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ParagraphSourceLimit ? 1 : 0;
    }

    internal static int TextAuxiliaryCharacters()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.TextAuxiliaryCharacters ? 1 : 0;
    }

    internal static int TextFieldFill()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.TextFieldFill ? 1 : 0;
    }

    internal static int ParagraphFields()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ParagraphFields ? 1 : 0;
    }

    internal static int SlantedOrCurvedText()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.SlantedOrCurvedText ? 1 : 0;
    }

    internal static int TextFieldSourceOfPrintedDateOrTime()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.TextFieldSourceOfPrintedDateOrTime ? 1 : 0;
    }

    internal static int TextCustomFormattingOnly()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.TextCustomFormattingOnly ? 1 : 0;
    }

    internal static int UserLogging()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.UserLogging ? 1 : 0;
    }

    internal static int UserProcedures()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.UserProcedures ? 1 : 0;
    }

    /// <summary>
    /// A count, so it is passed through as is rather than turned into 1 or 0.
    /// </summary>
    internal static int XMLPrinterCount()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.XMLPrinterCount;
    }

    /// <summary>
    /// Passed through unchanged like XMLPrinterCount; the about box and splash screen read this
    /// count from the component directly rather than through this method.
    /// </summary>
    internal static int NetPrintServerPrinterCount()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.NetPrintServerPrinterCount;
    }

    /// <summary>
    /// Still a bool mapped to 1 or 0, unlike the two printer counts just above.
    /// </summary>
    internal static int FormatIsPrintableByPrintOnlyVersion()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FormatIsPrintableByPrintOnlyVersion ? 1 : 0;
    }

    internal static int MirrorImagePrinting()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.MirrorImagePrinting ? 1 : 0;
    }

    internal static int AllowBlanks()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowBlanks ? 1 : 0;
    }

    internal static int ValidationOptions()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ValidationOptions ? 1 : 0;
    }

    internal static int ExternalFileSource()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.ExternalFileSource ? 1 : 0;
    }

    internal static int FieldIncrementDecrement()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FieldIncrementDecrement ? 1 : 0;
    }

    internal static int AllowActiveX()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowActiveX ? 1 : 0;
    }

    internal static int AllowLogReader()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowLogReader ? 1 : 0;
    }

    internal static int AllowXML()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowXML ? 1 : 0;
    }

    internal static int AllowNetPrintServer()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowNetPrintServer ? 1 : 0;
    }

    internal static int FormatHistory()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FormatHistory ? 1 : 0;
    }

    internal static int FileDeleteLogging()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FileDeleteLogging ? 1 : 0;
    }

    internal static int PrintImageLogging()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.PrintImageLogging ? 1 : 0;
    }

    internal static int DatabaseLogging()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DatabaseLogging ? 1 : 0;
    }

    internal static int FormatChangeReason()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FormatChangeReason ? 1 : 0;
    }

    internal static int VerifyUserBeforeSave()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.VerifyUserBeforeSave ? 1 : 0;
    }

    internal static int DuplicateSerialNumber()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DuplicateSerialNumber ? 1 : 0;
    }

    internal static int AllowLabelcom()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowLabelcom ? 1 : 0;
    }

    internal static int AllowVoiceCode()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowVoiceCode ? 1 : 0;
    }

    internal static int AllowChangingFixedFieldsWhenPrinting()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AllowChangingFixedFieldsWhenPrinting ? 1 : 0;
    }

    /// <summary>
    /// Returns 1 when the component reports a limit and 0 otherwise, and always writes a value
    /// through maxRecords, so the pointer must be non-null and writable even when the caller only
    /// wants the flag.
    /// </summary>
    internal static unsafe int CommandFileRecordsAreLimited(int* maxRecords)
    {
        InitializeFeaturesIfNeeded();
        // Starting at 0 means that if the component leaves the ref value untouched, the caller
        // receives 0, not stack garbage.
        int result = 0;
        bool isLimited = GlobalObjects.mEZFeature.CommandFileRecordsAreLimited(ref result);
        *maxRecords = result;
        return isLimited ? 1 : 0;
    }

    /// <summary>
    /// Returned as the component's UserInterfaceLanguageType with no conversion.
    /// </summary>
    internal static UserInterfaceLanguageType AvailableLanguages()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.AvailableLanguages;
    }

    internal static UserInterfaceLanguageType DefaultUserInterfaceLanguage()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.DefaultUserInterfaceLanguage;
    }

    /// <summary>
    /// Returned as the component's FieldSourceType with no range check.
    /// </summary>
    internal static FieldSourceType FieldSources()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.FieldSources;
    }

    /// <summary>
    /// Follows the same contract as CommandFileRecordsAreLimited: the limit is always written
    /// through maxBatches, and the return value alone says whether it applies.
    /// </summary>
    internal static unsafe int NumberofBatchesIsLimited(int* maxBatches)
    {
        InitializeFeaturesIfNeeded();
        int result = 0;
        bool isLimited = GlobalObjects.mEZFeature.NumberofBatchesIsLimited(ref result);
        *maxBatches = result;
        return isLimited ? 1 : 0;
    }

    /// <summary>
    /// Same contract again; maxFields is written on every call, so a caller must not pass a null
    /// pointer.
    /// </summary>
    internal static unsafe int NumberofFieldsIsLimited(int* maxFields)
    {
        InitializeFeaturesIfNeeded();
        int result = 0;
        bool isLimited = GlobalObjects.mEZFeature.NumberofFieldsIsLimited(ref result);
        *maxFields = result;
        return isLimited ? 1 : 0;
    }

    /// <summary>
    /// Same contract; for example, a component limit of 10 labels writes 10 through
    /// maxLabelsPrinted and returns 1.
    /// </summary>
    internal static unsafe int NumberofLabelsPrintedIsLimited(int* maxLabelsPrinted)
    {
        InitializeFeaturesIfNeeded();
        int result = 0;
        bool isLimited = GlobalObjects.mEZFeature.NumberofLabelsPrintedIsLimited(ref result);
        *maxLabelsPrinted = result;
        return isLimited ? 1 : 0;
    }

    /// <summary>
    /// The contact information is returned as the component's type, with no conversion here.
    /// </summary>
    internal static CompanyContactInformationType CompanyContactInformation()
    {
        InitializeFeaturesIfNeeded();
        return GlobalObjects.mEZFeature.CompanyContactInformation;
    }

    /// <summary>
    /// Both arguments are read as null-terminated ANSI strings in the system code page.
    /// </summary>
    internal static unsafe void ShowAboutBox(SByte* Language, SByte* VersionLabel)
    {
        InitializeFeaturesIfNeeded();
        // Marshal.PtrToStringAnsi returns null for a null pointer, so a null Language or
        // VersionLabel reaches the about box as a null string, not an empty one.
        string lang = Marshal.PtrToStringAnsi((IntPtr)Language);
        string versionLabel = Marshal.PtrToStringAnsi((IntPtr)VersionLabel);
        // The program type comes through EasylabelProgramType, so an out-of-range edition reaches
        // the about box as the enum's zero value, while the printer counts are read straight from
        // the component.
        new EasylabelAboutBox(EasylabelProgramType(), lang, versionLabel, GlobalObjects.mEZFeature.XMLPrinterCount, GlobalObjects.mEZFeature.NetPrintServerPrinterCount).Show();
    }

    /// <summary>
    /// The returned handle is a copy made by CopyIcon, so it stays valid no matter what happens to
    /// the managed Icon, and the native caller must release it with DestroyIcon.
    /// </summary>
    internal static unsafe HICON__* ProgramIcon()
    {
        InitializeFeaturesIfNeeded();
        // The Icon's IntPtr Handle is cast through void* to the native HICON__ pointer type, which
        // only reinterprets the handle value.
        return CopyIcon((HICON__*)(void*)Briverix.Easylabel.Features.ProgramIcon.GetProgramIcon(EasylabelProgramType()).Handle);
    }

    /// <summary>
    /// VersionLabel is read as an ANSI string, and a null pointer gives a null version label.
    /// </summary>
    internal static unsafe HBITMAP__* SplashScreen(SByte* VersionLabel)
    {
        InitializeFeaturesIfNeeded();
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
