/*
 * Holds program-wide settings and current state as public static fields with built-in defaults.
 * They cover the operating band and mode, the user's station details, and colours and fonts for
 * lists, forms, labels, text boxes and buttons. They also cover window placement, feature
 * switches, file paths and remembered dates. Any code can read or change them directly, and no
 * member here loads or saves them. One colour is parsed from text when the class is first used;
 * the fonts start null.
 */
using System.Drawing;

namespace ZalleDor
{
    public class Variables
    {
        /// <summary>
        /// The current band and mode are text, starting at "15" and "CW".
        /// </summary>
        public static string currentBand = "15";
        public static string currentMode = "CW";

        /// <summary>
        /// The user's station details are all empty until set; the zones are strings, not numbers.
        /// </summary>
        public static string userCall = "";
        public static string RegistrationCall = "Unregistered";
        public static string userState = "";
        public static string userSection = "";
        public static string userClass = "";
        public static string userCountry = "";
        public static string userCounty = "";
        public static string userGrid = "";
        public static string userInitials = "";
        public static string userName = "";
        public static string userOperator = "";
        public static string userCheck = "";
        public static string userContinent = "";
        public static string userCQZone = "";
        public static string userITUZone = "";
        public static string userOther1 = "";

        public static string ModeForThisContest = "";

        public static Color MultiplierColorWorked = Color.Blue;
        public static Color MultiplierColorRemaining = Color.DarkRed;
        public static Color MultiplierColorNeededSpot = Color.Green;

        public static Color MainListBackcolor = Color.WhiteSmoke;
        /// <summary>
        /// The only colour built from text: StringFunctions.StringToColor parses "240,240,240" when
        /// the class is first touched.
        /// </summary>
        public static Color MainListAlternatingBackcolor = StringFunctions.StringToColor("240,240,240");
        public static Color MainListForecolor = Color.Black;
        public static Color DXListBackcolor = Color.MidnightBlue;
        public static Color DXListForecolor = Color.White;

        public static Color ActiveTextBoxBackColor = Color.White;
        public static Color FormColor = Color.LightGray;
        public static Color FormForeColor = Color.Black;

        public static Color LabelBackColor = Color.Navy;
        public static Color LabelForeColor = Color.White;
        public static Color LabelOtherBackColor = Color.Navy;
        public static Color LabelOtherForeColor = Color.White;

        public static Color TextBoxBackColor = Color.White;
        public static Color TextBoxForeColor = Color.Black;

        public static Color btnBackcolor = Color.Gainsboro;
        public static Color btnForecolor = Color.Black;

        /// <summary>
        /// These fonts are null until assigned, so reading one earlier gives null. The Restore
        /// fonts below are separate references from the active ones.
        /// </summary>
        public static Font MainListFont;
        public static Font DXListFont;
        public static Font FormFont;
        public static Font LabelFont;
        public static Font TextBoxFont;

        public static Font RestoreTextBoxFont;
        public static Font RestoreFormFont;
        public static Font RestoreMainListFont;
        public static Font RestoreDXListFont;

        public static Font RestoreLabelFont;

        public static bool UseDXSpotsListBackColorOnBandmap = true;

        /// <summary>
        /// Main window placement, all zero by default; ResetFormWidthandHeight starts false.
        /// </summary>
        public static int FormLocationX = 0;
        public static int FormLocationY = 0;
        public static int FormWidth = 0;
        public static int FormHeight = 0;
        public static bool ResetFormWidthandHeight = false;

        /// <summary>
        /// The transmitter ID and password status are strings holding "0", not numbers.
        /// </summary>
        public static string userTransmitterID = "0";
        public static string userPasswordStatus = "0";
        /// <summary>
        /// Latitude and longitude defaults, stored as doubles.
        /// </summary>
        public static double userLatitude = 40.0;
        public static double userLongitude = 95.0;
        public static double userFormSize = 1;
        public static bool userShowSettingsFormOnStartup = true;
        public static bool ListPreviousMatchesOnCallTab = false;

        public static bool IncrementByAllBands = true;
        public static bool FillFieldsWhenTabbingFromCall = false;
        /// <summary>
        /// A byte rather than a bool, so it can hold more than two states; it starts at 0.
        /// </summary>
        public static byte VoiceNavigationEnabled = 0;

        /// <summary>
        /// Default reports as text: three characters for CW and DIG, two for PH.
        /// </summary>
        public static string RSTDefaultCW = "599";
        public static string RSTDefaultPH = "59";
        public static string RSTDefaultDIG = "599";
        public static bool RecordRST = true;
        public static bool LeapOverRSTFields = false;

        public static bool BearingAsCompassPoint = false;

        public static bool StatisticsSortOnCount = true;

        public static bool ShowBandMapOnStart = true;

        /// <summary>
        /// Start-up display switches; of these, only the band map starts on by default.
        /// </summary>
        public static bool ShowSeparateDXFormOnStart = false;
        public static bool ShowFrequencyChangeFormOnStart = false;
        public static bool SuppressDXSpotsTextAutofill = false;

        public static string FrequencyPrivilegesLicenseClass = "E";

        public static bool N3FJPTCPEnabled = false;
        /// <summary>
        /// Port number as an int, 1100 by default; the switch above starts off.
        /// </summary>
        public static int N3FJPTCPPort = 1100;

        public static bool CloseFreqFrmOnAction = true;

        public static bool HistoryFileLookupEnabled = false;
        public static bool HistoryFileReminderEnabled = false;
        public static bool HistoryFileProcessingDisabled = false;
        public static bool HistoryFileNameDisplayEnabled = false;
        public static string HistoryFileAlternativeLocation = "";

        public static bool DisplayDXSpotsSumGraphOnStartUp = false;
        public static bool DXSpotsSumGraphOnTop = false;

        public static string Rig1Path = "";
        public static string Rig2Path = "";
        public static string Rig3Path = "";
        public static string CW1ConfigPath = "";
        public static string CW2ConfigPath = "";
        public static string CW3ConfigPath = "";
        public static string PH1ConfigPath = "";
        public static string PH2ConfigPath = "";
        public static string PH3ConfigPath = "";
        /// <summary>
        /// A byte starting at 0, while the three rig paths and six config paths above start empty.
        /// </summary>
        public static byte LastRigToggled = 0;

        public static bool SpotStationsOnEntry = false;
        public static bool ShowBands = false;

        public static bool AlternateMainListBackcolorWithDefault = true;
        /// <summary>
        /// Dates are kept as strings and start empty; no parsing happens here.
        /// </summary>
        public static string LastProgramTableListCheckDate = "";
        public static string DontRemindForUpdateVersion = "";

        public static bool ShowDXSpotsOnFreqPrivForm = false;

        public static string LastCallStateListDownloadDate = "";

        /// <summary>
        /// Starts false; nothing in this class sets it.
        /// </summary>
        public static bool ApplicationClosing = false;

        public static byte NewAlertSetting = 4;

        public static string LastStateQSOCountyListDownloadDate = "";
        public static string CountryUpdateDate = "";

        public static bool PlayAudioAlertWhenMyCallSpotted = true;

        public static bool WorldMapActiveOnForm1Close = false;
        public static bool GrayLineMapActiveOnForm1Close = false;
        /// <summary>
        /// Durations in minutes as doubles, 20 each.
        /// </summary>
        public static double WorldMapBluePinMinutesDuration = 20;
        public static double WorldMapRedPinMinutesDuration = 20;
        public static double WorldMapPurplePinMinutesDuration = 20;
        public static bool PlayDuplicateAudioAlert = true;

        public static bool FirstLaunch = false;
        public static bool AskedPermissionForHamdash = false;

        /// <summary>
        /// Alternate scoring is off by default, and a PowerMultiplier of 1.0 leaves any value it
        /// multiplies unchanged.
        /// </summary>
        public static bool UseAlternateScore = false;
        public static double PowerMultiplier = 1.0;

        public static string TelvalinExtensionsLatestVersion = "1.0.11";

        /// <summary>
        /// Default titles: the first is plain "Other", while the rest carry their number, 2 to 8.
        /// </summary>
        public static string UserOther1Title = "Other";
        public static string UserOther2Title = "Other2";
        public static string UserOther3Title = "Other3";
        public static string UserOther4Title = "Other4";
        public static string UserOther5Title = "Other5";
        public static string UserOther6Title = "Other6";
        public static string UserOther7Title = "Other7";
        public static string UserOther8Title = "Other8";
    }
}
