/*
 * Holds the settings and live figures for a contest status page in static fields, saves and loads
 * them through a per-user XML settings file and a shared one, and turns them, together with the
 * QSO list, into an HTML page and a plain-text packet file. Upload builds the page and sends it by
 * FTP while showing progress on a label. MinuteTick runs once a minute, counts ticks and, when
 * automatic upload is on, starts a worker thread that writes the packet file and builds and sends
 * the page. Every method works on the same static fields, so LoadPreferences needs to run before
 * they are used. The score labels, values and rates are only read here and stay empty unless other
 * code sets them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZalleDor
{
    class WebContestStatusUploader
    {
        public static string GroupName = "";
        public static string Message = "";
        public static bool UploadEnabled = true;
        public static string URL = "ftp://";
        public static string UserName = "";
        public static string Password = "";
        public static string FileNameOnWebsite = "";
        public static bool PacketEnabled = false;
        public static string PacketFileLocation = "";
        /// <summary>
        /// Minutes between automatic uploads, compared with MinuteCounter in MinuteTick; the
        /// default of 3 means every third tick.
        /// </summary>
        public static double UploadFrequency = 3;
        /// <summary>
        /// How many of the last QSOs each page and packet file lists; it is truncated to an int
        /// when used, and zero or less drops the contacts section.
        /// </summary>
        public static double NoOfContacts = 10;
        public static bool IncludeScoreStats = true;
        public static bool IncludeFrequency = true;
        public static bool EnableAutomaticUpload = false;
        public static bool UseActiveMode = false;
        /// <summary>
        /// Q20 and Q60 are shown as given, both as visible rates and inside the hidden tags of the
        /// page.
        /// </summary>
        public static string Q20 = "";
        public static string Q60 = "";
        /// <summary>
        /// A score line is written only when its label is non-empty, and each label is paired with
        /// the ValueScore field of the same number.
        /// </summary>
        public static string LabelScore1 = "";
        public static string LabelScore2 = "";
        public static string LabelScore3 = "";
        public static string LabelScore4 = "";
        public static string LabelScore5 = "";
        public static string ValueScore1 = "";
        public static string ValueScore2 = "";
        public static string ValueScore3 = "";
        public static string ValueScore4 = "";
        public static string ValueScore5 = "";
        /// <summary>
        /// Counts ticks since the last worker thread was started, and grows only while
        /// EnableAutomaticUpload is true.
        /// </summary>
        public static int MinuteCounter = 0;
        /// <summary>
        /// Both colour strings go into the page's CSS as they are, so any CSS colour name or value
        /// works.
        /// </summary>
        public static string forecolor = "Black";
        public static string backcolor = "LightBlue";
        /// <summary>
        /// Holds the last worker thread started by MinuteTick, so a new one starts only after it
        /// has finished.
        /// </summary>
        private static System.Threading.Thread _callworkerthread = null;

        /// <summary>
        /// Saves two files. The per-user file holds every setting. The shared file holds only the
        /// FTP details, so another profile that has none of its own can pick them up in
        /// LoadPreferences. Any failure is shown to the user in a message box.
        /// </summary>
        public static void SavePreferences()
        {
            try
            {
                UserPreferencesGeneric u = new UserPreferencesGeneric();

                u.UpdateUserPreferences("Group", GroupName);
                u.UpdateUserPreferences("Message", Message);
                u.UpdateUserPreferences("UploadEnabled", UploadEnabled.ToString());
                u.UpdateUserPreferences("URL", URL);
                // The user name and password are stored only after passing through
                // StringFunctions.EncryptLight, and LoadPreferences reverses this with
                // DecryptLight and the negated value.
                u.UpdateUserPreferences("USERE", StringFunctions.EncryptLight(UserName ,2));
                u.UpdateUserPreferences("PE",StringFunctions.EncryptLight(Password,2));
                u.UpdateUserPreferences("FileNameOnWebsite", FileNameOnWebsite);
                u.UpdateUserPreferences("PacketEnabled", PacketEnabled.ToString());
                u.UpdateUserPreferences("PacketFileLocation", PacketFileLocation);
                u.UpdateUserPreferences("UploadFrequency", UploadFrequency.ToString());
                u.UpdateUserPreferences("NoOfContacts", NoOfContacts.ToString());
                u.UpdateUserPreferences("IncludeScoreStats", IncludeScoreStats.ToString());
                u.UpdateUserPreferences("IncludeFrequency", IncludeFrequency.ToString());
                u.UpdateUserPreferences("EnableAutomaticUpload", EnableAutomaticUpload.ToString());
                u.UpdateUserPreferences("Forecolor", forecolor);
                u.UpdateUserPreferences("Backcolor", backcolor);
                u.UpdateUserPreferences("UseActiveMode", UseActiveMode.ToString());

                string xmlpath = MainWorker.userPathSettings + "\\UploaderSettings.xml";
                u.SaveSettingsFile(xmlpath);

                UserPreferencesGeneric usershared = new UserPreferencesGeneric();

                usershared.UpdateUserPreferences("URL", URL);
                usershared.UpdateUserPreferences("USERE", StringFunctions.EncryptLight(UserName, 2));
                usershared.UpdateUserPreferences("PE", StringFunctions.EncryptLight(Password, 2));
                // The shared file uses the key "FileName" where the per-user file uses
                // "FileNameOnWebsite", and LoadPreferences reads each file with its own key.
                usershared.UpdateUserPreferences("FileName", FileNameOnWebsite);
                usershared.UpdateUserPreferences("UseActiveMode", UseActiveMode.ToString());

                xmlpath = MainWorker.userPathShared + "\\UploaderSettingsShared.xml";
                usershared.SaveSettingsFile(xmlpath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save uploader settings: " + ex.Message, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fills the static fields from the per-user file when it exists, then falls back to the
        /// shared file for the FTP details only when no credentials or URL were found.
        /// </summary>
        public static void LoadPreferences()
        {
            string xmlpath = MainWorker.userPathSettings + "\\UploaderSettings.xml";
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + "\\UploaderSettings.xml"))
            {
                UserPreferencesGeneric u = new UserPreferencesGeneric();
                try
                {
                    u.LoadSettingsFile(xmlpath);
                    GroupName = u.GetUserPerferences("Group", "");
                    Message = u.GetUserPerferences("Message", "");
                    // TryParse assigns its out field even when it fails, so a missing or
                    // unreadable key sets the field to false or 0 and does not keep its default; a
                    // missing UploadFrequency becomes 0, for example.
                    bool.TryParse(u.GetUserPerferences("UploadEnabled", ""), out UploadEnabled);
                    URL = u.GetUserPerferences("URL", "");
                    // The plain "USER" and "P" keys are read first, and only when they are empty
                    // is the encrypted "USERE" or "PE" value decrypted and used.
                    UserName = u.GetUserPerferences("USER", "");
                    if (UserName.Length == 0)
                    {
                        UserName = StringFunctions.DecryptLight(u.GetUserPerferences("USERE", ""), -2);
                    }
                    Password = u.GetUserPerferences("P", "");
                    if (Password.Length == 0)
                    {
                        Password = StringFunctions.DecryptLight(u.GetUserPerferences("PE", ""), -2);
                    }
                    FileNameOnWebsite = u.GetUserPerferences("FileNameOnWebsite", "");
                    bool.TryParse(u.GetUserPerferences("PacketEnabled", ""), out PacketEnabled);
                    PacketFileLocation = u.GetUserPerferences("PacketFileLocation", "");
                    double.TryParse(u.GetUserPerferences("UploadFrequency", ""), out UploadFrequency);
                    double.TryParse(u.GetUserPerferences("NoOfContacts", ""), out NoOfContacts);
                    bool.TryParse(u.GetUserPerferences("IncludeScoreStats", ""), out IncludeScoreStats);
                    bool.TryParse(u.GetUserPerferences("IncludeFrequency", ""), out IncludeFrequency);
                    bool.TryParse(u.GetUserPerferences("EnableAutomaticUpload", ""), out EnableAutomaticUpload);
                    forecolor = u.GetUserPerferences("Forecolor", "");
                    backcolor = u.GetUserPerferences("Backcolor", "");
                    bool.TryParse(u.GetUserPerferences("UseActiveMode", ""), out UseActiveMode);
                }
                catch
                {
                }
            }

            if (UserName == "" && Password == "" && URL == "ftp://" && ApplicationPath.FileExists(MainWorker.userPathShared + "\\UploaderSettingsShared.xml"))
            {
                UserPreferencesGeneric usershared = new UserPreferencesGeneric();
                try
                {
                    usershared.LoadSettingsFile(MainWorker.userPathShared + "\\UploaderSettingsShared.xml");
                    URL = usershared.GetUserPerferences("URL", "");
                    UserName = StringFunctions.DecryptLight(usershared.GetUserPerferences("USERE", ""),-2);
                    Password = StringFunctions.DecryptLight(usershared.GetUserPerferences("PE", ""),-2);
                    FileNameOnWebsite = usershared.GetUserPerferences("FileName", "");
                    bool.TryParse(usershared.GetUserPerferences("UseActiveMode", ""), out UseActiveMode);
                }
                catch
                {
                }
            }
            // The other contests' settings are loaded in every case, whatever happened above.
            WebContestUploadOther.LoadPrefernces();
        }

        /// <summary>
        /// Builds the page and uploads it at once, writing each stage and then the FTP result
        /// string or the error message to the label.
        /// </summary>
        public static void Upload(Label l)
        {
            try
            {
                l.Text = "Creating File!";
                // DoEvents lets the label repaint before the blocking work that follows runs on
                // the same thread.
                Application.DoEvents();

                CreateHTMLFile();

                l.Text = "Uploading!";
                Application.DoEvents();

                // The page is read from the same path that CreateHTMLFile writes to, and the
                // inverse of UseActiveMode is passed as the last argument.
                string results = FTP.FTPUploadFile(MainWorker.userPathSettings + "\\fdstatus.html", URL, FileNameOnWebsite, UserName, Password, true, !UseActiveMode);

                l.Text = results;
            }
            catch (Exception ex)
            {
                l.Text = ex.Message;
            }
        }

        /// <summary>
        /// Any failure while building or writing is passed on to the caller, so no upload follows
        /// it.
        /// </summary>
        private static void CreateHTMLFile()
        {
            try
            {
                double displayedScore = MainWorker.TotalScore;
                // When TotalScore is zero the page shows the QSO points total, and this value is
                // used both in the title and in the hidden SCORE tag.
                if (displayedScore == 0) displayedScore = MainWorker.TotalQSOPoints;

                string temp = "";
                temp += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">\r\n";
                temp += "<html xmlns=\"http://www.w3.org/1999/xhtml\"xml:lang=\"en\">\r\n";
                temp += "<head>\r\n<title>" + GroupName + ":  Current Score = " + displayedScore.ToString("N0") + "</title>\r\n";
                temp += "<meta http-equiv=\"content-type\" content=\"text/html; charset=ISO-8859-1\" />\r\n";
                temp += "<meta http-equiv=\"refresh\" content=\"60\" />\r\n";
                temp += "<style type=\"text/css\">\r\n";
                temp += "body {background-color: " + backcolor + "; font-family:\"Arial\";}\r\n";
                temp += "h2 {color:" + forecolor + "; font-size:20px; font-family:\"Verdana\";}\r\n";
                temp += "td {padding:5px 10px; min-width:30px;}\r\n";
                temp += "span {font-weight:bold;}\r\n";
                temp += ".italic {font-style:italic;}\r\n";
                temp += "p, table {color:" + forecolor + "; font-size:18px;}\r\n";
                temp += "</style>\r\n</head>\r\n\r\n";
                temp += "<body>\r\n<h2>" + GroupName + "</h2>\r\n";
                temp += "<p><span>Current status</span> as of:<br/>\r\n";
                // The time stamp is written twice: UTC in 24-hour form and local time in 12-hour
                // form with AM/PM.
                temp += System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss") + " UTC<br/>\r\n";
                temp += System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + " Local<br/>\r\n";
                temp += "Updates are set to upload every " + UploadFrequency.ToString() + " minute(s).<br/>\r\n";
                temp += "Your Internet browser will refresh this page automatically every minute.</p>\r\n\r\n";

                if (Message.Trim().Length > 0)
                {
                    temp += "<h2>Message:</h2>\r\n";
                    // The message is inserted unescaped, so any markup it holds becomes part of
                    // the page.
                    temp += "<p>"+Message+"</p>\r\n\r\n";
                }

                if (IncludeScoreStats)
                {
                    temp += "<a name=\"scorestats\"></a>\r\n";
                    temp += "<h2>Current Score Statistics:</h2>\r\n";
                    if (LabelScore1.Length > 0)
                    {
                        temp += "<p>"+LabelScore1+" = "+ValueScore1+"</p>\r\n";
                    }
                    if (LabelScore2.Length > 0)
                    {
                        temp += "<p>" + LabelScore2 + " = " + ValueScore2 + "</p>\r\n";
                    }
                    if (LabelScore3.Length > 0)
                    {
                        temp += "<p>" + LabelScore3 + " = " + ValueScore3 + "</p>\r\n";
                    }
                    if (LabelScore4.Length > 0)
                    {
                        temp += "<p>" + LabelScore4 + " = " + ValueScore4 + "</p>\r\n";
                    }
                    if (LabelScore5.Length > 0)
                    {
                        temp += "<p>" + LabelScore5 + " = " + ValueScore5 + "</p>\r\n";
                    }
                    temp += "<p>QSOs / Hour Last 20 Minutes = " + Q20 + "</p>\r\n";
                    temp += "<p>QSOs / Hour Last 60 Minutes = " + Q60 + "</p>\r\n";

                    // These values sit inside HTML comments, so browsers do not show them while
                    // they stay in the page source in a fixed tag form.
                    temp += "<!--<CONTESTTITLE>" + GroupName + "</CONTESTTITLE>-->\r\n";
                    temp += "<!--<STATION_CALLSIGN>" + Variables.userCall + "</STATION_CALLSIGN>-->\r\n";
                    temp += "<!--<DATEUTC>" + System.DateTime.UtcNow.ToString("yyyy/MM/dd") + "</DATEUTC>-->\r\n";
                    temp += "<!--<TIMEUTC>" + System.DateTime.UtcNow.ToString("HH:mm:ss") + "</TIMEUTC>-->\r\n";
                    temp += "<!--<SCORE>" + displayedScore.ToString() + "</SCORE>-->\r\n";
                    temp += "<!--<TOTALQSOS>" + QSOList.QSOlist.Count.ToString() + "</TOTALQSOS>-->\r\n";
                    temp += "<!--<RATEHR20MIN>" + Q20 + "</RATEHR20MIN>-->\r\n";
                    temp += "<!--<RATEHR60MIN>" + Q60 + "</RATEHR60MIN>-->\r\n";
                    try
                    {

                        // The argument 1800 is in seconds, the 30 minutes that the label refers
                        // to.
                        TimeSpan calctime = TimeSpan.FromSeconds(MainWorker.RobotCalculatedSecondsWorked(1800));
                        // Hours are counted in total, not per day: 1 day, 2 hours, 5 minutes and 3
                        // seconds prints as "26:05:03".
                        temp += "<p>Total Op Time (breaks > 30 min deducted): " + ((calctime.Days * 24) + (calctime.Hours)).ToString("N0") + ":" + (calctime.Minutes).ToString("D2") + ":" + (calctime.Seconds).ToString("D2") + "\r\n";

                        // This check keeps the average from dividing by zero hours. Failures
                        // inside this block are swallowed, so the rest of the page is still built.
                        if (calctime.TotalHours > 0)
                        {
                            temp += "<p>Avg Qs/Hr (breaks > 30 min deducted): " + (QSOList.QSOlist.Count / calctime.TotalHours).ToString("N1") + "\r\n";
                        }
                    }
                    catch
                    {
                    }
                }
                if (NoOfContacts > 0)
                {
                    temp += "<h2>Recent Contacts:</h2>\r\n";

                    // The column heading is chosen from the first entry of the list: "Sec" if it
                    // has a section, "ST" if it has only a state, and blank if it has neither or
                    // the list is empty.
                    string sectbit = "Sec";

                    if (QSOList.QSOlist.Count > 0)
                    {
                        if (QSOList.QSOlist[0].fldSection == null || QSOList.QSOlist[0].fldSection.Length == 0)
                        {
                            sectbit = "ST";
                            if (QSOList.QSOlist[0].fldState == null || QSOList.QSOlist[0].fldState.Length == 0)
                            {
                                sectbit = "";
                            }
                        }
                    }
                    else
                    {
                        sectbit = "";
                    }


                    temp += "<a name=\"list\"></a>\r\n";
                    temp += "<table>\r\n<tr><th>Date</th><th>Time</th><th>Band</th><th>Mode</th><th>Callsign</th><th>Frequency</th><th>Country</th><th>"+sectbit+"</th></tr>\r\n";
                    // With 25 QSOs and NoOfContacts 10, startnum is 15 and the loop writes entries
                    // 24 down to 15, the last one first. With 4 QSOs it becomes -6 and is clamped
                    // to 0, so all 4 are written.
                    int startnum = QSOList.QSOlist.Count - (int)NoOfContacts;
                    if (startnum < 0) startnum = 0;
                    for (int i = QSOList.QSOlist.Count - 1; i >= startnum; i--)
                    {
                        string thisfreq = "";
                        // When frequencies are turned off the cell is left empty but the column
                        // stays.
                        if (IncludeFrequency)
                        {
                            thisfreq = QSOList.QSOlist[i].fldFrequency;
                            double freq = 0;
                            double.TryParse(QSOList.QSOlist[i].fldFrequency, out freq);
                            // Only a value that parses as a positive number is reformatted to five
                            // decimals, so "14.025" becomes "14.02500". Any other text is shown as
                            // stored.
                            if (freq > 0)
                            {
                                thisfreq = freq.ToString("N5");
                            }
                        }

                        string section = "";
                        if (QSOList.QSOlist[i].fldSection != null && QSOList.QSOlist[i].fldSection.Length > 0)
                        {
                             section = QSOList.QSOlist[i].fldSection;
                        }

                        // Each row shows its section, falls back to the state when the section is
                        // empty, and otherwise shows nothing, whatever heading was chosen from the
                        // first entry.
                        if (section.Length == 0)
                        {
                            if (QSOList.QSOlist[i].fldState != null && QSOList.QSOlist[i].fldState.Length > 0)
                            {
                                section = QSOList.QSOlist[i].fldState;
                            }
                        }

                        temp += "<tr><td>" + QSOList.QSOlist[i].fldDateStr + "</td><td>" + QSOList.QSOlist[i].fldTimeOnStr + "</td><td>" + QSOList.QSOlist[i].fldBand + "</td><td>" + QSOList.QSOlist[i].fldMode + "</td><td>" + QSOList.QSOlist[i].fldCall + "</td><td>" + thisfreq + "</td><td>" + QSOList.QSOlist[i].fldCountryWorked + "</td><td>" + section +"</td></tr>\r\n";
                    }
                    temp += "</table>\r\n\r\n";
                }

                // The current frequency is added only while the rig is being polled, and it is
                // formatted the same way as the frequencies in the table.
                if (IncludeFrequency && RigInterface.PollingRig)
                {
                    string freq = RigInterface.strFrequency;
                    double freqdb = 0;
                    double.TryParse(freq, out freqdb);
                    if (freqdb > 0)
                    {
                        freq = freqdb.ToString("N5");
                    }
                    temp += "<p><span>Current Frequency:</span> " + freq + "</p>\r\n\r\n";

                    temp += "<!--<FREQ>" + freq + "</FREQ>-->\r\n";
                }
                temp += "<p><br/><span>Created by:</span> FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion + "</p>\r\n";
                temp += "<p><span>FENVIDEX Software:</span> <a href=\"https://www.fenvidex.example\" >www.fenvidex.example</a></p>\r\n";
                temp += "<p class='italic'>Serving the Amateur Radio community with contesting and general logging software since 1997.</p>\r\n\r\n";
                temp += "</body>\r\n</html>";

                // The file is overwritten in the settings folder, where Upload and
                // WorkThreadFunction read it from.
                FileFunctions.WriteAsciiFile(temp, MainWorker.userPathSettings + "\\fdstatus.html",true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a plain-text version of the status to PacketFileLocation. Write errors are
        /// swallowed, but an empty location brings up a message box asking for one.
        /// </summary>
        public static void CreatePacketFile()
        {
            if (PacketFileLocation.Length > 0)
            { 
                try
                {
                    string temp = "";
                    temp += GroupName + "\r\n\r\n";
                    temp += "Current status as of:\r\n";
                    temp += System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss") + " UTC\r\n";
                    temp += System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + " Local\r\n";
                    temp += "Updates are set to upload every " + UploadFrequency.ToString() + " minute(s).\r\n\r\n";

                    if (Message.Trim().Length > 0)
                    {
                        temp += "Message:\r\n\r\n";
                        temp += Message + "\r\n\r\n";
                    }
            
                    if (IncludeScoreStats)
                    {
                        temp += "Current Score Statistics:\r\n\r\n";
                        if (LabelScore1.Length > 0)
                        {
                            temp += LabelScore1 + " = " + ValueScore1 + "\r\n";
                        }
                        if (LabelScore2.Length > 0)
                        {
                            temp += LabelScore2 + " = " + ValueScore2 + "\r\n";
                        }
                        if (LabelScore3.Length > 0)
                        {
                            temp += LabelScore3 + " = " + ValueScore3 + "\r\n";
                        }
                        if (LabelScore4.Length > 0)
                        {
                            temp += LabelScore4 + " = " + ValueScore4 + "\r\n";
                        }
                        if (LabelScore5.Length > 0)
                        {
                            temp += LabelScore5 + " = " + ValueScore5 + "\r\n";
                        }
                        temp += "QSOs / Hour Last 20 Minutes = " + Q20 + "\r\n";
                        temp += "QSOs / Hour Last 60 Minutes = " + Q60 + "\r\n\r\n";
                    }

                    if (NoOfContacts > 0)
                    {
                        temp += "Recent Contacts:\r\n\r\n";
                        // The heading columns line up with the tab positions passed to
                        // TabLeftJustify below.
                        temp += "Time       Band  Mode  Call       Frequency\r\n";
                        int startnum = QSOList.QSOlist.Count - (int)NoOfContacts;
                        if (startnum < 0) startnum = 0;
                        for (int i = QSOList.QSOlist.Count - 1; i >= startnum; i--)
                        {
                            string temp2 = "";
                            temp2 += QSOList.QSOlist[i].fldTimeOnStr;
                            // The whole line built so far is passed in, so each tab is an absolute
                            // column: with a 4-character time, 7 spaces are added before the band,
                            // which then starts at column 11.
                            temp2 += TabLeftJustify(temp2, QSOList.QSOlist[i].fldBand, 12);
                            // This file uses fldModeContest, while the HTML table uses fldMode.
                            temp2 += TabLeftJustify(temp2, QSOList.QSOlist[i].fldModeContest, 18);
                            temp2 += TabLeftJustify(temp2, QSOList.QSOlist[i].fldCall, 24);
                            // Unlike the HTML page, the frequency is written as stored, without
                            // reformatting.
                            temp2 += TabLeftJustify(temp2, QSOList.QSOlist[i].fldFrequency, 35);
                            temp2 += "\r\n";

                            temp += temp2;
                        }
                        temp += "\r\n";
                    }
                    if (IncludeFrequency && RigInterface.PollingRig)
                    {
                        // The rig frequency is written raw here, not reformatted to five decimals.
                        temp += "Current Frequency: " + RigInterface.strFrequency + "\r\n\r\n";
                    }
                    temp += "Created by: FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion + "\r\n";
                    temp += "FENVIDEX Software: http://www.fenvidex.example\r\n";

                    FileFunctions.WriteAsciiFile(temp, PacketFileLocation, true);
                }
                catch
                {
                }
            }
            else
            {
                MessageBox.Show("Please enter a location where you would like your file for packet distribution saved.", "File Location Required!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs the main worker's tick first, then the automatic upload for this page, then the
        /// routine for other contests. Any exception is swallowed, so the timer keeps running.
        /// </summary>
        public static void MinuteTick()
        {
            MainWorker.MinuteTick();

            try
            {
                if (EnableAutomaticUpload)
                {
                    MinuteCounter++;
                    // While the CW buffer is being processed no thread starts but the counter
                    // keeps rising, so the upload starts on the first tick after it clears.
                    if (!CW.processingCWBuffer)
                    {
                        // The counter is compared with a double, so a frequency of 2.5 starts an
                        // upload on the third tick. A frequency of 0 or less starts one on every
                        // tick where no thread is running.
                        if (MinuteCounter >= UploadFrequency && (_callworkerthread == null || !_callworkerthread.IsAlive))
                        {
                            // The counter is reset only when a thread is actually started, and a
                            // tick on which the previous thread is still alive leaves it counting.
                            MinuteCounter = 0;

                            // Builds the files and uploads them on a new thread so the FTP
                            // transfer doesn't hold up the tick. A new thread starts only once the
                            // earlier one has finished.
                            _callworkerthread = new System.Threading.Thread(WorkThreadFunction);
                            _callworkerthread.Start();
                        }
                    }
                }

                // handle the other contests automated stuff here
                WebContestUploadOther.AutomaticUploadRoutine();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the thread started by MinuteTick. The packet file is written before the page is
        /// built and sent, and each step runs only when its flag is set.
        /// </summary>
        public static void WorkThreadFunction()
        {
            try
            {
                if (PacketEnabled)
                {
                    CreatePacketFile();
                }
                if (UploadEnabled)
                {
                    CreateHTMLFile();

                    // The FTP result is ignored here, and false is passed where Upload passes
                    // true.
                    FTP.FTPUploadFile(MainWorker.userPathSettings + "\\fdstatus.html", URL, FileNameOnWebsite, UserName, Password, false, !UseActiveMode);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Returns EndingString preceded by spaces, enough that appending the result to
        /// StartingString puts EndingString at column tab - 1. When StartingString is already that
        /// long or longer, no spaces are added and the text follows directly.
        /// </summary>
        private static string TabLeftJustify(string StartingString, string EndingString, int tab)
        {
            string ret = "";
            for (int i = StartingString.Length; i < tab - 1; i++)
            {
                ret += " ";
            }
            return ret + EndingString;
        }
    }
}
