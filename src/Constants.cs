using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Contest-specific settings for this build; other parts of the program read these values to
    /// drive scoring, dupes and file names.
    /// </summary>
    public static class Constants
    {

        public const string ProgramName = "FENVIDEX's NDQP Contest Log (Out of State)";
        public const string SplashProgramName = "NDQP Contest Log (Out of State)";
        public const string ProgramADIFName = "FENVIDEX's NDQP Contest Log (Out of State)";
        public const string CabrilloContestName = "ND-QSO-PARTY";
        public const string Copyright = "1997 - 2015";
        public const string Directory =  "ND-QSO-Party-OutOfState";
        public const string StateParty = "ND";
        /// <summary>
        /// Out-of-state build: entrants outside the state work stations in StateParty's counties.
        /// </summary>
        public const bool InState = false;
        public const bool CountyLineAllowed = true; //Most contests are False
        /// <summary>
        /// CountyList sizes its per-state arrays at 60, so this count must stay under 60.
        /// </summary>
        public const int SectionCount = 59;         //Number of States - CanProv - Mexico - DX - Hawaii (if not allowed)
        /// <summary>
        /// 3 makes the same call on a different band or mode a new QSO instead of a dupe.
        /// </summary>
        public const int DupeCriteria = 3;          //1 = Call Only, 2 = Call & Band, 3 = Call & Band & Mode - most contests are 2
        public const int MultiplierCriteriaCounties = 1;   //0 = none or 1 = each county
        public const int MultiplierCriteriaSections = 0;   //0 = none or 1 = each county
        public const int MultiplierCriteriaDX = 0;         //0 = none or 1 = each or 2 = per band
        public const bool OnlyCount1ForDXMultiplier = false; //Some contests, only the 1st station works in the stat gets the Mult. (RSGB)
        public const bool CountHostingStateAsMultiplier = true;    //Most contests are True
        public const double PointsPerCWQSO = 1.0;   //This NAQP Specific but may be needed elsewhere
        public const double PointsPerDIGQSO = 1.0;   
        public const double PointsPerPHQSO = 1.0;      //This NAQP Specific but may be needed elsewhere


        public const bool SPCNumToSerialforADIF = false;  //When exporting an ADIF, put any SPC number int he Serial Number for ADIF (IARU)
        public const bool SerialNumberSentNeeded = false;


        public const bool LogDigitalAsCW = false;     //False: Log as Submitted false: Log as CW (FSR)
        public const bool DefaultUserFillFieldsDeterminedByCallOptionOnOrOff = false; //Controls the User Data fill fields


        public const string CountryListFileName = "arrlpre3.txt";
        public const string CountyFileName = "county2.txt";

        public const bool RecordRSTDefault = true;   //Controls if the default action records RST info. CQ amateur radio says they don't want it recorded.

        public const double RegistrationFee = 8.99;     //Amount for full upgrades

        public const double PasswordMultiplier = 160;   //Determines if a password is registered @2:00pm, 4:30pm, 7pm, etc
        public const double PasswordMultiplier2 = 50;   //Determines if a password is registered @1:30pm, 2:30pm, 3:30pm, etc

        public const string PasswordRegisteredValue = "11.8"; //UTC time 
        public const string PasswordNotRegisteredValue = "2112"; //UTC time 

        /// <summary>
        /// The leading spaces are part of the title that FullTitle builds.
        /// </summary>
        public const string URL = "                                                                                  www.fenvidex.example"; //use enough spaces to ensure proper alignment

        public const string RegistrationLink = "http://www.fenvidex.example";
        public const string HelpLink = "http://www.fenvidex.example/help";

        public const string DirectoryToplevel = "Telvalin\\FENVIDEX Software";
        public const string DirectoryShared = "Telvalin\\FENVIDEX Software\\Shared";

        public const string SettingsFileName = "Settings.xml";             
        public const string ProgramDataFileName = "Garchrt.xml";              
        public const string RigInterfaceSettingsFileName = "RigSettings.xml";
        public const string NetworkDisplaySettingsFileName = "NetworkDisplaySettings.xml";
        public const string DXSpottingSettingsFileName = "DXSpottingSettings.xml";
        public const string CommonSettingsFileName = "CommonSettings.xml";
        public const string ADIFCntFileName = "ADIFCnt.txt";
        public const string DefaultLogFileName = "LogData.mdb";
        public const string CWSettingsFileName = "CWSettings.xml";
        public const string WinkeySettingsFileName = "WinkeySettings.xml";
        public const string PHSettingsFileName = "PHSettings.xml";
        public const string BandPlanFileName = "BandPlan.txt";
        public const string Form1Listview1ColumnWidthFileName = "MainListColumnWidth.xml";
        public const string Form1Listview1ColumnOrderFileName = "MainListColumnOrder.xml";

        public const string ColorsAndFontsFileName = "ColorAndFontSettings.xml";

        public static string FullTitle {
            get { return ProgramName + " " + ProgramVersion + URL; }
        }

        /// <summary>
        /// Set once from the assembly's product version when the class is first used.
        /// </summary>
        public static string ProgramVersion = Application.ProductVersion;  //This pulls from the AssemblyInfo.cs file


    }
}
