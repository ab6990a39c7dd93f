/*
 * Central static helper for a contest logging program. OnStart prepares per-user folders, seeds
 * default data files, reads settings and colors, opens the log database and loads optional device
 * and network settings. OnStartAfterLoad later runs update checks and reopens map windows.
 * Contacts live in QSOList.QSOlist in primary-key order. OpenLogFile and UpdateLogFile fill it
 * from tblContacts, AddRecord and EditExistingRecord write rows through quote-escaped SQL, and the
 * list methods copy records into list views newest first. SpinLock keeps writes and reloads from
 * overlapping, and a companion .edf file plus the database's write time let machines sharing one
 * log notice each other's changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace ZalleDor
{
    class MainWorker
    {
        /// <summary>
        /// Handler signature for subscribers that receive each new DX spot row. InsertCallInDXList
        /// builds the row, puts it into its own list view and then passes the same item on, so
        /// another list can show the spot too.
        /// </summary>
        public delegate void DXSpotForLargeList(ListViewItem lv);
        public static event DXSpotForLargeList DXSpotForBigList;

        /// <summary>
        /// Copies the event into a local before the null test. A handler removed on another thread
        /// between the test and the call therefore cannot cause a null invocation. With no
        /// subscribers, nothing happens.
        /// </summary>
        public static void OnSpotForLargeList(ListViewItem lv)
        {
            DXSpotForLargeList handler = DXSpotForBigList;
            if (handler != null)
            {
                handler(lv);
            }
        }
         
        public delegate void EnterComplete();
        public static event EnterComplete CompletedEnter;

        /// <summary>
        /// Raised from the middle of PostEnterProcessing, after the optional jump to the next spot
        /// and before the optional spot on entry. Subscribers therefore run once per contact, and
        /// only on the machine that does the post-entry work.
        /// </summary>
        public static void OnCompletedEnter()
        {
            EnterComplete handler = CompletedEnter;
            if (handler != null)
            {
                handler();
            }
        }

        public delegate void NoteListUpdated();
        public static event NoteListUpdated UpdatedListNote;

        /// <summary>
        /// Raised by AddNotesListItem and DeleteNotesListItem after NotesList has been changed and
        /// re-sorted, so a notes window can redraw itself from the list.
        /// </summary>
        public static void OnNoteUpdated()
        {
            NoteListUpdated handler = UpdatedListNote;
            if (handler != null)
            {
                handler();
            }
        }


        public static string Copyright = "1997 - 2026";
        /// <summary>
        /// Folder paths set by GetPathSettings at start. userPathSettings holds this program's XML
        /// settings and the default log. userPathShared holds data files, sounds and
        /// CommonSettings.xml. userPathFile is the log database in use; LoadSettings replaces it
        /// with the saved path, and CheckLogOnStartup may move it back to the default.
        /// </summary>
        public static string userPathSettings = "";
        public static string userPathShared = "";
        public static string userPathFile = "";
        public static string ARRLRACSectionList = @"http://www.arrl.org/section-abbreviations";
        /// <summary>
        /// Number of records in QSOList after the last full or partial load. CheckQSOCount returns
        /// it unchanged when the database file's write time has not moved.
        /// </summary>
        public static int CCounter = 0;
        /// <summary>
        /// LastLoadedPrimaryKey is the highest fldPrimaryKey read from the file. UpdateLogFile
        /// drops in-memory records above it and queries for keys above it. The NumberIncrement
        /// field is set to the same value when a load finds rows, and is restored along with it
        /// when a partial load finds none.
        /// </summary>
        public static int LastLoadedPrimaryKeyNumberIncrement = 0;
        public static int LastLoadedPrimaryKey = 0;
        /// <summary>
        /// Both hold UTC times written as yyyy/MM/dd HH:mm:ss. In that form plain string order
        /// matches time order, so CheckForEditDeleteUpdate and
        /// CheckIfFileHasBeenModifiedByAnotherUser can compare a fresh file time with them as
        /// strings.
        /// </summary>
        public static string LastEditDeleteWriteDateString = "";
        public static string LastFileModificationTime = "";
        /// <summary>
        /// When true, the main list shows every record and InsertCallInMainList stops trimming the
        /// list to 20 rows. Ctrl+Shift+J flips it.
        /// </summary>
        public static bool listAll = false;
        /// <summary>
        /// Number of filled entries in lblSecAbbr. TestSectionAbbreviation searches only the
        /// indexes below it.
        /// </summary>
        public static int SectionCounter = 0;
        public static double TotalScore = 0.0;
        /// <summary>
        /// Sound players whose SoundLocation stays empty, the SoundPlayer default, unless OnStart
        /// finds the matching wav in the shared folder. The Play methods test that length to choose
        /// between the file and a system beep or silence.
        /// </summary>
        static SoundPlayer simpleSoundDuplicate = new SoundPlayer();
        static SoundPlayer simpleSoundDX = new SoundPlayer();
        static SoundPlayer simpleSoundNeededSpot = new SoundPlayer();

        /// <summary>
        /// Section labels and their abbreviations, both arrays sized by Constants.SectionCount.
        /// GetSectionsRemainingList reads the labels' fore colors to tell worked sections from
        /// remaining ones.
        /// </summary>
        public static Label[] lblSecCtl =new Label[Constants.SectionCount];
        public static string[] lblSecAbbr = new string[Constants.SectionCount];

        // Counters.
        public static int CWContactCount = 0, PHContactCount = 0, DIGContactCount = 0;
        /// <summary>
        /// Running totals. OpenLogFile and ScoreTotalsRefreshFromRam rebuild them, and
        /// UpdateScoreTotals adds one record at a time. Mode counts cover only fldModeContest
        /// values CW, PH and DIG, while points are added for every record.
        /// </summary>
        public static double TotalContactPoints = 0.0;

        // New for 2.0.0.4
        public static double TotalQSOPoints = 0.0;
        public static double DeductedPoints = 0.0; // Use for any future deducted score requirements, such as Field Day's Mobile / Sat penalty, etc.
        // EndNewfor2.0.0.4


        public static bool ListCurrentBandOnly = false;
        /// <summary>
        /// Band names in display order, appended once by CreateBandList during OnStart.
        /// SectionContactTotals matches bands against these exact strings and reports them in this
        /// order.
        /// </summary>
        public static List<string> BandList= new List<string>();
        /// <summary>
        /// Single telnet worker used for every spot sent from this class. OnStart loads its
        /// settings file when present, and each spot sender checks TelnetEnabled before writing.
        /// </summary>
        public static TelnetWorker telnetWorker = new TelnetWorker();

        // New for 2.0.0.7
        public static bool AllowDuplicates = false;
        // EndNewfor2.0.0.7

        public static int RefreshRate = 7000;
        /// <summary>
        /// Operating time in seconds. It is saved and restored with the settings and overwritten by
        /// UpdateOpTimeClockToRobotQuestion.
        /// </summary>
        public static int ContestSecondsElapsed = 0;
        /// <summary>
        /// Re-entrancy guard for the list-filling methods. ListingNow is true while a list is being
        /// rebuilt. NeedToList records that a main-list refresh or insert was skipped meanwhile, so
        /// the list is known to be stale.
        /// </summary>
        public static bool ListingNow = false, NeedToList = false;

        // NewVariablesfor2.0.2.9  WebsiteStoredSettings retains the ctyarrlpre3.txt link for updates.
        public static string WebsiteStoredSettings = "";
        /// <summary>
        /// When true, DisplayFreqChangeForm opens no new frequency form.
        /// </summary>
        public static bool DisplayingFrequencyForm = false;

        // MODE OVERRIDE
        public static string ModeUserOveride = ""; // Only used when overriding and to record the mode the user entered in case they get in trouble with Club Log.
        /// <summary>
        /// When the override is enabled and ModeUserOveride is non-empty, OverrideMode writes that
        /// mode into the entry's mode box. PostEnterProcessing then shows a reminder after each
        /// contact.
        /// </summary>
        public static bool ModeOverrideEnabled = false;

        /// <summary>
        /// Notes entries stored as call|frequency and kept sorted. AddNotesListItem and
        /// DeleteNotesListItem change the list and raise the notes event.
        /// </summary>
        public static List<String> NotesList = new List<string>();
        public static bool NotesListFormDisplaying = false;


        // EndNewVariablesfor2.0.2.9

        static Object SpinLock = new Object();

        /// <summary>
        /// Last kilohertz frequency and call sent by SpotLast. Another SpotLast with the same pair
        /// sends nothing; a change in either value allows a new spot.
        /// </summary>
        private static double LastDXFrequencySpotted = 0;
        private static string LastDXCallSpotted = "";
        
        // Counties
        public static List<string> MultipleCountiesReceivedList = new List<string>();


        // ************************************************************
        // PROCEDURES BEGIN - AREA SHARED BETWEEN FORMS 1 and 2
        // ************************************************************
        public static void OnStart()
        {
            // Order matters here. The folder paths must exist before any file is copied or read,
            // defaults are copied before they are loaded, and LoadSettings runs before the
            // database is opened because it sets userPathFile to the saved log path.
            GetPathSettings();
            CopyNeededFilesIfNecessaryToUserProfile();
            // Set to false here. LoadSettings then overwrites it from the file, where a missing or
            // unreadable value also gives false.
            Variables.FillFieldsWhenTabbingFromCall = false;
            LoadSettings();
            // Loads the stored last-modified date of the country file. The country-list check in
            // OnStartAfterLoad compares the server's date with it.
            LoadCountryFileDate();
            LoadColorsAndFonts();
            // Opens the persistent connection on whatever path LoadSettings left in userPathFile.
            // If that file no longer exists, CheckLogOnStartup closes the connection and reopens
            // it on the default log.
            AccessDatabaseManager.OpenAccessPersistentConnection(userPathFile);
            CheckLogOnStartup();
            // Records the current .edf time, or the current time, as the baseline. Edits made
            // before this start are then not reported as new by CheckForEditDeleteUpdate.
            GetEditDeleteDateFromFileAttibute(userPathFile);
            
             
            // ***** COUNTRY LIST FILE *****
            CountryList.OpenCountryListFile(userPathShared + @"\" + "arrlpre3.txt");

            //**** New for 2.0.0.5 ****
            if (ApplicationPath.FileExists(userPathShared + @"\" + "ADIFCnt.txt"))
            {
                // Loaded only when the shared copy exists. CopyNeededFilesIfNecessaryToUserProfile
                // has already tried to place one there from the program folder.
                ADIF.OpenADIFCntListFile(userPathShared + @"\" + "ADIFCnt.txt");
            }
            // **** End New for 2.0.0.5 ****
           
            // **** Rig Interface Load Settings ****
            RigInterface.LoadRigSettings();

            // ***** Load RigSettingsFile *****
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "RigSettings.xml"))
            {
                // Each optional XML settings file in this block is loaded only if present, so on a
                // first run each class keeps its built-in defaults.
                RigInterface.LoadRigInterfaceSettings(userPathSettings + @"\" + "RigSettings.xml");
            }

            // ***** New for 2.0.0.6 Network Display *****
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "NetworkDisplaySettings.xml"))
            {
                // Network display, spotting, CW, keyer and phone settings each come from their own
                // file in the settings folder, and each load is skipped when its file is absent.
                NetworkBandAndChat.LoadNetworkDisplaySettings(userPathSettings + @"\" + "NetworkDisplaySettings.xml");
            }

            // ***** New for 2.0.2.9 DXSpotting Settings
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "DXSpottingSettings.xml"))
            {
                telnetWorker.LoadTelnetSettings(userPathSettings + @"\" + "DXSpottingSettings.xml");
            }

            // **** CW Load Settings ****
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "CWSettings.xml"))
            {
                CW.LoadCWSettings(userPathSettings + @"\" + "CWSettings.xml");
            }

            // **** WinkeySettings Load Settings ****
            if (ApplicationPath.FileExists(userPathSettings  +  @"\" + "WinkeySettings.xml"))
            {
                Winkey.LoadWinkeySettings(userPathSettings + @"\" + "WinkeySettings.xml");
            }

            // **** PH Load Settings ****
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "PHSettings.xml"))
            {
                PhoneWaves.LoadPhoneSettings(userPathSettings + @"\" + "PHSettings.xml");
            }
            
            // ***** BANDPLAN FILE *****
            // New to 2.0.0.4
            if (ApplicationPath.FileExists(userPathShared + @"\" + "BandPlan.txt"))
            {
                // Band plan read from the shared folder. The country-file download refreshes the
                // same file when site settings are available.
                FrequencyPrivileges.OpenBandPlanFile(userPathShared + @"\" + "BandPlan.txt");
            }
            
            // **** CREATE THIS LIST ****
            CreateBandList();
            // The band list is built by appending, which relies on OnStart running once. The
            // backup timer starts only after the log is open and the backup options have been
            // loaded.
            Backup.StartBackupTimer();
           
            // Each sound path is set only when its wav exists. Otherwise SoundLocation stays
            // empty, and the Play methods beep for duplicates and needed spots and stay silent for
            // DX.
            if (ApplicationPath.FileExists(userPathShared + @"\" + "Duplicate.wav"))
            {
                simpleSoundDuplicate.SoundLocation = userPathShared + @"\" + "Duplicate.wav";
            }
            if (ApplicationPath.FileExists(userPathShared + @"\" + "needspot.wav"))
            {
                simpleSoundNeededSpot.SoundLocation = userPathShared + @"\" + "needspot.wav";
            }
            if (ApplicationPath.FileExists(userPathShared + @"\" + "dx.wav"))
            {
                simpleSoundDX.SoundLocation = userPathShared + @"\" + "dx.wav";
            }
        }

        /// <summary>
        /// Asks UserProfileDefaults to create, when needed, and return two fixed profile
        /// subfolders: one shared between programs and one for this program. The default log
        /// database lives in the second. The userPathFile set here is only a starting value;
        /// LoadSettings replaces it.
        /// </summary>
        private static void GetPathSettings()
        {
            userPathShared = UserProfileDefaults.CreateUserProfileDataDirectories("Telvalin\\FENVIDEX Software\\Shared");
            userPathSettings = UserProfileDefaults.CreateUserProfileDataDirectories("Telvalin\\FENVIDEX Software\\ND-QSO-Party-OutOfState");
            userPathFile = userPathSettings + @"\" + "LogData.mdb";
        }

        /// <summary>
        /// Seeds the shared folder with data and sound files shipped beside the program. A file is
        /// copied only when the shipped copy exists and the shared folder has none yet, so files
        /// refreshed later by a download are never overwritten. All copies share one try block, so
        /// the first failing copy skips every file after it.
        /// </summary>
        private static void CopyNeededFilesIfNecessaryToUserProfile()
        {
            try
            {
                string Source = "";
                string Destination = "";

                Source = ApplicationPath.AppPath + "arrlpre3.txt";
                Destination = userPathShared + @"\" + "arrlpre3.txt";
                if ((ApplicationPath.FileExists(Source) == true) && (ApplicationPath.FileExists(Destination) == false))
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }
                Source = ApplicationPath.AppPath + "ADIFCnt.txt";
                Destination = userPathShared + @"\" + "ADIFCnt.txt";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                // Builds 'cqww' plus everything after the first four characters of
                // Constants.CountryListFileName. A name such as arrlpre3.txt gives cqwwpre3.txt,
                // the same file the country download fetches.
                Source = ApplicationPath.AppPath + "cqww" + Constants.CountryListFileName.Substring(4);
                Destination = userPathShared + @"\" + "cqww" + Constants.CountryListFileName.Substring(4);
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "BandPlan.txt";
                Destination = userPathShared + @"\" + "BandPlan.txt";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "ModeList.txt";
                Destination = userPathShared + @"\" + "ModeList.txt";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "SubModeList.txt";
                Destination = userPathShared + @"\" + "SubModeList.txt";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "CountryToMasterPrefix.txt";
                Destination = userPathShared + @"\" + "CountryToMasterPrefix.txt";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "Duplicate.wav";
                Destination = userPathShared + @"\" + "Duplicate.wav";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "needspot.wav";
                Destination = userPathShared + @"\" + "needspot.wav";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }

                Source = ApplicationPath.AppPath + "dx.wav";
                Destination = userPathShared + @"\" + "dx.wav";
                if (ApplicationPath.FileExists(Source) == true && ApplicationPath.FileExists(Destination) == false)
                {
                    ApplicationPath.CopyFile(Source, Destination);
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Handles two start cases. With no Settings.xml this is a first run: the log path is
        /// forced to the default, an empty database is created if none exists, and SaveSettings
        /// writes Settings.xml so the next start takes the other branch. With settings present but
        /// the saved log missing, the user is warned and switched to the default log.
        /// </summary>
        private static void CheckLogOnStartup()
        {
            if (!ApplicationPath.FileExists(userPathSettings + @"\" + "Settings.xml"))
            {
                userPathFile = userPathSettings + @"\" + "LogData.mdb";
                if (!ApplicationPath.FileExists(userPathFile))
                {
                    CreateNewAccessDatabase(userPathFile);
                }
                SaveSettings();
            }
            else
            {
                // Verify that we can find the last used log tile.
                if (userPathFile.Length > 0)
                {
                    // An empty saved path skips this check. Only a non-empty path that is not on
                    // disk triggers the fallback.
                    if (!ApplicationPath.FileExists(userPathFile))
                    {
                        MessageBox.Show("I could not find your most recent log file: \r\n\r\n " + userPathFile +
                            ".\r\n\r\nThis can occur when you have lost a network connection, moved or renamed the file or the directory path or folder in which the file resides." +
                            "\r\n\r\nOpening " + userPathSettings + @"\" + "LogData.mdb instead.\r\n\r\nTo locate your most recent log file manually, click File > Open, navigate to your file and select it." +
                            "\r\n\r\nIf you accidentally deleted your log file, you can restore from backup by clicking File > Import ADIF, navigating to your Backup folder and selecting the appropriate backup file.", "Alert - Could not find the last log file that you used!");

                        // The connection opened in OnStart still targets the missing path. It is
                        // closed and reopened on the default log, and the settings are then
                        // rewritten with that path so the next start uses it.
                        AccessDatabaseManager.CloseMDBConnection();
                        userPathFile = userPathSettings + @"\" + "LogData.mdb";
                        AccessDatabaseManager.OpenAccessPersistentConnection(userPathFile);

                        if (!ApplicationPath.FileExists(userPathFile))
                        {
                            CreateNewAccessDatabase(userPathFile);
                        }
                        SaveSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any existing file at fileName with a new database holding one empty tblContacts
        /// table, so every record in the old file is lost. SaveCompleteQSOList calls it only with
        /// the full in-memory list ready to write back. The table is created only when the creation
        /// helper reports success.
        /// </summary>
        public static void CreateNewAccessDatabase(String fileName)
        {
            if (ApplicationPath.FileExists(fileName))
            {
                ApplicationPath.DeleteFile(fileName);
            }

            if (AccessDatabaseManager.CreateNewAccessDatabase(fileName, "LogData.mdb"))
            {
                // Column names here must match those used by AddRecord, EditExistingRecord and
                // PopulateListQSORecordFromDatarow. fldPoints is a double and fldPrimaryKey an
                // autonumber counter that orders records; every other column is text.
                string cmd = "CREATE TABLE tblContacts(fldAge string, fldARCI string, fldBand string, fldCall string, fldCategory string, fldCheck string, fldClass string, fldComments string, fldComputerName string, fldContestID string, fldContinent string, fldCountryDXCC string, fldCountryWorked string,fldCountyR string, fldCountyS string, fldCQZone string, fldDateStr string, fldFists string, fldFrequency string, fldFuture1 string, fldFuture2 string, fldGridR string, fldGridS string, fldIARUZone string, fldInitials string,fldIOTA string, fldITUZone string, fldLightHouse string, fldMode string, fldModeContest string, fldNameR string, fldNameS string, fldOperator string, fldOther1 string, fldOther2 string, fldOther3 string, fldOther4 string,  fldOther5 string, fldOther6 string, fldOther7 string, fldOther8 string, fldPoints double, fldPower string, fldPrecedence string,fldPrefix string, fldPropMode string, fldQSLConfByR string, fldQSLConfByS string, fldQSLR string, fldQSLS string, fldQTHGroup string, fldRstR string, fldRstS string, fldSatName string, fldSection string, fldSerialNoR string, fldSerialNoS string, fldSPC string, fldSPCNum string,fldState string, fldStation string, fldTenTen string, fldTimeOffStr string, fldTimeOnStr string, fldTransmitterID string, fldPrimaryKey counter, PRIMARY KEY (fldPrimaryKey));";
                AccessDatabaseManager.SendSQLCommandResetCounter(fileName, cmd);
            }
        }

        /// <summary>
        /// Collects every option into a new UserPreferencesGeneric, one key per value, and writes
        /// it to Settings.xml in the settings folder in one save at the end. Booleans and numbers
        /// are stored with ToString and read back by LoadSettings with TryParse, so each key string
        /// here must match the one read there. Colors are stored as text through
        /// StringFunctions.ColorToString.
        /// </summary>
        public static void SaveSettings()
        {
            UserPreferencesGeneric uPref = new UserPreferencesGeneric();
            // The band and mode saved here are what LoadSettings restores as the current band and
            // mode at the next start.
            uPref.UpdateUserPreferences("UserBand", Variables.currentBand);
            uPref.UpdateUserPreferences("UserMode", Variables.currentMode);
            uPref.UpdateUserPreferences("UserCall", Variables.userCall);
            //***** New for 2.0.0.7
            uPref.UpdateUserPreferences("RegistrationCall", Variables.RegistrationCall);

            // The open log's path is saved so the next start reopens the same database.
            // CheckLogOnStartup falls back to the default if the file has since disappeared.
            uPref.UpdateUserPreferences("UserPathFile", userPathFile);
            uPref.UpdateUserPreferences("UserState", Variables.userState);
            // Backup options are taken from the Backup class fields. LoadSettings parses them
            // back; only backup-on-close has an explicit fallback, which is true.
            uPref.UpdateUserPreferences("UserPrimaryBackupOption", Backup.primaryBackupOption.ToString());
            uPref.UpdateUserPreferences("UserSecondaryBackupOption", Backup.userBackupOption.ToString());
            uPref.UpdateUserPreferences("UserBackupOnClose", Backup.backupOnClose.ToString());
            uPref.UpdateUserPreferences("UserSecondaryBackupPath", Backup.userSelectedBackupPath);

            // userFormSize is a double. LoadSettings falls back to 1.0 when it cannot parse the
            // stored text.
            uPref.UpdateUserPreferences("UserFormSize", Variables.userFormSize.ToString());

            // AddingUserTabOnCallBoxOption
            uPref.UpdateUserPreferences("UserTabOnCallOption", Variables.ListPreviousMatchesOnCallTab.ToString());

            // ***** New for 2.0.0.7 *****
            uPref.UpdateUserPreferences("AllowDuplicatesOption", AllowDuplicates.ToString());
            // ***** Endnew for 2.0.0.7 *****

            // ***** New for 2.0.1.9 *****
            uPref.UpdateUserPreferences("UserCheck", Variables.userCheck);
            uPref.UpdateUserPreferences("UserClass", Variables.userClass);
            uPref.UpdateUserPreferences("UserContinent", Variables.userContinent);
            uPref.UpdateUserPreferences("UserCountry", Variables.userCountry);
            uPref.UpdateUserPreferences("UserCounty", Variables.userCounty);
            uPref.UpdateUserPreferences("UserCQZone", Variables.userCQZone);
            uPref.UpdateUserPreferences("UserGrid", Variables.userGrid);
            uPref.UpdateUserPreferences("UserInitials", Variables.userInitials);
            uPref.UpdateUserPreferences("UserITUZone", Variables.userITUZone);
            uPref.UpdateUserPreferences("UserLat", Variables.userLatitude.ToString());
            uPref.UpdateUserPreferences("UserLong", Variables.userLongitude.ToString());
            uPref.UpdateUserPreferences("UserName", Variables.userName);
            uPref.UpdateUserPreferences("UserOperator", Variables.userOperator);
            uPref.UpdateUserPreferences("UserSection", Variables.userSection);
            uPref.UpdateUserPreferences("UserTransID", Variables.userTransmitterID);
            uPref.UpdateUserPreferences("UserOther1", Variables.userOther1);
            uPref.UpdateUserPreferences("IncrementByAllBands", Variables.IncrementByAllBands.ToString());
            // ***** End New for 2.0.1.9 *****

            // ***** New for 2.0.0.9 ******
            uPref.UpdateUserPreferences("ShowSettingsForm", Variables.userShowSettingsFormOnStartup.ToString());
            // ***** End New for 2.0.0.9 *****


            // ***** New for 2.0.2.0
            uPref.UpdateUserPreferences("RefreshRate", RefreshRate.ToString());
            // ***** End New for 2.0.2.0

            // ***** New for 2.0.2.2 *****
            uPref.UpdateUserPreferences("FillFieldsOption", Variables.FillFieldsWhenTabbingFromCall.ToString());
            uPref.UpdateUserPreferences("FillFieldsOption", Variables.FillFieldsWhenTabbingFromCall.ToString());

            // ***** New for 2.0.0.8 Voice Navigation / Assistive Technology
            uPref.UpdateUserPreferences("VoiceNavigation", Variables.VoiceNavigationEnabled.ToString());

            // ***** New for 1.1.9 or 2.0.2.8  
            uPref.UpdateUserPreferences("ContestSecondsElapsed", ContestSecondsElapsed.ToString());

            // ***** New for 2.0.2.3 (NAQPCW etc) *****
            uPref.UpdateUserPreferences("RSTDefaultCW", Variables.RSTDefaultCW);
            // RST defaults for each mode group are stored as plain text and come back as text, or
            // as empty strings when the keys are absent.
            uPref.UpdateUserPreferences("RSTDefaultDIG", Variables.RSTDefaultDIG);
            uPref.UpdateUserPreferences("RSTDefaultPH", Variables.RSTDefaultPH);
            uPref.UpdateUserPreferences("RSTRecord", Variables.RecordRST.ToString());
            uPref.UpdateUserPreferences("LeapRST", Variables.LeapOverRSTFields.ToString());
            //***** End New for 2.0.2.3 *****

            // **** New for 2.0.2.6 (Store Web Access Authorization) Garchrt
            uPref.UpdateUserPreferences("Garchrt", Variables.userPasswordStatus);

            // ***** New for 2.0.2.5 and 2.0.2.9 *****
            uPref.UpdateUserPreferences("ModeForThisContest", Variables.ModeForThisContest);
            // ***** End New for 2.0.2.5 *****

            // ***** New for 2.0.2.6 *****
            uPref.UpdateUserPreferences("TCPNetworkLogging", NetworkLogging.TCPNetworkLogging.ToString());
            uPref.UpdateUserPreferences("TCPNetworkClient", NetworkLogging.TCPNetworkClient.ToString());
            uPref.UpdateUserPreferences("BearingAsCompassPoint", Variables.BearingAsCompassPoint.ToString());
            // Window position and size are saved as integers. LoadSettings restores them with
            // Int32.TryParse, which leaves 0 for any value it cannot read.
            uPref.UpdateUserPreferences("FormLocationX", Variables.FormLocationX.ToString());
            uPref.UpdateUserPreferences("FormLocationY", Variables.FormLocationY.ToString());
            uPref.UpdateUserPreferences("FormWidth", Variables.FormWidth.ToString());
            uPref.UpdateUserPreferences("FormHeight", Variables.FormHeight.ToString());
            uPref.UpdateUserPreferences("ShowBandMapOnStart", Variables.ShowBandMapOnStart.ToString());
            uPref.UpdateUserPreferences("ShowSeparateDXFormOnStart", Variables.ShowSeparateDXFormOnStart.ToString());
            uPref.UpdateUserPreferences("ShowFrequencyChangeFormOnStart", Variables.ShowFrequencyChangeFormOnStart.ToString());
            uPref.UpdateUserPreferences("FrequencyPrivilegesLicenseClass", Variables.FrequencyPrivilegesLicenseClass);
            uPref.UpdateUserPreferences("SuppressDXSpotsTextAutofill", Variables.SuppressDXSpotsTextAutofill.ToString());
            //***** End New for 2.0.2.6 *****

            // ***** New for 2.0.2.9 ****
            uPref.UpdateUserPreferences("N3FJPTCPEnabled", Variables.N3FJPTCPEnabled.ToString());
            uPref.UpdateUserPreferences("N3FJPTCPPort", Variables.N3FJPTCPPort.ToString());
            uPref.UpdateUserPreferences("ItalicNewMult", DXFiltering.ItalicForNewMult.ToString());
            uPref.UpdateUserPreferences("HideHVButton", DXFiltering.HideHVButton.ToString());
            uPref.UpdateUserPreferences("CloseFreqFormOnAction", Variables.CloseFreqFrmOnAction.ToString());
            uPref.UpdateUserPreferences("HistoryFileLookupEnabled", Variables.HistoryFileLookupEnabled.ToString());
            uPref.UpdateUserPreferences("HistoryFileReminderEnabled", Variables.HistoryFileReminderEnabled.ToString());
            uPref.UpdateUserPreferences("HistoryFileProcessingDisabled", Variables.HistoryFileProcessingDisabled.ToString());
            uPref.UpdateUserPreferences("HistoryFileAlternativeLocation", Variables.HistoryFileAlternativeLocation);
            uPref.UpdateUserPreferences("HistoryFileCallDisplayEnabled", Variables.HistoryFileNameDisplayEnabled.ToString());
            // The API client's port and host are saved together. LoadSettings reads the port with
            // TryParse and the host as plain text.
            uPref.UpdateUserPreferences("ClientAPIPort", N3FJPAPIClient.Port.ToString());
            uPref.UpdateUserPreferences("ClientAPIHost", N3FJPAPIClient.Host);
            uPref.UpdateUserPreferences("EntityConfirmationCheck", N3FJPAPIClient.APIClientEntityLookupEnabled.ToString());
            uPref.UpdateUserPreferences("DisplayDXSpotsSumGraphOnStartUp", Variables.DisplayDXSpotsSumGraphOnStartUp.ToString());
            uPref.UpdateUserPreferences("DXSpotsSumGraphOnTop", Variables.DXSpotsSumGraphOnTop.ToString());

            //***** New for 2.0.0.4
            uPref.UpdateUserPreferences("Rig1Path", Variables.Rig1Path);
            uPref.UpdateUserPreferences("Rig2Path", Variables.Rig2Path);
            uPref.UpdateUserPreferences("Rig3Path", Variables.Rig3Path);

            uPref.UpdateUserPreferences("CW1ConfigPath", Variables.CW1ConfigPath);
            uPref.UpdateUserPreferences("CW2ConfigPath", Variables.CW2ConfigPath);
            uPref.UpdateUserPreferences("CW3ConfigPath", Variables.CW3ConfigPath);

            uPref.UpdateUserPreferences("PH1ConfigPath", Variables.PH1ConfigPath);
            uPref.UpdateUserPreferences("PH2ConfigPath", Variables.PH2ConfigPath);
            uPref.UpdateUserPreferences("PH3ConfigPath", Variables.PH3ConfigPath);

            uPref.UpdateUserPreferences("LastRigToggled", Variables.LastRigToggled.ToString());

            //***** End New for 2.0.0.4

            //***** New for 2.0.0.7
            uPref.UpdateUserPreferences("ShowBands", Variables.ShowBands.ToString());
            //***** End New for 2.0.0.7

            //***** New for 2.0.0.8
            uPref.UpdateUserPreferences("SpotStationsOnEntry", Variables.SpotStationsOnEntry.ToString());
            uPref.UpdateUserPreferences("JumpToNextDXSpotOnEntry", DXFiltering.JumpToNextDXSpotOnEntry.ToString());
            uPref.UpdateUserPreferences("LastProgramTableListCheckDate", Variables.LastProgramTableListCheckDate);
            uPref.UpdateUserPreferences("DontRemindForUpdateVersion", Variables.DontRemindForUpdateVersion);
            uPref.UpdateUserPreferences("ShowDXSpotsOnFreqPrivForm", Variables.ShowDXSpotsOnFreqPrivForm.ToString());
            //***** End New for 2.0.0.8

            //***** New for 2.0.0.8 WSJT Integration
            uPref.UpdateUserPreferences("WSJTEnabled", WSJTWorker.WSJTEnabled.ToString());
            uPref.UpdateUserPreferences("WSJTport", WSJTWorker.WSJTport.ToString());
            uPref.UpdateUserPreferences("WSJTip", WSJTWorker.WSJTip);
            uPref.UpdateUserPreferences("WSJTcolorDupes", WSJTWorker.WSJTcolorDupes.ToString());
            uPref.UpdateUserPreferences("WSJTcolorNewStates", WSJTWorker.WSJTcolorNewStates.ToString());
            uPref.UpdateUserPreferences("WSJTcolorNewCountries", WSJTWorker.WSJTcolorNewCountries.ToString());
            uPref.UpdateUserPreferences("WSJTcolorNewGrids", WSJTWorker.WSJTcolorNewGrids.ToString());
            uPref.UpdateUserPreferences("WSJTColorWatchList", WSJTWorker.WSJTColorWatchList.ToString());
            // Worker colors are written through ColorToString. LoadSettings reads each one back
            // with the color already in place as the default, so a missing key keeps that color.
            uPref.UpdateUserPreferences("WSJTDupeForecolor", StringFunctions.ColorToString(WSJTWorker.DupeForecolor));
            uPref.UpdateUserPreferences("WSJTDupeBackcolor", StringFunctions.ColorToString(WSJTWorker.DupeBackcolor));
            uPref.UpdateUserPreferences("WSJTCountryForecolor", StringFunctions.ColorToString(WSJTWorker.CountryForecolor));
            uPref.UpdateUserPreferences("WSJTCountryBackcolor", StringFunctions.ColorToString(WSJTWorker.CountryBackcolor));
            uPref.UpdateUserPreferences("WSJTStateForecolor", StringFunctions.ColorToString(WSJTWorker.StateForecolor));
            uPref.UpdateUserPreferences("WSJTStateBackcolor", StringFunctions.ColorToString(WSJTWorker.StateBackcolor));
            uPref.UpdateUserPreferences("WSJTGridForecolor", StringFunctions.ColorToString(WSJTWorker.GridForecolor));
            uPref.UpdateUserPreferences("WSJTGridBackcolor", StringFunctions.ColorToString(WSJTWorker.GridBackcolor));
            uPref.UpdateUserPreferences("WSJTWatchlistForecolor", StringFunctions.ColorToString(WSJTWorker.WatchlistForecolor));
            uPref.UpdateUserPreferences("WSJTWatchlistBackcolor", StringFunctions.ColorToString(WSJTWorker.WatchlistBackcolor));
            uPref.UpdateUserPreferences("WSJTDupesAreDigitalModeSpecific", WSJTWorker.DupesAreDigitalModeSpecific.ToString());
            uPref.UpdateUserPreferences("WSJTSpeakDecodedWatchList", WSJTWorker.WSJTSpeakDecodedWatchList.ToString());

            // State or section list or county liste download options
            uPref.UpdateUserPreferences("LastStateQSOCountyListDownloadDate", Variables.LastStateQSOCountyListDownloadDate);
            uPref.UpdateUserPreferences("NTPServer", NTP.Server);


            // *** 2.0.2.9 New Save Settings
            uPref.UpdateUserPreferences("LastVersionUsed", Constants.ProgramVersion);
            // The map and gray-line windows' live state at save time is stored under the
            // ...OnForm1Close keys. LoadSettings reads these into Variables flags, which
            // OnStartAfterLoad uses to reopen those windows.
            uPref.UpdateUserPreferences("WorldMapActiveOnForm1Close", TelvalinExtensions.IsWorldMapActive.ToString());
            uPref.UpdateUserPreferences("GrayLineMapActiveOnForm1Close", SolarTerminatorForm.IsActive.ToString());
            uPref.UpdateUserPreferences("PlayDuplicateAudioAlert", Variables.PlayDuplicateAudioAlert.ToString());
            uPref.UpdateUserPreferences("WorldMapBluePinMinutesDuration", Variables.WorldMapBluePinMinutesDuration.ToString());
            uPref.UpdateUserPreferences("WorldMapRedPinMinutesDuration", Variables.WorldMapRedPinMinutesDuration.ToString());
            uPref.UpdateUserPreferences("WorldMapPurplePinMinutesDuration", Variables.WorldMapPurplePinMinutesDuration.ToString());
            uPref.UpdateUserPreferences("AskedPermissionForHamdash", Variables.AskedPermissionForHamdash.ToString());
            uPref.UpdateUserPreferences("UseAlternateScore", Variables.UseAlternateScore.ToString());
            // PowerMultiplier is a double. LoadSettings reads it with a default of 1 when the key
            // is absent.
            uPref.UpdateUserPreferences("PowerMultiplier", Variables.PowerMultiplier.ToString());
            uPref.UpdateUserPreferences("Telvalin Extensions", Variables.TelvalinExtensionsLatestVersion);
            //***** End New for 2.0.2.9 *****

            uPref.SaveSettingsFile(userPathSettings + @"\" + "Settings.xml");
        }

        /// <summary>
        /// Writes the station's identity and location fields, plus the voice-navigation byte, to
        /// CommonSettings.xml in the shared folder. LoadCommonSettings reads part of this file when
        /// a program using that folder starts without its own Settings.xml.
        /// </summary>
        public static void SaveCommonSettings()
        {
            UserPreferencesGeneric uPref = new UserPreferencesGeneric();
            uPref.UpdateUserPreferences("UserCall", Variables.userCall);
            uPref.UpdateUserPreferences("UserState", Variables.userState);
            uPref.UpdateUserPreferences("UserContinent", Variables.userContinent);
            uPref.UpdateUserPreferences("UserCountry", Variables.userCountry);
            uPref.UpdateUserPreferences("UserCounty", Variables.userCounty);
            uPref.UpdateUserPreferences("UserCQZone", Variables.userCQZone);
            uPref.UpdateUserPreferences("UserGrid", Variables.userGrid);
            uPref.UpdateUserPreferences("UserITUZone", Variables.userITUZone);
            uPref.UpdateUserPreferences("UserLat", Variables.userLatitude.ToString());
            uPref.UpdateUserPreferences("UserLong", Variables.userLongitude.ToString());
            uPref.UpdateUserPreferences("UserName", Variables.userName);
            uPref.UpdateUserPreferences("UserSection", Variables.userSection);
            uPref.UpdateUserPreferences("VoiceNavigation", Variables.VoiceNavigationEnabled.ToString());
            uPref.SaveSettingsFile(userPathShared + @"\" + "CommonSettings.xml");
        }

        /// <summary>
        /// Called only from LoadSettings when Settings.xml is missing, so a first launch starts
        /// from the identity saved in the shared file. Fields whose key is absent become empty
        /// strings. Latitude, longitude and voice navigation become 0 when TryParse fails, because
        /// a failed TryParse sets its out argument to the type's default.
        /// </summary>
        private static void LoadCommonSettings()
        {
            //First see if the common settings file exists.  If so, load existing common settings.
            if (ApplicationPath.FileExists(userPathShared + @"\" + "CommonSettings.xml"))
            {
                UserPreferencesGeneric uPref = new UserPreferencesGeneric();
                uPref.LoadSettingsFile(userPathShared + @"\" + "CommonSettings.xml");
                Variables.userCall = uPref.GetUserPerferences("UserCall", "");
                Variables.userState = uPref.GetUserPerferences("UserState", "");
                Double.TryParse(uPref.GetUserPerferences("UserLat", ""), out Variables.userLatitude);
                Double.TryParse(uPref.GetUserPerferences("UserLong", ""), out Variables.userLongitude);
                Variables.userContinent = uPref.GetUserPerferences("UserContinent", "");
                Variables.userCountry = uPref.GetUserPerferences("UserCountry", "");
                Variables.userCQZone = uPref.GetUserPerferences("UserCQZone", "");
                Variables.userITUZone = uPref.GetUserPerferences("UserITUZone", "");
                byte.TryParse(uPref.GetUserPerferences("VoiceNavigation", ""), out Variables.VoiceNavigationEnabled);
            }
        }

        /// <summary>
        /// Gathers every list, form, label, textbox and button color and font as text. When
        /// CustomizedColorFile is given, that copy is saved first, and a failure there is reported
        /// without stopping. The same set is then always written to ColorAndFontSettings.xml, which
        /// LoadColorsAndFonts reads at start.
        /// </summary>
        public static void SaveColorsAndFonts(string CustomizedColorFile = "")
        {
            UserPreferencesGeneric uPref = new UserPreferencesGeneric();
            uPref.UpdateUserPreferences("MultiplierColorWorked", StringFunctions.ColorToString(Variables.MultiplierColorWorked));
            uPref.UpdateUserPreferences("MultiplierColorRemaining", StringFunctions.ColorToString(Variables.MultiplierColorRemaining));
            uPref.UpdateUserPreferences("MultiplierColorNeededSpot", StringFunctions.ColorToString(Variables.MultiplierColorNeededSpot));
            uPref.UpdateUserPreferences("MainListForecolor", StringFunctions.ColorToString(Variables.MainListForecolor));
            uPref.UpdateUserPreferences("MainListBackcolor", StringFunctions.ColorToString(Variables.MainListBackcolor));
            uPref.UpdateUserPreferences("MainListAlternatingBackcolor", StringFunctions.ColorToString(Variables.MainListAlternatingBackcolor));
            uPref.UpdateUserPreferences("MainListFont", StringFunctions.FontToString(Variables.MainListFont));
            uPref.UpdateUserPreferences("DXListForecolor", StringFunctions.ColorToString(Variables.DXListForecolor));
            uPref.UpdateUserPreferences("DXListBackcolor", StringFunctions.ColorToString(Variables.DXListBackcolor));
            uPref.UpdateUserPreferences("DXListFont", StringFunctions.FontToString(Variables.DXListFont));
            uPref.UpdateUserPreferences("ActiveTextboxBackcolor", StringFunctions.ColorToString(Variables.ActiveTextBoxBackColor));
            uPref.UpdateUserPreferences("FormColor", StringFunctions.ColorToString(Variables.FormColor));
            uPref.UpdateUserPreferences("FormForecolor", StringFunctions.ColorToString(Variables.FormForeColor));
            uPref.UpdateUserPreferences("FormFont", StringFunctions.FontToString(Variables.FormFont));
            uPref.UpdateUserPreferences("FormBearingDistContFont", StringFunctions.FontToString(Variables.FormFont));
            // The label fore color is stored under both LabelForecolor2 and LabelForecolor.
            // LoadColorsAndFonts reads LabelForecolor2 and defaults to white when it is absent.
            uPref.UpdateUserPreferences("LabelForecolor2", StringFunctions.ColorToString(Variables.LabelForeColor));
            uPref.UpdateUserPreferences("LabelForecolor", StringFunctions.ColorToString(Variables.LabelForeColor));
            uPref.UpdateUserPreferences("LabelBackcolor", StringFunctions.ColorToString(Variables.LabelBackColor));
            uPref.UpdateUserPreferences("LabelOtherForecolor", StringFunctions.ColorToString(Variables.LabelOtherForeColor));
            uPref.UpdateUserPreferences("LabelOtherBackcolor", StringFunctions.ColorToString(Variables.LabelOtherBackColor));
            uPref.UpdateUserPreferences("LabelFont", StringFunctions.FontToString(Variables.LabelFont));
            uPref.UpdateUserPreferences("TextboxForecolor", StringFunctions.ColorToString(Variables.TextBoxForeColor));
            uPref.UpdateUserPreferences("TextboxBackcolor", StringFunctions.ColorToString(Variables.TextBoxBackColor));
            uPref.UpdateUserPreferences("TextboxFont", StringFunctions.FontToString(Variables.TextBoxFont));
            uPref.UpdateUserPreferences("btnForecolor", StringFunctions.ColorToString(Variables.btnForecolor));
            uPref.UpdateUserPreferences("btnBackcolor", StringFunctions.ColorToString(Variables.btnBackcolor));
            uPref.UpdateUserPreferences("MainListAlternatingColors", Variables.AlternateMainListBackcolorWithDefault.ToString());
            uPref.UpdateUserPreferences("UseDXSpotsListBackColorOnBandmap", Variables.UseDXSpotsListBackColorOnBandmap.ToString());

            if (CustomizedColorFile != "")
            {
                try
                {
                    uPref.SaveSettingsFile(CustomizedColorFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n\r\nUnable to save " + CustomizedColorFile, "Error Saving Customized Color Settings File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            uPref.SaveSettingsFile(userPathSettings + @"\" + "ColorAndFontSettings.xml");
        }

        /// <summary>
        /// Reads Settings.xml into Variables and into other classes' static fields. Every TryParse
        /// writes its out field even when it fails, setting it to false, 0 or 0.0, so a missing key
        /// resets that option instead of keeping its initial value. The explicit fallbacks,
        /// non-empty guards and default strings passed to GetUserPerferences below avoid that.
        /// Without Settings.xml, the launch is marked as the first and the shared common settings
        /// are loaded instead.
        /// </summary>
        private static void LoadSettings()
        {
            if (ApplicationPath.FileExists(userPathSettings + @"\" + "Settings.xml"))
            {
                UserPreferencesGeneric uPref = new UserPreferencesGeneric();
                uPref.LoadSettingsFile(userPathSettings + @"\" + "Settings.xml");
                // Band and mode come back as the stored text, or as empty strings when the keys
                // are absent.
                Variables.currentBand = uPref.GetUserPerferences("UserBand", ""); 
                Variables.currentMode = uPref.GetUserPerferences("UserMode", "");
                Variables.userCall = uPref.GetUserPerferences("UserCall", "");
                //***** New for 2.0.0.7
                Variables.RegistrationCall = uPref.GetUserPerferences("RegistrationCall", "");

                // This path replaces the default set by GetPathSettings. An absent key leaves it
                // empty, and CheckLogOnStartup's length test then skips the missing-file check.
                userPathFile = uPref.GetUserPerferences("UserPathFile", "");
                Variables.userState = uPref.GetUserPerferences("UserState", "");
                // A failed parse leaves both backup options false.
                Boolean.TryParse(uPref.GetUserPerferences("UserPrimaryBackupOption", ""), out Backup.primaryBackupOption);
                Boolean.TryParse(uPref.GetUserPerferences("UserSecondaryBackupOption", ""), out Backup.userBackupOption);
                Backup.userSelectedBackupPath = uPref.GetUserPerferences("UserSecondaryBackupPath", "");
                                
                // Backup on close defaults to true when the stored text is not a boolean, unlike
                // the two backup options above, which fall to false.
                if (!Boolean.TryParse(uPref.GetUserPerferences("UserBackupOnClose", ""), out Backup.backupOnClose))
                {
                    Backup.backupOnClose = true;
                }

                // The form scale falls back to 1.0, because a failed parse would otherwise leave
                // 0.
                if (!Double.TryParse(uPref.GetUserPerferences("UserFormSize", ""), out Variables.userFormSize))
                {
                    Variables.userFormSize = 1.0;
                }

                // Adding UserTabOnCallBoxOption
                if (!Boolean.TryParse(uPref.GetUserPerferences("UserTabOnCallOption", ""), out Variables.ListPreviousMatchesOnCallTab))
                {
                    Variables.ListPreviousMatchesOnCallTab = false;
                }

                // ***** New for 2.0.0.7 *****
                Boolean.TryParse(uPref.GetUserPerferences("AllowDuplicatesOption", ""), out AllowDuplicates);
                Boolean.TryParse(uPref.GetUserPerferences("IncrementByAllBands", ""), out Variables.IncrementByAllBands);
                // ***** End New for 2.0.0.7 *****

                Double.TryParse(uPref.GetUserPerferences("UserLat", ""), out Variables.userLatitude);
                Double.TryParse(uPref.GetUserPerferences("UserLong", ""), out Variables.userLongitude);

                //**** New for 2.0.1.9 ****
                Variables.userCheck = uPref.GetUserPerferences("UserCheck", "");
                Variables.userClass = uPref.GetUserPerferences("UserClass", "");
                Variables.userContinent = uPref.GetUserPerferences("UserContinent", "");
                Variables.userCountry = uPref.GetUserPerferences("UserCountry", "");

                // New for 2.0.1.9 with NAQP CW SS County
                Variables.userCounty = uPref.GetUserPerferences("UserCounty", "");

                // Added CQZone to the Load Settings.
                Variables.userCQZone = uPref.GetUserPerferences("UserCQZone", "");

                Variables.userGrid = uPref.GetUserPerferences("UserGrid", "");
                Variables.userInitials = uPref.GetUserPerferences("UserInitials", "");
                Variables.userITUZone = uPref.GetUserPerferences("UserITUZone", "");
                Variables.userName = uPref.GetUserPerferences("UserName", "");
                Variables.userOperator = uPref.GetUserPerferences("UserOperator", "");
                Variables.userSection = uPref.GetUserPerferences("UserSection", "");
                Variables.userTransmitterID = uPref.GetUserPerferences("UserTransID", "");
                Variables.userOther1 = uPref.GetUserPerferences("UserOther1", "");

                //**** End New for 2.0.1.9 ****

                // ***** New for 2.0.0.9 ******
                Boolean.TryParse(uPref.GetUserPerferences("ShowSettingsForm", ""), out Variables.userShowSettingsFormOnStartup);
                // ***** End New for 2.0.0.9 *****


                // ***** New for 2.0.2.0
                Int32.TryParse(uPref.GetUserPerferences("RefreshRate", ""), out RefreshRate);
                // Out-of-range values, including the 0 left by a failed parse, become 15000.
                // Values from 5000 to 60000 are kept: 7000 stays 7000, while 3000 and 90000 both
                // become 15000.
                if (RefreshRate < 5000 || RefreshRate > 60000)
                {
                    RefreshRate = 15000;
                }
                // ***** End New for 2.0.2.0

                // ***** New for 2.0.2.2 *****
                Boolean.TryParse(uPref.GetUserPerferences("FillFieldsOption", ""), out Variables.FillFieldsWhenTabbingFromCall);

                // ***** New for 2.0.0.8 Voice Navigation / Assistive Technology
                byte.TryParse(uPref.GetUserPerferences("VoiceNavigation", ""), out Variables.VoiceNavigationEnabled);

                // ***** New for 1.1.9 or 2.0.2.8  
                Int32.TryParse(uPref.GetUserPerferences("ContestSecondsElapsed", ""), out ContestSecondsElapsed);
                
                // ***** New for 2.0.2.3 (NAQPCW etc) *****
                Variables.RSTDefaultCW = uPref.GetUserPerferences("RSTDefaultCW", "");
                Variables.RSTDefaultPH = uPref.GetUserPerferences("RSTDefaultPH", "");
                Variables.RSTDefaultDIG = uPref.GetUserPerferences("RSTDefaultDIG", "");
                Boolean.TryParse(uPref.GetUserPerferences("RSTRecord", ""), out Variables.RecordRST);
                Boolean.TryParse(uPref.GetUserPerferences("LeapRST", ""), out Variables.LeapOverRSTFields);
                //***** End New for 2.0.2.3 *****

                // **** New for 2.0.2.6 (Store Web Access Authorization) Garchrt
                Variables.userPasswordStatus = uPref.GetUserPerferences("Garchrt", "");

                // ***** New for 2.0.2.5 *****
                Variables.ModeForThisContest = uPref.GetUserPerferences("ModeForThisContest", "");
                // ***** End New for 2.0.2.5 *****

                // ***** New for 2.0.2.6 *****
                Boolean.TryParse(uPref.GetUserPerferences("TCPNetworkLogging", ""), out NetworkLogging.TCPNetworkLogging);
                Boolean.TryParse(uPref.GetUserPerferences("TCPNetworkClient", ""), out NetworkLogging.TCPNetworkClient);
                Boolean.TryParse(uPref.GetUserPerferences("BearingAsCompassPoint", ""), out Variables.BearingAsCompassPoint);
                // A missing position or size leaves 0 in the matching field.
                Int32.TryParse(uPref.GetUserPerferences("FormLocationX", ""), out Variables.FormLocationX);
                Int32.TryParse(uPref.GetUserPerferences("FormLocationY", ""), out Variables.FormLocationY);
                Int32.TryParse(uPref.GetUserPerferences("FormWidth", ""), out Variables.FormWidth);
                Int32.TryParse(uPref.GetUserPerferences("FormHeight", ""), out Variables.FormHeight);
                Boolean.TryParse(uPref.GetUserPerferences("ShowBandMapOnStart", ""), out Variables.ShowBandMapOnStart);
                Boolean.TryParse(uPref.GetUserPerferences("ShowSeparateDXFormOnStart", ""), out Variables.ShowSeparateDXFormOnStart);
                Boolean.TryParse(uPref.GetUserPerferences("ShowFrequencyChangeFormOnStart", ""), out Variables.ShowFrequencyChangeFormOnStart);
                Variables.FrequencyPrivilegesLicenseClass = uPref.GetUserPerferences("FrequencyPrivilegesLicenseClass", "");
                Boolean.TryParse(uPref.GetUserPerferences("SuppressDXSpotsTextAutofill", ""), out Variables.SuppressDXSpotsTextAutofill);
                //****End New for 2.0.2.6 *****

                //***** New for 2.0.2.9
                Boolean.TryParse(uPref.GetUserPerferences("N3FJPTCPEnabled", ""), out Variables.N3FJPTCPEnabled);
                // The port is read into a local and copied only when positive, so a missing or
                // zero value leaves the TCP port variable at its previous setting.
                int TCPPort = 0;
                Int32.TryParse(uPref.GetUserPerferences("N3FJPTCPPort", ""), out TCPPort);
                if (TCPPort > 0) Variables.N3FJPTCPPort = TCPPort;
                // Parsed only when the key has text, so an absent key keeps the filter's current
                // italic setting instead of forcing it to false.
                string New = uPref.GetUserPerferences("ItalicNewMult", "");
                if (New.Length > 0) Boolean.TryParse(New, out DXFiltering.ItalicForNewMult);
                Boolean.TryParse(uPref.GetUserPerferences("HideHVButton", ""), out DXFiltering.HideHVButton);
                Boolean.TryParse(uPref.GetUserPerferences("CloseFreqFormOnAction", ""), out Variables.CloseFreqFrmOnAction);
                Boolean.TryParse(uPref.GetUserPerferences("HistoryFileLookupEnabled", ""), out Variables.HistoryFileLookupEnabled);
                Boolean.TryParse(uPref.GetUserPerferences("HistoryFileReminderEnabled", ""), out Variables.HistoryFileReminderEnabled);
                Boolean.TryParse(uPref.GetUserPerferences("HistoryFileProcessingDisabled", ""), out Variables.HistoryFileProcessingDisabled);
                Variables.HistoryFileAlternativeLocation = uPref.GetUserPerferences("HistoryFileAlternativeLocation", "");
                Boolean.TryParse(uPref.GetUserPerferences("HistoryFileCallDisplayEnabled", ""), out Variables.HistoryFileNameDisplayEnabled);
                // A failed parse sets the API client port to 0.
                Int32.TryParse(uPref.GetUserPerferences("ClientAPIPort", ""), out N3FJPAPIClient.Port);
                N3FJPAPIClient.Host = uPref.GetUserPerferences("ClientAPIHost", "");
                Boolean.TryParse(uPref.GetUserPerferences("EntityConfirmationCheck", ""), out N3FJPAPIClient.APIClientEntityLookupEnabled);
                Boolean.TryParse(uPref.GetUserPerferences("DisplayDXSpotsSumGraphOnStartUp", ""), out Variables.DisplayDXSpotsSumGraphOnStartUp);
                Boolean.TryParse(uPref.GetUserPerferences("DXSpotsSumGraphOnTop", ""), out Variables.DXSpotsSumGraphOnTop);

                //***** New for 2.0.0.4
                Variables.Rig1Path = uPref.GetUserPerferences("Rig1Path", "");
                Variables.Rig2Path = uPref.GetUserPerferences("Rig2Path", "");
                Variables.Rig3Path = uPref.GetUserPerferences("Rig3Path", "");

                Variables.CW1ConfigPath = uPref.GetUserPerferences("CW1ConfigPath", "");
                Variables.CW2ConfigPath = uPref.GetUserPerferences("CW2ConfigPath", "");
                Variables.CW3ConfigPath = uPref.GetUserPerferences("CW3ConfigPath", "");

                Variables.PH1ConfigPath = uPref.GetUserPerferences("PH1ConfigPath", "");
                Variables.PH2ConfigPath = uPref.GetUserPerferences("PH2ConfigPath", "");
                Variables.PH3ConfigPath = uPref.GetUserPerferences("PH3ConfigPath", "");
                //***** End New for 2.0.0.4

                //***** New for 2.0.0.7
                Boolean.TryParse(uPref.GetUserPerferences("ShowBands", ""), out Variables.ShowBands);
                //***** End New for 2.0.0.7

                //***** New for 2.0.0.8
                Boolean.TryParse(uPref.GetUserPerferences("SpotStationsOnEntry", ""), out Variables.SpotStationsOnEntry);
                Boolean.TryParse(uPref.GetUserPerferences("JumpToNextDXSpotOnEntry", ""), out DXFiltering.JumpToNextDXSpotOnEntry);
                Variables.LastProgramTableListCheckDate = uPref.GetUserPerferences("LastProgramTableListCheckDate", "");
                Variables.DontRemindForUpdateVersion = uPref.GetUserPerferences("DontRemindForUpdateVersion", "");
                Boolean.TryParse(uPref.GetUserPerferences("ShowDXSpotsOnFreqPrivForm", ""), out Variables.ShowDXSpotsOnFreqPrivForm);
                //***** End New for 2.0.0.8

                //***** New for 2.0.0.8 WSJT Integration
                Boolean.TryParse(uPref.GetUserPerferences("WSJTEnabled", "false"), out WSJTWorker.WSJTEnabled);
                int newPort = 0;
                Int32.TryParse(uPref.GetUserPerferences("WSJTport", ""), out newPort);
                WSJTWorker.WSJTport = newPort;
                WSJTWorker.WSJTip = uPref.GetUserPerferences("WSJTip", "");
                Boolean.TryParse(uPref.GetUserPerferences("WSJTcolorDupes", "true"), out WSJTWorker.WSJTcolorDupes);
                Boolean.TryParse(uPref.GetUserPerferences("WSJTcolorNewStates", "false"), out WSJTWorker.WSJTcolorNewStates);
                Boolean.TryParse(uPref.GetUserPerferences("WSJTcolorNewCountries", "true"), out WSJTWorker.WSJTcolorNewCountries);
                Boolean.TryParse(uPref.GetUserPerferences("WSJTcolorNewGrids", "true"), out WSJTWorker.WSJTcolorNewGrids);
                Boolean.TryParse(uPref.GetUserPerferences("WSJTColorWatchList", "true"), out WSJTWorker.WSJTColorWatchList);

                // Each color's default is its current value converted to text, so StringToColor
                // gives back the same color when the key is absent.
                WSJTWorker.DupeForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTDupeForecolor", StringFunctions.ColorToString(WSJTWorker.DupeForecolor)));
                WSJTWorker.DupeBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTDupeBackcolor", StringFunctions.ColorToString(WSJTWorker.DupeBackcolor)));
                WSJTWorker.CountryForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTCountryForecolor", StringFunctions.ColorToString(WSJTWorker.CountryForecolor)));
                WSJTWorker.CountryBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTCountryBackcolor", StringFunctions.ColorToString(WSJTWorker.CountryBackcolor)));
                WSJTWorker.StateForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTStateForecolor", StringFunctions.ColorToString(WSJTWorker.StateForecolor)));
                WSJTWorker.StateBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTStateBackcolor", StringFunctions.ColorToString(WSJTWorker.StateBackcolor)));
                WSJTWorker.GridForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTGridForecolor", StringFunctions.ColorToString(WSJTWorker.GridForecolor)));
                WSJTWorker.GridBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTGridBackcolor", StringFunctions.ColorToString(WSJTWorker.GridBackcolor)));
                WSJTWorker.WatchlistForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTWatchlistForecolor", StringFunctions.ColorToString(WSJTWorker.WatchlistForecolor)));
                WSJTWorker.WatchlistBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("WSJTWatchlistBackcolor", StringFunctions.ColorToString(WSJTWorker.WatchlistBackcolor)));

                Boolean.TryParse(uPref.GetUserPerferences("WSJTDupesAreDigitalModeSpecific", "false"), out WSJTWorker.DupesAreDigitalModeSpecific);
                Boolean.TryParse(uPref.GetUserPerferences("WSJTSpeakDecodedWatchList", "false"), out WSJTWorker.WSJTSpeakDecodedWatchList);

                //***** New for 2.0.0.8 State or section list or county download options
                Variables.LastStateQSOCountyListDownloadDate = uPref.GetUserPerferences("LastStateQSOCountyListDownloadDate", "");
                // The NTP server keeps its current value when the key is absent.
                NTP.Server = uPref.GetUserPerferences("NTPServer", NTP.Server);

                // *** New for 2.0.2.9
                Boolean.TryParse(uPref.GetUserPerferences("WorldMapActiveOnForm1Close", "False"), out Variables.WorldMapActiveOnForm1Close);
                Boolean.TryParse(uPref.GetUserPerferences("GrayLineMapActiveOnForm1Close", "False"), out Variables.GrayLineMapActiveOnForm1Close);
                Boolean.TryParse(uPref.GetUserPerferences("PlayDuplicateAudioAlert", "True"), out Variables.PlayDuplicateAudioAlert);
                // Pin durations default to their current values, converted with ToString and
                // parsed back with TryParse.
                Double.TryParse(uPref.GetUserPerferences("WorldMapBluePinMinutesDuration", Variables.WorldMapBluePinMinutesDuration.ToString()), out Variables.WorldMapBluePinMinutesDuration);
                Double.TryParse(uPref.GetUserPerferences("WorldMapRedPinMinutesDuration", Variables.WorldMapRedPinMinutesDuration.ToString()), out Variables.WorldMapRedPinMinutesDuration);
                Double.TryParse(uPref.GetUserPerferences("WorldMapPurplePinMinutesDuration", Variables.WorldMapPurplePinMinutesDuration.ToString()), out Variables.WorldMapPurplePinMinutesDuration);         
                Boolean.TryParse(uPref.GetUserPerferences("AskedPermissionForHamdash", "False"), out Variables.AskedPermissionForHamdash);
                Boolean.TryParse(uPref.GetUserPerferences("UseAlternateScore", "False"), out Variables.UseAlternateScore);
                // A missing key gives the default text "1" and so the value 1. A stored value that
                // cannot be parsed gives 0.
                Double.TryParse(uPref.GetUserPerferences("PowerMultiplier", "1"), out Variables.PowerMultiplier);
                Variables.TelvalinExtensionsLatestVersion = uPref.GetUserPerferences("Telvalin Extensions", Variables.TelvalinExtensionsLatestVersion);
            }
            else
            {
                // First launch: no Settings.xml exists yet, so identity comes from the shared
                // CommonSettings.xml if one was saved. CheckLogOnStartup creates Settings.xml
                // later in OnStart.
                Variables.FirstLaunch = true;
                LoadCommonSettings();
            }
        }

        /// <summary>
        /// Reads colors and fonts from ColorAndFontSettings.xml when FileName is empty, or from the
        /// given file for an import. Nothing changes when the file does not exist. Most keys are
        /// read with an empty default; a few pass an explicit default color instead.
        /// </summary>
        public static void LoadColorsAndFonts(string FileName = "")
        {
            // Files with the .aclr extension only import the multiplier colors, not the backcolors.
            Boolean ImportBackColors = true;
            // A file name ending in .aclr, in any case, clears ImportBackColors. The three
            // multiplier colors below are then left as they are, while every other color and font
            // is still read.
            if (FileName.Length > 0)
            {
                if (FileName.ToLower().EndsWith(".aclr"))
                {
                    ImportBackColors = false;
                }
            }
            // The default file is chosen only after the extension test, so the start-up call,
            // which passes no name, always reads every value.
            if (FileName == "")
                FileName = userPathSettings + @"\" + "ColorAndFontSettings.xml";

            if (ApplicationPath.FileExists(FileName))
            {
                UserPreferencesGeneric uPref = new UserPreferencesGeneric();
                uPref.LoadSettingsFile(FileName);

                if (ImportBackColors)
                {
                    Variables.MultiplierColorRemaining = StringFunctions.StringToColor(uPref.GetUserPerferences("MultiplierColorRemaining", ""));
                    Variables.MultiplierColorWorked = StringFunctions.StringToColor(uPref.GetUserPerferences("MultiplierColorWorked", ""));
                    Variables.MultiplierColorNeededSpot = StringFunctions.StringToColor(uPref.GetUserPerferences("MultiplierColorNeededSpot", ""));
                }
                Variables.MainListForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("MainListForecolor", ""));
                Variables.MainListBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("MainListBackcolor", ""));
                Variables.MainListAlternatingBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("MainListAlternatingBackcolor", StringFunctions.ColorToString(Variables.MainListAlternatingBackcolor)));          
                Variables.MainListFont = StringFunctions.StringToFont(uPref.GetUserPerferences("MainListFont", ""));
                Variables.DXListForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("DXListForecolor", ""));
                Variables.DXListBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("DXListBackcolor", ""));
                Variables.DXListFont = StringFunctions.StringToFont(uPref.GetUserPerferences("DXListFont", ""));
                Variables.ActiveTextBoxBackColor = StringFunctions.StringToColor(uPref.GetUserPerferences("ActiveTextboxBackcolor", ""));
                Variables.FormColor = StringFunctions.StringToColor(uPref.GetUserPerferences("FormColor", ""));
                // Explicit defaults for absent keys: form text black, label text white, other
                // labels white on navy, buttons black on gainsboro.
                Variables.FormForeColor = StringFunctions.StringToColor(uPref.GetUserPerferences("FormForeColor", StringFunctions.ColorToString(Color.Black)));
                Variables.FormFont = StringFunctions.StringToFont(uPref.GetUserPerferences("FormFont", ""));
                Variables.LabelForeColor = StringFunctions.StringToColor(uPref.GetUserPerferences("LabelForecolor2", StringFunctions.ColorToString(Color.White)));
                Variables.LabelBackColor = StringFunctions.StringToColor(uPref.GetUserPerferences("LabelBackColor", ""));
                Variables.LabelFont = StringFunctions.StringToFont(uPref.GetUserPerferences("LabelFont", ""));
                Variables.TextBoxForeColor = StringFunctions.StringToColor(uPref.GetUserPerferences("TextBoxForecolor", ""));
                Variables.TextBoxBackColor = StringFunctions.StringToColor(uPref.GetUserPerferences("TextBoxBackColor", ""));
                Variables.TextBoxFont = StringFunctions.StringToFont(uPref.GetUserPerferences("TextBoxFont", ""));
                Variables.LabelOtherForeColor = StringFunctions.StringToColor(uPref.GetUserPerferences("LabelOtherForecolor", StringFunctions.ColorToString(Color.White)));
                Variables.LabelOtherBackColor = StringFunctions.StringToColor(uPref.GetUserPerferences("LabelOtherBackColor", StringFunctions.ColorToString(Color.Navy)));
                Variables.btnForecolor = StringFunctions.StringToColor(uPref.GetUserPerferences("btnForecolor", StringFunctions.ColorToString(Color.Black)));
                Variables.btnBackcolor = StringFunctions.StringToColor(uPref.GetUserPerferences("btnBackColor", StringFunctions.ColorToString(Color.Gainsboro)));
                // Both booleans become false when absent or unreadable.
                Boolean.TryParse(uPref.GetUserPerferences("MainListAlternatingColors", "false"), out Variables.AlternateMainListBackcolorWithDefault);
                Boolean.TryParse(uPref.GetUserPerferences("UseDXSpotsListBackColorOnBandmap", "false"), out Variables.UseDXSpotsListBackColorOnBandmap);
            }
        }

        /// <summary>
        /// Upper-cases the reference. When it is longer than two characters it rebuilds it as the
        /// first two characters, a hyphen, and the rest padded to three digits: na1 gives NA-001
        /// and eu-5 gives EU-005. The length test comes before hyphens are removed, so na- becomes
        /// NA-000. Shorter strings are only upper-cased, and a null argument throws before the try.
        /// </summary>
        public static string FormatIOTA(string s)
        {
            s = s.ToUpper();
            try
            {
                if (s.Length > 2)
                {
                    s = s.Replace("-", "");
                    string s1 = s.Substring(0, 2);
                    string s2 = s.Substring(2);
                    // Pads on the left only up to three characters. A longer remainder such as
                    // 1234 is kept whole, giving XX-1234.
                    for (int i = s2.Length; i < 3; i++)
                    {
                        s2 = "0" + s2;
                    }
                    s = s1 + "-" + s2;
                }
            }
            catch
            {
            }
            return s;
        }

        /// <summary>
        /// Checks the in-memory log and the Cabrillo text before the file is written. A call whose
        /// second and third characters are both non-digits gives a caution, which only informs. An
        /// invalid received county, or a disallowed character on a QSO: line, gives a warning, and
        /// then the method returns false. Findings are shown in a modal text window. Any exception
        /// returns true.
        /// </summary>
        public static Boolean CheckLogEntriesBeforeWritingCabrillo(string CabFile, bool CheckCounties = false)
        {
            try
            {
                Boolean FoundCautions = false;
                Boolean FoundWarnings = false;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("\r\nA review of your Cabrillo file found the following cautions and / or warnings.  If only cautions are found, your Cabrillo log file will still be created, but we recommend review of these QSO lines.\r\n\r\nIf any warnings are found, they must first be corrected before submitting your log file.\r\n\r\nTo find and correct a record, you can either click Settings > List Previous so that it is checked, type a call in the call field and press space bar, or simply use the Find button at the top of the Recent Contacts list.  Then, to edit the record, click on the record and then click the Edit button that appears.\r\n\r\n");
                foreach (VariablesQSORecord r in QSOList.QSOlist)
                {
                    if (!CheckIf2ndOr3rdIsNumeric(r.fldCall))
                    {
                        sb.AppendLine("CAUTION:  Rec: " + r.fldPrimaryKey.ToString() + "  " + r.fldCall + "  Second or third call character is not numeric.\r\n");
                        FoundCautions = true;
                    }

                    // Only non-empty received counties are checked. CountyClass returns an empty
                    // string for a name or abbreviation it cannot match.
                    if (r.fldCountyR.Length > 0)
                    {
                        if (CountyClass.CheckIfValidCounty(r.fldCountyR).Length == 0)
                        {
                            sb.AppendLine("WARNING:  Rec: " + r.fldPrimaryKey.ToString() + "  " + r.fldCall + "  Invalid county received: " + r.fldCountyR + "\r\n");
                            FoundWarnings = true;
                        }
                    }
                }

                // Splits on line feeds only, so each line can keep a trailing carriage return.
                // CheckIfValidCabrilloCharacters accepts that character.
                foreach (string line in CabFile.Split('\n'))
                {
                    if (line.StartsWith("QSO:"))
                    {
                        // Only the text after the four-character QSO: tag is checked, because the
                        // tag's colon is not in the allowed set.
                        string SingleCharacter = CheckIfValidCabrilloCharacters(line.Substring(4));
                        if (SingleCharacter.Length > 0)
                        {
                            sb.AppendLine("WARNING:  Invalid character '" + SingleCharacter + "' on this QSO line:\r\n" + line + "\r\n");
                            FoundWarnings = true;
                        }
                    }
                }

                if (FoundCautions || FoundWarnings)
                {
                    if (FoundWarnings) sb.AppendLine("Please correct the warning errors and then try again.");
                    frmViewText f = new frmViewText(sb.ToString(), "Cautions and Warnings", false);
                    f.ShowDialog();
                }
                // True means no warnings were found; cautions alone still allow the Cabrillo file.
                return !FoundWarnings;
            }
            catch
            {
                return true;
            }
        }



        /// <summary>
        /// Returns the first character outside the allowed set, or an empty string when every
        /// character passes. Allowed are ASCII 43 to 57 (plus, comma, hyphen, period, slash and
        /// digits), A to Z, a to z, space, CR and LF. For example ' 14025 CW 599' passes entirely,
        /// while '14025 AB_' returns '_' (95).
        /// </summary>
        public static string CheckIfValidCabrilloCharacters(string s)
        {
            try
            {
                if (s.Length > 0)
                {
                    for (int i = 0; i < s.Length; i++)
                    {
                        int ASCII = StringFunctions.AsciiValueSingleCharacterString(s.Substring(i, 1));
                        // Each nested test excludes one allowed range. A character reaches the
                        // final test only when it is outside 43 to 57, A to Z and a to z, and it
                        // is returned unless it is hyphen, space, LF or CR.
                        if (ASCII <= 42 || ASCII >= 58)
                        {
                            if (ASCII <= 64 || ASCII >= 91)
                            {
                                if (ASCII <= 96 || ASCII >= 123)
                                {
                                    if (ASCII != 45 && ASCII != 32 && ASCII != 10 && ASCII != 13)
                                    {
                                        return s.Substring(i, 1);
                                    }
                                }
                            }
                        }
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The text is valid when CountryList finds an array index for it. On failure, if a label
        /// is given, a beep plays, the box takes focus and the label explains; with no label it
        /// returns false quietly. The text box must be supplied, because its Text is read first.
        /// </summary>
        public static bool CheckIfValidCountryNameForEntry(TextBox t=null, Label l=null)
        {
            if (CountryList.FindCountryArrayIndexNumber(t.Text) > -1)
            {
                return true;
            }
            else
            {
                if (l != null)
                {
                    SystemSounds.Beep.Play();
                    t.Focus();
                    l.Text = t.Text + " is an invalid country name.";
                }
                return false;
            }
            
        }

        /// <summary>
        /// Cuts the box's text to MaxLength characters in place (no cut when MaxLength is 0 or
        /// less). It then accepts the text only if it is non-empty, has no spaces and, once
        /// upper-cased, contains only A to Z. With MaxLength 10, Bartholomew becomes Bartholome and
        /// passes, Jo3 fails on the 3 and Ann Marie fails on the space. On failure an optional
        /// label explains, with a beep and focus.
        /// </summary>
        public static bool CheckIfValidFirstNameForEntry(int MaxLength=10, TextBox t=null, Label l=null)
        {
            if (MaxLength > 0)
            {
                if (t.TextLength > MaxLength)
                {
                    t.Text = t.Text.Substring(0, MaxLength);
                }
            }

            if (t.TextLength > 0)
            {
                if (!t.Text.Contains(" "))
                {
                    Boolean AnyOutOfBounds = false;
                    string s = t.Text.ToUpper();

                    for (int i = 0; i < s.Length; i++)
                    {
                        char c = s[i];
                        if (c < 65 || c > 90)
                        {
                            AnyOutOfBounds = true;
                            break;
                        }
                    }
                    if (!AnyOutOfBounds)
                    {
                        return true;
                    }
                }
            }
            if (l != null)
            {
                SystemSounds.Beep.Play();
                t.Focus();
                l.Text = t.Text + " is an invalid name.\r\nNames must not contain numbers, spaces or special characters.";
            }
            return false;
        }

        /// <summary>
        /// Appends the fixed band names in display order. SectionContactTotals reports per-band
        /// counts in this order and matches fldBand by exact string, so a record's band text must
        /// equal one of these entries. Because entries are appended, a second call would list every
        /// band twice.
        /// </summary>
        private static void CreateBandList()
        {
            BandList.Add("2190");
            BandList.Add("630");
            BandList.Add("160");
            BandList.Add("80");
            BandList.Add("60");
            BandList.Add("40");
            BandList.Add("30");
            BandList.Add("20");
            BandList.Add("17");
            BandList.Add("15");            
            BandList.Add("12");
            BandList.Add("10");
            BandList.Add("6");
            BandList.Add("2");
            BandList.Add("1.25");
            BandList.Add("70");
         
            BandList.Add("33");
            BandList.Add("23");
            BandList.Add("13");
            BandList.Add("9");
            BandList.Add("6cm");
            BandList.Add("3");
            BandList.Add("1.25cm");
            BandList.Add("6mm");
            BandList.Add("4mm");
            BandList.Add("2.5mm");
            BandList.Add("2mm");
            BandList.Add("1mm");
            BandList.Add(".5mm");
            BandList.Add("SAT");
            BandList.Add("OTH");
        }

        /// <summary>
        /// Rebuilds the recent-contacts view from QSOList, newest record first. Each row has the
        /// primary key as item text, then 64 columns in tblContacts order, with date and time
        /// merged into one MM/dd HH:mm column. t is the number of rows wanted; -1 means every
        /// record when listAll is set, else 20. If another listing is running, it only sets
        /// NeedToList and returns.
        /// </summary>
        public static void ListCallsInMainList(Form f, ListView l, int t)
        {
            
            try
            {
                if (ListingNow)
                {
                    NeedToList = true;
                    return;
                }
                ListingNow = true;
                NeedToList = false;
                // Sorting is switched off so rows keep the newest-first order in which they are
                // added.
                l.Sorting = SortOrder.None;

                // If t=-1 we list as before, i.e. Last 20 or all calls dependnting on settings form selection.
                // You can now optionally pass a value of t to always list that number of records.
                if (t == -1)
                {
                    if (listAll == true)
                    {
                        t = QSOList.QSOlist.Count;
                    }
                    else
                    {
                        t = 20;
                    }
                }
                
                // Slots 0 to 63 are filled for each row, in the same order InsertCallInMainList
                // adds its sub-items.
                string[] insertRow = new string[66];
                // Only the clear runs under the list lock; the loop below reads QSOList without
                // holding it.
                lock (QSOList.QSOlist)
                {
                    FormFunctions.SetClearListView(f, l);
                }
                FormFunctions.SetUDBeginEndListView(f, l, true);
                
                int counter = 0;

                // The current mode's CW, PH or DIG group, computed once for the band filter.
                string CWPhDig = RigInterface.PH_CWorDig(Variables.currentMode);
                for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
                {
                    // With ListCurrentBandOnly set, a record is shown only when its band equals
                    // the current band and its contest mode equals the current mode's group. Both
                    // must match.
                    if (ListCurrentBandOnly == false ||
                            (ListCurrentBandOnly == true && QSOList.QSOlist[i].fldBand == Variables.currentBand && QSOList.QSOlist[i].fldModeContest == CWPhDig))
                    {

                        insertRow[0] = QSOList.QSOlist[i].fldAge;
                        insertRow[1] = QSOList.QSOlist[i].fldARCI;
                        insertRow[2] = QSOList.QSOlist[i].fldBand;
                        insertRow[3] = QSOList.QSOlist[i].fldCall;
                        insertRow[4] = QSOList.QSOlist[i].fldCategory;
                        insertRow[5] = QSOList.QSOlist[i].fldCheck;
                        insertRow[6] = QSOList.QSOlist[i].fldClass;
                        insertRow[7] = QSOList.QSOlist[i].fldComments;
                        insertRow[8] = QSOList.QSOlist[i].fldComputerName;
                        insertRow[9] = QSOList.QSOlist[i].fldContestID;
                        insertRow[10] = QSOList.QSOlist[i].fldContinent;
                        insertRow[11] = QSOList.QSOlist[i].fldCountryDXCC;
                        insertRow[12] = QSOList.QSOlist[i].fldCountryWorked;
                        insertRow[13] = QSOList.QSOlist[i].fldCountyR;
                        insertRow[14] = QSOList.QSOlist[i].fldCountyS;
                        insertRow[15] = QSOList.QSOlist[i].fldCQZone;



                        // The initial date is always replaced by TryParse's out value. A parsed
                        // time gives HH:mm and a parsed date gives MM/dd, joined by two spaces;
                        // either part is empty when its text cannot be parsed.
                        DateTime dt = Convert.ToDateTime("1099/01/01");
                        bool IsTime=DateTime.TryParse(QSOList.QSOlist[i].fldTimeOnStr,out dt);
                        string Time="";
                        if (IsTime)
                        {

                            Time= dt.ToString("HH:mm");
                        }
                     
                        string Date="";
                        if (DateTime.TryParse(QSOList.QSOlist[i].fldDateStr, out dt))
                        {
                           
                             Date =dt.ToString("MM/dd");
                             
                            
                        }
                        insertRow[16] = Date + "  " + Time;

                        insertRow[17] = QSOList.QSOlist[i].fldFists;
                        // The list shows five decimals through FormatFrequencyString, while the
                        // record keeps the frequency text as entered.
                        insertRow[18] = FormatFrequencyString(QSOList.QSOlist[i].fldFrequency);
                        insertRow[19] = QSOList.QSOlist[i].fldFuture1;
                        insertRow[20] = QSOList.QSOlist[i].fldFuture2;
                        insertRow[21] = QSOList.QSOlist[i].fldGridR;
                        insertRow[22] = QSOList.QSOlist[i].fldGridS;
                        insertRow[23] = QSOList.QSOlist[i].fldIARUZone;
                        insertRow[24] = QSOList.QSOlist[i].fldInitials;
                        insertRow[25] = QSOList.QSOlist[i].fldIOTA;
                        insertRow[26] = QSOList.QSOlist[i].fldITUZone;
                        insertRow[27] = QSOList.QSOlist[i].fldLightHouse;
                        insertRow[28] = QSOList.QSOlist[i].fldMode;
                        insertRow[29] = QSOList.QSOlist[i].fldModeContest;
                        insertRow[30] = QSOList.QSOlist[i].fldNameR;
                        insertRow[31] = QSOList.QSOlist[i].fldNameS;
                        insertRow[32] = QSOList.QSOlist[i].fldOperator;
                        insertRow[33] = QSOList.QSOlist[i].fldOther1;
                        insertRow[34] = QSOList.QSOlist[i].fldOther2;
                        insertRow[35] = QSOList.QSOlist[i].fldOther3;
                        insertRow[36] = QSOList.QSOlist[i].fldOther4;
                        insertRow[37] = QSOList.QSOlist[i].fldOther5;
                        insertRow[38] = QSOList.QSOlist[i].fldOther6;
                        insertRow[39] = QSOList.QSOlist[i].fldOther7;
                        insertRow[40] = QSOList.QSOlist[i].fldOther8;
                        insertRow[41] = QSOList.QSOlist[i].fldPoints.ToString();
                        insertRow[42] = QSOList.QSOlist[i].fldPower;
                        insertRow[43] = QSOList.QSOlist[i].fldPrecedence;
                        insertRow[44] = QSOList.QSOlist[i].fldPrefix;
                        insertRow[45] = QSOList.QSOlist[i].fldPropMode;
                        insertRow[46] = QSOList.QSOlist[i].fldQSLConfByR;
                        insertRow[47] = QSOList.QSOlist[i].fldQSLConfByS;
                        insertRow[48] = QSOList.QSOlist[i].fldQSLR;
                        insertRow[49] = QSOList.QSOlist[i].fldQSLS;
                        insertRow[50] = QSOList.QSOlist[i].fldQTHGroup;
                        insertRow[51] = QSOList.QSOlist[i].fldRstR;
                        insertRow[52] = QSOList.QSOlist[i].fldRstS;
                        insertRow[53] = QSOList.QSOlist[i].fldSatName;
                        insertRow[54] = QSOList.QSOlist[i].fldSection;
                        insertRow[55] = QSOList.QSOlist[i].fldSerialNoR;
                        insertRow[56] = QSOList.QSOlist[i].fldSerialNoS;
                        insertRow[57] = QSOList.QSOlist[i].fldSPC;
                        insertRow[58] = QSOList.QSOlist[i].fldSPCNum;
                        insertRow[59] = QSOList.QSOlist[i].fldState;
                        insertRow[60] = QSOList.QSOlist[i].fldStation;
                        insertRow[61] = QSOList.QSOlist[i].fldTenTen;
                        insertRow[62] = QSOList.QSOlist[i].fldTimeOffStr;
                        insertRow[63] = QSOList.QSOlist[i].fldTransmitterID;
                        FormFunctions.SetAddTextListViewItem(f, l, Convert.ToString(QSOList.QSOlist[i].fldPrimaryKey), insertRow);
                        counter++;
                        // Stops once t rows have been added. The alternating colors and the
                        // end-update call run here because the shared exit below is skipped.
                        if (counter >= t)
                        {
                            ColorListForAlternatingBackcolor(l);
                            FormFunctions.SetUDBeginEndListView(f, l, false);
                            ListingNow = false;
                            return;
                        }
                    }
                }
                ColorListForAlternatingBackcolor(l);
                FormFunctions.SetUDBeginEndListView(f, l, false);
                ListingNow = false;
            }
            catch
            {
                // Clearing the flag on error lets later listings run.
                ListingNow = false;
            }
        }

        /// <summary>
        /// Shows every record of QSOListTemp, filled by RetrieveTempRecordsQuery, newest first. It
        /// uses the main list's column layout but the ListviewManager helpers instead of the form
        /// helpers. When ListingNow is already set it returns without setting NeedToList, so a
        /// skipped temp listing is not marked as pending.
        /// </summary>
        public static void ListCallsInTempList(ListView l, int t)
        {
            try
            {
                if (ListingNow)
                {
                    return;
                }
                ListingNow = true;
                l.Sorting = SortOrder.None;
                string[] insertRow = new string[66];
                lock (QSOListTemp.QSOlistTemp)
                {
                    ListviewManager.ClearItems(l);
                }
                int counter = 0;

                for (int i = QSOListTemp.QSOlistTemp.Count - 1; i > -1; i--)
                {
                    insertRow[0] = QSOListTemp.QSOlistTemp[i].fldAge;
                    insertRow[1] = QSOListTemp.QSOlistTemp[i].fldARCI;
                    insertRow[2] = QSOListTemp.QSOlistTemp[i].fldBand;
                    insertRow[3] = QSOListTemp.QSOlistTemp[i].fldCall;
                    insertRow[4] = QSOListTemp.QSOlistTemp[i].fldCategory;
                    insertRow[5] = QSOListTemp.QSOlistTemp[i].fldCheck;
                    insertRow[6] = QSOListTemp.QSOlistTemp[i].fldClass;
                    insertRow[7] = QSOListTemp.QSOlistTemp[i].fldComments;
                    insertRow[8] = QSOListTemp.QSOlistTemp[i].fldComputerName;
                    insertRow[9] = QSOListTemp.QSOlistTemp[i].fldContestID;
                    insertRow[10] = QSOListTemp.QSOlistTemp[i].fldContinent;
                    insertRow[11] = QSOListTemp.QSOlistTemp[i].fldCountryDXCC;
                    insertRow[12] = QSOListTemp.QSOlistTemp[i].fldCountryWorked;
                    insertRow[13] = QSOListTemp.QSOlistTemp[i].fldCountyR;
                    insertRow[14] = QSOListTemp.QSOlistTemp[i].fldCountyS;
                    insertRow[15] = QSOListTemp.QSOlistTemp[i].fldCQZone;

                    DateTime dt = Convert.ToDateTime("1099/01/01");
                    bool IsTime = DateTime.TryParse(QSOListTemp.QSOlistTemp[i].fldTimeOnStr, out dt);
                    string Time = "";
                    if (IsTime)
                    {

                        Time = dt.ToString("HH:mm");
                    }

                    string Date = "";
                    if (DateTime.TryParse(QSOListTemp.QSOlistTemp[i].fldDateStr, out dt))
                    {
                        Date = dt.ToString("MM/dd");
                    }
                    insertRow[16] = Date + "  " + Time;

                    insertRow[17] = QSOListTemp.QSOlistTemp[i].fldFists;
                    insertRow[18] = FormatFrequencyString(QSOListTemp.QSOlistTemp[i].fldFrequency);
                    insertRow[19] = QSOListTemp.QSOlistTemp[i].fldFuture1;
                    insertRow[20] = QSOListTemp.QSOlistTemp[i].fldFuture2;
                    insertRow[21] = QSOListTemp.QSOlistTemp[i].fldGridR;
                    insertRow[22] = QSOListTemp.QSOlistTemp[i].fldGridS;
                    insertRow[23] = QSOListTemp.QSOlistTemp[i].fldIARUZone;
                    insertRow[24] = QSOListTemp.QSOlistTemp[i].fldInitials;
                    insertRow[25] = QSOListTemp.QSOlistTemp[i].fldIOTA;
                    insertRow[26] = QSOListTemp.QSOlistTemp[i].fldITUZone;
                    insertRow[27] = QSOListTemp.QSOlistTemp[i].fldLightHouse;
                    insertRow[28] = QSOListTemp.QSOlistTemp[i].fldMode;
                    insertRow[29] = QSOListTemp.QSOlistTemp[i].fldModeContest;
                    insertRow[30] = QSOListTemp.QSOlistTemp[i].fldNameR;
                    insertRow[31] = QSOListTemp.QSOlistTemp[i].fldNameS;
                    insertRow[32] = QSOListTemp.QSOlistTemp[i].fldOperator;
                    insertRow[33] = QSOListTemp.QSOlistTemp[i].fldOther1;
                    insertRow[34] = QSOListTemp.QSOlistTemp[i].fldOther2;
                    insertRow[35] = QSOListTemp.QSOlistTemp[i].fldOther3;
                    insertRow[36] = QSOListTemp.QSOlistTemp[i].fldOther4;
                    insertRow[37] = QSOListTemp.QSOlistTemp[i].fldOther5;
                    insertRow[38] = QSOListTemp.QSOlistTemp[i].fldOther6;
                    insertRow[39] = QSOListTemp.QSOlistTemp[i].fldOther7;
                    insertRow[40] = QSOListTemp.QSOlistTemp[i].fldOther8;
                    insertRow[41] = QSOListTemp.QSOlistTemp[i].fldPoints.ToString();
                    insertRow[42] = QSOListTemp.QSOlistTemp[i].fldPower;
                    insertRow[43] = QSOListTemp.QSOlistTemp[i].fldPrecedence;
                    insertRow[44] = QSOListTemp.QSOlistTemp[i].fldPrefix;
                    insertRow[45] = QSOListTemp.QSOlistTemp[i].fldPropMode;
                    insertRow[46] = QSOListTemp.QSOlistTemp[i].fldQSLConfByR;
                    insertRow[47] = QSOListTemp.QSOlistTemp[i].fldQSLConfByS;
                    insertRow[48] = QSOListTemp.QSOlistTemp[i].fldQSLR;
                    insertRow[49] = QSOListTemp.QSOlistTemp[i].fldQSLS;
                    insertRow[50] = QSOListTemp.QSOlistTemp[i].fldQTHGroup;
                    insertRow[51] = QSOListTemp.QSOlistTemp[i].fldRstR;
                    insertRow[52] = QSOListTemp.QSOlistTemp[i].fldRstS;
                    insertRow[53] = QSOListTemp.QSOlistTemp[i].fldSatName;
                    insertRow[54] = QSOListTemp.QSOlistTemp[i].fldSection;
                    insertRow[55] = QSOListTemp.QSOlistTemp[i].fldSerialNoR;
                    insertRow[56] = QSOListTemp.QSOlistTemp[i].fldSerialNoS;
                    insertRow[57] = QSOListTemp.QSOlistTemp[i].fldSPC;
                    insertRow[58] = QSOListTemp.QSOlistTemp[i].fldSPCNum;
                    insertRow[59] = QSOListTemp.QSOlistTemp[i].fldState;
                    insertRow[60] = QSOListTemp.QSOlistTemp[i].fldStation;
                    insertRow[61] = QSOListTemp.QSOlistTemp[i].fldTenTen;
                    insertRow[62] = QSOListTemp.QSOlistTemp[i].fldTimeOffStr;

                    insertRow[63] = QSOListTemp.QSOlistTemp[i].fldTransmitterID;
                    ListviewManager.AddItem(l, Convert.ToString(QSOListTemp.QSOlistTemp[i].fldPrimaryKey), insertRow);
                    counter++;
                }
                ListingNow = false;
                ColorListForAlternatingBackcolor(l);
            }
            catch
            {
                ListingNow = false;
            }
        }

        /// <summary>
        /// Refills the DX spots view from DXSpotsList, newest spot first, up to t rows (20 when t
        /// is -1). The spot's UTC time as HH:mm:ss is the item text. Seven columns follow: call,
        /// frequency, QTH, status, 'de: ' plus spotter and comments, prefix, and a second time
        /// field. Continent, bearing and distance are added only by InsertCallInDXList.
        /// </summary>
        public static void ListCallsinDXList(Form f, ListView l, int t)
        {
            if (t == -1)
            {
                t = 20;
            }
            string insertDateTime;
            string[] insertRow = new string[10];

            lock (DXSpotsList.DXSpotslist)
            {
                FormFunctions.SetClearListView(f, l);
            }

            int counter = 0;

            for (int i = DXSpotsList.DXSpotslist.Count - 1; i > -1; i--)
            {
                insertDateTime = DXSpotsList.DXSpotslist[i].dxDateTimeUTC.ToString("HH:mm:ss");
                insertRow[0] = DXSpotsList.DXSpotslist[i].dxCall;
                insertRow[1] = DXSpotsList.DXSpotslist[i].dxFrequency;
                insertRow[2] = DXSpotsList.DXSpotslist[i].dxQTH;
                insertRow[3] = DXSpotsList.DXSpotslist[i].dxStatus;
                insertRow[4] = "de: " + DXSpotsList.DXSpotslist[i].dxFrom + " " + DXSpotsList.DXSpotslist[i].dxComments;
                insertRow[5] = DXSpotsList.DXSpotslist[i].dxPrefix;
                insertRow[6] = DXSpotsList.DXSpotslist[i].dxDateTime2;
                FormFunctions.SetAddTextListViewItem(f, l, insertDateTime, insertRow);
                counter++;
                if (counter >= t)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Adds one just-logged record at the top of the main list without rebuilding it. The item
        /// text is the primary key, and the sub-items follow the same order as
        /// ListCallsInMainList's row array. Under TCP network logging with the current-band filter
        /// on, a record from another band is skipped; only the band is compared here, not the mode.
        /// Without listAll, the list is cut back to 20 rows.
        /// </summary>
        public static void InsertCallInMainList(Form f, ListView l, int t, VariablesQSORecord qso)
        {
            // Insert only relevant stations if List Only Current Band is checked.
            if (NetworkLogging.TCPNetworkLogging == true && ListCurrentBandOnly == true)
            {
                if (qso.fldBand != Variables.currentBand)
                {
                    return;
                }
            }

            ListViewItem LviewItem;

            // The begin-update is closed on both exits below, the early return and the normal end.
            FormFunctions.SetUDBeginEndListView(f, l, true);
            l.Sorting = SortOrder.None;

            LviewItem = new ListViewItem(Convert.ToString(qso.fldPrimaryKey));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldAge));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldARCI));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldBand));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCall));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCategory));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCheck));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldClass));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldComments));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldComputerName));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldContestID));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldContinent));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCountryDXCC));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCountryWorked));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCountyR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCountyS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldCQZone));

            // Same date and time merge as in the full listing: MM/dd, two spaces, HH:mm, with
            // either part empty if it cannot be parsed.
            DateTime dt = Convert.ToDateTime("1099/01/01");
            bool IsTime = DateTime.TryParse(qso.fldTimeOnStr, out dt);
            string Time = "";
            if (IsTime)
            {

                Time = dt.ToString("HH:mm");
            }

            string Date = "";
            if (DateTime.TryParse(qso.fldDateStr, out dt))
            {
                Date = dt.ToString("MM/dd");
            }

            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, Date + "  " + Time));


            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldFists));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, FormatFrequencyString(qso.fldFrequency)));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldFuture1));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldFuture2));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldGridR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldGridS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldIARUZone));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldInitials));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldIOTA));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldITUZone));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldLightHouse));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldMode));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldModeContest));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldNameR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldNameS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOperator));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther1));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther2));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther3));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther4));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther5));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther6));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther7));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldOther8));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldPoints.ToString()));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldPower));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldPrecedence));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldPrefix));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldPropMode));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldQSLConfByR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldQSLConfByS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldQSLR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldQSLS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldQTHGroup));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldRstR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldRstS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSatName));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSection));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSerialNoR));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSerialNoS));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSPC));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldSPCNum));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldState));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldStation));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldTenTen));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldTimeOffStr));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, qso.fldTransmitterID));
            
            
            // Don't add new calls while the main list is in the process of being populated.
            if (ListingNow)
            {
                // A full listing is under way. The row is not inserted, NeedToList marks the list
                // as stale, and the begin-update started above is closed before returning.
                NeedToList = true;
                FormFunctions.SetUDBeginEndListView(f, l, false);
                return;
            }
            FormFunctions.SetInsertAddTextListViewItem(f, l, LviewItem, 0);
            if (!listAll)
            {
                // Only the bottom row is removed, which keeps a 20-row list at 20 after a single
                // insert.
                if (l.Items.Count > 20)
                {
                    FormFunctions.SetRemoveTextListViewItem(f, l, l.Items.Count - 1);
                }
            }
            ColorListForAlternatingBackcolor(l);       
            FormFunctions.SetUDBeginEndListView(f, l, false);
        }

        /// <summary>
        /// Builds a list item from the newest DXSpotsList entry; index is only the insert position
        /// in the view. Columns are UTC time, call, frequency, QTH, status, spotter with comments,
        /// prefix, second time, continent, bearing and distance. The spots list must hold at least
        /// one entry, or the indexing throws.
        /// </summary>
        public static void InsertCallInDXList(Form f, ListView l, int index)
        {
            ListViewItem LviewItem;
            LviewItem = new ListViewItem(DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxDateTimeUTC.ToString("HH:mm:ss"));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxCall));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxFrequency));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxQTH));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxStatus));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, "de: " + DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxFrom + " " + DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxComments));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxPrefix));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxDateTime2));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxContinent));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxBearing));
            LviewItem.SubItems.Add(new ListViewItem.ListViewSubItem(LviewItem, DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxDistance));

            // A status longer than four characters that starts with NEED, in any case, draws the
            // status cell (sub-item 4) in bold red. UseItemStyleForSubItems must be false for the
            // cell's own style to show. A status of exactly NEED stays plain because of the strict
            // length test.
            if (DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxStatus.Length > 4)
            {
                if (DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxStatus.Substring(0, 4).ToUpper() == "NEED")
                {
                    LviewItem.UseItemStyleForSubItems = false;
                    LviewItem.SubItems[4].Font = new Font(l.Font.Name, l.Font.Size, FontStyle.Bold);
                    LviewItem.SubItems[4].ForeColor = Color.Red;
                }
            }

            // While spot scrolling is paused, neither the list view nor the event subscribers see
            // the spot, but it is still plotted on the world map below.
            if (!DXFiltering.PauseDXSpotsScrolling)
            {
                FormFunctions.SetInsertAddTextListViewItem(f, l, LviewItem, index);
                OnSpotForLargeList(LviewItem);
            }
            MiscellaneousFunctions.PlotDXSpotsOnWorldMap(DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxCall,
                    DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxQTH,
                    DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxPrefix,
                    DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxFrequency, "", "",
                    DXSpotsList.DXSpotslist[DXSpotsList.DXSpotslist.Count - 1].dxStatus);
        }
                
        /// <summary>
        /// When alternating is on and the two back colors differ, paints rows 0, 2, 4 and so on
        /// with the alternating color and rows 1, 3, 5 and so on with the normal back color, all
        /// with the main fore color. Errors are shown in a message box instead of being thrown.
        /// </summary>
        public static void ColorListForAlternatingBackcolor(ListView l)
        {
            try
            {
                if (Variables.AlternateMainListBackcolorWithDefault)
                {
                    if (Variables.MainListBackcolor != Variables.MainListAlternatingBackcolor)
                    {
                        for (int i = 0; i < l.Items.Count;i += 2)
                        {
                            FormFunctions.SetChangeColorListViewRow(N3FJPTCP.f1, l, Variables.MainListForecolor, Variables.MainListAlternatingBackcolor, i);
                            // Guards the odd row: with 5 rows, row 4 is painted but no row 5 is
                            // attempted.
                            if (i + 2 <= l.Items.Count)
                            {
                                FormFunctions.SetChangeColorListViewRow(N3FJPTCP.f1, l, Variables.MainListForecolor, Variables.MainListBackcolor, i + 1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Alternating Colors");
            }
        }

        /// <summary>
        /// Rewrites the log file from memory. CreateNewAccessDatabase deletes and recreates
        /// userPathFile, every QSOList record is inserted through the persistent connection
        /// (StayOpen 1), and the connection is closed at the end. fldPrimaryKey is not inserted, so
        /// the counter column assigns the keys rather than copying them from memory.
        /// </summary>
        public static void SaveCompleteQSOList()
        {
            // Save the complete list to a new file.
            CreateNewAccessDatabase(userPathFile);
            foreach (VariablesQSORecord r in QSOList.QSOlist)
            {
                AddRecord(r, 1);
            }
            AccessDatabaseManager.CloseMDBConnection();
            return;
        }

        /// <summary>
        /// Returns the frequency with five decimals using the N5 format, which also adds the
        /// current culture's group separator. '14.213' gives 14.21300, and '1836.5' gives
        /// 1,836.50000 under comma grouping. Text that does not parse, or parses to zero or less,
        /// is returned unchanged.
        /// </summary>
        public static string FormatFrequencyString(string qfreq)
        {
            string f = qfreq;
            double d = 0.0;
            double.TryParse(qfreq, out d);
            if (d > 0.0)
            {
                f = d.ToString("N5"); // i.e. 14.21300 <-5 decimal places all trailing zeroes
            }
            return f;
        }

        /// <summary>
        /// Inserts one contact into tblContacts with a SQL string built from every field. Each text
        /// value goes through SNSQC, which trims it and doubles single quotes so a value like
        /// O'Neil stays inside its quotes. fldPoints is written as quoted text from ToString.
        /// StayOpen 0 opens the file, writes and closes it; 1 uses the persistent connection; any
        /// other value writes nothing and reports failure.
        /// </summary>
        public static void AddRecord(VariablesQSORecord qso, byte StayOpen)
        {
            string cmd = "insert into tblContacts" +
                  " (fldAge, fldARCI, fldBand, fldCall, fldCategory, fldCheck, fldClass, fldComments, fldComputerName, fldContestID, fldContinent, fldCountryDXCC, fldCountryWorked," +
                  "fldCountyR, fldCountyS, fldCQZone, fldDateStr, fldFists, fldFrequency, fldFuture1, fldFuture2, fldGridR, fldGridS, fldIARUZone, fldInitials," +
                  "fldIOTA, fldITUZone, fldLightHouse, fldMode, fldModeContest, fldNameR, fldNameS, fldOperator, fldOther1, fldOther2, fldOther3, fldOther4, " +
                  " fldOther5, fldOther6, fldOther7, fldOther8, fldPoints, fldPower, fldPrecedence,fldPrefix, fldPropMode, fldQSLConfByR, fldQSLConfByS, fldQSLR, fldQSLS, fldQTHGroup, fldRstR, fldRstS, " +
                  "fldSatName, fldSection, fldSerialNoR, fldSerialNoS, fldSPC, fldSPCNum,fldState, fldStation, fldTenTen, fldTimeOffStr, fldTimeOnStr, fldTransmitterID)" +
                  "VALUES ('" + 
                  SNSQC(qso.fldAge) + "' , '" +
                  SNSQC(qso.fldARCI) + "' , '" +
                  SNSQC(qso.fldBand) + "' , '" +
                  SNSQC(qso.fldCall) + "' , '" +
                  SNSQC(qso.fldCategory) + "' , '" +
                  SNSQC(qso.fldCheck) + "' , '" +
                  SNSQC(qso.fldClass) + "' , '" +
                  SNSQC(qso.fldComments) + "' , '" +
                  SNSQC(qso.fldComputerName) + "' , '" +
                  SNSQC(qso.fldContestID) + "' , '" +
                  SNSQC(qso.fldContinent) + "' , '" +
                  SNSQC(qso.fldCountryDXCC) + "' , '" +
                  SNSQC(qso.fldCountryWorked) + "' , '" +
                  SNSQC(qso.fldCountyR) + "' , '" +
                  SNSQC(qso.fldCountyS) + "' , '" +
                  SNSQC(qso.fldCQZone) + "' , '" +
                  SNSQC(qso.fldDateStr) + "' , '" +
                  SNSQC(qso.fldFists) + "' , '" +
                  SNSQC(qso.fldFrequency) + "' , '" +
                  SNSQC(qso.fldFuture1) + "' , '" +
                  SNSQC(qso.fldFuture2) + "' , '" +
                  SNSQC(qso.fldGridR) + "' , '" +
                  SNSQC(qso.fldGridS) + "' , '" +
                  SNSQC(qso.fldIARUZone) + "' , '" +
                  SNSQC(qso.fldInitials) + "' , '" +
                  SNSQC(qso.fldIOTA) + "' , '" +
                  SNSQC(qso.fldITUZone) + "' , '" +
                  SNSQC(qso.fldLightHouse) + "' , '" +
                  SNSQC(qso.fldMode) + "' , '" +
                  SNSQC(qso.fldModeContest) + "' , '" +
                  SNSQC(qso.fldNameR) + "' , '" +
                  SNSQC(qso.fldNameS) + "' , '" +
                  SNSQC(qso.fldOperator) + "' , '" +
                  SNSQC(qso.fldOther1) + "' , '" +
                  SNSQC(qso.fldOther2) + "' , '" +
                  SNSQC(qso.fldOther3) + "' , '" +
                  SNSQC(qso.fldOther4) + "' , '" +
                  SNSQC(qso.fldOther5) + "' , '" +
                  SNSQC(qso.fldOther6) + "' , '" +
                  SNSQC(qso.fldOther7) + "' , '" +
                  SNSQC(qso.fldOther8) + "' , '" +
                  qso.fldPoints.ToString() + "' , '" +
                  SNSQC(qso.fldPower) + "' , '" +
                  SNSQC(qso.fldPrecedence) + "' , '" +

                  SNSQC(qso.fldPrefix) + "' , '" +
                  SNSQC(qso.fldPropMode) + "' , '" +
                  SNSQC(qso.fldQSLConfByR) + "' , '" +
                  SNSQC(qso.fldQSLConfByS) + "' , '" +
                  SNSQC(qso.fldQSLR) + "' , '" +
                  SNSQC(qso.fldQSLS) + "' , '" +
                  SNSQC(qso.fldQTHGroup) + "' , '" +
                  SNSQC(qso.fldRstR) + "' , '" +
                  SNSQC(qso.fldRstS) + "' , '" +
                  SNSQC(qso.fldSatName) + "' , '" +
                  SNSQC(qso.fldSection) + "' , '" +
                  SNSQC(qso.fldSerialNoR) + "' , '" +
                  SNSQC(qso.fldSerialNoS) + "' , '" +
                  SNSQC(qso.fldSPC) + "' , '" +
                  SNSQC(qso.fldSPCNum) + "' , '" +
                  SNSQC(qso.fldState) + "' , '" +
                  SNSQC(qso.fldStation) + "' , '" +
                  SNSQC(qso.fldTenTen) + "' , '" +
                  SNSQC(qso.fldTimeOffStr) + "' , '" +
                  SNSQC(qso.fldTimeOnStr) + "' , '" +
                  SNSQC(qso.fldTransmitterID) + "')";

            // SpinLock keeps this write from overlapping the reloads in OpenLogFile and
            // UpdateLogFile and any other AddRecord call.
            lock (SpinLock)
            {
                try
                {
                    Boolean WriteSuccessful = false;

                    // If StayOpen=1, we use the stayed open collection else 
                    // open, write and close.
                    if (StayOpen == 0)
                    {
                        // Writes to userPathFile, the log currently in use, rather than to a path
                        // passed in.
                        WriteSuccessful = AccessDatabaseManager.SendSQLCommandResetCounter(userPathFile, cmd);
                    }                 
                    if (StayOpen == 1)
                    {
                        WriteSuccessful = AccessDatabaseManager.SendSQLCommandStayOpen(cmd);
                    }                    

                    if (WriteSuccessful)
                    {
                        // A successful write flags the backup as due. A failed write is reported
                        // with the call sign and is not retried.
                        Backup.needToBackup = true;
                    }
                    else
                    {
                        MessageBox.Show("Unable to save the last entry!  I couldn't connect to database.\r\n\r\n" + userPathFile + "\r\n\r\nError on Callsign record " + qso.fldCall, "Unable to connect to the database.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n\r\nI couldn't connect to the database to save this QSO.\r\n\r\nError on Callsign record "+qso.fldCall, "Unableto add record!", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                }
            }
        }
     
        /// <summary>
        /// Overwrites every column of the row whose fldPrimaryKey equals qPrimaryKey in the file at
        /// qFilePath, quoting values the same way as AddRecord. QSOList is not changed here.
        /// Afterwards WriteEditDeleteFile stamps the .edf companion so other machines sharing the
        /// file see an edit, and the worker's index is rebuilt.
        /// </summary>
        public static void EditExistingRecord(string qFilePath, VariablesQSORecord qso, int qPrimaryKey)
        {
            string cmd = "update tblcontacts set " +
                "fldAge='" + SNSQC(qso.fldAge) + "', " +
                "fldARCI='" + SNSQC(qso.fldARCI) + "', " +
                "fldBand='" + SNSQC(qso.fldBand) + "', " +
                "fldCall='" + SNSQC(qso.fldCall) + "', " +
                "fldCategory='" + SNSQC(qso.fldCategory) + "', " +
                "fldCheck='" + SNSQC(qso.fldCheck) + "', " +
                "fldClass='" + SNSQC(qso.fldClass) + "', " +
                "fldComments='" + SNSQC(qso.fldComments) + "', " +
                "fldComputerName='" + SNSQC(qso.fldComputerName) + "', " +
                "fldContestID='" + SNSQC(qso.fldContestID) + "', " +
                "fldContinent='" + SNSQC(qso.fldContinent) + "', " +
                "fldCountryDXCC='" + SNSQC(qso.fldCountryDXCC) + "', " +
                "fldCountryWorked='" + SNSQC(qso.fldCountryWorked) + "', " +
                "fldCountyR='" + SNSQC(qso.fldCountyR) + "', " +
                "fldCountyS='" + SNSQC(qso.fldCountyS) + "', " +
                "fldCQZone='" + SNSQC(qso.fldCQZone) + "', " +
                "fldDateStr='" + SNSQC(qso.fldDateStr) + "', " +
                "fldFists='" + SNSQC(qso.fldFists) + "', " +
                "fldFrequency='" + SNSQC(qso.fldFrequency) + "', " +
                "fldFuture1='" + SNSQC(qso.fldFuture1) + "', " +
                "fldFuture2='" + SNSQC(qso.fldFuture2) + "', " +
                "fldGridR='" + SNSQC(qso.fldGridR) + "', " +
                "fldGridS='" + SNSQC(qso.fldGridS) + "', " +
                "fldIARUZone='" + SNSQC(qso.fldIARUZone) + "', " +
                "fldInitials='" + SNSQC(qso.fldInitials) + "', " +
                "fldIOTA='" + SNSQC(qso.fldIOTA) + "', " +
                "fldITUZone='" + SNSQC(qso.fldITUZone) + "', " +
                "fldLightHouse='" + SNSQC(qso.fldLightHouse) + "', " +
                "fldMode='" + SNSQC(qso.fldMode) + "', " +
                "fldModeContest='" + SNSQC(qso.fldModeContest) + "', " +
                "fldNameR='" + SNSQC(qso.fldNameR) + "', " +
                "fldNameS='" + SNSQC(qso.fldNameS) + "', " +
                "fldOperator='" + SNSQC(qso.fldOperator) + "', " +
                "fldOther1='" + SNSQC(qso.fldOther1) + "', " +
                "fldOther2='" + SNSQC(qso.fldOther2) + "', " +
                "fldOther3='" + SNSQC(qso.fldOther3) + "', " +
                "fldOther4='" + SNSQC(qso.fldOther4) + "', " +
                "fldOther5='" + SNSQC(qso.fldOther5) + "', " +
                "fldOther6='" + SNSQC(qso.fldOther6) + "', " +
                "fldOther7='" + SNSQC(qso.fldOther7) + "', " +
                "fldOther8='" + SNSQC(qso.fldOther8) + "', " +
                "fldPoints='" + qso.fldPoints.ToString() + "', " +
                "fldPower='" + SNSQC(qso.fldPower) + "', " +
                "fldPrecedence='" + SNSQC(qso.fldPrecedence) + "', " +
                "fldPrefix='" + SNSQC(qso.fldPrefix) + "', " +
                "fldPropMode='" + SNSQC(qso.fldPropMode) + "', " +
                "fldQSLConfByR='" + SNSQC(qso.fldQSLConfByR) + "', " +
                "fldQSLConfByS='" + SNSQC(qso.fldQSLConfByS) + "', " +
                "fldQSLR='" + SNSQC(qso.fldQSLR) + "', " +
                "fldQSLS='" + SNSQC(qso.fldQSLS) + "', " +
                "fldQTHGroup='" + SNSQC(qso.fldQTHGroup) + "', " +
                "fldRstR='" + SNSQC(qso.fldRstR) + "', " +
                "fldRstS='" + SNSQC(qso.fldRstS) + "', " +
                "fldSatName='" + SNSQC(qso.fldSatName) + "', " +
                "fldSection='" + SNSQC(qso.fldSection) + "', " +
                "fldSerialNoR='" + SNSQC(qso.fldSerialNoR) + "', " +
                "fldSerialNoS='" + SNSQC(qso.fldSerialNoS) + "', " +
                "fldSPC='" + SNSQC(qso.fldSPC) + "', " +
                "fldSPCNum='" + SNSQC(qso.fldSPCNum) + "', " +
                "fldState='" + SNSQC(qso.fldState) + "', " +
                "fldStation='" + SNSQC(qso.fldStation) + "', " +
                "fldTenTen='" + SNSQC(qso.fldTenTen) + "', " +
                "fldTimeOffStr='" + SNSQC(qso.fldTimeOffStr) + "', " +
                "fldTimeOnStr='" + SNSQC(qso.fldTimeOnStr) + "', " +
                "fldTransmitterID='" + SNSQC(qso.fldTransmitterID) + "' " +
                "where fldPrimaryKey=" + qPrimaryKey.ToString();

                AccessDatabaseManager.SendSQLCommandResetCounter(qFilePath, cmd);

                // Passing false records the new .edf time locally and sends the edit/delete notice
                // over the network.
                WriteEditDeleteFile(qFilePath, false);

                WSJTWorker.Reindex();
                return;
        }
             
        /// <summary>
        /// Zeroes the counters, points and deducted points, then adds fldPoints over every record
        /// and counts CW, PH and DIG from fldModeContest. Other mode values add points but no
        /// count: records CW 2 points, PH 1 point and RY 1 point give CW 1, PH 1, DIG 0 and 4
        /// points. TotalQSOPoints and TotalScore stay as they are.
        /// </summary>
        public static void ScoreTotalsRefreshFromRam()
        {
            CWContactCount = 0;
            PHContactCount = 0;
            DIGContactCount = 0;
            TotalContactPoints = 0.0;
            DeductedPoints = 0.0;
            try
            {
                
                for (int i = 0; i < QSOList.QSOlist.Count; i++)
                {
                    TotalContactPoints += QSOList.QSOlist[i].fldPoints;
                    switch (QSOList.QSOlist[i].fldModeContest)
                    {
                        case "CW": CWContactCount++; break;
                        case "PH": PHContactCount++; break;
                        case "DIG": DIGContactCount++; break;
                    }
                }
            }
            catch
            {
            }
        }

         /// <summary>
         /// Full reload. It empties QSOList and, if the file exists, reads every tblContacts row in
         /// key order into new records, adding each to the list and to the running totals. It then
         /// sets CCounter to the list size and both last-loaded key fields to the highest key, the
         /// baseline UpdateLogFile builds on. The argument is only tested for existence; the query
         /// reads userPathFile.
         /// </summary>
         public static void OpenLogFile(string ConnectionString)
          {
           // A network client keeps its list in the main form.
           if (NetworkLogging.TCPNetworkLogging == true && NetworkLogging.TCPNetworkClient == true) return;

            // SpinLock is taken before the list lock, the same order UpdateLogFile uses, so the
            // two methods never wait on each other's second lock.
            lock (SpinLock)
            {
                lock (QSOList.QSOlist)
                {
                    QSOList.QSOlist.Clear();
                }
            }

            if (ApplicationPath.FileExists(ConnectionString) == true)
            {
                // Ordering by key keeps QSOList in key order. The newest-first listings and
                // UpdateLogFile's backward scan depend on that order.
                string SQL = "select * from tblcontacts order by fldPrimaryKey";
                DataSet ds = AccessDatabaseManager.GetDatasetResetCounter(userPathFile, SQL);
                                
                try
                {
                    CCounter = 0;
                    CWContactCount = 0;
                    PHContactCount = 0;
                    DIGContactCount = 0;
                    TotalContactPoints = 0.0;
                    DeductedPoints = 0.0;
                    LastLoadedPrimaryKey = 0;
                    LastLoadedPrimaryKeyNumberIncrement = 0;                    
                    // An empty table leaves CCounter and both key fields at 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            VariablesQSORecord qso = new VariablesQSORecord();
                            lock (qso)
                            {
                                PopulateListQSORecordFromDatarow(dr, qso);
                            }
                            QSOList.QSOlist.Add(qso);
                            
                            UpdateScoreTotals(qso); // Unlocked.

                            LastLoadedPrimaryKey = qso.fldPrimaryKey;
                        }
                        // CCounter mirrors the list size after a load; CheckQSOCount returns it
                        // while the file is unchanged.
                        CCounter = QSOList.QSOlist.Count;
                        LastLoadedPrimaryKeyNumberIncrement = LastLoadedPrimaryKey;
                    }
                    return;
                }
                catch (Exception ex)
                {
                    // A failed read, such as a null column that cannot be cast in
                    // PopulateListQSORecordFromDatarow, stops the load part way and shows the
                    // message. Records already added stay in the list.
                    MessageBox.Show(ex.Message);
                }
            }
            return;
        }

        /// <summary>
        /// Partial reload for a shared log. In-memory records with keys above LastLoadedPrimaryKey
        /// are removed, their mode counts reduced, and every row with a larger key is read back
        /// from the file in key order. This brings in new contacts from this machine and others
        /// with their stored keys. When rows arrive, the totals are rebuilt from memory; when none
        /// arrive, the previous key values are restored.
        /// </summary>
        public static void UpdateLogFile(string ConnectionString)
        {
           lock (SpinLock)
           {
                lock (QSOList.QSOlist) 
                {
                   
                    if (ApplicationPath.FileExists(ConnectionString) == true)
                    {
                        // We have the last key of the last query.  Remove all records past that key
                        // and query for all keys past the last primary key.
                        for (int i = QSOList.QSOlist.Count - 1; i >= 0; i--)
                        {
                            // The list is in key order, so the backward scan stops at the first
                            // key at or below the baseline. With baseline 120 and keys ending 119,
                            // 120, 121, 122, records 122 and 121 are removed and keys above 120
                            // are queried.
                            if (QSOList.QSOlist[i].fldPrimaryKey <= LastLoadedPrimaryKey) break;

                            ReduceScoreTotalsForPartialUpdateFromFile(QSOList.QSOlist[i].fldModeContest);
                            QSOList.QSOlist.RemoveAt(i);
                        }
                       
                        // Only rows newer than the baseline are fetched. Rows already in memory
                        // are not reread by this query.
                        string SQL = "select * from tblcontacts where fldPrimaryKey>" + LastLoadedPrimaryKey.ToString() + " order by fldPrimaryKey";
                        DataSet ds = AccessDatabaseManager.GetDatasetResetCounter(userPathFile, SQL);

                        try
                        {
                            int PreviousLoadedPrimaryKey = LastLoadedPrimaryKey;
                            int PreviousLoadedPrimaryKeyNumberIncrement = LastLoadedPrimaryKeyNumberIncrement;
                            // Both key fields are zeroed while reading. They are then set from the
                            // last row read, or restored from the saved copies in the else branch.
                            LastLoadedPrimaryKey = 0;
                            LastLoadedPrimaryKeyNumberIncrement = 0;
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    VariablesQSORecord qso = new VariablesQSORecord();
                                    lock (qso)
                                    {
                                        PopulateListQSORecordFromDatarow(dr, qso);
                                    }
                                    QSOList.QSOlist.Add(qso);
                                    LastLoadedPrimaryKey = qso.fldPrimaryKey;
                                }
                                CCounter = QSOList.QSOlist.Count;

                                // Redo totals and count from memory and not file for speed.
                                ScoreTotalsRefreshFromRam();
                                LastLoadedPrimaryKeyNumberIncrement = LastLoadedPrimaryKey;
                            }
                            else
                            {
                                // No new rows: the baseline goes back to its old value, so the
                                // next update queries from the same point.
                                LastLoadedPrimaryKey = PreviousLoadedPrimaryKey;
                                LastLoadedPrimaryKeyNumberIncrement = PreviousLoadedPrimaryKeyNumberIncrement;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error updating log file from UpdateLogFile method.\r\n\r\n" + ex.Message, "Error Updating Log File)", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Clears QSOListTemp and, when the file exists, fills it with the rows returned by the
        /// caller's SQLString against userPathFile, in the order the query returns them. Errors are
        /// not caught here, so a failed query or cast reaches the caller.
        /// </summary>
        public static void RetrieveTempRecordsQuery(string ConnectionString, string SQLString)
        {
            lock (QSOListTemp.QSOlistTemp)
            {
                QSOListTemp.QSOlistTemp.Clear();
            }

            if (ApplicationPath.FileExists(ConnectionString) == true)
            {
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + ConnectionString;
                DataSet ds = AccessDatabaseManager.GetDatasetResetCounter(userPathFile, SQLString);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        VariablesQSORecord qso = new VariablesQSORecord();
                        lock (qso)
                        {
                            PopulateListQSORecordFromDatarow(dr, qso);
                        }
                        QSOListTemp.QSOlistTemp.Add(qso);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Copies each tblContacts column into the record by name with direct casts: text columns
        /// to string, fldPoints to double and fldPrimaryKey to Int32. A DBNull in any column makes
        /// its cast throw InvalidCastException, which ends the caller's loop. Column names must
        /// match those in CreateNewAccessDatabase.
        /// </summary>
        private static void PopulateListQSORecordFromDatarow(DataRow Row, VariablesQSORecord qso)
        {
            qso.fldAge = (string)Row["fldAge"];
            qso.fldARCI = (string)Row["fldARCI"];
            qso.fldBand = (string)Row["fldBand"];
            qso.fldCall = (string)Row["fldCall"];
            qso.fldCategory = (string)Row["fldCategory"];
            qso.fldCheck = (string)Row["fldCheck"];
            qso.fldComments = (string)Row["fldComments"];
            qso.fldComputerName = (string)Row["fldComputerName"];
            qso.fldContestID = (string)Row["fldContestID"];
            qso.fldContinent = (string)Row["fldContinent"];
            qso.fldCountryWorked = (string)Row["fldCountryWorked"];
            qso.fldCountryDXCC = (string)Row["fldCountryDXCC"];
            qso.fldCountyR = (string)Row["fldCountyR"];
            qso.fldCountyS = (string)Row["fldCountyS"];
            qso.fldCQZone = (string)Row["fldCQZone"];
            qso.fldClass = (string)Row["fldClass"];
            qso.fldFists = (string)Row["fldFists"];
            qso.fldFrequency = (string)Row["fldFrequency"];
            qso.fldFuture1 = (string)Row["fldFuture1"];
            qso.fldFuture2 = (string)Row["fldFuture2"];
            qso.fldGridR = (string)Row["fldGridR"];
            qso.fldGridS = (string)Row["fldGridS"];
            qso.fldIARUZone = (string)Row["fldIARUZone"];
            qso.fldInitials = (string)Row["fldInitials"];
            qso.fldIOTA = (string)Row["fldIOTA"];
            qso.fldITUZone = (string)Row["fldITUZone"];
            qso.fldLightHouse = (string)Row["fldLightHouse"];
            qso.fldMode = (string)Row["fldMode"];
            qso.fldModeContest = (string)Row["fldModeContest"];
            qso.fldNameR = (string)Row["fldNameR"];
            qso.fldNameS = (string)Row["fldNameS"];
            qso.fldOperator = (string)Row["fldOperator"];
            qso.fldOther1 = (string)Row["fldOther1"];
            qso.fldOther2 = (string)Row["fldOther2"];
            qso.fldOther3 = (string)Row["fldOther3"];
            qso.fldOther4 = (string)Row["fldOther4"];
            qso.fldOther5 = (string)Row["fldOther5"];
            qso.fldOther6 = (string)Row["fldOther6"];
            qso.fldOther7 = (string)Row["fldOther7"];
            qso.fldOther8 = (string)Row["fldOther8"];
            qso.fldPrimaryKey = (Int32)Row["fldPrimaryKey"];
            qso.fldPoints = (double)Row["fldPoints"];
            qso.fldPower = (string)Row["fldPower"];
            qso.fldPrecedence = (string)Row["fldPrecedence"];
            qso.fldPrefix = (string)Row["fldPrefix"];
            qso.fldPropMode = (string)Row["fldPropMode"];
            qso.fldQSLConfByR = (string)Row["fldQSLConfByR"];
            qso.fldQSLConfByS = (string)Row["fldQSLConfByS"];
            qso.fldQSLR = (string)Row["fldQSLR"];
            qso.fldQSLS = (string)Row["fldQSLS"];
            qso.fldQTHGroup = (string)Row["fldQTHGroup"];
            qso.fldRstR = (string)Row["fldRstR"];
            qso.fldRstS = (string)Row["fldRstS"];
            qso.fldSatName = (string)Row["fldSatName"];
            qso.fldSection = (string)Row["fldSection"];
            qso.fldSerialNoR = (string)Row["fldSerialNoR"];
            qso.fldSerialNoS = (string)Row["fldSerialNoS"];
            qso.fldSPC = (string)Row["fldSPC"];
            qso.fldSPCNum = (string)Row["fldSPCNum"];
            qso.fldState = (string)Row["fldState"];
            qso.fldStation = (string)Row["fldStation"];
            qso.fldTenTen = (string)Row["fldTenTen"];
            qso.fldTransmitterID = (string)Row["fldTransmitterID"];
            qso.fldDateStr = (string)Row["fldDateStr"];
            qso.fldTimeOnStr = (string)Row["fldTimeOnStr"];
            qso.fldTimeOffStr = (string)Row["fldTimeOffStr"];            
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal. Null is returned as null and an empty
        /// string as is. Anything else is trimmed and each single quote doubled, so ' O'Neil '
        /// gives O''Neil.
        /// </summary>
        public static string SNSQC(string s)
        {
            // Single Nasty Single Quote Character (SNSQC)
            if (s != null)
            {
                if (s.Length > 0)
                {
                    s = s.Trim();
                    if (s.IndexOf("'") > -1)
                    {
                        s = s.Replace("'", "''");                        
                    }                        
                }
            }
            return s;
        }

        /// <summary>
        /// Turns each doubled quote back into one, so O''Neil gives O'Neil. It does not restore
        /// spaces that SNSQC trimmed, and a null argument throws.
        /// </summary>
        public static string RestoreNastySingleQuoteCharacter(string s)
        {
            s = s.Replace("''", "'");
            return s;
        }

        /// <summary>
        /// Returns the number of rows in tblContacts, but queries only when the file's write time
        /// has changed since the last check; otherwise it returns CCounter. Results are -2 when the
        /// file is missing, -1 on any error, else the count.
        /// CheckIfFileHasBeenModifiedByAnotherUser stores the new time, so a second call right
        /// after a change returns CCounter again.
        /// </summary>
        public static int CheckQSOCount(string ConnectionString)
        {
            if (ApplicationPath.FileExists(ConnectionString) == false)
                return -2;

            try
            {
                if (!CheckIfFileHasBeenModifiedByAnotherUser(ConnectionString))
                    return CCounter;

                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Ole DB Services=-4; Data Source=" + ConnectionString;
                string SQL_QUERY = "SELECT COUNT(*) FROM tblcontacts";
                DataSet DS = AccessDatabaseManager.GetDatasetResetCounter(userPathFile, SQL_QUERY);

                // COUNT(*) comes back as the single cell of the first row.
                int i = Convert.ToInt32(DS.Tables[0].Rows[0].ItemArray[0].ToString());
                DS.Dispose();
                return i;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Compares the file's UTC write time, to the second, with LastFileModificationTime. It
        /// returns true when they differ and stores the new time, so the same change is reported
        /// once. The first call after start returns true because the stored time starts empty. Any
        /// write counts, including this machine's own. Missing files, paths of three characters or
        /// fewer, and read errors return false.
        /// </summary>
        public static Boolean CheckIfFileHasBeenModifiedByAnotherUser(string file)
        {
            if (ApplicationPath.FileExists(file) == true)
            {
                if (file.Length > 3)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(file);
                        // Resolution is one second, so two writes within the same second look like
                        // a single change.
                        string s = fi.LastWriteTimeUtc.ToString("yyyy/MM/dd HH:mm:ss");
                        if (s.CompareTo(LastFileModificationTime) != 0)
                        {
                            LastFileModificationTime = s;
                            return true;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the primary key of the newest row with this exact call, date text and time-on
        /// text, each quoted through SNSQC. It returns 0 when the file is missing, when no row
        /// matches (reading Rows[0] then throws) or when the query fails.
        /// </summary>
        public static int DetermineLastIndexNumberEntered(string ConnectionString, string CallToCheck, string DateToCheck, string TimeToCheck)
        {
            if (ApplicationPath.FileExists(ConnectionString) == false)
                return 0;

            try
            {
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Ole DB Services=-4; Data Source=" + ConnectionString;
                string SQL_QUERY = "select fldPrimaryKey from tblContacts where fldCall = '" + SNSQC(CallToCheck) + "' and fldDateStr = '" +
                    SNSQC(DateToCheck) + "' and fldTimeOnStr = '" + SNSQC(TimeToCheck) + "' order by fldPrimaryKey DESC";
                DataSet DS = AccessDatabaseManager.GetDatasetResetCounter(userPathFile, SQL_QUERY);

                int i = Convert.ToInt32(DS.Tables[0].Rows[0].ItemArray[0].ToString());
                DS.Dispose();
                return i;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Marks an edit or delete by writing the UTC time and this machine's host name to a
        /// companion file, named by replacing the last three characters of the log path;
        /// LogData.mdb becomes LogData.edf. Unless DontRecordDate is set, the new .edf time is read
        /// back into LastEditDeleteWriteDateString, so this machine does not treat its own edit as
        /// someone else's, and a network edit/delete command is sent. Errors are ignored.
        /// </summary>
        public static void WriteEditDeleteFile(string file, bool DontRecordDate = false)
        {
            if (ApplicationPath.FileExists(file) == true)
            {
                if (file.Length > 3)
                {
                    // Any three-character extension is replaced the same way: D:\Logs\Party.mdb
                    // gives D:\Logs\Party.edf.
                    string fileTime = file.Substring(0, file.Length - 3) + "edf";
                    string s = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n" + Dns.GetHostName();
                    try
                    {
                        FileFunctions.WriteAsciiFile(s, fileTime, true);
                        if (!DontRecordDate)
                        {
                            GetEditDeleteDateFromFileAttibute(file);
                            //  New for network function.
                            N3FJPTCP.Send("<CMD><EDITDELETEEVENT></CMD>");
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once per change when the .edf companion's UTC write time sorts after
        /// LastEditDeleteWriteDateString, and stores the new time. A missing log or .edf, a path of
        /// three characters or fewer, an equal or older time, or a read error all return false.
        /// </summary>
        public static Boolean CheckForEditDeleteUpdate(string file)
        {
            
            if (ApplicationPath.FileExists(file) == true)
            {
                if (file.Length > 3)
                {
                    string fileTime = file.Substring(0, file.Length - 3) + "edf";
                    if (ApplicationPath.FileExists(fileTime) == true)
                    {
                        try
                        {

                            FileInfo fi = new FileInfo(@fileTime);
                            string s = fi.LastWriteTimeUtc.ToString("yyyy/MM/dd HH:mm:ss");
                            // Because of the yyyy/MM/dd HH:mm:ss form, a write one second later
                            // compares greater as a string and gives 1.
                            if (s.CompareTo(LastEditDeleteWriteDateString) == 1)
                            {
                                LastEditDeleteWriteDateString = s;
                                return true;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the baseline for CheckForEditDeleteUpdate: the .edf companion's UTC write time when
        /// it can be read, otherwise the current UTC time. With the current-time fallback, only
        /// .edf writes after this moment are reported.
        /// </summary>
        public static void GetEditDeleteDateFromFileAttibute(string file)
        {
            if (ApplicationPath.FileExists(file) == true && file.Length > 3)
            {
                string fileTime = file.Substring(0, file.Length - 3) + "edf";
                if (ApplicationPath.FileExists(fileTime) == true)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(@fileTime);
                        LastEditDeleteWriteDateString = fi.LastWriteTimeUtc.ToString("yyyy/MM/dd HH:mm:ss");
                    }
                    catch
                    {
                        // The .edf date couldn't be read so we just pass along the current dateutc.
                        LastEditDeleteWriteDateString = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
                    }
                }
                else
                {
                    // The .edf wasn't found to get the date from so we just pass along the current dateutc.
                    LastEditDeleteWriteDateString = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
                    return;
                }
            }
            else
            {
                LastEditDeleteWriteDateString = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
            }
        }
        
        /// <summary>
        /// Fetches the site-stored settings, then downloads the three country files into the shared
        /// folder, replacing the local copies. When site settings were retrieved, the three links
        /// come from the ARRLPRE3LINK, ADIFCNTLINK and CQWWPRE3LINK tags, and the band plan, prefix
        /// map and mode lists are downloaded too. The country file's server date is then saved, so
        /// CheckForNewCountryList stops prompting. The new files load at the next launch.
        /// </summary>
        public static void DownloadCountryFilesFromAD1C()
        {
            try
            {
                RetrieveWebsiteStoredSettings();
                string arrlpre3Link = "http://www.country-files.com/fenvidex/arrlpre3.txt";
                string adifCntLink = "http://www.country-files.com/fenvidex/ADIFCnt.txt";
                string cqwwpre3Link = "http://www.country-files.com/fenvidex/cqwwpre3.txt";
                System.Net.WebClient wc = new System.Net.WebClient();
                if (WebsiteStoredSettings.Length > 0)
                {
                    arrlpre3Link = StringFunctions.ParseFieldInXMLRecord(WebsiteStoredSettings, "ARRLPRE3LINK");
                    adifCntLink = StringFunctions.ParseFieldInXMLRecord(WebsiteStoredSettings, "ADIFCNTLINK");
                    cqwwpre3Link = StringFunctions.ParseFieldInXMLRecord(WebsiteStoredSettings, "CQWWPRE3LINK");

                    wc.DownloadFile(@"http://www.contestlog.example/downloads/BandPlan.txt", userPathShared + @"\" + "BandPlan.txt");
                    wc.DownloadFile(@"HTTP://www.contestlog.example/downloads/CountryToMasterPrefix.txt", userPathShared + @"\" + "CountryToMasterPrefix.txt");
                    wc.DownloadFile(@"HTTP://www.contestlog.example/downloads/ModeList.txt", userPathShared + @"\" + "ModeList.txt");
                    wc.DownloadFile(@"HTTP://www.contestlog.example/downloads/SubModeList.txt", userPathShared + @"\" + "SubModeList.txt");                
                }
                wc.DownloadFile(arrlpre3Link, userPathShared + @"\" + "arrlpre3.txt");
                wc.DownloadFile(adifCntLink, userPathShared + @"\" + "ADIFCnt.txt");
                wc.DownloadFile(cqwwpre3Link, userPathShared + @"\" + "cqwwpre3.txt");
                // The stored date is the server's last-modified value for the link actually used
                // for the download.
                Variables.CountryUpdateDate = WebData.DetermineWhenLastUpdated(arrlpre3Link, "ISO-8859-1", false, "");
                SaveCountryFileDate();
                MessageBox.Show("All the necessary country and band plan files have been successfully downloaded.  The new country and band plan files will load next time you launch this software.\r\n\r\nThis single step updates the Country and Band Plan files for both Amateur Contact Log and all the contest programs in the FENVIDEX Software suite!\r\n\r\nOur country files are generously maintained and updated by Sam, KD0XYZ.  You will find Sam's notes for the latest changes on his web site:\r\n\r\nhttp://www.country-files.com/", "Country and Band Plan Files Successfully Downloaded!",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any failure shows its message, and files already downloaded before it stay
                // replaced.
                MessageBox.Show(ex.Message,"Error Downloading Country Files");
            }
        }

        /// <summary>
        /// Posts the last logged contact as a DX spot over telnet: 'DX', the frequency in kilohertz
        /// with one decimal, the call and any extra text, then CR LF. A spot is sent only when the
        /// frequency is positive and the call or the frequency differs from the last one sent,
        /// which stops repeats. If spotting is off, or the log is empty, a message explains which.
        /// </summary>
        public static void SpotLast(Label lblDialogue=null)
        {
            string DXCall = "";
            double DXFrequency = 0.0;
            string spotCommand = "";

            if (telnetWorker.TelnetEnabled() && QSOList.QSOlist.Count > 0)
            {                
                DXCall = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall;
                double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, out DXFrequency);
                // Stored frequencies are taken as megahertz text, so 7.0255 becomes 7025.5 and is
                // sent as 7025.5.
                DXFrequency *= 1000.0;
                // Zero means no usable frequency. The value the operator types is already in
                // kilohertz and is not multiplied.
                if (DXFrequency == 0.0)
                {
                    string s = "";
                    SystemSounds.Beep.Play();
                    InputBox.Display("Frequency Required to Post DX Spot", "Please enter the DX Spot Frequency in Kilohertz.", ref s);
                    double.TryParse(s, out DXFrequency);
                }

                // A new call on the same frequency, or the same call on a new frequency, is enough
                // to allow a spot.
                if (DXFrequency > 0.0 && (LastDXCallSpotted != DXCall || (LastDXFrequencySpotted != DXFrequency)))
                {
                    spotCommand = ("DX " + StringFunctions.CheckAndReformatForCommaInsteadOfDecimal(DXFrequency.ToString("f1")) + " " + DXCall + AdditionalSpotLastText()).Trim() + "\r\n";
                    telnetWorker.TelnetWrite(spotCommand);

                    // The remembered pair is updated only after a spot has been written.
                    LastDXFrequencySpotted = DXFrequency;
                    LastDXCallSpotted = DXCall;
                    if (lblDialogue != null)
                    {
                        lblDialogue.Text = "Thanks for spotting " + DXCall + "!";
                    }
                }
            }
            else
            {
                if (QSOList.QSOlist.Count > 0)
                {
                    MessageBox.Show("Please first click Settings > DX Spotting from the menu options and check the check box to enable DX Spotting!", "Please Enable DX Spotting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Please first enter a contact!", "A Contact Hasn't Been Entered", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the text added after the call in a spot, always beginning with a space, or an
        /// empty string. Contest is fixed to this program's title, so of the title tests only the
        /// QSO-party branch near the end matches. It returns the last contact's state, ' QSO Party:
        /// ' and its received county, such as ' ST QSO Party: CNTY'. The suppress option, an empty
        /// log or an exception give an empty string.
        /// </summary>
        public static string AdditionalSpotLastText()
        {
            try
            {
                string Contest = "FENVIDEX's NDQP Contest Log (Out of State)";

                // The user option suppresses all extra text.
                if (Variables.SuppressDXSpotsTextAutofill == false)
                {
                    if ((QSOList.QSOlist.Count > 0))
                    {
                        if (Contest == "FENVIDEX's ARRL November Sweepstakes Contest Log" ||
                                Contest == "FENVIDEX's ARRL 160 Meter Contest Log"
                                || Contest == "FENVIDEX's SPAR Winter Field Day Contest Log" || Contest == "Template")
                        {
                            if ((QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection != null) &&
                                    (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection != "DX"))
                            {
                                return " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                            }
                        }

                        if (Contest == "FENVIDEX's ARRL 10 Meter Contest Log" ||
                                Contest == "FENVIDEX's ARRL 10 Meter Contest Log (DX Version)"
                                || Contest == "FENVIDEX's ARRL International DX Contest Log (DX Version)" ||
                                Contest == "FENVIDEX's ARRL RTTY Roundup Contest Log"
                                || Contest == "FENVIDEX's CQ WW 160 Contest Log" ||
                                Contest == "FENVIDEX's NAQP Contest Log" || Contest == "FENVIDEX's NA Sprint Contest Log" ||
                                Contest == "FENVIDEX's NA SSB Sprint Contest Log" || Contest == "FENVIDEX's RAC Contest Log"
                                | Contest == "FENVIDEX's Ten Ten Contest Log")
                        {
                            Int32 TempInt = 0;
                            if ((QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum != null) &&
                                    (!Int32.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum, out TempInt))
                                    && QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum != "DX" && QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum.Length < 4)
                            {
                                return " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum;
                            }
                        }

                        if (Contest == "FENVIDEX's ARRL IARU HF Contest Log")
                        {
                            return " IARU HF Contest";
                        }

                        if (Contest == "FENVIDEX's Africa All-Mode International DX Contest")
                        {
                            return " Africa Int DX Contest";
                        }

                        if (Contest == "FENVIDEX's Oceania DX Contest Log")
                        {
                            return " Oceania DX Contest";
                        }

                        if (Contest == "FENVIDEX's All Asian DX Contest Log")
                        {
                            return " All Asian DX Contest";
                        }

                        if (Contest == "FENVIDEX's CWops CWT Contest Log")
                        {
                            return " CWops CWT Contest";
                        }

                        if (Contest == "FENVIDEX's CWops CW Open Contest Log")
                        {
                            // Support for contests where other1 is used for domestic clubs like ICWC
                            if (Variables.userOther1 == "ICWC MST")
                            {
                                return " ICWC MST";
                            }
                            else
                            {
                                return " CWops CW Open Contest";
                            }
                        }

                        if (Contest == "FENVIDEX's ARRL Field Day Contest Log" &&
                                (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection != null))
                        {
                            return " ARRL Field Day " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                        }

                        if (Contest == "FENVIDEX's Winter Field Day Contest Log" &&
                                (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection != null))
                        {
                            return " Winter Field Day " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                        }

                        if (Contest == "FENVIDEX's EU-DX Contest Log")
                        {
                            return " WW EU-DX Contest";
                        }

                        // Either substring selects this branch. A title containing 'Out of' takes
                        // the state from the contact instead of the user's own state.
                        if (Contest.IndexOf("QSO Party") > -1 || Contest.IndexOf("Out of") > -1)
                        {
                            string z = Variables.userState + " QSO Party: ";
                            if (Contest.IndexOf("Out of") > -1)
                            {
                                z = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldState + " QSO Party: ";
                            }
                            return " " + z + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCountyR;
                        }
                        if (Contest == "FENVIDEX's School Club Roundup Contest Log")
                        {
                            string t = "";
                            if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldClass == "S")
                            {
                                t = " School!";
                            }
                            if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldClass == "C")
                            {
                                t = " Club Mult!";
                            }
                            return " School Club RU: " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum + t;
                        }

                        if (Contest == "FENVIDEX's ARRL Kids Day Log")
                        {
                            return " Kids Day!: " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum;
                        }


                        if (Contest == "FENVIDEX's ARRL Rookie Roundup Contest Log")
                        {
                            string RookieF = "";
                            if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPoints == 2)
                            {
                                RookieF = " Rookie!";
                            }
                            return " Rookie Roundup!: " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum + RookieF;
                        }

                        if (Contest == "FENVIDEX's Jamboree on the Air Log")
                        {
                            return " Scouts JOTA!: " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum;
                        }

                        if (Contest == "FENVIDEX's VHF Contest Log")
                        {
                            return " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldGridR;
                        }

                        if (Contest == "FENVIDEX's Hiram P. Maxim Contest Log")
                        {
                            return " H.P. Maxim 150! " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                        }

                    }

                }

                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Plays the duplicate wav when the alert is enabled and a file path was set at start,
        /// otherwise a system beep. With the alert off nothing sounds, and playback errors are
        /// ignored.
        /// </summary>
        public static void PlayDuplicateSound()
        {
            try
            {
                if (Variables.PlayDuplicateAudioAlert == true)
                {
                    if (simpleSoundDuplicate.SoundLocation.Length > 0)
                    {
                        simpleSoundDuplicate.Play();
                    }
                    else
                    {
                        SystemSounds.Beep.Play();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same choice as PlayDuplicateSound without the enable flag: the wav if set, otherwise a
        /// beep.
        /// </summary>
        public static void PlayNeededSpotSound()
        {
            try
            {
                if (simpleSoundNeededSpot.SoundLocation.Length > 0)
                {
                    simpleSoundNeededSpot.Play();
                }
                else
                {
                    SystemSounds.Beep.Play();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Plays the DX wav only when one was set; with no file it stays silent instead of beeping.
        /// </summary>
        public static void PlayDXSound()
        {
            try
            {
                if (simpleSoundDX.SoundLocation.Length > 0)
                {
                    simpleSoundDX.Play();
                }
               
            }
            catch
            {
            }
        }

        public static string DetermineSerialNumberSent(bool AddLeadingZeroes)
        {
            try
            {
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the first SectionCounter abbreviations. With
        /// SectionCounter at 0 every test fails.
        /// </summary>
        public static bool TestSectionAbbreviation(string abbreviation)
        {
            for (int i = 0; i < SectionCounter; i++)
            {
                if (abbreviation == lblSecAbbr[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one record to the running totals; OpenLogFile calls it as rows load. Mode counts
        /// follow the same CW, PH and DIG rule as ScoreTotalsRefreshFromRam.
        /// </summary>
        public static void UpdateScoreTotals(VariablesQSORecord qso)
        {
            TotalContactPoints += qso.fldPoints;
            switch (qso.fldModeContest)
            {
                case "CW": CWContactCount++; break;
                case "PH": PHContactCount++; break;
                case "DIG": DIGContactCount++; break;
            }
        }

        /// <summary>
        /// Takes back only the mode count of a record that UpdateLogFile removes; points are not
        /// subtracted. UpdateLogFile rebuilds all totals from memory when its query returns rows.
        /// </summary>
        public static void ReduceScoreTotalsForPartialUpdateFromFile(string mode)
        {
            switch (mode)
            {
                case "CW": CWContactCount--; break;
                case "PH": PHContactCount--; break;
                case "DIG": DIGContactCount--; break;
            }
   
            return;
        }

        /// <summary>
        /// Summarises one multiplier value by matching sec exactly against each record's section,
        /// state, SPC number, SPC, first four grid characters or CQ zone. The output is 'Total = n'
        /// and, when n is above 0, a Bands line and a mode line. For example two 20 CW and one 40
        /// PH give 'Total = 3', 'Bands:  20 = 2  40 = 1' and 'CW= 2  PH= 1  '. Errors, such as a
        /// null grid, return an empty string.
        /// </summary>
        public static string SectionContactTotals(string sec)
        {
            try
            {
                // One counter per BandList entry. A band not in BandList still adds to its mode
                // count but to no band.
                int[] contactArray = new int[BandList.Count];
                for (int i = 0; i < BandList.Count; i++)
                {
                    contactArray[i] = 0;
                }

                int CW = 0, PH = 0, DIG = 0;
                string retStr = "";
                
                foreach (VariablesQSORecord qso in QSOList.QSOlist)
                {
                    string temp = qso.fldGridR;
                    // The grid is cut to four characters, so a six-character locator such as
                    // FN31pr matches a sec of FN31.
                    if (temp.Length > 4)
                    {
                        temp = temp.Substring(0, 4);
                    }
                    // The total counts only CW, PH and DIG records, while band counts include a
                    // matching record of any mode.
                    if (qso.fldSection == sec || qso.fldState == sec || qso.fldSPCNum == sec || qso.fldSPC == sec || temp == sec || qso.fldCQZone == sec)
                    {
                        switch (qso.fldModeContest)
                        {
                            case "PH": PH++; break;
                            case "CW": CW++; break;
                            case "DIG": DIG++; break;
                        }

                        for (int i = 0; i < BandList.Count; i++)
                        {
                            if (qso.fldBand == BandList[i])
                            {
                                contactArray[i]++;
                                break;
                            }
                        }
                    }
                }

                retStr += "Total = " + (CW + PH + DIG).ToString() + "\r\n";

                if ((CW + PH + DIG) > 0)
                {
                    retStr += "Bands:  ";
                    for (int i = 0; i < BandList.Count; i++)
                    {
                        if (contactArray[i] > 0)
                        {
                            retStr += BandList[i] + " = " + contactArray[i].ToString() + "  ";
                        }
                    }
                    retStr = retStr.Trim();
                    retStr += "\r\n";
                    if (CW > 0)
                    {
                        retStr += "CW= " + CW.ToString() + "  ";
                    }
                    if (PH > 0)
                    {
                        retStr += "PH= " + PH.ToString() + "  ";
                    }
                    if (DIG > 0)
                    {
                        retStr += "DIG= " + DIG.ToString() + "  ";
                    }
                }

                return retStr;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Great-circle bearing, in degrees, from (UrLat, UrLong) toward (cntlat, cntlong), worked
        /// out by spherical trigonometry. Every angle in degrees is divided by 57.29577951 to
        /// convert it to radians. Arccos is written as Atan(-x / Sqrt(1 - x²)) + 2·Atan(1), that is
        /// the arctangent plus π/2. A caught exception returns 0.
        /// </summary>
        public static double CalculateBearing(double cntlat, double cntlong, double UrLat, double UrLong)
        {
            try
            {
                // a1 = sin φ1 sin φ2 + cos φ1 cos φ2 cos Δλ, the cosine of the central angle
                // between the two points.
                double a1 = Math.Sin(UrLat / 57.29577951) * Math.Sin(cntlat / 57.29577951) + Math.Cos(UrLat / 57.29577951) * Math.Cos(cntlat / 57.29577951) * Math.Cos((UrLong - cntlong) / 57.29577951);
                // b1 is arccos(a1) in degrees, using the Atan form of arccos.
                double b1 = 57.29577951 * (Math.Atan(-a1 / Math.Sqrt(-a1 * a1 + 1)) + 2 * Math.Atan(1));
                // The same arccos form is applied to (sin φ2 − sin φ1·a1) / (cos φ1·sin b1),
                // giving the course angle c1 in radians between 0 and π.
                double c1 = Math.Atan(-((Math.Sin(cntlat / 57.29577951) - Math.Sin(UrLat / 57.29577951) * a1) / (Math.Cos(UrLat / 57.29577951) * Math.Sin(b1 / 57.29577951))) / Math.Sqrt(-((Math.Sin(cntlat / 57.29577951) - Math.Sin(UrLat / 57.29577951) * a1) / (Math.Cos(UrLat / 57.29577951) * Math.Sin(b1 / 57.29577951))) * ((Math.Sin(cntlat / 57.29577951) - Math.Sin(UrLat / 57.29577951) * a1) / (Math.Cos(UrLat / 57.29577951) * Math.Sin(b1 / 57.29577951))) + 1)) + 2 * Math.Atan(1);


                // The sign of sin(UrLong − cntlong) picks the side of the meridian, so the result
                // is c1 or 360 − c1 in degrees.
                if (Math.Sin((UrLong - cntlong) / 57.29577951) > 0.0)
                {
                    return 57.29577951 * (c1);
                }
                else
                {
                    return (360 - 57.29577951 * (c1));
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Central angle between the points from the spherical law of cosines, with the same
        /// degree-to-radian divisor and arccos form as CalculateBearing, in radians, multiplied by
        /// the constant 3955.75791314991. Identical points give a1 = 1, Atan(-∞) = −π/2 and an
        /// angle of 0. Rounding that pushes a1 just past 1 makes the square root NaN, and the check
        /// below then returns 0.
        /// </summary>
        public static double CalculateDistance(double cntlat, double cntlong, double UrLat, double UrLong)
        {
            try
            {
                double a1 = Math.Sin(UrLat / 57.29577951) * Math.Sin(cntlat / 57.29577951) + Math.Cos(UrLat / 57.29577951) * Math.Cos(cntlat / 57.29577951) * Math.Cos((UrLong - cntlong) / 57.29577951);
                a1 = Math.Atan(-a1 / Math.Sqrt(-a1 * a1 + 1)) + 2 * Math.Atan(1);

                if (double.IsNaN(a1) || double.IsInfinity(a1))
                {
                    return 0;
                }
                return 3955.75791314991 * a1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reverse direction, wrapped to the range 0 to 360: 45 gives 225 and 350 gives 170. In C#
        /// the remainder keeps the sign of the dividend, so -200 gives -20.
        /// </summary>
        public static double CalculateBearingLongPath(double BearingShortPath)
        {
            try
            {
                return (BearingShortPath + 180) % 360;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Toggles a label between 'Bearing: x' and 'Long path: y'. CalculateBearingLongPath adds
        /// 180 modulo 360, so applying it twice returns the original: 'Bearing: 45' becomes 'Long
        /// path: 225' and back again. Digits that cannot be parsed count as 0, giving 180.
        /// </summary>
        public static void LabelBearingLongPath(Label l)
        {
            string bearingText = "Long path: ";
            if (l.Text.IndexOf("Long") > -1)
            {
                bearingText = "Bearing: ";
            }
            double bearing = 0.0;
            string bearingDigits = "";


            // Reads characters from right to left until the first space, so the number must be the
            // last word of the label. Index 0 is never examined.
            for (int i = l.Text.Length - 1; i > 0; i--)
            {
                if (l.Text.Substring(i, 1) == " ")
                {
                    break;
                }
                bearingDigits = l.Text.Substring(i, 1) + bearingDigits;
            }

            double.TryParse(bearingDigits, out bearing);
            l.Text = bearingText + CalculateBearingLongPath(bearing).ToString();
        }

        /// <summary>
        /// A call is valid when it is longer than two characters and its second or third character
        /// is a digit. With allowSlash, any such call containing '/' passes. A1BC passes on its
        /// second character, AB1C on its third, ABCD fails and AB fails on length. An empty string
        /// passes only with ZeroLengthOK. On failure, with DisplayMessage set, a beep and message
        /// box appear and the optional control takes focus.
        /// </summary>
        public static bool CheckIfValidCall(string s, bool DisplayMessage, bool ZeroLengthOK = false, Control c = null, bool allowSlash = false)
        {
            if (ZeroLengthOK == true && s.Length == 0)
            {
                return true;
            }

            Boolean CheckValue = false;
            if (s.Length > 2)
            {
                if (allowSlash)
                {
                    if (s.Contains("/"))
                    {
                        return true;
                    }
                }

                CheckValue = true;
                int i;

                // Both character tests always run; i is only a scratch output.
                bool worked1 = int.TryParse(s.Substring(1, 1), out i);

                bool worked2 = int.TryParse(s.Substring(2, 1), out i);
                if (!worked1 && !worked2)
                {
                    CheckValue = false;
                }
            }
            if (CheckValue == false)
            {
                if (DisplayMessage == true)
                {
                    if (DisplayMessage == true)
                    {
                        SystemSounds.Beep.Play();
                        MessageBox.Show("Please enter a valid call sign in the Operator field or leave this field blank.  A numeric value must exist in the 2nd or 3rd position of the string.", "Invalid Call Sign", MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
                        if (c != null)
                        {
                            c.Focus();
                        }
                    }
                }
            }

            return CheckValue;
        }


        /// <summary>
        /// First half of saving through a temporary file. For a path containing .mdb in any case,
        /// it closes the current connection, lower-cases the whole path and swaps .mdb for .tmp
        /// (C:\Logs\Contest.MDB gives c:\logs\contest.tmp), opens the persistent connection on that
        /// path, deletes any file already there and returns the temp path. Without .mdb it warns
        /// and returns an empty string. SaveRenameProcedureEnd must follow with the same
        /// PrimaryFile.
        /// </summary>
        public static string SaveRenameProcedureStart(string PrimaryFile)
        {
            // The test finds .mdb anywhere in the lower-cased path, not only at the end.
            if (PrimaryFile.ToLower().IndexOf(".mdb") > -1)
            {
                // Now close the database.
                AccessDatabaseManager.CloseMDBConnection();

                // Save to temporary file.
                string TempFile = PrimaryFile.ToLower().Replace(".mdb", ".tmp");

                AccessDatabaseManager.OpenAccessPersistentConnection(TempFile);

                // Now delete the temporary file.
                if (ApplicationPath.FileExists(TempFile))
                {
                    ApplicationPath.DeleteFile(TempFile);
                }
                if (TempFile.Length == 0)
                {
                    MessageBox.Show("Unable to create temp file for:\r\n\r\n" + PrimaryFile,"Unable to Create Temp File",MessageBoxButtons.OK,MessageBoxIcon.Information);
                }

                // And send back the temp file we want to save to.
                return TempFile;
            }
            else
            {
                MessageBox.Show("Unable to create temp file because no .mdb extension was found for:\r\n\r\n" + PrimaryFile, "Unable to Create Temp File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return "";
            }
        }

        /// <summary>
        /// Second half of the temporary-file save. It closes the connection and, if the temp file
        /// exists, deletes the primary file and renames the temp file to the primary name. The
        /// persistent connection is then reopened on the primary path, also after an error, which
        /// is reported.
        /// </summary>
        public static void SaveRenameProcedureEnd(string PrimaryFile)
        {
            try
            {
                AccessDatabaseManager.CloseMDBConnection();
                if (PrimaryFile.ToLower().IndexOf(".mdb") > -1)
                {
                    // Same temp-name rule as SaveRenameProcedureStart, which is why both calls
                    // need the same PrimaryFile.
                    string TempFile = PrimaryFile.ToLower().Replace(".mdb", ".tmp");
                    if (ApplicationPath.FileExists(TempFile))
                    {
                        if (ApplicationPath.FileExists(PrimaryFile))
                        {
                            // Delete the old file (no erase backups).
                            ApplicationPath.DeleteFile(PrimaryFile);
                        }
                        // Name the nw file the original.
                        ApplicationPath.RenameFile(TempFile, PrimaryFile);
                    }
                }
                AccessDatabaseManager.OpenAccessPersistentConnection(PrimaryFile);
            }
            catch (Exception ex)
            {
                AccessDatabaseManager.OpenAccessPersistentConnection(PrimaryFile);
                MessageBox.Show("Rename procedure error.\r\n\r\n" + ex.Message, "Rename Procedure Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Downloads the site settings text once and caches it in WebsiteStoredSettings; later
        /// calls do nothing while it is non-empty. A failure stores 'ERROR' and shows the message.
        /// Because that text is non-empty, no later call in this session retries.
        /// </summary>
        public static void RetrieveWebsiteStoredSettings()
        {
            try
            {
                if (WebsiteStoredSettings.Length == 0)
                {
                    WebsiteStoredSettings = WebData.GetWebDataString("http://www.contestlog.example/settings/settings.txt", "ISO-8859-1", false, 200000, false, "");
                }
            }
            catch (Exception ex)
            {
                WebsiteStoredSettings = "ERROR";
                MessageBox.Show(ex.Message, "Error Retrieving Website Settings Data.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns the value of XMLTag from the cached site settings, fetching them first if
        /// needed. An empty value, an empty cache or any error gives DefaultValue.
        /// </summary>
        public static string RetrieveWebsiteSettingsFunction(string XMLTag, string DefaultValue="")
        {
            try
            {
                if (WebsiteStoredSettings.Length == 0)
                {
                    RetrieveWebsiteStoredSettings();
                }
                if (WebsiteStoredSettings.Length > 0)
                {
                    string s = StringFunctions.ParseFieldInXMLRecord(WebsiteStoredSettings, XMLTag);
                    if (s.Length > 0)
                    {
                        return s;
                    }
                    else
                    {
                        return DefaultValue;
                    }
                }
                return DefaultValue;
            }
            catch
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// Puts a one-line summary of the newest contact on the clipboard. It holds the call, then
        /// the country when section and state are both empty, else the section, else the state,
        /// then frequency, band and mode with '!', such as 'AB1CD, CT, 14.025, 20 CW!'. An empty
        /// log does nothing, and errors, including clipboard failures, are ignored.
        /// </summary>
        public static void CopyLastContactToClipboard()
        {
            try
            {
                if (QSOList.QSOlist.Count > 0)
                {
                    if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection.Length == 0 && QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldState.Length == 0)
                    {
                        Clipboard.SetText(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCountryWorked + ", " +
                                QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldBand + " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldMode + "!");
                    }
                    else if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection.Length > 0)
                    {
                        Clipboard.SetText(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection + ", " +
                                QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldBand + " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldMode + "!");
                    }
                    else
                    {
                        Clipboard.SetText(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldState + ", " +
                                QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency + ", " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldBand + " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldMode + "!");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enforces a single-mode contest. The entered mode, or the current mode when the box is
        /// empty, is reduced to CW, PH or DIG and compared with the contest's mode group. Contests
        /// whose group is neither CW nor PH always pass. On a mismatch the user is told, the box is
        /// cleared, currentMode is reset to the contest's group and false is returned.
        /// </summary>
        public static bool CheckCorrectModeSingleModeContest(TextBox txtEntryMode)
        {
            string EnteredMode = Variables.currentMode;
            if (txtEntryMode.TextLength > 0)
            {
                EnteredMode = txtEntryMode.Text;
            }
            EnteredMode = RigInterface.PH_CWorDig(EnteredMode);
            string ContestMode = RigInterface.PH_CWorDig(Variables.ModeForThisContest);
            if (ContestMode != "CW" && ContestMode != "PH")
            {
                return true;
            }
            if (ContestMode != EnteredMode)
            {
                MessageBox.Show("You selected the " + Variables.ModeForThisContest + " contest in Setup, but the current mode your rig is returning is " + EnteredMode + ".\r\n\r\nTo select the correct contest, click Settings > Setup.\r\n\r\nTo correct your rig interface settings, click Settings > Rig Interface.  Make sure your Mode Determined By is set to Rig or Frequency.", "Incorrect Mode.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtEntryMode.Text = "";
                Variables.currentMode = RigInterface.PH_CWorDig(Variables.ModeForThisContest);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a non-modal frequency-change form owned by o and bound to text box t, unless
        /// DisplayingFrequencyForm says one is already shown.
        /// </summary>
        public static void DisplayFreqChangeForm(Form o, TextBox t)
        {
            if (!DisplayingFrequencyForm)
            {
                frmFrequencyChange fc = new frmFrequencyChange(t);
                fc.Owner = o;
                fc.Show();
            }
        }

        /// <summary>
        /// Lets a number typed in the call box retune the rig. If StripNumbersFromString returns
        /// any characters, the entry is not taken as a frequency. With the rig polled and a number
        /// parsed, values above 1799 are kilohertz and divided by 1000: 14025 gives 14.025, while
        /// 7.025 stays 7.025. The rig is retuned, the box cleared and true returned, so the entry
        /// is not logged as a call.
        /// </summary>
        public static bool ChangeFrequencyFromCallField(TextBox t)
        {
            try
            {
                if (StringFunctions.StripNumbersFromString(t.Text, false, false, false).Length > 0)
                {
                    return false;
                }
                double NewFrequency = 0.0;
                // Rig polling is required here; without it nothing changes and false is returned.
                if (RigInterface.PollingRig && t.TextLength > 0 && double.TryParse(t.Text, out NewFrequency))
                {
                    // Kilohertz entries are converted to megahertz.
                    if (NewFrequency > 1799.0)
                    {
                        NewFrequency /= 1000.0;
                    }
                    if (RigInterface.PollingRig)
                    {
                        RigInterface.ChangeFrequency(NewFrequency, true, false);
                    }
                    t.Text = "";
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Toggles column 19 between hidden (width 0) and the width of column 4. The primary key is
        /// column 0, so column 19 holds the formatted frequency and column 4 holds the call.
        /// </summary>
        public static void ShowFrequencyColumn(ListView l)
        {
            try
            {
                if (l.Columns[19].Width == 0)
                {
                    l.Columns[19].Width = l.Columns[4].Width;
                }
                else
                {
                    l.Columns[19].Width = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Automatically spots the contact just logged when the option, rig polling and telnet
        /// spotting are all on. It skips the spot when the last two contacts have the same stored
        /// frequency, so a run on one frequency posts once. The frequency conversion, prompt and
        /// command form are those of SpotLast, but the last-spotted call and frequency are neither
        /// checked nor updated.
        /// </summary>
        private static void SpotStationsOnEntry()
        {
            try
            {
                if (Variables.SpotStationsOnEntry && RigInterface.PollingRig && telnetWorker.TelnetEnabled() && QSOList.QSOlist.Count > 0)
                {
                    // Don't spot again on the same frequency.
                    if (QSOList.QSOlist.Count > 1 && QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency == QSOList.QSOlist[QSOList.QSOlist.Count - 2].fldFrequency)
                    {
                        // Frequencies are compared as stored text, so 14.025 and 14.0250 count as
                        // different.
                        return;
                    }
                    string DXCall = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall;
                    double DXFrequency = 0.0;
                    double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, out DXFrequency);
                    DXFrequency *= 1000.0;
                    if (DXFrequency == 0.0)
                    {
                        string s = "";
                        SystemSounds.Beep.Play();
                        InputBox.Display("Frequency Required to Post DX Spot", "Please enter the DX Spot Frequency in Kilohertz.", ref s);
                        double.TryParse(s, out DXFrequency);
                    }
                    if (DXFrequency > 0.0)
                    {
                        string spotCommand = ("DX " + StringFunctions.CheckAndReformatForCommaInsteadOfDecimal(DXFrequency.ToString("f1")) + " " + DXCall + AdditionalSpotLastText()).Trim() + "\r\n";
                        telnetWorker.TelnetWrite(spotCommand);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Spotting Station on Entry", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Estimates operating time by adding the gaps between consecutive contacts in list order,
        /// dropping any gap of SecondsMinimumBreak seconds or more as a break. A gap counts only
        /// when both date-plus-time strings parse. With the default 1800, contacts at 12:00, 12:10
        /// and 13:00 give 600 seconds, because the 3000-second gap is a break.
        /// </summary>
        public static double RobotCalculatedSecondsWorked(double SecondsMinimumBreak = 1800)
        {
            try
            {
                double TotalSeconds = 0.0;
                for (int i = 1; i < QSOList.QSOlist.Count; i++)
                {
                    DateTime ThisQSOTime;
                    // The date and time strings are joined with a space before parsing.
                    bool ThisParsed = DateTime.TryParse(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr, out ThisQSOTime);
                    DateTime PreviousQSOTime;
                    bool PreviousParsed = DateTime.TryParse(QSOList.QSOlist[i - 1].fldDateStr + " " + QSOList.QSOlist[i - 1].fldTimeOnStr, out PreviousQSOTime);
                    if (ThisParsed)
                    {
                        if (PreviousParsed)
                        {
                            TimeSpan ts = ThisQSOTime - PreviousQSOTime;
                            // Gaps as long as the minimum break don't count as operating time.
                            if (ts.TotalSeconds < SecondsMinimumBreak)
                            {
                                TotalSeconds += ts.TotalSeconds;
                            }
                        }
                    }
                }
                return TotalSeconds;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Asks for the break length in minutes, 60 by default, and sets ContestSecondsElapsed to
        /// the estimate using that break. With 60 minutes, gaps of 3600 seconds or more are left
        /// out. The int cast drops fractions of a second, and an empty or unparsable answer changes
        /// nothing.
        /// </summary>
        public static void UpdateOpTimeClockToRobotQuestion()
        {
            string s = "60";
            SystemSounds.Beep.Play();
            InputBox.Display("Reset Your Operating Time to Robot Calculated Time?", "Use this function to reset your total operating time to the contest robot calculated value.\r\n\r\nPlease enter the total minimum number of minutes required to be considered a break for this contest.", ref s);
            if (s != "")
            {
                try
                {
                    double BreakMinutes = 0.0;
                    if (double.TryParse(s, out BreakMinutes))
                    {
                        // Minutes times 60 gives the break in seconds.
                        ContestSecondsElapsed = (int)RobotCalculatedSecondsWorked(60.0 * BreakMinutes);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs when the operator tabs out of the call box. It warns in the dialogue label when
        /// neither the second nor the third character is a digit, or when a character is not
        /// allowed; the later warning replaces the earlier one. With the world map open, it drops a
        /// red pin at GetInfoFromCall's last retrieved position, with the longitude sign flipped.
        /// </summary>
        public static void CallTab(TextBox call, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            try
            {
                if (!CheckIf2ndOr3rdIsNumeric(call.Text))
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.Text = "The second or third Call character isn't numeric!";
                }
                if (CheckIfValidCharacters(call.Text).Length > 0)
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.Text = "This Call field character is invalid: " + CheckIfValidCharacters(call.Text);
                }
                if (TelvalinExtensions.IsWorldMapActive)
                {
                    // The shared rig frequency text is cleared first when the rig is not polled or
                    // is temporarily disabled, so the pin carries no stale frequency.
                    if (!RigInterface.PollingRig || RigInterface.TemporarilyDisableRigInterface)
                    {
                        RigInterface.strFrequency = "";
                    }
                    // The pin lasts for the red-pin duration in minutes, converted to
                    // milliseconds.
                    TelvalinExtensions.worldMap.AddMarker(GetInfoFromCall.LastRetrievedLat, GetInfoFromCall.LastRetrievedLong * -1.0, call.Text, true,
                        MiscellaneousFunctions.CalcMilliseconds(Variables.WorldMapRedPinMinutesDuration), false, false, false, "red-pin.png", null, null,
                        RigInterface.strFrequency, Variables.currentBand, Variables.currentMode, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For a non-empty county, returns CountyClass's matched name, or a sentence saying the
        /// county is invalid. Both results are non-empty strings. An empty county returns an empty
        /// string when zeroLengthOK is set; otherwise it also goes through the lookup.
        /// </summary>
        public static string CheckIfValidCounty(string county, bool displayMessagebox = false, bool zeroLengthOK = true)
        {
            if (county.Length > 0 || !zeroLengthOK)
            {
                string ValidCounty = CountyClass.CheckIfValidCounty(county);
                if (ValidCounty.Length > 0)
                {
                    return ValidCounty;
                }
                return county + " is an invalid county name or abbreviation.";
            }
            return "";
        }

        /// <summary>
        /// Tab-sends-message on leaving the call box. With auto mode on, a phone mode plays the F2
        /// message. CW with at least two call characters sends the F2 string when a keying option
        /// is set or the string starts with 'RI:'.
        /// </summary>
        public static void SecondFieldEntry(Form frm, TextBox call, Label lblDialogue, Label lblPossibleDuplicates, Label lblSmallDialogue)
        {
            // Phone is matched on the mode's group, CW on the raw mode text.
            if (CW.GoAuto && RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
            {
                PhoneWaves.ProcessPHFKeys("F2", frm, lblSmallDialogue);
            }
            if (CW.GoAuto && Variables.currentMode == "CW" && call.TextLength > 1)
            {
                if (CW.KeyingOption > 0 || (CW.F2String.Length > 2 && CW.F2String.Substring(0, 3) == "RI:"))
                {
                    CW.SendBuffer(CW.F2String, lblSmallDialogue);
                }
            }
        }

        /// <summary>
        /// Work done after a contact is logged, in this order: network enter event, removal of the
        /// station's spot when duplicates are blocked, the F3 phone or CW message in auto mode, the
        /// optional jump to the next spot, the enter event, the optional auto spot, removal from
        /// the notes list, the mode-override reminder, a zero-frequency warning, a blue map pin,
        /// the worker's enter event and an upload. An empty log does nothing, and an exception
        /// silently stops the rest.
        /// </summary>
        public static void PostEnterProcessing(Form frm, TextBox txtCall, TextBox txtFrequency)
        {
            try
            {
                if (QSOList.QSOlist.Count > 0)
                {
                    N3FJPTCP.EnterEvent();
                    if (DXFiltering.BlockDuplicates)
                    {
                        // The logged station's spot is removed at its logged frequency, so it is
                        // not offered again.
                        double LastFrequency = 0.0;
                        double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, out LastFrequency);
                        DXFiltering.RemoveSpotFromList(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall, LastFrequency);
                    }
                    if (CW.GoAuto && RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                    {
                        // A throwaway label receives the F3 status text, which is never shown.
                        Label phLabel = new Label();
                        PhoneWaves.ProcessPHFKeys("F3", frm, phLabel);
                    }
                    if (CW.GoAuto && Variables.currentMode == "CW")
                    {
                        if (CW.KeyingOption > 0 || (CW.F3String.Length > 2 && CW.F3String.Substring(0, 3) == "RI:"))
                        {
                            Label cwLabel = new Label();
                            CW.SendBuffer(CW.F3String, cwLabel);
                        }
                    }
                    if (DXFiltering.JumpToNextDXSpotOnEntry)
                    {
                        DXFiltering.JumpToNextSpot(frm, txtCall, txtFrequency);
                    }
                    OnCompletedEnter();
                    SpotStationsOnEntry();
                    DeleteNotesListItem(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall);
                    if (ModeOverrideEnabled)
                    {
                        N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Reminder: Mode Override Enabled.\r\n\r\nLogging Mode = " + ModeUserOveride + "\r\nModeTST = " + RigInterface.PH_CWorDig(ModeUserOveride) + "</VALUE></CMD>");
                    }
                    // The zero-frequency warning applies only to a real, polled rig that returns
                    // its frequency, not to no rig or the API client.
                    if (RigInterface.PollingRig && RigInterface.RigName != "None" && RigInterface.RigName != "Client API" && RigInterface.ReturnFrequency && !RigInterface.TemporarilyDisableRigInterface)
                    {
                        double LoggedFrequency = 0.0;
                        double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, out LoggedFrequency);
                        if (LoggedFrequency == 0.0)
                        {
                            N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Please check rig interface (Settings > Rig Interface).  Frequency missing for last logged QSO.</VALUE><BACKCOLOR>Orange</BACKCOLOR></CMD>");
                            SystemSounds.Beep.Play();
                        }
                    }
                    // The blue pin is set only when the state-or-section map update returns false.
                    if (TelvalinExtensions.IsWorldMapActive && !BandSectionStateLookup.UpdateWorldMapForStateorSection())
                    {
                        TelvalinExtensions.worldMap.SetIcon(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall, "blue-pin.png");
                    }
                    WSJTWorker.EnterEvent();
                    WebContestUploadOther.HamDashUpload(true, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Under network logging the newest record may come from another machine. Only when its
        /// fldComputerName equals this host's name does this machine run PostEnterProcessing, so
        /// messages, spots and uploads happen once.
        /// </summary>
        public static void PostEnterProcessingTCP(Form frm, TextBox txtCall, TextBox txtFrequency)
        {
            try
            {
                // Only the computer that logged the contact does the post entry processing.
                if (QSOList.QSOlist.Count > 0 && QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldComputerName == Dns.GetHostName())
                {
                    PostEnterProcessing(frm, txtCall, txtFrequency);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Check before logging; true means go ahead. A number in the call box is taken as a
        /// frequency change and blocks logging. A call failing the digit or character test sets a
        /// message ending 'log the contact anyway.' and returns false. On the next Enter that
        /// phrase is found in the label and true is returned, which is how the operator overrides.
        /// Exceptions let the log proceed.
        /// </summary>
        public static bool PreLogCheck(TextBox call, Label lblDialogue, Label lblPossibleDuplicates)
        {
            try
            {
                if (ChangeFrequencyFromCallField(call))
                {
                    return false;
                }
                // Only the two messages set below contain the override phrase.
                if (lblDialogue.Text.Contains("log the contact anyway."))
                {
                    return true;
                }
                if (!CheckIf2ndOr3rdIsNumeric(call.Text))
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.Text = "The second or third Call character isn't numeric!\r\n\r\nPlease correct the call sign or press enter to log the contact anyway.";
                    call.Focus();
                    return false;
                }
                if (CheckIfValidCharacters(call.Text).Length > 0)
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.Text = "This Call field character is invalid: " + CheckIfValidCharacters(call.Text) + "\r\n\r\nPlease correct the call sign or press enter to log the contact anyway.";
                    call.Focus();
                    return false;
                }
                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// True for calls of two characters or fewer, for any call containing '/', and for calls
        /// whose second or third character is a digit. It is false only when both are non-digits,
        /// as in ABCD. Exceptions, such as a null call, also give true.
        /// </summary>
        public static bool CheckIf2ndOr3rdIsNumeric(string call)
        {
            try
            {
                if (call.Length > 2)
                {
                    if (call.IndexOf("/") > -1)
                    {
                        return true;
                    }
                    int i = 0;
                    bool worked1 = int.TryParse(call.Substring(1, 1), out i);
                    bool worked2 = int.TryParse(call.Substring(2, 1), out i);
                    if (!worked1 && !worked2)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the first call character outside slash, digits and upper-case A to Z (ASCII 47
        /// to 57 and 65 to 90), or an empty string when all pass. Lower case is rejected, so 'a1bc'
        /// returns 'a'. Hyphens and spaces are rejected too.
        /// </summary>
        public static string CheckIfValidCharacters(string call)
        {
            try
            {
                if (call.Length > 0)
                {
                    for (int i = 0; i < call.Length; i++)
                    {
                        int ASCII = StringFunctions.AsciiValueSingleCharacterString(call.Substring(i, 1));
                        if (ASCII <= 46 || ASCII >= 58)
                        {
                            if (ASCII <= 64 || ASCII >= 91)
                            {
                                return call.Substring(i, 1);
                            }
                        }
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same two tests as PreLogCheck, but with message boxes and no override. It returns false
        /// on either failure. The Allow flags only decide whether focus goes back to the box, which
        /// happens when the flag is false.
        /// </summary>
        public static bool CheckIfValidCallForEdit(TextBox call, bool AllowCallsWithNonNumeric = true, bool AllowInvalidCharacters = true)
        {
            if (!CheckIf2ndOr3rdIsNumeric(call.Text))
            {
                SystemSounds.Beep.Play();
                MessageBox.Show("The second or third Call character isn't numeric!", "Invalid Call", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (!AllowCallsWithNonNumeric)
                {
                    call.Focus();
                }
                return false;
            }
            if (CheckIfValidCharacters(call.Text).Length > 0)
            {
                SystemSounds.Beep.Play();
                MessageBox.Show("This Call field character is invalid: " + CheckIfValidCharacters(call.Text), "Invalid Call", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (!AllowInvalidCharacters)
                {
                    call.Focus();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits a received-county entry such as 'AAA+BBB' before logging. Each part is converted
        /// by ConvertABBRToCounty into MultipleCountiesReceivedList, and the box keeps only the
        /// first part, which is logged normally. The '+' form is refused, with a message and the
        /// text cut at the first '+', under TCP network logging or when the sent county list holds
        /// more than one county. The list is cleared on every call.
        /// </summary>
        public static void LogMultipleCountiesPreLogCheck(TextBox t)
        {
            try
            {
                MultipleCountiesReceivedList.Clear();
                if (t.TextLength > 0 && t.Text.Contains("+"))
                {
                    if (NetworkLogging.TCPNetworkLogging)
                    {
                        MessageBox.Show("You can only add multiple counties at once using the '+' method in File Share.  In TCP Networking, please click Recall to enter additional counties.", "+ Method Only Valid in File Share Networking", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Cut at the first '+', so 'AAA+BBB' becomes 'AAA'.
                        t.Text = t.Text.Substring(0, t.Text.IndexOf("+"));
                    }
                }
                if (CountyClass.CountyLineList.Count > 1 && t.Text.Contains("+"))
                {
                    MessageBox.Show("You can only add multiple counties at once using the '+' method if you are not on a county line.\r\n\r\n+ will not work if you have multiple counties listed when clicking Change County from the menu options. Please click Recall to enter additional counties.", "+ Method Only Valid With One County in Sent List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    t.Text = t.Text.Substring(0, t.Text.IndexOf("+"));
                }


                if (!NetworkLogging.TCPNetworkLogging && CountyClass.CountyLineList.Count < 2)
                {

                    if (t.TextLength > 0 && t.Text.Contains("+"))
                    {

                        // 'AAA+BBB+CCC' gives three entries and leaves 'AAA' in the box.
                        string[] s = t.Text.Split('+');
                        if (s.Count() > 1)
                        {
                            foreach (string r in s)
                            {
                                MultipleCountiesReceivedList.Add(CountyClass.ConvertABBRToCounty(r,false));
                            }
                            t.Text = s[0];
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// After the normal entry, writes one extra row for each further county in
        /// MultipleCountiesReceivedList. Each row is the newest QSOList record with fldCountyR
        /// swapped for the validated county, written straight to the file, and the original county
        /// is restored afterwards. The extra rows are not added to QSOList. Invalid names are
        /// reported and skipped, and the list is cleared at the end or on error.
        /// </summary>
        public static void LogMultipleCounties()
        {
            try
            {
                if (MultipleCountiesReceivedList != null)
                {
                    if (MultipleCountiesReceivedList.Count() > 0)
                    {
                        // Index 0 is skipped because that county was logged by the normal entry.
                        for (int i = 1; i < MultipleCountiesReceivedList.Count(); i++)
                        {
                            if (MultipleCountiesReceivedList[i].Length > 0)
                            {
                                VariablesQSORecord qso1 = new VariablesQSORecord();
                                // qso1 ends up pointing to the record in the list itself rather
                                // than a copy, hence the save and restore of fldCountyR around the
                                // write.
                                qso1 = QSOList.QSOlist[QSOList.QSOlist.Count - 1];
                                string BackupCountyR = qso1.fldCountyR;
                                qso1.fldCountyR = CountyClass.CheckIfValidCounty(MultipleCountiesReceivedList[i]);
                                if (qso1.fldCountyR.Length > 0)
                                {
                                    // StayOpen 0 opens, writes and closes the file for each extra
                                    // county.
                                    AddRecord(qso1, 0); // Write to file.
                                }
                                else
                                {
                                    MessageBox.Show(MultipleCountiesReceivedList[i] + " is an invalid county name or abbreviation.", "Invalid County Name or Abbreviation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                qso1.fldCountyR = BackupCountyR;
                            }
                        }
                    }
                }

                MultipleCountiesReceivedList.Clear();

            }
            catch (Exception ex)
            {
                MultipleCountiesReceivedList.Clear();
                MessageBox.Show(ex.Message, "Error Adding Multiple Counties",MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Puts the override mode into the box only when the override is on and a mode has been
        /// stored.
        /// </summary>
        public static void OverrideMode(TextBox txtMode)
        {
            if (ModeOverrideEnabled)
            {
                if (ModeUserOveride.Length > 0)
                {
                    txtMode.Text = ModeUserOveride;
                }
            }
        }

        /// <summary>
        /// For a digital-only contest, applies any mode override to a non-empty mode box and
        /// rejects a result that does not reduce to DIG, clearing the box and returning false.
        /// Non-digital contests and an empty box always pass.
        /// </summary>
        public static bool CheckIfModeisDigitalWhenModeForContestIsDigital(TextBox t, string ModeForContest)
        {
            if (ModeForContest == "DIG")
            {
                if (t.TextLength > 0)
                {
                    // The override is applied before the test, so an enabled override can replace
                    // a non-digital rig mode with a digital one.
                    OverrideMode(t);
                    if (RigInterface.PH_CWorDig(t.Text) != "DIG")
                    {
                        SystemSounds.Beep.Play();
                        MessageBox.Show(t.Text + " is not a digital mode.  Either enable Mode Override (Crtl + Shift + M), or on the Rig Interface form, select Don't Use for Mode", "Invalid Digital Mode", MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);
                        t.Text = "";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Flips the option, reports its state in the label with an extra reminder when it is
        /// switched on, and sets the menu check through the form-safe helper.
        /// </summary>
        public static void ToggleJumpToNextDXSpotOnEntry(Form f, Label l, ToolStripMenuItem m)
        {
            if (DXFiltering.JumpToNextDXSpotOnEntry == false)
            {
                DXFiltering.JumpToNextDXSpotOnEntry = true;
            }
            else
            {
                DXFiltering.JumpToNextDXSpotOnEntry = false;
            }
            l.Text = "Jump to next DX Spot on entry = " + DXFiltering.JumpToNextDXSpotOnEntry.ToString();
            FormFunctions.SetMenuItemSafe(f, m, DXFiltering.JumpToNextDXSpotOnEntry);
            if (DXFiltering.JumpToNextDXSpotOnEntry)
            {
                l.Text += "\r\nRemember to disable BEFORE calling CQ!";
            }
        }

        /// <summary>
        /// Switching the option on needs both rig polling and telnet spotting; otherwise it beeps,
        /// explains and leaves the option off. Switching it off is always allowed.
        /// </summary>
        public static void ToggleSpotStationsOnEntry(Form f, Label l, ToolStripMenuItem m)
        {
            if (Variables.SpotStationsOnEntry == false)
            {
                if (RigInterface.PollingRig == false || telnetWorker.TelnetEnabled()== false)
                {
                    SystemSounds.Beep.Play();
                    MessageBox.Show("DX Spotting & Rig Interface must first be enabled!", "DX Spotting & Rig Interface must first be enabled!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Variables.SpotStationsOnEntry = true;
            }
            else
            {
                Variables.SpotStationsOnEntry = false;
            }
            l.Text = "Automatically spot stations on entry = " + Variables.SpotStationsOnEntry.ToString();
            FormFunctions.SetMenuItemSafe(f,m, Variables.SpotStationsOnEntry);
        }

        /// <summary>
        /// Flips tab-sends-message mode. When on, SecondFieldEntry sends the F2 message on call tab
        /// and PostEnterProcessing sends F3 on Enter.
        /// </summary>
        public static void GoAutoCWToggle(Label l)
        {
            if (CW.GoAuto == false)
            {
                CW.GoAuto = true;
                l.Text = "Tab sends msg (TSM) enabled!\r\nF2 string sent on Call Tab\r\nF3 string sent on Enter";
            }
            else
            {
                CW.GoAuto = false;
                l.Text = "Tab sends msg (TSM) disabled.";
            }
        }

        /// <summary>
        /// Handles the main form's extra Ctrl and Ctrl+Shift shortcuts; true tells the caller the
        /// key was used. Arrow and page keys tune the rig only when key tuning is enabled. The Ctrl
        /// block below tests only the Control bit, so a Ctrl+Shift key that does not return here
        /// falls through to it: Ctrl+Shift+U pauses spots and Ctrl+Shift+O shows the shortcut list.
        /// </summary>
        public static bool KeyDownMainFormAdditionalCommands(Form f, object sender, KeyEventArgs e)
        {
            if ((((Control.ModifierKeys & Keys.Control) != 0) && ((Control.ModifierKeys & Keys.Shift) != 0)))
            {
                // The KeyCode text 'Next' is the Page Down key, because Keys.Next and
                // Keys.PageDown share a value.
                if (e.KeyCode.ToString() == "Up" || e.KeyCode.ToString() == "Down" || e.KeyCode.ToString() == "Left" || e.KeyCode.ToString() == "Right" || e.KeyCode.ToString() == "PageUp" || e.KeyCode.ToString() == "Next")
                {
                    if (RigInterface.EnableCtrlKeyTuning == false)
                    {
                        return false;
                    }
                    else
                    {
                        // true selects the Ctrl+Shift tuning step sizes.
                        RigInterface.TuneVFOFromKeypress(e.KeyCode.ToString(), true);
                        return true;
                    }
                }
                else if (e.KeyCode == Keys.A)
                {
                    // Toggle CW TX
                    if ((CW.KeyingOption > 0 && CW.KeyingOption < 4 && Variables.currentMode == "CW") || CW.TuningKeydownState == 1)
                    {
                        // CW keying options 1 to 3 in CW mode, or a tuning key already down,
                        // toggle the CW tuning key. Otherwise the rig's transmit state is flipped
                        // and tracked in TransmittingNowToggle.
                        CW.TuningKeyDown();
                    }
                    else
                    {
                        if (RigInterface.TransmittingNowToggle == false)
                        {
                            RigInterface.TransmittingNowToggle = true;
                            RigInterface.SetRigToTransmit(false);
                        }
                        else
                        {
                            RigInterface.TransmittingNowToggle = false;
                            RigInterface.SetRigToReceive(false);
                        }
                    }
                    return true;
                }
                else if (e.KeyCode == Keys.J)
                {
                    // Flips listAll, announces it by speech and asks the main form, through the
                    // network class's form action, to relist. There is no return here, so the Ctrl
                    // block below also runs and the method ends with false.
                    listAll = !listAll;
                    SpeakText s = new SpeakText();
                    s.SpeakASynchronously("list all is " + listAll.ToString());
                    N3FJPTCP.FormAction("<CMD><MAINFORMLIST></CMD>");
                }
                else if (e.KeyCode == Keys.H)
                {
                    if (telnetWorker.TelnetEnabled() && QSOList.QSOlist.Count > 0)
                    {
                        string Add = Variables.userCall;

                        // Self spot: the rig frequency, taken as megahertz, times 1000 gives
                        // kilohertz, with a prompt when it is zero. The command reads 'DX', the
                        // kilohertz value, the user's own call and ' QRV'. It needs telnet
                        // spotting and at least one logged contact.
                        double DXFrequency = RigInterface.numFrequency*1000;
                        if (DXFrequency == 0.0)
                        {
                            string s = "";
                            SystemSounds.Beep.Play();
                            InputBox.Display("Frequency Required to Post DX Spot", "Please enter the DX Spot Frequency in Kilohertz.", ref s);
                            double.TryParse(s, out DXFrequency);
                        }

                        if (DXFrequency > 0.0)
                        {
                            string qrvText = " QRV";

                            string spotCommand = "DX " + StringFunctions.CheckAndReformatForCommaInsteadOfDecimal(DXFrequency.ToString("f1")) + " " + Add + qrvText + "\r\n";
                            telnetWorker.TelnetWrite(spotCommand);
                            N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>" + spotCommand.Replace("\r\n", "") + " sent!</VALUE></CMD>");
                        }
                    }
                    else
                    {
                        if (telnetWorker.TelnetEnabled() == false)
                        {
                            MessageBox.Show("Please First Enable DX spotting by clicking Settings > DX Spotting > Configure.", "Please first enable DX Spotting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    return true;
                }
            }

            if ((((Control.ModifierKeys & Keys.Control) != 0)))
            {
                if (e.KeyCode.ToString() == "Up" || e.KeyCode.ToString() == "Down" || e.KeyCode.ToString() == "Left" || e.KeyCode.ToString() == "Right" || e.KeyCode.ToString() == "PageUp" || e.KeyCode.ToString() == "Next")
                {
                    if (RigInterface.EnableCtrlKeyTuning == false)
                    {
                        return false;
                    }
                    // false selects the plain Ctrl tuning step sizes.
                    RigInterface.TuneVFOFromKeypress(e.KeyCode.ToString(), false);
                    return true;
                }
                else if (e.KeyCode == Keys.H)
                {
                    // Adds the call box's station to the notes list, and opens the notes window
                    // unless one is already showing.
                    AddNotesListItem();
                    if (NotesListFormDisplaying == false)
                    {
                        frmNotesList nl = new frmNotesList();
                        nl.Owner = f;
                        nl.Show();
                    }
                    return true;
                }
                else if (e.KeyCode == Keys.O)
                {
                    // The shortcut list is shown modally, but false is returned, so the key is not
                    // reported as used.
                    DisplayShortcutListForm(f);
                    return false;
                }
                else if (e.KeyCode == Keys.U)
                {
                    // Pausing stops InsertCallInDXList from adding rows; resuming takes effect
                    // with the next spot.
                    DXFiltering.PauseDXSpotsScrolling = !DXFiltering.PauseDXSpotsScrolling;
                    if (DXFiltering.PauseDXSpotsScrolling == true)
                    {
                        N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>DXSpots scrolling lists paused.  Press Ctrl + U to resume.</VALUE></CMD>");
                    }
                    else
                    {
                        N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>DXSpots scrolling will resume on receipt of next spot.</VALUE></CMD>");
                    }
                }
                
            }       
            return false;
        }

        /// <summary>
        /// Start-up work that needs the main form. It shows warnings when auto spot or jump on
        /// entry is on, asks the upload permission question if never asked, and checks for a new
        /// country file. It then opens the watch list, starts the listener, reopens the world map
        /// and gray-line windows left open at the last close, and checks the program version. Any
        /// exception silently ends the sequence.
        /// </summary>
        public static void OnStartAfterLoad(Form f, Label lblDialogue, Label lblPossibleDuplicates, Label lblOperatingTime, Label lblBand, Label lblMode, Label lblRecentContacts,
            Label lblScoreStatistics)
        {
            try
            {
                // Spot-on-entry warning in yellow. When both options are on, the orange jump
                // warning below overwrites it.
                if (Variables.SpotStationsOnEntry)
                {
                    lblDialogue.Text = "Ready to Begin!\r\n\r\nCareful, spot stations on entry is enabled.\r\nPlease disable before calling CQ.";
                    lblDialogue.BackColor = Color.Yellow;
                }

                if (DXFiltering.JumpToNextDXSpotOnEntry)
                {
                    lblDialogue.Text = "Ready to Begin!\r\n\r\nCareful, jump to next DX Spot on entry is enabled.\r\nPlease disable before calling CQ.";
                    lblDialogue.BackColor = Color.Orange;
                    lblPossibleDuplicates.Text = "Careful, jump to next DX Spot on entry is enabled.\r\nPlease disable before calling CQ.";
                    lblPossibleDuplicates.BackColor = Color.Orange;
                    SystemSounds.Beep.Play();
                }

                if (Variables.AskedPermissionForHamdash == false && WebContestUploadOther.HamDashEnable==false)
                {
                    WebContestUploadOther.AskPermissionForHamDash();
                }

                CheckForNewCountryList();
                WatchList.OpenWatchListFile();
                if (WSJTWorker.WSJTEnabled == true)
                {
                    WSJTWorker.StartListening(WSJTWorker.WSJTport, WSJTWorker.WSJTip);
                }
                if (Variables.WorldMapActiveOnForm1Close)
                {
                    // The map receives the user's longitude with its sign flipped, as CallTab does
                    // for its markers.
                    TelvalinExtensions.worldMap = new WorldMap(f, Variables.userLatitude, Variables.userLongitude * -1.0);
                }
                if (Variables.GrayLineMapActiveOnForm1Close)
                {
                    SolarTerminatorForm solarTerminatorForm = new SolarTerminatorForm(f);
                }
                CheckForNewVersion();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the server program list only when its last-modified date differs from the stored
        /// one, then stores the new date. Lines split on '|': name, version, minimum allowed,
        /// display name and download link. A line for the extensions package only records its
        /// version. When this program's line shows a newer version the user has not chosen to skip,
        /// the downloader opens modally. An exception clears the stored date, so the next start
        /// checks again.
        /// </summary>
        public static void CheckForNewVersion()
        {
            try
            {
                string ServerFile = "http://www.contestlog.example/downloads/ProgramList.txt";
                string ModifiedDate = WebData.DetermineWhenLastUpdated(ServerFile, "ISO-8859-1", false, "");


                if (Variables.LastProgramTableListCheckDate != ModifiedDate)
                {
                    Variables.LastProgramTableListCheckDate = ModifiedDate;
                    string s2 = WebData.GetWebDataString(ServerFile, "ISO-8859-1", false, 5000, false, "");
                    string NewName = "";
                    string NewVersion = "";
                    string MinAllow = "";
                    string DownloadLink = "";

                    foreach (string s in s2.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                    {
                        string[] t = s.Split('|');
                        // Names are compared without regard to case by upper-casing both sides.
                        if (t[0].ToUpper() == "TELVALIN EXTENSIONS".ToUpper())
                        {
                            Variables.TelvalinExtensionsLatestVersion = t[1];
                        }
                        if (t[0].ToUpper() == "FENVIDEX's NDQP Contest Log (Out of State)".ToUpper())
                        {
                            NewName= t[3];
                            NewVersion = t[1];
                            MinAllow = t[2];
                            DownloadLink = t[4];
                            break;
                        }
                    }
                    if (NewName.Length > 0)
                    {
                        // A result of -1 from VersionCompare opens the downloader; any other
                        // result does nothing.
                        int Result = StringFunctions.VersionCompare(Constants.ProgramVersion, NewVersion);
                        if (Result == -1)
                        {
                            if (Variables.DontRemindForUpdateVersion != NewVersion)
                            {
                                frmSetupDownloader frmSD = new frmSetupDownloader(NewVersion, NewName,MinAllow,DownloadLink);
                                frmSD.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                Variables.LastProgramTableListCheckDate = "";
            }
        }

        /// <summary>
        /// Checks a grid locator: two upper-case letters, then two digits, plus two letters of
        /// either case when MinCharacters is 6. FN31 and FN31pr pass, fn31 fails on case, and FN3
        /// fails on length. An empty string passes only with ZeroLenOK. Characters beyond those
        /// tested are not examined, so with MinCharacters 4, FN31zz9 passes.
        /// </summary>
        public static bool GridCheck(string s, int MinCharacters=4, bool ZeroLenOK = false)
        {
            if (s.Length == 0)
            {
                if (ZeroLenOK == true)
                {
                    return true;
                }
            }

            if (s.Length < MinCharacters)
            {
                return false;
            }
            // Only the first pair must be upper case. The pair after the digits is lower-cased
            // before its test, so either case passes there.
            if (s[0] < 'A' || s[0] > 'Z')
            {
                return false;
            }
            if (s[1] < 'A' || s[1] > 'Z')
            {
                return false;
            }
            if (s[2] < '0' || s[2] > '9')
            {
                return false;
            }
            if (s[3] < '0' || s[3] > '9')
            {
                return false;
            }
            if (MinCharacters == 6)
            {
                if (s.ToLower()[4] < 'a' || s.ToLower()[4] > 'z')
                {
                    return false;
                }
                if (s.ToLower()[5] < 'a' || s.ToLower()[5] > 'z')
                {
                    return false;
                }
            }
            return true;
        }

        public static void MinuteTick()
        {
        }

        /// <summary>
        /// Sets the shared closing flag and stops the listener worker.
        /// </summary>
        public static void FinalClosingProcedures()
        {
            Variables.ApplicationClosing = true;
            WSJTWorker.StopListening();
        }


        /// <summary>
        /// Lists, sorted and comma-separated, the text of every section label whose fore color is
        /// not the worked multiplier color; unworked ND, AK and MN give 'AK, MN, ND'. Errors, such
        /// as a label slot that was never filled, give an empty string.
        /// </summary>
        public static string GetSectionsRemainingList()
        {
            try
            {
                string s = "";
                List<string> b = new List<string>();
                for (int i = 0; i < Constants.SectionCount; i++)
                {
                    // Worked status is read from the label colors, so it depends on worked labels
                    // having been colored with exactly MultiplierColorWorked.
                    if (lblSecCtl[i].ForeColor != Variables.MultiplierColorWorked)
                    {
                        b.Add(lblSecCtl[i].Text);
                    }
                }
                if (b != null)
                {
                    if (b.Count > 0)
                    {
                        b.Sort();
                        for (int i2 = 0; i2 < b.Count; i2++)
                        {
                            s += b[i2];
                            if (i2 < (b.Count - 1))
                            {
                                s += ", ";
                            }
                        }
                    }
                }

                 return s;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Adds 'call|frequency' to NotesList. A missing call comes from the CW class's call field.
        /// A missing frequency comes from the rig's frequency text, then from the newest matching
        /// entry in the DX spot arrays. With a call present, the entry is added, the list sorted,
        /// the station added as a spot at the current UTC time and the notes event raised; with no
        /// call nothing happens.
        /// </summary>
        public static void AddNotesListItem(string call = "", string frequency = "")
        {
            try
            {
                if (call.Length == 0)
                {
                    call = CW.CallField;
                }
                if (frequency.Length == 0)
                {
                    frequency = RigInterface.strFrequency;
                }

                if (frequency.Length == 0)
                {
                    // Searches from index counterSpot down to 0, so the newest spot for the call
                    // wins.
                    for (int i = DXFiltering.counterSpot; i > -1; i--)
                    {
                        if (DXFiltering.Call[i] == call)
                        {
                            frequency = DXFiltering.Frequency[i];
                            break;
                        }
                    }
                }

                if (call.Length > 0)
                {
                    // Sorted as plain strings, so entries order by call and then by frequency.
                    NotesList.Add(call + "|" + frequency);
                    NotesList.Sort();
                    DXFiltering.AddDXSpotToArray(call, CountryList.DeterminePrefix(call), frequency, DateTime.UtcNow, "", "", "", "", "");
                    OnNoteUpdated();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every note whose text contains call anywhere, so a short call also removes
        /// longer ones that contain it: AB1 also removes AB1CD|14025. The list is re-sorted and the
        /// event raised even when call is empty.
        /// </summary>
        public static void DeleteNotesListItem(string call = "")
        {
            try
            {
                if (call.Length > 0)
                {
                    for (int i = NotesList.Count - 1; i >= 0; i--)
                    {
                        if (NotesList[i].Contains(call))
                        {
                            NotesList.RemoveAt(i);
                        }
                    }
                }
                NotesList.Sort();
                OnNoteUpdated();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the fixed shortcut text in a modal viewer. The text only describes keys and does
        /// not drive them, so it has to be changed by hand when a shortcut changes.
        /// </summary>
        public static void DisplayShortcutListForm(Form frm)
        {

            frmViewText f = new frmViewText("\r\nFENVIDEX Software Shortcut List\r\n\r\n\r\n"
                +"ESC  Clear entry fields or stop CW transmission\r\n\r\n"
                +"Up and Down Arrow keys change CW speed\r\n\r\n"
                +"Alt + C  Clear entry fields\r\n"
                +"Alt + N  Net Manager Form (AC Log Only)\r\n"
                +"Alt + P  Spot Last\r\n"
                +"Alt + R  Reloads all fields from last entry\r\n"
                +"Alt + S  Search (AC Log Only)\r\n\r\n"
                +"Ctrl + B  Backup Options\r\n"
                +"Ctrl + D  DX Spotting Setup\r\n"
                +"Ctrl + E  Band Map\r\n"
                +"Ctrl + F  Frequency Change\r\n"
                +"Ctrl + H  Notes List (with a call in the Call field)\r\n"
                +"Ctrl + I  Frequency Privileges\r\n"
                +"Ctrl + K  CW Keyboard Buffer\r\n"
                +"Ctrl + L  Country List\r\n"
                +"Ctrl + M  Net Manager (AC Log Only)\r\n"
                +"Ctrl + N  Network Status Display\r\n"
                +"Ctrl + O  Shortcut List\r\n"
                +"Ctrl + P  Phone Setup\r\n"
                +"Ctrl + Q  Moves focus to Recent Contacts list for blind ham navigation\r\n"
                +"Ctrl + R  Rig Interface Setup\r\n"
                +"Ctrl + S  Setup\r\n"
                +"Ctrl + T  Statistics\r\n"
                +"Ctrl + U  Pause scrolling of DX Spots list(s)\r\n"
                +"Ctrl + W  CW Setup Form\r\n\r\n"
                +"Ctrl + X  Quickly toggle between three rigs (configured on rig, CW & phone forms)\r\n"
                +"Ctrl + Z  Set Focus to DX Spots List\r\n\r\n"
                +"Ctrl + Shift + A  Toggles rig from transmit to receive\r\n"
                +"Ctrl + Shift + C  Display Bearing as compass heading\r\n"
                +"Ctrl + Shift + D  Display large, floating DX Spots list form\r\n"
                +"Ctrl + Shift + E  Auto advance to the next DX spot on enter\r\n"
                +"Ctrl + Shift + F  Displays frequency column in QSO list(contesting programs only)\r\n"
                +"Ctrl + Shift + G  CW Tab Sends Message(TSM)\r\n"
                +"Ctrl + Shift + H  Spot Me\r\n"
                +"Ctrl + Shift + J  Overrides List option butons of Last 20 or All (for blind hams)\r\n"
                +"Ctrl + Shift + L  Audio Alert of unconfirmed DX Spots, who are LoTW users(AC Log Only)\r\n"
                +"Ctrl + Shift + M  Mode Override (contest software only)\r\n"
                +"Ctrl + Shift + P  Hides passwords for LoTW, Club Log and eQSL(AC Log only)\r\n"
                +"Ctrl + Shift + R  Disable rig interface band and mode updates\r\n"
                +"Ctrl + Shift + S  Read next serial number(for blind hams)\r\n"
                +"Ctrl + Shift + T  Spot DX on entry(contest software only).\r\n"
                +"Ctrl + Shift + W  CW Strings mini form.\r\n"
                +"Ctrl + Shift + X  Clear a DX Spot (the call you want to clear in the call field).\r\n"
                +"Ctrl + Shift + Z  Advance to the next DX Spot(rig interface must be enabled).\r\n\r\n\r\n"
                +"Band Map - Click on a blue area or title bar of the band map to use these:\r\n\r\n"
                +"Ctrl + Shift + H  Hide the Horizontal / Vertical button\r\n"
                +"Ctrl + Shift + L  Disables display of LoTW users as Red spots(AC Log only)\r\n"
                +"Ctrl + Shift + N  Disables display new multipliers as italic\r\n"
                +"F  Band map will follow rig's frequency.\r\n"
                +"Shift + C  Clears band map\r\n\r\n\r\n"
                +"Rig Keyboard Fine Tuning(with rig interface enabled):\r\n\r\n"
                +"SSB:\r\n"
                +"Ctrl + Left / Right(large jump) : +-500 Hz\r\n"
                +"Ctrl + Shift + Left / Right(medium jump) : +-150 Hz\r\n"
                +"Ctrl + Up / Down(small jump) : +-50 Hz\r\n"
                +"Ctrl + Shift + Up / Down(tiny jump) : +-10 Hz\r\n"
                +"Ctrl + PgUp / PgDn (NA Sprint large jump) : +- 5000 Hz\r\n"
                +"Ctrl + Shift + PgUp / PgDn (NA Sprint small jump) : +- 1000 Hz\r\n\r\n"
                +"CW / DIG:\r\n"
                +"Ctrl + Left / Right(large jump) : +-250 Hz\r\n"
                +"Ctrl + Shift + Left / Right(medium jump) : +-80 Hz\r\n"
                +"Ctrl + Up / Down(small jump) : +-20 Hz\r\n"
                +"Ctrl + Shift + Up / Down(tiny jump) : +-5 Hz\r\n"
                +"Ctrl + PgUp / PgDn (NA Sprint large jump) : +- 5000 Hz\r\n"
                +"Ctrl + Shift + PgUp / PgDn (NA Sprint small jump) : +- 1000 Hz\r\n", "Shortcut List  (Ctrl + O)",false);
            f.ShowDialog();
        }

        /// <summary>
        /// Waits for a background save before the next one, in file-share mode only. If the worker
        /// is busy it shows a notice in c, waits up to 15000 ms while the worker stays busy, then
        /// restores the text. If the worker is still busy, it offers to wait again through a
        /// recursive call. Returns whether the worker is still busy; TCP network logging, errors
        /// and an idle worker return false.
        /// </summary>
        public static bool CheckStatusOfSavingThread(BackgroundWorker bw, Control c)
        {
            try
            {
            if (NetworkLogging.TCPNetworkLogging == false)
            {
                if (bw.IsBusy == true)
                {
                    string s = c.Text;
                    c.Text= "Still saving previous QSO.  Check file permissions, security protection software and network if problem persists.";
                    Application.DoEvents();
                    // Compared with ElapsedMilliseconds, so 15000 is fifteen seconds.
                    double TimeSeconds = 15000;
                    System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                    sw.Start();

                    // The loop body is empty. Apart from the DoEvents call above, no window
                    // messages are processed during the wait.
                    do
                    {
                    } while (sw.ElapsedMilliseconds < TimeSeconds && bw.IsBusy == true);
                    sw.Stop();
                    c.Text = s;

                    if (bw.IsBusy ==true)
                    {
                        SystemSounds.Beep.Play();
                        DialogResult r=MessageBox.Show("Still saving previous QSO.Check file permissions, security protection software and network if problem persists.\r\n\r\nWould you like to try again?",
                            "Try Saving Previous QSO Again?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (r == DialogResult.Yes)
                        {
                            // Each Yes waits up to another 15000 ms; this call then returns the
                            // worker's state after the retries.
                            CheckStatusOfSavingThread(bw, c);
                        }
                    }
                    return bw.IsBusy;
                }
            }
            return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the country file's server last-modified date with the stored CountryUpdateDate.
        /// When they differ and a date was stored before, the user is offered the download, and the
        /// new date is stored either way, so declining means no prompt until the server file
        /// changes again. With nothing stored yet, the date is recorded without asking. An empty
        /// server date or any error changes nothing.
        /// </summary>
        public static void CheckForNewCountryList()
        {
            try
            {
                RetrieveWebsiteStoredSettings();
                string arrlpre3Link = "http://www.country-files.com/fenvidex/arrlpre3.txt";
                if (WebsiteStoredSettings.Length > 0)
                {
                    arrlpre3Link = StringFunctions.ParseFieldInXMLRecord(WebsiteStoredSettings, "ARRLPRE3LINK");
                }

                string ModifiedDate = WebData.DetermineWhenLastUpdated(arrlpre3Link, "ISO-8859-1", false, "");
                if (ModifiedDate.Length > 0)
                {
                    if (Variables.CountryUpdateDate != ModifiedDate)
                    {
                        if (Variables.CountryUpdateDate.Length > 0)
                        {
                            if (MessageBox.Show("There is a new country list file.  If you would like to download the file now, click Yes.  Otherwise, you can update the country list file anytime by clicking File > Download Country Files from KD0XYZ.", "New Country List File Available.", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                DownloadCountryFilesFromAD1C();
                            }
                        }
                        Variables.CountryUpdateDate = ModifiedDate;
                        SaveCountryFileDate();
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the date in its own XML file in the shared folder, next to the country files it
        /// describes.
        /// </summary>
        private static void SaveCountryFileDate()
        {
            try
            {
                UserPreferencesGeneric uPref = new UserPreferencesGeneric();
                uPref.UpdateUserPreferences("CountryUpdateDate", Variables.CountryUpdateDate);
                uPref.SaveSettingsFile(userPathShared + @"\" + "CountryUpdateDate.xml");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the date back during OnStart. With no file, CountryUpdateDate is left unchanged.
        /// </summary>
        private static void LoadCountryFileDate()
        {
            try
            {
                if (ApplicationPath.FileExists(userPathShared + @"\" + "CountryUpdateDate.xml"))
                {
                    UserPreferencesGeneric uPref = new UserPreferencesGeneric();
                    uPref.LoadSettingsFile(userPathShared + @"\" + "CountryUpdateDate.xml");
                    Variables.CountryUpdateDate = uPref.GetUserPerferences("CountryUpdateDate", "");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refreshes the clocks on each call. If the short local time contains AM or PM, the local
        /// clock uses 12-hour h:mm:ss with the designator in its own label; otherwise it uses
        /// 24-hour H:mm:ss and blanks that label. UTC is always HH:mm:ss, and utcLabel is left as
        /// it is.
        /// </summary>
        public static void UpdateClocks(Label localTime, Label localAMPM, Label utcTime, Label utcLabel)
        {
            try
            {
                // Update the local time and local clock labels.
                string s = DateTime.Now.ToShortTimeString();
                // Twelve-hour cultures are detected only by the AM or PM text. Designators in
                // other languages fall to the 24-hour branch.
                if (s.Contains("AM") || s.Contains("PM"))
                {
                    localTime.Text = DateTime.Now.ToString("h:mm:ss");
                    localAMPM.Text = DateTime.Now.ToString("tt");
                }
                else
                {
                    localTime.Text = DateTime.Now.ToString("H:mm:ss");
                    localAMPM.Text = "";
                }

                utcTime.Text = DateTime.UtcNow.ToString("HH:mm:ss");
            }
            catch
            {
            }
        }


        public static void UploadOnEntryAll(Label l)
        {
        }
    }
}
