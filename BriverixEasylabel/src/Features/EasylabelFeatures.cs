using System.Collections.Generic;
using System.IO;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.Initialize;
using Briverix.Easylabel.SoftwareProtection;

namespace Briverix.Easylabel.Features
{
    /// <summary>
    /// What the running edition may do. Every answer is read from the protection's current edition,
    /// so a switch to the demo edition after the key's grace period changes every answer.
    /// </summary>
    public class EasylabelFeatures
    {
        /// <summary>
        /// Editions by level; a feature is available from its level upward. Invalid has no level.
        /// </summary>
        private enum Level { None, Start, Silver, Gold, Platinum }

        private const int startCommandFileRecords = 100;
        private const int startBatches = 10;
        private const int startFields = 25;
        private const int startLabelsPrinted = 1000;

        private static readonly Dictionary<ProgramType, Level> editionLevels = new Dictionary<ProgramType, Level>
        {
            { ProgramType.BriverixStart, Level.Start }, { ProgramType.GodexStart, Level.Start },
            { ProgramType.TradexStart, Level.Start }, { ProgramType.TradexStartApolloOnly, Level.Start },
            { ProgramType.TradexStartFargoOnly, Level.Start }, { ProgramType.TradexStartTSCOnly, Level.Start },
            { ProgramType.MicroplexStart, Level.Start },
            { ProgramType.Silver, Level.Silver }, { ProgramType.PrintOnly, Level.Silver },
            { ProgramType.Gold, Level.Gold },
            { ProgramType.Platinum, Level.Platinum }, { ProgramType.PlatinumDemo, Level.Platinum },
            { ProgramType.MultiUser, Level.Platinum }, { ProgramType.TerminalServer, Level.Platinum },
            { ProgramType.NetPrintServer, Level.Platinum }, { ProgramType.BriverixSuper, Level.Platinum },
            { ProgramType.Reseller, Level.Platinum }
        };

        private static readonly Dictionary<ProgramType, PrinterDriversType> editionDrivers = new Dictionary<ProgramType, PrinterDriversType>
        {
            { ProgramType.TradexStartApolloOnly, PrinterDriversType.CAB },
            { ProgramType.TradexStartFargoOnly, PrinterDriversType.DATAMAX },
            { ProgramType.TradexStartTSCOnly, PrinterDriversType.TSC },
            { ProgramType.GodexStart, PrinterDriversType.GODEX },
            { ProgramType.MicroplexStart, PrinterDriversType.MICROPLEX }
        };

        private static readonly Dictionary<Level, FieldSourceType> levelFieldSources = new Dictionary<Level, FieldSourceType>
        {
            { Level.None, 0 },
            { Level.Start, FieldSourceType.Fixed | FieldSourceType.WhenPrinted | FieldSourceType.Serialized |
                           FieldSourceType.Date | FieldSourceType.Time | FieldSourceType.Copy },
            { Level.Silver, FieldSourceType.Fixed | FieldSourceType.WhenPrinted | FieldSourceType.Serialized |
                            FieldSourceType.Date | FieldSourceType.Time | FieldSourceType.Copy |
                            FieldSourceType.MultiSource | FieldSourceType.Database | FieldSourceType.Linked |
                            FieldSourceType.Arithmetic | FieldSourceType.NameWhenPrinted },
            { Level.Gold, FieldSourceType.AllFieldSources },
            { Level.Platinum, FieldSourceType.AllFieldSources }
        };

        private EasylabelSoftwareProtection protection;

        public EasylabelFeatures(bool AllowSwitchingToMultiUser)
            : this(AllowSwitchingToMultiUser, false, true)
        {
        }

        public EasylabelFeatures(bool AllowSwitchingToMultiUser, bool EnablePolling, bool showWindow)
        {
            protection = new EasylabelSoftwareProtection(AllowSwitchingToMultiUser, null, showWindow);
            if (EnablePolling)
            {
                protection.StartPolling();
            }
        }

        public ProgramType TheEasylabelProgramType
        {
            get { return protection.TheProgramType; }
        }

        private Level TheLevel
        {
            get
            {
                Level level;
                return editionLevels.TryGetValue(TheEasylabelProgramType, out level) ? level : Level.None;
            }
        }

        private bool From(Level minimum)
        {
            return TheLevel >= minimum;
        }

        private bool Is(params ProgramType[] editions)
        {
            return ((IList<ProgramType>)editions).Contains(TheEasylabelProgramType);
        }

        private bool Limited(int startLimit, ref int max)
        {
            max = (TheLevel == Level.Start) ? startLimit : 0;
            return TheLevel == Level.Start || TheLevel == Level.None;
        }

        internal static CompanyContactInformationType ContactFor(ProgramType edition)
        {
            return (edition == ProgramType.GodexStart) ? CompanyContactInformationType.Godex : CompanyContactInformationType.Briverix;
        }

        // Start level and upward
        public bool BarcodeWizard { get { return From(Level.Start); } }
        public bool PrintFormatDefinition { get { return From(Level.Start); } }
        public bool CancelFormatEditWithoutSave { get { return From(Level.Start); } }
        public bool IncrementingFields { get { return From(Level.Start); } }
        public bool WindowsPrinters { get { return From(Level.Start); } }
        public bool TextFieldFill { get { return From(Level.Start); } }
        public bool SlantedOrCurvedText { get { return From(Level.Start); } }
        public bool TextFieldSourceOfPrintedDateOrTime { get { return From(Level.Start); } }
        public bool FieldIncrementDecrement { get { return From(Level.Start); } }
        public bool AllowBlanks { get { return From(Level.Start); } }
        public bool MirrorImagePrinting { get { return From(Level.Start); } }
        public bool DateAndTimeOffset { get { return From(Level.Start); } }
        public bool FormatIsPrintableByPrintOnlyVersion { get { return From(Level.Start); } }

        // Silver level and upward
        public bool BarcodeAuxiliaryCharacters { get { return From(Level.Silver); } }
        public bool TextAuxiliaryCharacters { get { return From(Level.Silver); } }
        public bool TwoDimensionalBarcodes { get { return From(Level.Silver); } }
        public bool DataInputValidate { get { return From(Level.Silver); } }
        public bool DatabaseSupport { get { return From(Level.Silver); } }
        public bool SerialFiles { get { return From(Level.Silver); } }
        public bool SearchPaths { get { return From(Level.Silver); } }
        public bool PrintToFile { get { return From(Level.Silver); } }
        public bool CreateOrUseJobList { get { return From(Level.Silver); } }
        public bool FieldLocking { get { return From(Level.Silver); } }
        public bool ParagraphFields { get { return From(Level.Silver); } }
        public bool MultisourceBarcodes { get { return From(Level.Silver); } }
        public bool MultisourceTextField { get { return From(Level.Silver); } }
        public bool ExternalFileSource { get { return From(Level.Silver); } }
        public bool SavePrintQueue { get { return From(Level.Silver); } }
        public bool ReplaceFiles { get { return From(Level.Silver); } }

        // Gold level and upward
        public bool BarcodeDataInvalidate { get { return From(Level.Gold); } }
        public bool DatabaseCrossReferenceCheck { get { return From(Level.Gold); } }
        public bool CommandFileProcessing { get { return From(Level.Gold); } }
        public bool CommandFileDestinationFilesAllowed { get { return From(Level.Gold); } }
        public bool MemoryCardDownload { get { return From(Level.Gold); } }
        public bool ReportGeneration { get { return From(Level.Gold); } }
        public bool RFIDTags { get { return From(Level.Gold); } }
        public bool RFIDDataInvalidate { get { return From(Level.Gold); } }
        public bool SwitchBoxes { get { return From(Level.Gold); } }
        public bool UserProcedures { get { return From(Level.Gold); } }
        public bool ValidationOptions { get { return From(Level.Gold); } }
        public bool AllowChangingFixedFieldsWhenPrinting { get { return From(Level.Gold); } }
        public bool DuplicateSerialNumber { get { return From(Level.Gold); } }
        public bool AllowVoiceCode { get { return From(Level.Gold); } }
        public bool AllowLabelcom { get { return From(Level.Gold); } }

        // Platinum level
        public bool AllowActiveX { get { return From(Level.Platinum); } }
        public bool AllowLogReader { get { return From(Level.Platinum); } }
        public bool AllowXML { get { return From(Level.Platinum); } }
        public bool FormatHistory { get { return From(Level.Platinum); } }
        public bool FileDeleteLogging { get { return From(Level.Platinum); } }
        public bool PrintImageLogging { get { return From(Level.Platinum); } }
        public bool DatabaseLogging { get { return From(Level.Platinum); } }
        public bool UserLogging { get { return From(Level.Platinum); } }
        public bool FormatChangeReason { get { return From(Level.Platinum); } }
        public bool VerifyUserBeforeSave { get { return From(Level.Platinum); } }

        // Restrictions: true holds the edition back
        public bool BarcodeSourceLimit { get { return TheLevel == Level.Start; } }
        public bool PageHeaderSourceLimit { get { return TheLevel == Level.Start; } }
        public bool PictureFieldSourceLimit { get { return TheLevel == Level.Start; } }
        public bool ParagraphSourceLimit { get { return TheLevel == Level.Start; } }
        public bool TextCustomFormattingOnly { get { return TheLevel == Level.Start; } }
        public bool DemoTextOverlay { get { return Is(ProgramType.PlatinumDemo); } }
        public bool ExecuteUnderTerminalServer { get { return Is(ProgramType.TerminalServer, ProgramType.BriverixSuper, ProgramType.Reseller); } }
        public bool DemoModeUnderTerminalServer { get { return !ExecuteUnderTerminalServer; } }
        public bool AllowNetPrintServer { get { return Is(ProgramType.NetPrintServer, ProgramType.BriverixSuper, ProgramType.Reseller); } }

        // Counts and limits
        public int XMLPrinterCount
        {
            get
            {
                if (!AllowXML)
                    return 0;
                return Is(ProgramType.PlatinumDemo) ? 1 : protection.PrinterCount;
            }
        }

        public int NetPrintServerPrinterCount
        {
            get { return AllowNetPrintServer ? protection.PrinterCount : 0; }
        }

        public bool CommandFileRecordsAreLimited(ref int max) { return Limited(startCommandFileRecords, ref max); }
        public bool NumberofBatchesIsLimited(ref int max) { return Limited(startBatches, ref max); }
        public bool NumberofFieldsIsLimited(ref int max) { return Limited(startFields, ref max); }
        public bool NumberofLabelsPrintedIsLimited(ref int max) { return Limited(startLabelsPrinted, ref max); }

        // Other answers
        public PrinterDriversType AvailablePrinterDrivers
        {
            get
            {
                PrinterDriversType drivers;
                if (TheLevel == Level.None)
                    return 0;
                return editionDrivers.TryGetValue(TheEasylabelProgramType, out drivers) ? drivers : PrinterDriversType.ALLDRIVERS;
            }
        }

        public FieldSourceType FieldSources
        {
            get { return levelFieldSources[TheLevel]; }
        }

        public UserInterfaceLanguageType AvailableLanguages
        {
            get { return UserInterfaceLanguageType.AllLanguages; }
        }

        /// <summary>
        /// The language whose file StartUp loaded; English when it is none of them.
        /// </summary>
        public UserInterfaceLanguageType DefaultUserInterfaceLanguage
        {
            get
            {
                string loaded = (StartUp.MSGStrings == null) ? "" :
                    Path.GetFileNameWithoutExtension(StartUp.MSGStrings.LanguageFileName);
                for (int bit = 0; bit < 14; bit++)
                {
                    UserInterfaceLanguageType language = (UserInterfaceLanguageType)(1u << bit);
                    if (string.Equals(new UserInterfaceLanguageTypeConverter(language).ConvertLanguageTypeToFileName(),
                                      loaded, System.StringComparison.OrdinalIgnoreCase))
                        return language;
                }
                return UserInterfaceLanguageType.English;
            }
        }

        public CompanyContactInformationType CompanyContactInformation
        {
            get { return ContactFor(TheEasylabelProgramType); }
        }
    }
}
