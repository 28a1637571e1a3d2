/*
 * Decides which edition of the program runs and keeps checking that the protection key stays
 * present while it runs. The constructor reads local WibuKey boxes and may fall back to a network
 * license. ProgramExecutesAs then combines the key's type with the edition saved in a per-machine
 * config file, and the operating-system session, to set the running type. StartPolling then checks
 * the key every four minutes on thread-pool timers. A missing key starts a grace countdown in
 * days, and when it runs out the type switches to PlatinumDemo and OnProgramTypeChanged is raised.
 * Most state is static, so separate instances share the key value, program type, location type,
 * log and failure flags.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Briverix.Easylabel.CSharpLibrary;
using Briverix.Easylabel.SoftwareProtection.WibuKey;
using static Briverix.Easylabel.Initialize.StartUp;
using Briverix.Easylabel.OSVersion;
using MessageID = Briverix.Easylabel.Language.MessageStrings.MessageID;

namespace Briverix.Easylabel.SoftwareProtection
{
    /// <summary>
    /// The constructor does all detection, so TheProgramType, PrinterCount and the location type
    /// are final once it returns. They change later only through polling or
    /// ReadSoftwareProtectionDevices.
    /// </summary>
    public class EasylabelSoftwareProtection
    {
        /// <summary>
        /// Handlers receive the new type in the event arguments after theProgramType has already
        /// been set to it.
        /// </summary>
        public delegate void ProgramTypeChangedEventHandler(object sender,
                                        ProgramTypeChangedEventArgs e);

        /// <summary>
        /// Key box entries are accepted only when firm code and user code both match. The network
        /// firm code is used when the location type is Network, and this one is used otherwise.
        /// </summary>
        private const int briverixFirmCode = 250275;
        private const int briverixNetworkFirmCode = 2173;
        private const int briverixUserCode = 123;
        /// <summary>
        /// Timer periods in milliseconds: 4 × 60,000 = 240,000 ms (4 minutes) between polls,
        /// 2,400,000 ms (40 minutes) before the first missing-key warning, and 86,400,000 ms (24
        /// hours) between grace-period steps.
        /// </summary>
        private const int keyCheckInterval = 1000 * 60 * 4;
        private const int keyFailedInterval = 1000 * 60 * 40;
        private const int warningPeriodInterval = 1000 * 60 * 60 * 24;
        /// <summary>
        /// Number of daily warnings the user gets before the switch to demo mode. PollKey restores
        /// this value whenever the key is found again.
        /// </summary>
        private const int gracePeriodDefault = 7;

        /// <summary>
        /// Raw data value of the best key read so far. SetProgramTypeAndPrinterCount compares new
        /// entries against it. It starts at 0 and is static, so it carries over between instances.
        /// </summary>
        static private int keyValue = 0;
        /// <summary>
        /// Shared by all instances; each constructor overwrites it, and null means nothing is
        /// logged.
        /// </summary>
        static private EventLog theLog = null;

        /// <summary>
        /// Static so timer callbacks, the finalizer and ThisIsABriverixKey all see the same value.
        /// Readers may run on a timer thread.
        /// </summary>
        static private ProgramType theProgramType =
                            ProgramType.Invalid;

        /// <summary>
        /// Chooses which firm code ThisIsABriverixKey accepts and which servers ReadBoxes scans.
        /// The finalizer also uses it to decide whether a network license must be released.
        /// </summary>
        static private ProtectionLocationType theProtectionLocationType =
                            ProtectionLocationType.Invalid;

        /// <summary>
        /// Printer count taken from the low data word of the best matching key entry. It is 0 when
        /// a reset read finds no boxes.
        /// </summary>
        private int printerCount;
       
        /// <summary>
        /// Both flags are captured from the raw key type in the constructor, before
        /// ProgramExecutesAs replaces theProgramType.
        /// </summary>
        private bool resellerVersion;
        private bool briverixSuperKey;
        /// <summary>
        /// Set to true by ReadWibukeys or KeyIsPresent whenever any matching entry is seen, and
        /// never cleared in this class.
        /// </summary>
        private bool briverixKeyPresent;
        /// <summary>
        /// Lets LookForMultiUserKey try a network license even when the config file does not ask
        /// for MultiUser. It also gates the reseller selection dialog.
        /// </summary>
        private bool allowSwitchToMultiuser;

        /// <summary>
        /// Stays null until ObtainNetworkLicense succeeds, and is set back to null when a refresh
        /// throws, so the next refresh requests a new license.
        /// </summary>
        private HWKBSYSTEM myNetworkHandle;   // used to hold the network entry obtained

        /// <summary>
        /// Single WibuKey API object shared by every static and instance method.
        /// </summary>
        static private API wk = new API();

        /// <summary>
        /// All four timers fire on thread-pool threads, not the UI thread, so every message box and
        /// event raised from them runs there.
        /// </summary>
        private System.Threading.Timer keyPollTimer;
        private System.Threading.Timer keyFailedTimer;
        private System.Threading.Timer warningPeriodTimer;
        private System.Threading.Timer endDialogTimer;

        /// <summary>
        /// Static guard so repeated failed polls do not re-arm the failure timers, which would
        /// restart the 40-minute and daily countdowns every four minutes.
        /// </summary>
        static private bool failedTimersRunning = false;
        static private bool keyFailedWarningIssued = false;

        /// <summary>
        /// Name of the server whose box supplied the current key; it stays "" for local keys.
        /// </summary>
        private string keyServerName = "";

        /// <summary>
        /// Raised only when the grace period runs out, with PlatinumDemo as the new type.
        /// </summary>
        public event ProgramTypeChangedEventHandler OnProgramTypeChanged;

        public int PrinterCount
        {
            get { return printerCount; }
        }
        
        public bool SupportsEncryption
        {
            get { return true; }
        }

        public ProgramType TheProgramType
        {
            get { return theProgramType;  }
        }

        public ProtectionLocationType TheProtectionLocationType 
        {
            get { return theProtectionLocationType; }
        }

        public bool ResellerVersion
        {
            get { return resellerVersion; }
        }

        public bool BriverixSuperKey
        {
            get { return briverixSuperKey; }
        }

        public bool BriverixKeyPresent
        {
            get { return briverixKeyPresent; }
        }

        /// <summary>
        /// Editions that need no key; StartPolling checks this list to skip polling for them.
        /// Invalid is included, so a program with no recognised key is never polled.
        /// </summary>
        private ProgramType[] keyNotRequired = 
        { 
            ProgramType.GodexStart,
            ProgramType.MicroplexStart,
            ProgramType.Invalid,
            ProgramType.PlatinumDemo,
            ProgramType.BriverixStart,
            ProgramType.TradexStart,
            ProgramType.TradexStartApolloOnly,
            ProgramType.TradexStartFargoOnly,
            ProgramType.TradexStartTSCOnly
        };

        /// <summary>
        /// Counts down once a day while the key is missing. ShowPeriodicWarning switches to demo
        /// mode when it reaches 0.
        /// </summary>
        private int gracePeriodLength = gracePeriodDefault;

        /// <summary>
        /// Uses no event log and lets the network scan show its scanning dialog.
        /// </summary>
        public EasylabelSoftwareProtection( bool AllowSwitchingToMultiUser)
            : this(AllowSwitchingToMultiUser, null, true)
        {
        }

        /// <summary>
        /// The steps must run in this order: local key read, optional network license, capture of
        /// the reseller and super flags, then ProgramExecutesAs. If the result is Invalid, the
        /// constructor logs and returns without starting anything, so the caller has to inspect
        /// TheProgramType.
        /// </summary>
        public EasylabelSoftwareProtection(bool AllowSwitchingToMultiUser,
            EventLog theLogToUse, bool showWindow)
        {
            theLog = theLogToUse;

            // When the config file names MicroplexStart, no key is read at all. The location type
            // and program type then keep their static values, which are Invalid unless an earlier
            // instance changed them.
            ProgramType EV = GetExpectedProgramVersion();

            if (EV != ProgramType.MicroplexStart)
            {
                allowSwitchToMultiuser = AllowSwitchingToMultiUser;
                theProtectionLocationType = ProtectionLocationType.Local;
                // The reset read passes theProgramType both as the out target and as the fallback.
                // If boxes are found but none match, the type stays as it was, which is Invalid on
                // first use.
                ReadWibukeys(true, out theProgramType, theProgramType, true);
                // A network license is tried only when no usable local key was found or the key
                // itself is a MultiUser key.
                if ((theProgramType == ProgramType.Invalid) || (theProgramType == ProgramType.MultiUser))
                {
                    LookForMultiUserKey(showWindow);
                }
            }

            resellerVersion = (theProgramType == ProgramType.Reseller);
            briverixSuperKey = (theProgramType == ProgramType.BriverixSuper);
            
            // From here on theProgramType holds the edition that actually runs, not the raw key
            // type.
            theProgramType = ProgramExecutesAs();
            
            // Invalid can come from a failed network lookup, or from a keyless config value
            // combined with a Network location (see ProgramExecutesAs).
            if( theProgramType == ProgramType.Invalid )
            {
                if (theLog != null)
                {
                    theLog.WriteEntry("Software Protection Error: No Software Protection Device found.",
                                        EventLogEntryType.Error);
                }
                return;
            }
            
            if (theLog != null)
            {
                ProgramTypeConverter PTC = new ProgramTypeConverter(theProgramType);
                String Message = String.Format("Program Type: {0}\nPrinter Count: {1}",
                                  PTC.ToString(), printerCount.ToString());
                theLog.WriteEntry(Message);
            }
        }

        /// <summary>
        /// Tries to obtain a network license and, if that works, turns this instance into a
        /// MultiUser, Network-located program. When the config file expects MultiUser and no
        /// license can be had, the whole process exits with code 1 after an error box.
        /// </summary>
        private void LookForMultiUserKey(bool showWindow)
        {
            // Without permission to switch, a network license is looked for only when the config
            // file already says MultiUser.
            if (!allowSwitchToMultiuser && (GetExpectedProgramVersion() != ProgramType.MultiUser))
            {
                return;
            }

            String Err = ObtainNetworkLicense(showWindow);

            // ObtainNetworkLicense returns null on success and a translated error message on
            // failure.
            if( Err != null )
            {
                // If MultiUser was not expected, the failure is silent and the program type found
                // locally stays in place.
                if( GetExpectedProgramVersion() == ProgramType.MultiUser )
                {
                    printerCount = 0;
                    theProgramType = ProgramType.Invalid;
                    MessageBox.Show(Err, 
                                    MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME) + " " +
                                    MSGStrings.GetTranslation(MessageID.MSGSENTINELDIALOGTITLE),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (theLog != null)
                    {
                        theLog.WriteEntry(Err, EventLogEntryType.Error);
                    }
                    Environment.Exit(1);
                }
            }
            else
            { 
                // First time a license server is found for a program not configured as MultiUser:
                // the user is asked, and answering Yes makes the choice permanent in the config
                // file.
                if ( GetExpectedProgramVersion() != ProgramType.MultiUser )
                {
                    String AskStr = String.Format( MSGStrings.GetTranslation(MessageID.MSGLICENSEMANAGERFOUND),
                                         MSGStrings.GetTranslation(MessageID.MSGSENTINELDIALOGTITLE),
                                         MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME)); // program Name
                
                    String CaptionStr = String.Format(MSGStrings.GetTranslation(MessageID.MSGLICENSEMANAGERFOUNDCAPTION),
                                                MSGStrings.GetTranslation(MessageID.MSGSENTINELDIALOGTITLE));
                
                    // Answering No gives the license back right away, so it is not held while the
                    // program runs with its local type.
                    if (
                       MessageBox.Show(AskStr, CaptionStr,
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                            DialogResult.No)
                    {
                        ReleaseNetworkLicense();
                        return;
                    }

                    // Persisting the choice means later starts skip this question and go straight
                    // to the MultiUser branch above.
                    SetExpectedProgramVersion(ProgramType.MultiUser);
                }

                // Switching the location to Network makes later polls refresh the license and
                // match boxes against the network firm code.
                theProgramType = ProgramType.MultiUser;
                theProtectionLocationType = ProtectionLocationType.Network;
            }
        }

        /// <summary>
        /// Runs on the finalizer thread at an unspecified time. It releases the license only when
        /// this instance's shared location type is Network.
        /// </summary>
        ~EasylabelSoftwareProtection()
        {
            if (theProtectionLocationType == ProtectionLocationType.Network)
            {
                ReleaseNetworkLicense();
            }
        }

        public String EncryptData(String dataToEncrypt)
        {
            return "";
        }

        public String DecryptData(String dataToDecrypt)
        {
            return "";
        }

        /// <summary>
        /// Repeats the key read without a reset and without a dialog. A new entry replaces the
        /// current one only if its raw value is higher than keyValue; an entry with the same value
        /// can only raise the printer count.
        /// </summary>
        public void ReadSoftwareProtectionDevices()
        {
            ReadWibukeys(false, out theProgramType, theProgramType, false);
        }

        /// <summary>
        /// Keyless editions are never polled. The two failure timers are created disarmed (due time
        /// Timeout.Infinite) and are armed only by PollKey.
        /// </summary>
        public void StartPolling()
        {
            if (!((IList)keyNotRequired).Contains(theProgramType))
            {
               // The first poll runs 4 minutes after start and then every 4 minutes. PollKey uses
               // the two failure timers, so all three are created together.
               keyPollTimer = new System.Threading.Timer(new TimerCallback(PollKey), null,
                                        keyCheckInterval, keyCheckInterval);
               keyFailedTimer = new System.Threading.Timer(new TimerCallback(KeyFailed), null, Timeout.Infinite, Timeout.Infinite);
               warningPeriodTimer = new System.Threading.Timer(new TimerCallback(ShowPeriodicWarning), null, Timeout.Infinite, Timeout.Infinite);
            }
        }

        
        /// <summary>
        /// Returns false at once for an Invalid type; otherwise it checks the boxes live, the same
        /// way a poll does.
        /// </summary>
        public bool CheckForValidSoftwareProtectionDevice()
        {
            return CheckForWibukeys();
        }

        /// <summary>
        /// Requests a network license using the network firm code and stores the handle in
        /// myNetworkHandle. It returns null on success or a translated message that includes the
        /// WibuKey error code on failure.
        /// </summary>
        private String ObtainNetworkLicense(bool ShowScanningDialog)
        {
            // The field values are passed unchanged to WkbAccess. The application name comes from
            // the translated program name, so it follows the current UI language.
            WKBACCESS wkbu= new WKBACCESS();

            wkbu.lFirmCode=briverixNetworkFirmCode;
            wkbu.lUserCode=briverixUserCode;
            wkbu.bVersionHigh=1;
            wkbu.bVersionLow=32;
            wkbu.usRefreshTime=720;
            wkbu.flStdCtrl=0x100;
            wkbu.pszAppName= MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME);
            wkbu.idNetuser=0xffff;
            wkbu.flCtrl=1u;
            // An extra control bit is set only when the scanning dialog is not wanted.
            if (!ShowScanningDialog)
            {
                wkbu.flCtrl |= 2u;
            }

            try
            {
                // only scan the network, since we have ruled out a local product key already
                myNetworkHandle = wk.WkbAccess(0x800102u,wkbu);
                return null;
            }
            catch
            {
                // WkbAccess reports failure by throwing, and the reason is fetched afterwards from
                // WkbGetError. No-net-system, send-fault and server-not-found errors all produce
                // the server-not-found message.
                WKBERRORTYPE bt = wk.WkbGetError();
                switch (bt)
                {
                    case WKBERRORTYPE.ERROR_NET_LIMIT_IS_ZERO:
                        return MSGStrings.GetTranslation(MessageID.MSGNOMORENETWORKLICENSES);
                    case WKBERRORTYPE.ERROR_NO_NET_SYSTEM:
                    case WKBERRORTYPE.ERROR_NET_SEND_FAULT:
                    case WKBERRORTYPE.ERROR_SERVER_NOT_FOUND:
                        return String.Format(MSGStrings.GetTranslation(MessageID.MSGLICENSESERVERNOTFOUND), bt);
                    default:
                        return String.Format(MSGStrings.GetTranslation(MessageID.MSGGETTINGVALIDNETWORKLICENSE), bt);
                }
            }
        }

        /// <summary>
        /// Checks that the held network license is still usable by opening and closing an entry on
        /// it. With no handle, it tries to obtain a license silently, so a lost license is picked
        /// up again on a later poll.
        /// </summary>
        private bool RefreshNetworkLicense()
        {
            if (myNetworkHandle != null)
            {
                try
                {
                    // The entry is closed right away; only the fact that it opened matters.
                    HWKBENTRY hwkb = wk.WkbOpen(myNetworkHandle, 263u,
                                                null, briverixNetworkFirmCode, briverixUserCode);
                    if (hwkb != null)
                    {
                        wk.WkbClose(hwkb);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    // After a failure the handle is discarded, so the next call goes through
                    // ObtainNetworkLicense instead of reusing it.
                    myNetworkHandle = null;
                    return false;
                }
            }
            else
            {
                // Runs without a scanning dialog because this is reached from the timer poll.
                return ObtainNetworkLicense(false) == null;
            }
        }

        /// <summary>
        /// Any exception from the release is swallowed. The handle is not cleared here, so a later
        /// release call would pass the same handle again.
        /// </summary>
        private void ReleaseNetworkLicense()
        {
            try
            {
                if (myNetworkHandle != null)
                {
                    wk.WkbRelease(myNetworkHandle);
                }
            }
            catch
            {
                // ignore exception, we are shutting down anyway
            }
        }

        /// <summary>
        /// Timer callback that runs every 4 minutes. A found key disarms the failure timers and
        /// restores the grace period. A missing key arms them once: a single warning after 40
        /// minutes, then one step every 24 hours.
        /// </summary>
        private void PollKey(object stateInfo)
        {
            if (CheckForWibukeys())
            {
                // Disarming both timers at once cancels a pending first warning and the daily
                // countdown together.
                keyFailedTimer.Change(Timeout.Infinite, Timeout.Infinite);
                warningPeriodTimer.Change(Timeout.Infinite, Timeout.Infinite);
                failedTimersRunning = false;
                gracePeriodLength = gracePeriodDefault;
                // The "key detected again" message appears only if a missing-key warning was
                // actually shown, not for a key that vanished and came back within 40 minutes.
                if (keyFailedWarningIssued)
                {
                    keyFailedWarningIssued = false;
                    MessageBox.Show(MSGStrings.GetTranslation(MessageID.MSGDOUNGLEREDETECTED),
                                    MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME) + " " +
                                    (new ProgramTypeConverter(theProgramType)).ToString(),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // The warning timer's first tick comes 24 hours after the key is first missed, so
                // the first ShowPeriodicWarning decrements the grace count from 7 to 6.
                if (!failedTimersRunning)
                {
                    keyFailedTimer.Change(keyFailedInterval, Timeout.Infinite);
                    warningPeriodTimer.Change(warningPeriodInterval, warningPeriodInterval);
                    failedTimersRunning = true;
                }
            }
        }

        /// <summary>
        /// Shows the missing-key warning with the days left. It is called once by keyFailedTimer
        /// and then once per day by ShowPeriodicWarning.
        /// </summary>
        private void KeyFailed(object stateInfo)
        {
            String ProductName = MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME) + " " +
                                new ProgramTypeConverter(theProgramType).ToString();
            // Example: gracePeriodLength 1 gives the singular day word; 7 or 2 give the plural.
            String NameofPeriod = ((gracePeriodLength == 1) ?
                                MSGStrings.GetTranslation(MessageID.MSGDAY) :
                                MSGStrings.GetTranslation(MessageID.MSGDAYS));
            // The network and local message templates both take the product name, the day count
            // and the day word as arguments 0, 1 and 2.
            String WarningText = ((theProtectionLocationType == ProtectionLocationType.Network) ? 
                                  String.Format(MSGStrings.GetTranslation(MessageID.MSGNEWSOFTWARESENTINELNOTRESPONDING),
                                                ProductName, gracePeriodLength, NameofPeriod) :
                                  String.Format(MSGStrings.GetTranslation(MessageID.MSGSOFTWARESENTINELNOTRESPONDING),
                                                ProductName, gracePeriodLength, NameofPeriod));
            
            
            MessageBox.Show(WarningText, ProductName,
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            // This runs after the box is closed, because MessageBox.Show blocks the timer thread
            // until the user dismisses it.
            keyFailedTimer.Change(Timeout.Infinite, Timeout.Infinite);
            keyFailedWarningIssued = true;
        }

        /// <summary>
        /// Daily step of the grace countdown. Starting from 7, ticks one to six show warnings with
        /// 6 down to 1 days left. The seventh tick, about 7 days after the first miss, reaches 0
        /// and switches to demo mode.
        /// </summary>
        private void ShowPeriodicWarning(object stateInfo)
        {
            // Grace goes back to 7 only when PollKey sees the key again, so a key that comes back
            // briefly restarts the full count.
            gracePeriodLength--;
            if (gracePeriodLength != 0)
            {
                KeyFailed(stateInfo);
            }
            else
            {
                // All polling stops for good. Nothing in this class re-arms the timers after the
                // switch to demo mode.
                warningPeriodTimer.Change(Timeout.Infinite, Timeout.Infinite);
                keyPollTimer.Change(Timeout.Infinite, Timeout.Infinite);
                keyFailedTimer.Change(Timeout.Infinite, Timeout.Infinite);
                // Makes sure the switch to PlatinumDemo happens 10 seconds later even if the
                // blocking message box below is never dismissed.
                endDialogTimer = new System.Threading.Timer(new TimerCallback(ChangeTypeAndCallDelegateStub));
                endDialogTimer.Change(10000, Timeout.Infinite);  // for only 10 seconds
                String ProductName = MSGStrings.GetTranslation(MessageID.MSGMYPROGRAMNAME) + " " +
                                    new ProgramTypeConverter(theProgramType).ToString();
                MessageBox.Show(String.Format(MSGStrings.GetTranslation(MessageID.MSGEASYLABELSWITCHINGTODEMOMODE), ProductName),
                                ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Once the box is dismissed, the switch runs on this thread too. Handlers can
                // therefore receive the PlatinumDemo change twice, once from each path.
                ChangeTypeAndCallDelegate(ProgramType.PlatinumDemo);
            }
        }

        /// <summary>
        /// Adapter from the TimerCallback signature, whose state argument is ignored.
        /// </summary>
        private void ChangeTypeAndCallDelegateStub(object stateInfo)
        {
            ChangeTypeAndCallDelegate(ProgramType.PlatinumDemo);
        }

        /// <summary>
        /// Sets the shared static type before raising the event, so handlers that read
        /// TheProgramType already see the new value. Handlers run on the calling thread, which is a
        /// thread-pool thread on every timer path.
        /// </summary>
        private void ChangeTypeAndCallDelegate(ProgramType NewType)
        {
            theProgramType = NewType;
            // With no subscribers, the type still changes; only the notification is skipped.
            if( OnProgramTypeChanged != null )
            {
                OnProgramTypeChanged(this, new ProgramTypeChangedEventArgs(NewType));
            }
        }

        /// <summary>
        /// Example: an executing assembly file named App.exe gives "&lt;all-users application data
        /// folder&gt;\App.exe.config", so every user on the machine shares the saved edition.
        /// </summary>
        private string GetConfigFileName()
        {

            return (MachineFolders.AllUsersApplicationData() + "\\" 
                + Path.GetFileName(Assembly.GetExecutingAssembly().Location) 
                + ".config");
        }

        /// <summary>
        /// Reads the saved edition from the config file. A file that cannot be opened, a read
        /// error, or an unknown value all give PlatinumDemo, and both error cases also show the
        /// exception text in a message box.
        /// </summary>
        private ProgramType GetExpectedProgramVersion()
        {
            ConfigSettings CS;
            String ExpProgStr;

            // attempt to open configuration file from the current parent directory
            try
            {
                CS = new ConfigSettings(GetConfigFileName());
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                return ProgramType.PlatinumDemo;
            }

            // attempt to get saved program type from configuration file.
            try
            {
                ExpProgStr = CS.ReadSetting("ProgramType");
                // These strings must match exactly the ones written by SetExpectedProgramVersion
                // so the value read back is the one stored. The comparison is case-sensitive.
                switch (ExpProgStr)
                {
                    case "PLATINUM DEMO":
                        return ProgramType.PlatinumDemo;

                    case "MULTI-USER":
                        return ProgramType.MultiUser;

                    case "PLATINUM":
                        return ProgramType.Platinum;

                    case "TERMINAL SERVER":
                        return ProgramType.TerminalServer;

                    case "NET PRINT SERVER":
                        return ProgramType.NetPrintServer;

                    case "GOLD":
                        return ProgramType.Gold;

                    case "SILVER":
                        return ProgramType.Silver;

                    case "BRIVERIX START":
                        return ProgramType.BriverixStart;

                    case "TRADEX START":
                        return ProgramType.TradexStart;

                    case "TRADEX START CAB ONLY":
                        return ProgramType.TradexStartApolloOnly;

                    case "TRADEX START DATAMAX ONLY":
                        return ProgramType.TradexStartFargoOnly;

                    case "TRADEX START TSC ONLY":
                        return ProgramType.TradexStartTSCOnly;

                    case "GODEX START":
                        return ProgramType.GodexStart;

                    case "PRINT ONLY":
                        return ProgramType.PrintOnly;

                    case "MICROPLEX START":
                        return ProgramType.MicroplexStart;

                    // A missing or misspelled value lands here without any message.
                    default:
                        return ProgramType.PlatinumDemo;
                }
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
                return ProgramType.PlatinumDemo;
            }
        }

        /// <summary>
        /// Any type without its own case, including BriverixSuper, Reseller and Invalid, is saved as
        /// "PLATINUM DEMO".
        /// </summary>
        private void SetExpectedProgramVersion(ProgramType NewProgramVersion)
        {

            // Each case writes the same string that GetExpectedProgramVersion maps back to this
            // type.
            String NewProgramTypeString;
            switch (NewProgramVersion)
            {
                case ProgramType.MultiUser:
                    NewProgramTypeString = "MULTI-USER";
                    break;

                case ProgramType.Platinum:
                    NewProgramTypeString = "PLATINUM";
                    break;

                case ProgramType.TerminalServer:
                    NewProgramTypeString = "TERMINAL SERVER";
                    break;

                case ProgramType.NetPrintServer:
                    NewProgramTypeString = "NET PRINT SERVER";
                    break;

                case ProgramType.Gold:
                    NewProgramTypeString = "GOLD";
                    break;

                case ProgramType.Silver:
                    NewProgramTypeString = "SILVER";
                    break;

                case ProgramType.BriverixStart:
                    NewProgramTypeString = "BRIVERIX START";
                    break;

                case ProgramType.TradexStart:
                    NewProgramTypeString = "TRADEX START";
                    break;

                case ProgramType.TradexStartApolloOnly:
                    NewProgramTypeString = "TRADEX START CAB ONLY";
                    break;

                case ProgramType.TradexStartFargoOnly:
                    NewProgramTypeString = "TRADEX START DATAMAX ONLY";
                    break;

                case ProgramType.TradexStartTSCOnly:
                    NewProgramTypeString = "TRADEX START TSC ONLY";
                    break;

                case ProgramType.GodexStart:
                    NewProgramTypeString = "GODEX START";
                    break;

                case ProgramType.PrintOnly:
                    NewProgramTypeString = "PRINT ONLY";
                    break;

                case ProgramType.MicroplexStart:
                    NewProgramTypeString = "MICROPLEX START";
                    break;

                default:
                    NewProgramTypeString = "PLATINUM DEMO";
                    break;
            }

            // attempt to open or save program type to configuration file.
            try
            {
                // If writing fails, only a message box appears and the stored edition stays
                // unchanged, so the next start reads the old value.
                ConfigSettings CS = new ConfigSettings(GetConfigFileName());
                CS.WriteSetting("ProgramType", NewProgramTypeString);
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
            }
        }

        /// <summary>
        /// Turns the raw key type into the edition that runs. Reseller and super keys run as
        /// whatever edition is stored, and may first let the user pick one. Terminal-server
        /// sessions away from the console run only TerminalServer keys; anything else becomes demo,
        /// except Reseller and super keys. With no usable key, a keyless edition stored in the
        /// config still runs.
        /// </summary>
        private ProgramType ProgramExecutesAs()
        {
            ProgramType EV = GetExpectedProgramVersion();

            // if we are a reseller version, and switching to multiuser is allowed...
            if ((theProgramType == ProgramType.BriverixSuper) || (theProgramType == ProgramType.Reseller))
            {
                // The dialog is shown only when switching is allowed. Its choice is saved before
                // use, so the next start begins with it as the expected edition.
                if (allowSwitchToMultiuser)
                {

                    ResellerForm RF = new ResellerForm(theProgramType, EV);
                    RF.ShowDialog();
                    SetExpectedProgramVersion(RF.SelectedType);
                    EV = RF.SelectedType;

                }
            }

            RunningOSVersion ROSV = new RunningOSVersion();

            // This check is made only when the machine is an application server and the session is
            // not the console; otherwise it falls through to the ordinary mapping below.
            if (ROSV.TerminalServicesApplicationServer)
            {
                if (!ROSV.RunningOnConsole)
                {
                    // Example: a Gold key in a remote session returns PlatinumDemo, while a
                    // Reseller key returns the stored edition.
                    switch (theProgramType)
                    {
                        case ProgramType.TerminalServer:
                            return ProgramType.TerminalServer;

                        case ProgramType.BriverixSuper:
                        case ProgramType.Reseller:
                            return EV;

                        case ProgramType.PrintOnly:
                        default:
                            return ProgramType.PlatinumDemo;

                    }
                }
            }

            switch (theProgramType)
            {
                case ProgramType.Invalid:
                case ProgramType.PlatinumDemo:
                    // Editions listed in keyNotRequired run from the config value alone. Other
                    // stored editions need a key, so they are refused.
                    switch (EV)
                    {
                        case ProgramType.BriverixStart:
                        case ProgramType.GodexStart:
                        case ProgramType.TradexStart:
                        case ProgramType.PlatinumDemo:
                        case ProgramType.TradexStartApolloOnly:
                        case ProgramType.TradexStartFargoOnly:
                        case ProgramType.TradexStartTSCOnly:
                        case ProgramType.MicroplexStart:
                            return EV;

                        // A failed network license gives Invalid, so the constructor logs an error
                        // and stops. A local miss gives PlatinumDemo instead.
                        default:
                            if (theProtectionLocationType == ProtectionLocationType.Network)
                            {
                                return ProgramType.Invalid;
                            }
                            else
                            {
                                return ProgramType.PlatinumDemo;
                            }
                    }

                // Here EV may already be the dialog's choice from above.
                case ProgramType.BriverixSuper:
                case ProgramType.Reseller:
                    return EV;


                default:
                    return theProgramType;
            }
        }

        /// <summary>
        /// Called from the timer, it reports whether a key matching the running type is still
        /// present.
        /// </summary>
        private bool CheckForWibukeys()
        {
            if (theProgramType == ProgramType.Invalid)
                return false;

            return KeyIsPresent();
        }

        /// <summary>
        /// Merges one matching key entry into the current state. A lower raw value than keyValue is
        /// ignored, and an equal one can only raise the printer count, unless ResetKeys is set. A
        /// higher value, or any entry during a reset, replaces the type, keyValue, printer count
        /// and server name. During a reset every entry takes this last path, so the last entry read
        /// decides the result.
        /// </summary>
        private void SetProgramTypeAndPrinterCount(int newProgramType,
                                                    int newPrinterCount,
                                                    string newKeyServerName,
                                                    bool ResetKeys, 
                                                    out ProgramType ProgramTypeToUse, 
                                                    ProgramType OldProgramType)
        {

            // Example: keyValue 5 and a new entry of 3 without reset leaves everything as it was.
            if (newProgramType < keyValue)  // if the new key is a lower type than the original key,
			{
				if (!ResetKeys) // and we are not resetting keys, then we don't set anything.
				{
                    ProgramTypeToUse = OldProgramType;
					return;
				}
			} 

            // Example: keyValue 5, printerCount 2, and a second entry of 5 with 4 printers gives
            // printerCount 4 and that entry's server name, while the type stays the same.
            if (newProgramType == keyValue)  // if the new key is is the same type as the original key,
            {
                if (!ResetKeys) // and we are not repolling keys
                {
                    // Counts are not added together; the largest single count wins.
                    if (printerCount < newPrinterCount)
                    {
                        printerCount = newPrinterCount;
                        keyServerName = newKeyServerName;
                    }

                    ProgramTypeToUse = OldProgramType;
                    return;
                }
            }

			// now we know we either have a better key, or are resetting the keys 
			BriverixWibukeyDataConverter WDC = new BriverixWibukeyDataConverter(newProgramType);
			// The raw high data word is converted to a ProgramType. keyValue keeps the raw number
			// for later comparisons.
			ProgramTypeToUse = WDC.ProgramType;
			keyValue = newProgramType;
            printerCount = newPrinterCount;
		    keyServerName = newKeyServerName;
        }

        /// <summary>
        /// Returns true only if some matching entry converts to the running type, or to
        /// BriverixSuper or Reseller. Any other matching key, and every exception, give false,
        /// which starts the failure countdown.
        /// </summary>
        private bool KeyIsPresent()
        {
            try
            {
                // For network protection the license must still refresh; boxes are not even read
                // if it does not.
                if (theProtectionLocationType == ProtectionLocationType.Network)
                {
                    if( !RefreshNetworkLicense())
                    {
                        return false;
                    }
                }

                // The scan is silent because this runs from the background poll.
                BoxInfo BI = ReadBoxes(theProtectionLocationType, false);

                for (int i = 0; i < BI.boxes.Length; i++)
                {
                    for (int j = 0; j < BI.boxes[i].cEntry; j++)
                    {
                        var ent = BI.boxes[i].awkbbxe[j];
                        if (ThisIsABriverixKey(ent.ulFirmCode, ent.ulUserCode))
                        {
                            briverixKeyPresent = true;
                            // The running type may have come from the config rather than the key,
                            // for example for a Reseller key. That is why Reseller and
                            // BriverixSuper entries also count as a match.
                            BriverixWibukeyDataConverter TWDC = new BriverixWibukeyDataConverter((int)ent.ulDataHigh);
                            if (TWDC.ProgramType == theProgramType ||
                                TWDC.ProgramType == ProgramType.BriverixSuper ||
                                TWDC.ProgramType == ProgramType.Reseller)
                                return true;
                        }
                    }
                }

                // No matching entry in any box, including when no boxes were found at all.
                return false;
            }
            catch (WibuKeyException WEx)
            {
                if (theLog != null)
                {
                    theLog.WriteEntry(WEx.Message);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Scans all boxes at the current location and passes each matching entry to
        /// SetProgramTypeAndPrinterCount. Every failure is swallowed, leaving the type and printer
        /// count as they were when the failure happened.
        /// </summary>
        private void ReadWibukeys(bool ResetKeys, out ProgramType ProgramTypeToUse, ProgramType OldProgramType, 
                                  bool ShowScanningDialog)
        {
            // Assigning the fallback first keeps the out parameter defined when no entry matches
            // or the scan throws.
            ProgramTypeToUse = OldProgramType;
            try
            {
                BoxInfo BI = ReadBoxes(theProtectionLocationType, ShowScanningDialog);

                // Only a reset read clears the state when there are no boxes. A non-reset read
                // with no boxes changes nothing.
                if (BI.boxes.Length == 0) // if no key boxes found.
                {
                    if (ResetKeys)
                    {
                        ProgramTypeToUse = ProgramType.Invalid;
                        printerCount = 0;
                    }
                }

                for (int i = 0; i < BI.boxes.Length; i++)
                {
                    for (int j = 0; j < BI.boxes[i].cEntry; j++)
                    {
                        var ent = BI.boxes[i].awkbbxe[j];
                        if (ThisIsABriverixKey(ent.ulFirmCode, ent.ulUserCode))
                        {
                            briverixKeyPresent = true;
                            // Boxes and server names share the same index, so the server name
                            // given here belongs to this entry's box.
                            SetProgramTypeAndPrinterCount((int)ent.ulDataHigh, (int)ent.ulDataLow, BI.servernames[i],
                                                            ResetKeys, out ProgramTypeToUse, OldProgramType);
                        }
                    }
                }
            }
            catch( WibuKeyException WEx )
            {
                if (theLog != null)
                {
                    theLog.WriteEntry(WEx.Message);
                }
            }
            catch ( Exception )
            {
            }
        }

	    /// <summary>
	    /// Both codes must match. The firm code chosen depends on the shared location type, and
	    /// Local and Both both use the local firm code.
	    /// </summary>
	    private static bool ThisIsABriverixKey(uint firmCode, uint userCode)
	    {
            // Static because ReadBoxes and the key checks have no other link to the instance for
            // this choice.
            if (theProtectionLocationType == ProtectionLocationType.Network)
            {
                return ((firmCode == briverixNetworkFirmCode) &&
                        (userCode == briverixUserCode));
            }
            else
            {
                return ((firmCode == briverixFirmCode) &&
                        (userCode == briverixUserCode));
            }
	    }

        /// <summary>
        /// Two parallel arrays of the same length; servernames[i] names the server scanned for
        /// boxes[i].
        /// </summary>
        struct BoxInfo
        {
            public WKBBOXDATA[] boxes;
            public String[] servernames;
        }

        /// <summary>
        /// Lists every box on every port of the selected servers. Local scans one null server name,
        /// Network scans the enumerated servers, and Both scans the enumerated servers plus a
        /// trailing null entry. Every failure is rethrown as a plain Exception with the WibuKey
        /// error code and text where available.
        /// </summary>
        private static BoxInfo ReadBoxes(ProtectionLocationType pt, bool ShowScanningDialog)
        {
	    
            WibuKeyHelperFunctions helper = new WibuKeyHelperFunctions( );
            String[] servers;

            // Boxes are collected in a fixed 255-slot buffer, while the parallel name array grows
            // in steps of 100.
            WKBBOXDATA[] boxesFound = new WKBBOXDATA[255];
            int boxCount = 0;
            UInt32 wkbSumctrl = 0;

            // The same control bit is set for server enumeration only when the scanning dialog is
            // not wanted.
            if (!ShowScanningDialog)
            {
                wkbSumctrl |= 2u;
            }
            
            try
            {
                servers = new string[0];

                // An Invalid location leaves the empty array, so nothing is scanned and an empty
                // result is returned.
                switch(pt)
	            {
                    case ProtectionLocationType.Local:
                        // The single null element is passed to AccessSilent as the server name.
                        servers = new String[1];
				        break;
    				
			        case ProtectionLocationType.Network:
				        servers = wk.WkbEnumServers( wkbSumctrl );
				        break;
    				
			        // Example: three enumerated servers give four entries, the three names
			        // followed by null.
			        case ProtectionLocationType.Both:
				        servers = wk.WkbEnumServers( wkbSumctrl );
				        String[] x = servers;
				        servers = new String[servers.Length+1];
				        x.CopyTo(servers,0);
				        break;
                }

                // Starts with 100 slots and grows before the next write would overflow it.
                String[] serverBoxesFound = new String[100];


                for (int j = 0; j < servers.Length; j++)
                {
                    // Each server handle is released after its ports are listed. If an exception
                    // is thrown, that release is skipped.
                    HWKBSYSTEM svr = helper.AccessSilent(servers[j]);
                    String[] ports = wk.WkbEnumPorts(svr, 0u);
                    for (int k = 0; k < ports.Length; k++)
                    {
                        WKBSERIAL[] WKS;
                        wk.WkbListPort(svr, 0u, ports[k], out WKS );

                        for (int i1 = 0; i1 < WKS.Length; i1++)
                        {
                            // The box data is written straight into the next buffer slot, and its
                            // server name is stored at the same index.
                            wk.WkbListBox(svr, 0u, ports[k], WKS[i1], out boxesFound[boxCount] );
                            serverBoxesFound[boxCount] = servers[j];
                            boxCount++;
                            // Example: when boxCount reaches 100 the name array grows to 200, so
                            // slot 100 exists for the next box.
                            if (boxCount == serverBoxesFound.Length)
                            {
                                Array.Resize<String>(ref serverBoxesFound, serverBoxesFound.Length + 100);
                            }
                        }
                    }
                    wk.WkbRelease(svr);
                }
    		
                BoxInfo Result;
                // Only the filled slots are copied, so callers get arrays of length boxCount.
                Result.boxes = new WKBBOXDATA[boxCount];
                Array.Copy( boxesFound, Result.boxes, boxCount );

                Result.servernames = new String[boxCount];
                Array.Copy(serverBoxesFound, Result.servernames, boxCount);
	
                return Result;
            }
            catch (WibuKeyException Wex)
            {
                // This converts WibuKeyException into a plain Exception. Callers' WibuKeyException
                // handlers therefore never see errors that come from this method.
                throw new Exception("WIBUKEY Exception: Failed with error " + Wex.ErrCode.ToString() + ": \"" + Wex.sErrorText + "\"");
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
    }
}
