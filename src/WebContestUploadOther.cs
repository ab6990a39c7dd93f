/*
 * Builds a contest score summary and posts it to up to three score-posting URLs (the CQ, COL and
 * OTH targets) and to a scoreboard service at HamDashURL. It also keeps the settings those uploads
 * need. AutomaticUploadRoutine is the periodic entry point. It calls HamDashUpload on every call
 * and, while any of the three targets is enabled, starts ThreadForAutomaticUpload on every third
 * call; that thread builds XML with CreateUploadText and posts it through HttpPOST. All state sits
 * in public static fields shared by these methods, so GetContestName, CheckNameMode and the dialog
 * methods can rewrite contestName and mode between uploads. LoadPrefernces fills credentials and
 * categories, and SavePrefernces writes them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Media;
using System.Threading;

namespace ZalleDor
{
    /// <summary>
    /// Static holder for the uploader's category settings, per-target credentials and upload
    /// bookkeeping; it is never instantiated, and every member is reached through the class name.
    /// </summary>
    class WebContestUploadOther
    {
        /// <summary>
        /// An empty value here makes CreateUploadText and HamDashUpload fill it from GetContestName
        /// on their next run.
        /// </summary>
        public static string contestName = "";
        /// <summary>
        /// Filled from Variables.userCall when empty; HttpPOST refuses to send when it is shorter
        /// than two characters.
        /// </summary>
        public static string call = "";
        public static string ops = "";
        /// <summary>
        /// The category defaults below are overwritten by whatever LoadPrefernces reads, including
        /// empty strings when a key is missing from the settings-path file.
        /// </summary>
        public static string power = "HIGH";
        public static string assisted = "ASSISTED";
        public static string transmitter = "ONE";
        public static string opsCat = "SINGLE-OP";
        /// <summary>
        /// CreateUploadText puts "ALL" back if this has been emptied.
        /// </summary>
        public static string bands = "ALL";
        /// <summary>
        /// Left empty, the XML upload reports "MIXED" for this run only, while HamDashUpload stores
        /// Variables.currentMode into it permanently.
        /// </summary>
        public static string mode = "";
        public static string club = "";
        public static string stationCat = "FIXED";
        public static string section = "";
        /// <summary>
        /// Sent as the overlay attribute of the XML class element and as overlayCategory to the
        /// scoreboard.
        /// </summary>
        public static string categoryOverlay = "N/A";
        /// <summary>
        /// Cached DXCC number for the user's country, looked up once through
        /// ADIF.DetermineADIFNumber and reused on later scoreboard posts.
        /// </summary>
        public static string dxcccountry = "";

        /// <summary>
        /// Each target has a user name, password, URL and enabled flag. The three sets are posted
        /// by UploadCQ, UploadCOL and UploadOther respectively.
        /// </summary>
        public static string CQUserName = "";
        public static string CQPassword = "";
        public static string CQURL = "";
        /// <summary>
        /// When all three enabled flags are false, AutomaticUploadRoutine returns right after the
        /// scoreboard step.
        /// </summary>
        public static bool CQUploadEnabled = false;

        public static string COLUserName = "";
        public static string COLPassword = "";
        public static string COLURL = "";
        public static bool COLUploadEnabled = false;

        public static string OTHUserName = "";
        public static string OTHPassword = "";
        public static string OTHURL = "http://www.b41h.net/scoredistributor.php";
        public static bool OTHUploadEnabled = false;

        /// <summary>
        /// Gates HamDashUpload entirely; it is set by AskPermissionForHamDash and persisted through
        /// the preference files.
        /// </summary>
        public static bool HamDashEnable = false;
        public static string HamDashURL = "https://hamdash.telvalin.com/api/standing";
        /// <summary>
        /// Score and QSO count of the last scoreboard post that completed. The -1 start value
        /// cannot equal a real QSO count, so the first post is never skipped.
        /// </summary>
        public static int LastUploadHamDashScore = -1;
        public static int LastUploadHamDashQSOs = -1;

        /// <summary>
        /// Counts AutomaticUploadRoutine calls made while at least one target is enabled; it resets
        /// to 0 each time an upload thread is started.
        /// </summary>
        private static byte MinuteOtherCounter = 0;

        /// <summary>
        /// Set once the user declines the rename dialog, after which CheckNameMode stops offering
        /// it until the field is cleared.
        /// </summary>
        public static bool AskAboutNameChange = false;
        /// <summary>
        /// Guards against a second rename dialog opening while one is already on screen.
        /// </summary>
        private static bool AskAboutNameCurrentlyBeingDisplayed = false;
        /// <summary>
        /// Multiplier totals read by SummarizeMults. A nonzero zone or country count switches the
        /// XML from one untyped total to typed entries.
        /// </summary>
        public static double MultCountries = 0;
        public static double MultZones = 0;
        public static double MultStates = 0;
        public static double MultSections = 0;


        /// <summary>
        /// Produces the XML posted to the score sites, or an empty string if any step throws. The
        /// site argument is only passed on to SummarizeMults. The result covers software name,
        /// contest, operating time, first QSO, call, category attributes, QTH, QSO and multiplier
        /// breakdown, score and a UTC timestamp.
        /// </summary>
        public static string CreateUploadText(string site)
        {
            try
            {
                if (contestName.Length == 0)
                {
                    // Assigning the static field means later calls reuse this name instead of
                    // recomputing it.
                    contestName = GetContestName();
                }

                // Copied to a local so the "MIXED" default below does not overwrite the saved mode
                // setting.
                string thisMode = mode;

                string resultsText = "<?xml version=\"1.0\"?>\r\n" +
                        "<dynamicresults>\r\n";
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("soft", "FENVIDEX", false) + "\r\n";
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("version", "FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion, false) + "\r\n";
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("contest", contestName, false) + "\r\n";
                // Operating time comes from MainWorker.RobotCalculatedSecondsWorked with an
                // argument of 30 * 60. Days are folded into the hour count, so 1 day, 2 h, 5 m and
                // 9 s is written as "26:05:09".
                System.TimeSpan OperatingTime = System.TimeSpan.FromSeconds(MainWorker.RobotCalculatedSecondsWorked(30 * 60));
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("optime", (OperatingTime.Days * 24 + OperatingTime.Hours).ToString("N0") + ":" + OperatingTime.Minutes.ToString("D2") + ":" + OperatingTime.Seconds.ToString("D2"), false) + "\r\n";
                // The first QSO's date and time are only written when the log has at least one
                // entry, because indexing an empty list would throw.
                if (QSOList.QSOlist.Count > 0)
                {
                    resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("firstQsoDate", QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr, false) + "\r\n";
                }

                // The call and bands defaults are written back to the static fields, so they stick
                // for later uploads and for SavePrefernces.
                if (call.Length == 0)
                {
                    call = Variables.userCall;
                }
                if (bands.Length == 0)
                {
                    bands = "ALL";
                }
                if (thisMode.Length == 0)
                {
                    thisMode = "MIXED";
                }
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("call", call, false) + "\r\n";
                // The category attributes are concatenated directly into the element instead of
                // going through CreateFieldForXMLRecord.
                resultsText = resultsText + "     <class power=\"" + power + "\" assisted=\"" + assisted + "\" transmitter=\"" + transmitter + "\" ops=\"" + opsCat + "\" bands=\"" + bands + "\" mode=\"" + thisMode + "\" overlay=\"" + categoryOverlay + "\"></class>\r\n";
                resultsText = resultsText + "     " + StringFunctions.CreateFieldForXMLRecord("club", club, false) + "\r\n";
                resultsText = resultsText + "     <qth>\r\n";
                resultsText = resultsText + "          " + StringFunctions.CreateFieldForXMLRecord("cqzone", Variables.userCQZone, false) + "\r\n";
                resultsText = resultsText + "          " + StringFunctions.CreateFieldForXMLRecord("arrlsection", section, false) + "\r\n";
                resultsText = resultsText + "     </qth>\r\n";
                resultsText = resultsText + "     <breakdown>\r\n";
                // The total QSO count is the raw length of the log list, with no per-band or
                // per-mode split.
                resultsText = resultsText + "          <qso band=\"total\" mode=\"ALL\">" + QSOList.QSOlist.Count.ToString() + "</qso>\r\n";
                resultsText = resultsText + SummarizeMults(site);
                resultsText = resultsText + "     </breakdown>\r\n";
                // The score uses the fixed program name shown here rather than
                // Constants.ProgramName, so CalculateTotalScore's name-specific branch depends on
                // this literal.
                resultsText = resultsText + "     <score>" + CalculateTotalScore("FENVIDEX's NDQP Contest Log (Out of State)", power).ToString() + "</score>\r\n";
                resultsText = resultsText + "     <timestamp>" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "</timestamp>\r\n";
                resultsText = resultsText + "</dynamicresults>";

                return resultsText;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns zero, one or two mult lines for the breakdown section. Zones and countries each
        /// get a typed line when nonzero, and the generic total is written only if neither was. For
        /// example, MultZones = 40 and MultCountries = 0 yield a single "zone" line with 40 and no
        /// untyped total. The site parameter is not read.
        /// </summary>
        public static string SummarizeMults(string site)
        {
            string returnString = "";
            bool summarizeTotalMultipliers = true;

            if (MultZones > 0)
            {
                summarizeTotalMultipliers = false;
                returnString = returnString + "          <mult band=\"total\" mode=\"ALL\" type=\"zone\">" + MultZones.ToString() + "</mult>\r\n";
            }

            if (MultCountries > 0)
            {
                summarizeTotalMultipliers = false;
                returnString = returnString + "          <mult band=\"total\" mode=\"ALL\" type=\"country\">" + MultCountries.ToString() + "</mult>\r\n";
            }

            if (summarizeTotalMultipliers)  //Contest uses section, state or province multipliers
            {
                // The untyped total comes from OtherMultiplierLists.TotalMultipliers, which covers
                // contests that count sections, states or provinces instead of zones or countries.
                returnString = returnString + "          <mult band=\"total\" mode=\"ALL\">" + OtherMultiplierLists.TotalMultipliers().ToString() + "</mult>\r\n";
            }

            return returnString;
        }

        /// <summary>
        /// Maps the running program's name to the contest identifier sent in uploads. The local
        /// contestName shadows the static field, so the field is only changed by callers that store
        /// the result; the RTTY branch, though, writes the static mode field as a side effect.
        /// Checks run top to bottom and the first match returns, so specific names must stay above
        /// the broad substring tests further down.
        /// </summary>
        public static string GetContestName()
        {
            string contestName = Constants.ProgramName;
            if (contestName == "FENVIDEX's ARRL 10 Meter Contest Log" || contestName == "FENVIDEX's Africa All-Mode International DX Contest" || contestName == "FENVIDEX's ARRL 10 Meter Contest Log (DX Version)" || contestName == "FENVIDEX's ARRL 160 Meter Contest Log" || contestName == "FENVIDEX's CQ WW DX RTTY Contest Log" || contestName == "FENVIDEX's ARRL IARU HF Contest Log" || contestName == "FENVIDEX's CWops CWT Contest Log" || contestName == "FENVIDEX's Italian A.R.I. International DX Contest Log" || contestName == "FENVIDEX's Jamboree on the Air Log" || contestName == "FENVIDEX's ARRL Kids Day Log" || contestName == "FENVIDEX's RAC Contest Log" || contestName == "FENVIDEX's NA SSB Sprint Contest Log" || contestName == "FENVIDEX's Stew Perry Contest Log" || contestName == "FENVIDEX's Winter Field Day Contest Log")
            {
                // These programs reuse their Cabrillo contest name, upper-cased.
                return(Constants.CabrilloContestName.ToUpper());
            }

            if (contestName == "FENVIDEX's Ten Ten Contest Log")
            {
                return("TEN TEN");
            }
            if (contestName == "FENVIDEX's All Asian DX Contest Log")
            {
                // The contest mode is appended before upper-casing, so a mode of "cw" gives
                // "AA-CW".
                return(("AA-" + Variables.ModeForThisContest).ToUpper());
            }
            if (contestName == "FENVIDEX's ARRL Rookie Roundup Contest Log")
            {
                return(("ARRL-RR-" + Variables.ModeForThisContest).ToUpper());
            }
            if (contestName == "FENVIDEX's ARRL Field Day Contest Log")
            {
                return(("ARRL-FD".ToUpper()));
            }
            if (contestName == "FENVIDEX's ARRL RTTY Roundup Contest Log")
            {
                // Besides naming the contest, this branch sets the uploader's mode field to match,
                // which the mismatch check in AskUserAboutNameMode then compares against.
                if (Variables.ModeForThisContest == "RTTY")
                {
                    mode = "RTTY";
                    return("ND-QSO-PARTY");
                }
                else
                {
                    mode = "MIXED";
                    return("FT8-RU");
                }
            }
            if (contestName == "FENVIDEX's CWops CW Open Contest Log")
            {
                // Variables.userOther1 selects between two identifiers for the same program.
                if (Variables.userOther1 == "ICWC MST")
                {
                    return("ICWC-MST");
                }
                else
                {
                    return("ND-QSO-PARTY");
                }
            }

            if(contestName== "FENVIDEX's VHF Contest Log")
            {
                // userOther1 picks the specific event. If it matches none of these values, control
                // falls through to the later checks.
                if(Variables.userOther1== "ARRL January VHF Sweepstakes")
                {
                    return("ARRL-VHF-JAN");
                }
                if (Variables.userOther1 == "ARRL June VHF QSO Party")
                {
                    return("ARRL-VHF-JUN");
                }
                if (Variables.userOther1 == "ARRL UHF Contest")
                {
                    return("ARRL-UHF-AUG");
                }
                if (Variables.userOther1 == "ARRL September VHF QSO Party")
                {
                    return("ARRL-VHF-SEP");
                }
                if (Variables.userOther1 == "CQ-VHF-DIGI")
                {
                    return("CQ-VHF-DIGI");
                }
                if (Variables.userOther1 == "CQ-VHF-SSBCW")
                {
                    return("CQ-VHF-SSBCW");
                }
                if (Variables.userOther1 == "CQ World Wide VHF")
                {
                    return("CQ-VHF");
                }
                if (Variables.userOther1 == "ARRL-222")
                {
                    return("ARRL-222");
                }
                if (Variables.userOther1 == "ARRL-10 GHz")
                {
                    return("ARRL-10G");
                }
            }
			// The two 7QP and the two New England names are tested before the generic "QSO
			// Party"/"Out of" test. Their names contain those substrings and would otherwise get
			// the directory-based name.
			if (contestName == "FENVIDEX's 7QP QSO Party Contest Log" || contestName == "FENVIDEX's 7QP Contest Log (Out of Region)")
            {
                return("7QP-QSO-PARTY");
            }
            if (contestName == "FENVIDEX's New England QSO Party Contest Log" || contestName == "FENVIDEX's NEQP Contest Log (Out of Region)")
            {
                return("NEWENG-QSO-PARTY");
            }
            if (contestName.IndexOf("QSO Party") > -1 || contestName.IndexOf("Out of")>-1)
            {
                // Other QSO-party and out-of-region programs are named after the first 12
                // characters of Constants.Directory, upper-cased.
                return(Constants.Directory.Substring(0, 12).ToUpper());
            }

            // An empty contest mode or either of the two listed digital contests falls back to the
            // Cabrillo name.
            if (Variables.ModeForThisContest.Length == 0 || contestName == "FENVIDEX's ARRL International Digital Contest Log" || contestName == "FENVIDEX's World Wide Digi DX Contest Log")
            {
                return(Constants.CabrilloContestName.ToUpper());
            }
            // Everything else gets a fixed prefix plus the mode, so a mode of "CW" gives
            // "ND-QSO-PARTY-CW".
            return(("ND-QSO-PARTY-" + Variables.ModeForThisContest).ToUpper());
        }

        /// <summary>
        /// Posts querystring as a text/xml body with HTTP Basic authentication and returns the
        /// response body. It returns an empty string when url is empty and a short message when the
        /// call sign is too short. It returns the exception text if writing the body or reading the
        /// response fails. Exceptions raised by WebRequest.Create or GetRequestStream are not
        /// caught here and reach the caller.
        /// </summary>
        public static string HttpPOST(string url, string userName = "", string userPassword = "", string querystring = "")
        {
            if (url.Length == 0)
            {
                return("");
            }
            if (call.Length < 2)
            {
                return "Invalid Call Sign" + "\r\n";
            }
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "text/xml";
            // Basic credentials are "user:password" in Base64 using Encoding.Default. With both
            // empty this is ":" and the header becomes "Basic Og==".
            string authInfo = userName + ":" + userPassword;
            authInfo = Convert.ToBase64String(Encoding.Default.GetBytes(authInfo));
            req.Headers["Authorization"] = "Basic " + authInfo;

            StreamWriter stOut = new StreamWriter(req.GetRequestStream());
            try
            {
                stOut.Write(querystring);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                // The request stream must be closed before GetResponse is called, which is why the
                // close sits in finally ahead of the read.
                stOut.Close();
                stOut = null;
            }

            try
            {
                using (System.IO.StreamReader responseReader = new System.IO.StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()))
                {
                    return responseReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Writes every uploader setting to the same XML file name in two places, the user settings
        /// folder and the shared folder. Passwords go through StringFunctions.EncryptLight with 2,
        /// which LoadPrefernces reverses with DecryptLight and -2. Any exception is shown in a
        /// message box instead of being thrown.
        /// </summary>
        public static void SavePrefernces()
        {
            try
            {

                UserPreferencesGeneric settings = new UserPreferencesGeneric();

                settings.UpdateUserPreferences("CONTESTNAME", contestName);
                settings.UpdateUserPreferences("CALLSIGN", call);
                settings.UpdateUserPreferences("OPERATORS", ops);
                settings.UpdateUserPreferences("POWER", power);
                settings.UpdateUserPreferences("ASSISTED", assisted);
                settings.UpdateUserPreferences("TRANSMITTER", transmitter);
                settings.UpdateUserPreferences("OPERATORCAT", opsCat);
                settings.UpdateUserPreferences("BAND", bands);
                settings.UpdateUserPreferences("MODE", mode);
                settings.UpdateUserPreferences("CLUBNAME", club);
                settings.UpdateUserPreferences("STATIONCAT", stationCat);
                settings.UpdateUserPreferences("LOCATION", section);
                settings.UpdateUserPreferences("OVERLAY", categoryOverlay);

                settings.UpdateUserPreferences("CQUserName", CQUserName);
                settings.UpdateUserPreferences("CQPassword", StringFunctions.EncryptLight(CQPassword, 2));
                settings.UpdateUserPreferences("CQURL", CQURL);
                // Booleans are stored as "True"/"False" text, which bool.TryParse reads back in
                // LoadPrefernces.
                settings.UpdateUserPreferences("CQUploadEnabled", CQUploadEnabled.ToString());

                settings.UpdateUserPreferences("COLUserName", COLUserName);
                settings.UpdateUserPreferences("COLPassword", StringFunctions.EncryptLight(COLPassword, 2));
                settings.UpdateUserPreferences("COLURL", COLURL);
                settings.UpdateUserPreferences("COLUploadEnabled", COLUploadEnabled.ToString());

                settings.UpdateUserPreferences("OTHUserName", OTHUserName);
                settings.UpdateUserPreferences("OTHPassword", StringFunctions.EncryptLight(OTHPassword, 2));
                settings.UpdateUserPreferences("OTHURL", OTHURL);
                settings.UpdateUserPreferences("OTHUploadEnabled", OTHUploadEnabled.ToString());

                settings.UpdateUserPreferences("HamDashEnabled", HamDashEnable.ToString());
                settings.UpdateUserPreferences("HamDashURL", HamDashURL);

                settings.SaveSettingsFile(MainWorker.userPathSettings + "\\OnlineUploadSettingsOther.xml");
                // The shared copy is what LoadPrefernces falls back to when the settings-folder
                // file is missing.
                settings.SaveSettingsFile(MainWorker.userPathShared + "\\OnlineUploadSettingsOther.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Saving Online Uploader Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads settings from the first source that exists. The settings-folder file restores
        /// everything. The shared-folder file restores only operators, categories, club, section,
        /// credentials and scoreboard settings, leaving contest name, call, bands, mode, station
        /// category and overlay as they were. The Cabrillo settings file supplies category fields
        /// only. With no file present nothing changes, and errors are shown in a message box.
        /// </summary>
        public static void LoadPrefernces()
        {
            try
            {
                UserPreferencesGeneric settings = new UserPreferencesGeneric();

                if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\OnlineUploadSettingsOther.xml"))
                {
                    settings.LoadSettingsFile(MainWorker.userPathSettings + "\\OnlineUploadSettingsOther.xml");

                    contestName = settings.GetUserPerferences("CONTESTNAME", "");
                    call = settings.GetUserPerferences("CALLSIGN", "");
                    ops = settings.GetUserPerferences("OPERATORS", "");
                    // A missing key yields "", which replaces defaults such as "HIGH";
                    // CreateUploadText only repairs empty call and bands.
                    power = settings.GetUserPerferences("POWER", "");
                    assisted = settings.GetUserPerferences("ASSISTED", "");
                    transmitter = settings.GetUserPerferences("TRANSMITTER", "");
                    opsCat = settings.GetUserPerferences("OPERATORCAT", "");
                    bands = settings.GetUserPerferences("BAND", "");
                    mode = settings.GetUserPerferences("MODE", "");
                    club = settings.GetUserPerferences("CLUBNAME", "");
                    stationCat = settings.GetUserPerferences("STATIONCAT", "");
                    section = settings.GetUserPerferences("LOCATION", "");
                    categoryOverlay = settings.GetUserPerferences("OVERLAY", "");

                    CQUserName = settings.GetUserPerferences("CQUserName", "");
                    CQPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("CQPassword", ""), -2);
                    CQURL = settings.GetUserPerferences("CQURL", "");
                    // One specific stored address is replaced with another on load. The swap
                    // happens only in this branch, not when reading the shared file.
                    if(CQURL== "http://cqcontest.net/postscore.jsp")
                    {
                        CQURL = "http://contest.run";
                    }
                    // A missing or unparsable value leaves the flag false, because bool.TryParse
                    // sets its out argument to false on failure.
                    bool.TryParse(settings.GetUserPerferences("CQUploadEnabled", ""), out CQUploadEnabled);

                    COLUserName = settings.GetUserPerferences("COLUserName", "");
                    COLPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("COLPassword", ""), -2);
                    COLURL = settings.GetUserPerferences("COLURL", "");
                    if(COLURL== "http://cqcontest.net/postscore.jsp")
                    {
                        COLURL = "http://contest.run";
                    }
                    bool.TryParse(settings.GetUserPerferences("COLUploadEnabled", ""), out COLUploadEnabled);

                    OTHUserName = settings.GetUserPerferences("OTHUserName", "");
                    OTHPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("OTHPassword", ""), -2);
                    OTHURL = settings.GetUserPerferences("OTHURL", "");
                    bool.TryParse(settings.GetUserPerferences("OTHUploadEnabled", ""), out OTHUploadEnabled);

                    bool.TryParse(settings.GetUserPerferences("HamDashEnabled", ""), out HamDashEnable);
                    // Unlike the other keys, the current HamDashURL is the default, so a file
                    // without this key keeps the built-in address.
                    HamDashURL = settings.GetUserPerferences("HamDashURL", HamDashURL);
                }
                else if (ApplicationPath.FileExists(MainWorker.userPathShared + "\\OnlineUploadSettingsOther.xml"))
                {
                    settings.LoadSettingsFile(MainWorker.userPathShared + "\\OnlineUploadSettingsOther.xml");

                    ops = settings.GetUserPerferences("OPERATORS", "");
                    power = settings.GetUserPerferences("POWER", "");
                    assisted = settings.GetUserPerferences("ASSISTED", "");
                    transmitter = settings.GetUserPerferences("TRANSMITTER", "");
                    opsCat = settings.GetUserPerferences("OPERATORCAT", "");
                    club = settings.GetUserPerferences("CLUBNAME", "");
                    section = settings.GetUserPerferences("LOCATION", "");

                    CQUserName = settings.GetUserPerferences("CQUserName", "");
                    CQPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("CQPassword", ""), -2);
                    CQURL = settings.GetUserPerferences("CQURL", "");
                    bool.TryParse(settings.GetUserPerferences("CQUploadEnabled", ""), out CQUploadEnabled);

                    COLUserName = settings.GetUserPerferences("COLUserName", "");
                    COLPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("COLPassword", ""), -2);
                    COLURL = settings.GetUserPerferences("COLURL", "");
                    bool.TryParse(settings.GetUserPerferences("COLUploadEnabled", ""), out COLUploadEnabled);

                    OTHUserName = settings.GetUserPerferences("OTHUserName", "");
                    OTHPassword = StringFunctions.DecryptLight(settings.GetUserPerferences("OTHPassword", ""), -2);
                    OTHURL = settings.GetUserPerferences("OTHURL", "");
                    bool.TryParse(settings.GetUserPerferences("OTHUploadEnabled", ""), out OTHUploadEnabled);

                    bool.TryParse(settings.GetUserPerferences("HamDashEnabled", ""), out HamDashEnable);
                    HamDashURL = settings.GetUserPerferences("HamDashURL", HamDashURL);
                }
                else if (ApplicationPath.FileExists(MainWorker.userPathShared + "\\CabrilloSettings2.txt"))
                {
                    UserPreferencesGeneric settingsCab = new UserPreferencesGeneric();
                    settingsCab.LoadSettingsFile(MainWorker.userPathShared + "\\CabrilloSettings2.txt");
                    // The Cabrillo file names the operator category "OPERATOR", which is mapped
                    // onto opsCat here.
                    opsCat = settingsCab.GetUserPerferences("OPERATOR", "");
                    transmitter = settingsCab.GetUserPerferences("TRANSMITTER", "");
                    power = settingsCab.GetUserPerferences("POWER", "");
                    assisted = settingsCab.GetUserPerferences("ASSISTED", "");
                    ops = settingsCab.GetUserPerferences("OPERATORS", "");
                    club = settingsCab.GetUserPerferences("CLUBNAME", "");
                    section = settingsCab.GetUserPerferences("LOCATION", "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Loading Online Uploader Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The three Upload methods each pair HttpPOST with one target's URL and credentials and
        /// return whatever HttpPOST returns.
        /// </summary>
        public static string UploadCQ(string querystring)
        {
            return(HttpPOST(CQURL, CQUserName, CQPassword, querystring));
        }

        public static string UploadCOL(string querystring)
        {
            return(HttpPOST(COLURL, COLUserName, COLPassword, querystring));
        }

        public static string UploadOther(string querystring)
        {
            return(HttpPOST(OTHURL, OTHUserName, OTHPassword, querystring));
        }

        /// <summary>
        /// Offers to rename the uploader's contest when its saved name ends in a mode suffix. For
        /// example, "ND-QSO-PARTY-CW" ends in "-CW". Nothing is offered once the user has declined,
        /// or when CheckNameOtherContests has already refreshed the name. Names of five characters
        /// or fewer are skipped so the five-character suffix slice stays in range.
        /// </summary>
        public static void CheckNameMode()
        {
            try
            {
                if (!CheckNameOtherContests() && !AskAboutNameChange)
                {
                    if (contestName.Length > 5)
                    {
                        string checkT = contestName.Substring(contestName.Length - 4).ToUpper();
                        string checkP = contestName.Substring(contestName.Length - 3).ToUpper();
                        string checkD = contestName.Substring(contestName.Length - 5).ToUpper();
                        if (checkT == "-SSB" || checkP == "-CW" || checkD == "-RTTY")
                        {               //Uploader name includes mode
                            AskUserAboutNameMode();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true, after setting contestName from GetContestName, only when programName is
        /// one of the three listed names; otherwise CheckNameMode continues to the suffix check.
        /// </summary>
        private static bool CheckNameOtherContests()
        {
            string programName = "FENVIDEX's NDQP Contest Log (Out of State)";
            if (programName == "FENVIDEX's ARRL RTTY Roundup Contest Log" || programName == "FENVIDEX's CWops CW Open Contest Log" || programName == "FENVIDEX's VHF Contest Log")
            {
                contestName = GetContestName();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Shows a Yes/No dialog only when the saved contest name or mode differs from what
        /// GetContestName and Variables.ModeForThisContest give now. Yes adopts and saves both. No
        /// sets AskAboutNameChange so CheckNameMode stops asking.
        /// </summary>
        private static void AskUserAboutNameMode()
        {
            if (contestName != GetContestName() || mode != Variables.ModeForThisContest)
            {
                {
                    if (!AskAboutNameCurrentlyBeingDisplayed)
                    {
                        // The flag is raised before the modal box and cleared right after it
                        // returns, so a call arriving while the box is open skips the dialog.
                        AskAboutNameCurrentlyBeingDisplayed = true;
                        SystemSounds.Beep.Play();
                        DialogResult A = MessageBox.Show("Your real time on line score uploader settings don't match your contest selection.\r\n\r\nCurrent contest settings:\r\n\r\n" + "Contest = " + GetContestName() + "\r\n" + "Mode = " + Variables.ModeForThisContest + "\r\n\r\nCurrent uploader settings:\r\n\r\n" + "Contest = " + contestName + "\r\n" + "Mode = " + mode + "\r\n\r\nRecommended settings:\r\n\r\n" + "Contest = " + GetContestName() + "\r\n" + "Mode = " + Variables.ModeForThisContest + "\r\n" + "\r\nWould you like to update to the recommended settings?", "Correct Online Uploader Settings?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        AskAboutNameCurrentlyBeingDisplayed = false;
                        if (A == DialogResult.Yes)
                        {
                            contestName = GetContestName();
                            mode = Variables.ModeForThisContest;
                            SavePrefernces();
                            LastUploadHamDashQSOs = -1;       //This will force an upload
                        }
                        else
                        {
                            AskAboutNameChange = true;        //Don't nag them again if they say no this time
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Periodic driver. It sends the scoreboard post on every call, then counts calls while any
        /// score target is enabled and launches one background upload every third counted call.
        /// Trace: calls 1 and 2 leave the counter at 1 and 2; call 3 makes it 3, which exceeds 2,
        /// so the counter resets to 0 and a thread starts.
        /// </summary>
        public static void AutomaticUploadRoutine()
        {
            HamDashUpload(false);
			if (!CQUploadEnabled && !COLUploadEnabled && !OTHUploadEnabled)
			{
				return;
			}

            // The counter goes up before the CW check, so calls skipped while the CW buffer is
            // busy still count and the upload fires on the first free call after that.
            MinuteOtherCounter++;
            try
            {

                if (CW.processingCWBuffer == true)
                {
                    return;
                }

                if (MinuteOtherCounter > 2)
                {
                    // The name check runs on the caller's thread before the upload thread starts,
                    // so an accepted rename is already in contestName when the XML is built.
                    CheckNameMode();
                    MinuteOtherCounter = 0;
                    {
                        // A separate lowest-priority thread keeps the network wait off the calling
                        // thread.
                        Thread T = new Thread(ThreadForAutomaticUpload);
                        T.Priority = ThreadPriority.Lowest;
                        T.Start();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Posts to each enabled target in turn, building fresh XML for each; the COL upload passes
        /// "COL" as the site argument. Responses are discarded, and any exception stops the
        /// remaining uploads silently.
        /// </summary>
        public static void ThreadForAutomaticUpload()
        {
            try
            {
                if (CQUploadEnabled == true)
                {
                    UploadCQ(CreateUploadText(""));
                    Application.DoEvents();
                }
                if (COLUploadEnabled == true)
                {
                    UploadCOL(CreateUploadText("COL"));
                    Application.DoEvents();
                }
                if (OTHUploadEnabled == true)
                {
                    UploadOther(CreateUploadText(""));
                    Application.DoEvents();
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts from MainWorker.TotalScore, or from TotalQSOPoints when that is 0, and scales it
        /// by power only for the Stew Perry program name. For example, a base of 1000 becomes 3000
        /// at QRP, 1500 at LOW and stays 1000 at HIGH. Power is upper-cased first, so "low" matches
        /// too.
        /// </summary>
        private static double CalculateTotalScore(string PgmName, string Power)
        {
            Power = Power.ToUpper();
            double returnScore = MainWorker.TotalScore;

            if (returnScore == 0)
            {
                returnScore = MainWorker.TotalQSOPoints;
            }

            if (PgmName == "FENVIDEX's Stew Perry Contest Log")
            {
                if (Power == "QRP")
                {
                    returnScore = returnScore * 3;
                }

                if (Power == "LOW")
                {
                    returnScore = returnScore * 1.5;
                }

                if (Power == "HIGH")
                {
                    returnScore = returnScore * 1;
                }
            }

            return (returnScore);
        }

        /// <summary>
        /// Marks the question as asked, shows the opt-in dialog and stores the answer in
        /// HamDashEnable. Both answers are saved so the choice survives a restart. Returns the new
        /// flag.
        /// </summary>
        public static bool AskPermissionForHamDash()
        {
            Variables.AskedPermissionForHamdash = true;

            if (MessageBox.Show("HamDash, our online, real time scoreboard for both individuals and clubs is free and fun!  Whether you just plan to make a few QSOs or you are going for a big score, we would love to have you join in with us!" + "\r\n\r\n" + "You can track how you, your friends and your club are doing here:" + "\r\n\r\n" + "https://hamdash.telvalin.com/" + "\r\n\r\n" + "You can click Settings > Web Upload Contest for more details, to configure or opt out at any time!" + "\r\n\r\n" + "Would you like to enable HamDash and join in the fun!?", "Join In the HamDash (FENVIDEX) Scoreboard!?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                HamDashEnable = true;
            }
            else
            {
                HamDashEnable = false;
            }

            SavePrefernces();
            return HamDashEnable;
        }

        /// <summary>
        /// Looks up a statistic by its label across the five label/value pairs held by
        /// WebContestStatusUploader, checking slot 1 first, and returns the first match's value. If
        /// no label matches, it returns defaultValue.
        /// </summary>
        public static string ExtractValueFromStatistics(string labelText, string defaultValue = "")
        {
            if(WebContestStatusUploader.LabelScore1==labelText)
            {
                return(WebContestStatusUploader.ValueScore1);
            }
            if (WebContestStatusUploader.LabelScore2 == labelText)
            {
                return(WebContestStatusUploader.ValueScore2);
            }
            if (WebContestStatusUploader.LabelScore3 == labelText)
            {
                return(WebContestStatusUploader.ValueScore3);
            }
            if (WebContestStatusUploader.LabelScore4 == labelText)
            {
                return(WebContestStatusUploader.ValueScore4);
            }
            if (WebContestStatusUploader.LabelScore5 == labelText)
            {
                return(WebContestStatusUploader.ValueScore5);
            }
            return (defaultValue);
        }

        /// <summary>
        /// Builds a scoreboard record and hands it to a background thread. The post is skipped when
        /// HamDashEnable is false or when score and QSO count both equal the last completed post.
        /// Empty contest name, call and mode are first filled and stored. If c is given, the
        /// server's reply is appended to that control's text. Errors are swallowed so a failure
        /// never reaches the periodic caller.
        /// </summary>
        public static void HamDashUpload(bool includeLastQso = false, Control c = null)
        {
            try
            {
                if (!HamDashEnable)
                {
                    return;
                }
                if(contestName.Length==0)
                {
                    contestName = GetContestName();
                }

                if (call.Length == 0)
                {
                    call = Variables.userCall;
                }
                if (mode.Length == 0)
                {
                    mode = Variables.currentMode;
                }
                // The rename check runs before the score is read, so an accepted change resets
                // LastUploadHamDashQSOs to -1 and lets this same call get past the duplicate check
                // below.
                CheckNameMode();
                // Casting to int truncates the fractional score, so a LOW-power Stew Perry score
                // of 1000.5 × 1.5 posts as 1500.
                int hamDashScore = (int)CalculateTotalScore("FENVIDEX's NDQP Contest Log (Out of State)", power);
                if (hamDashScore == LastUploadHamDashScore && QSOList.QSOlist.Count == LastUploadHamDashQSOs)
                {
                    return;
                }

                MiscellaneousFunctions.HamDashScorePOST hdsp = new MiscellaneousFunctions.HamDashScorePOST();

                hdsp.bandCategory = bands;
                hdsp.@operator.callsign = call;
                hdsp.stationCategory = stationCat;
                // Statistic values are parsed after removing commas, so "1,234" becomes 1234. A
                // missing or unparsable value leaves the count at 0, which triggers the fallbacks
                // below.
                int.TryParse(ExtractValueFromStatistics("Total Multipliers").Replace(",", ""), out hdsp.multiplierCount);
                int.TryParse(ExtractValueFromStatistics("Total QSO Points").Replace(",", ""), out hdsp.totalQsoPoints);
                if(hdsp.totalQsoPoints==0)
                {
                    // First fallback: sums the CW, phone and digital contact counts and subtracts
                    // deducted points.
                    hdsp.totalQsoPoints =(int)(MainWorker.CWContactCount * 1d + MainWorker.PHContactCount * 1d + MainWorker.DIGContactCount * 1d - MainWorker.DeductedPoints);
                }
                if(hdsp.totalQsoPoints==0 && hamDashScore>0 && hdsp.multiplierCount>0)  //Some multi formats square values which cause more points than Score
                {
                    try
                    {
                        // Second fallback: score divided by multipliers, truncated. For example, a
                        // score of 5000 with 25 multipliers gives 200 QSO points.
                        double e = (double)hamDashScore / (double)hdsp.multiplierCount;
                        hdsp.totalQsoPoints = (int)e;   // score / multi gives low (non-multied) value
                    }
                    catch { }
                }
                if (hdsp.totalQsoPoints == 0)
                {
                    // Last fallback: with neither statistics nor counts available, the whole score
                    // is sent as the QSO points.
                    hdsp.totalQsoPoints = hamDashScore;
                }
                hdsp.club.name = club;
                hdsp.contest = contestName;
                hdsp.continent = Variables.userContinent;
                int.TryParse(Variables.userCQZone, out hdsp.cqZone);
                hdsp.country = Variables.userCountry;
                int.TryParse(Variables.userITUZone, out hdsp.ituZone);
                hdsp.latitude = Variables.userLatitude;
                // Longitudes are sent with their sign flipped, here and for the last QSO below.
                hdsp.longitude = Variables.userLongitude*-1;
                hdsp.modeCategory = mode;

                hdsp.@operator.mode = Variables.currentMode;
                hdsp.@operator.band = Variables.currentBand;
                hdsp.@operator.frequency = RigInterface.numFrequency;
                hdsp.@operator.name = Variables.userName;
                int.TryParse(WebContestStatusUploader.Q20, out hdsp.@operator.rate20);
                int.TryParse(WebContestStatusUploader.Q60, out hdsp.@operator.rate60);

                hdsp.score = hamDashScore;
                hdsp.section = section;
                hdsp.software = "FENVIDEX";
                hdsp.softwareVersion = "FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion;
                // A two-letter user state is sent as is; otherwise the state is derived from the
                // ARRL section.
                if(Variables.userState.Length==2)
                {
                    hdsp.state = Variables.userState;
                }
                else
                {
                    hdsp.state = BandSectionStateLookup.StateFromSection(section);
                }
                hdsp.totalQsos = QSOList.QSOlist.Count();
                hdsp.assistedCategory = assisted;
                hdsp.transmittersCategory = transmitter;
                hdsp.powerCategory = power;
                hdsp.opsCategory = opsCat;
                hdsp.overlayCategory = categoryOverlay;
                if(dxcccountry.Length==0)
                {
                    dxcccountry = ADIF.DetermineADIFNumber(Variables.userCountry);
                }
                int.TryParse(dxcccountry, out hdsp.dxcc);

                // Last-QSO details are built only when the log has entries, because they index the
                // final element. Otherwise lastQso stays unset and firstQsoDate is left at its
                // default.
                if(QSOList.QSOlist.Count>0)
                {
                    hdsp.firstQsoDate = QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr + "Z";
                    hdsp.lastQso = new MiscellaneousFunctions.LastQSO();
                    hdsp.lastQso.date = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr + "Z";
                    hdsp.lastQso.callsign = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall;
                    hdsp.lastQso.country = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCountryWorked;
                    int.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCountryDXCC, out hdsp.lastQso.dxcc);
                    hdsp.lastQso.state = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldState;
                    hdsp.lastQso.section = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                    int.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCQZone, out hdsp.lastQso.cqZone);
                    int.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldITUZone, out hdsp.lastQso.ituZone);
                    hdsp.lastQso.prefix = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPrefix;
                    hdsp.lastQso.continent = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldContinent;
                    // Latitude and longitude for the last contact come from the country prefix
                    // table and are set only when the call's prefix is found there (index above
                    // -1).
                    int countryLocationIndex = CountryList.FindPrefixArrayIndexNumber(QSOList.QSOlist[QSOList.QSOlist.Count-1].fldCall);
                    if (countryLocationIndex > -1)
                    {
                        hdsp.lastQso.latitude = CountryList.countryLatitude[countryLocationIndex];
                        hdsp.lastQso.longitude = CountryList.countryLongitude[countryLocationIndex] * -1;
                    }

                    if (!string.IsNullOrEmpty(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency))
                    {
                        double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, out hdsp.lastQso.frequency);
                    }
                    hdsp.lastQso.mode = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldMode;
                    hdsp.lastQso.band = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldBand;
                    if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTransmitterID.Length > 0)
                    {
                        int.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTransmitterID, out hdsp.lastQso.transmitterId);
                    }
                }

                try
                {
                    System.TimeSpan OperatingTime = System.TimeSpan.FromSeconds(MainWorker.RobotCalculatedSecondsWorked(30 * 60));
                    hdsp.totalOpTime = (OperatingTime.Days * 24 + OperatingTime.Hours).ToString("N0") + ":" + OperatingTime.Minutes.ToString("D2") + ":" + OperatingTime.Seconds.ToString("D2");
                    // The average rate is skipped at zero hours to avoid dividing by zero. For
                    // example, 120 QSOs over 2.5 hours gives "48.0".
                    if (OperatingTime.TotalHours > 0.0)
                    {
                        hdsp.avgQsHr = (QSOList.QSOlist.Count / OperatingTime.TotalHours).ToString("N1");
                    }
                }
                catch { }


                Thread T = new Thread(() => { HamDashUploadLowPriority(hdsp, c); });   //Don't want the program to "hitch" waiting on the internet to respond in the UI thread
                T.Priority = ThreadPriority.Lowest;
                T.Start();
            }
            catch { }
        }

        /// <summary>
        /// Awaits the scoreboard send and, when c is given, appends the reply to c's text on its
        /// parent form. Replies starting with "200: OK" are cut down to just that, and the Length
        /// &gt; 6 check keeps the seven-character slice in range. The last-sent score and QSO count
        /// are recorded only after the send returns without throwing, so a failed post is retried
        /// on the next HamDashUpload call.
        /// </summary>
        private static async void HamDashUploadLowPriority(MiscellaneousFunctions.HamDashScorePOST hdsp, Control c = null)
        {
            try
            {
                string a = await MiscellaneousFunctions.SendScoreToHamDash(hdsp, HamDashURL);
                if (c != null)
                {
                    if (a.Length > 6)
                    {
                        if (a.Substring(0, 7) == "200: OK")
                        {
                            a = "200: OK";
                        }
                    }

                    FormFunctions.SetTextToControl((Form)c.Parent, c, (c.Text + "\r\n" + "\r\n" + "HamDash response = " + a + "\r\n" + "\r\n"), 0, true);
                }
                // These values feed the duplicate check in HamDashUpload, which skips the next
                // post until the score or QSO count changes.
                LastUploadHamDashScore = hdsp.score;
                LastUploadHamDashQSOs = hdsp.totalQsos;
            }
            catch { }
        }
    }
}
