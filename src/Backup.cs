/*
 * Writes the QSO log out as ADIF text backup files, either every fifteen minutes from a timer or
 * once when the program closes. A one-minute System.Timers.Timer counts ticks and on the fifteenth
 * starts a new thread. That thread works under a shared lock, and only while needToBackup is set,
 * to write the primary backup into a per-year folder and/or a copy into a user-chosen folder. Both
 * backups share one ADIF string built once per cycle and cleared at the end, so the next cycle
 * rebuilds it.
 */
using System;
using System.Linq;
using System.Text;
using System.Timers;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    internal class Backup
    {

        /// <summary>
        /// Destination folder for the second backup; files go straight into it, with no year
        /// subfolder.
        /// </summary>
        public static string userSelectedBackupPath = "";
        /// <summary>
        /// Gates the primary backup at program close only; the timed path checks
        /// primaryBackupOption instead.
        /// </summary>
        public static Boolean backupOnClose = true;
        public static Boolean primaryBackupOption = false;
        /// <summary>
        /// Gates the user-folder backup both on the timer and at close.
        /// </summary>
        public static Boolean userBackupOption = false;
        static System.Timers.Timer aTimer;
        /// <summary>
        /// Counts one-minute ticks; it is reset once it passes 14, so it stays within 0 to 15 and
        /// the byte never overflows.
        /// </summary>
        private static Byte backupMinuteCounter = 0;
        /// <summary>
        /// When false, both the timed and the closing backup skip all writing; the timed path
        /// clears it before each write.
        /// </summary>
        public static Boolean needToBackup = false;

        public static void BackupOnClose()
        {
            // The lock covers the whole if statement, so a closing backup cannot interleave with a
            // timed backup still running on its own thread.
            lock (backupLock)
            if (needToBackup == true)
            {
                if (backupOnClose == true)
                {
                    PrimaryBackup();
                }

                if (userBackupOption == true)
                {
                    UserSelectedBackup();
                }

                // Clearing the shared string makes any later build start fresh instead of reusing
                // this content.
                ADIFDataFull = "";
            }

            // Runs after the lock is released, whether or not a backup was written.
            MainWorker.FinalClosingProcedures();
        }

        
        /// <summary>
        /// Writes the log to a Backup folder named for the current four-digit year under the user
        /// settings path, in a file named year-month-day-hourminute. Taking backupLock again from a
        /// caller that already holds it works, because a C# lock can be re-entered by its owning
        /// thread. Any exception is swallowed, so a failed primary backup shows nothing.
        /// </summary>
        public static void PrimaryBackup()
        {
            lock (backupLock)
            try
            {
                ApplicationPath.CreateDirectory(MainWorker.userPathSettings + @"\Backup\" + DateTime.Now.ToString("yyyy"));
     
                if (ApplicationPath.DirectoryExists(MainWorker.userPathSettings + @"\Backup\" + DateTime.Now.ToString("yyyy")) == true)
                {
                    // Always rebuilds ADIFDataFull, which lets UserSelectedBackup reuse it
                    // straight after in the same cycle.
                    BuildADIFStringForBackup();
                    FileFunctions.WriteAsciiFile(ADIFDataFull, MainWorker.userPathSettings + @"\Backup\" + DateTime.Now.ToString("yyyy") + @"\" + DateTime.Now.ToString("yyyy-MM-dd-HHmm") + ".adi", true);
                }
            }
            catch { }
        }


        /// <summary>
        /// Copies the backup into userSelectedBackupPath; unlike the primary backup, failures are
        /// reported through message boxes. It takes no lock itself, but both shown callers hold
        /// backupLock when calling it.
        /// </summary>
        static private void UserSelectedBackup()
        {
            try
            {
                ApplicationPath.CreateDirectory(userSelectedBackupPath);

                if (ApplicationPath.DirectoryExists(userSelectedBackupPath) == true)
                {
                    // Backup was already built above, so no need to build it again
                    if (ADIFDataFull.Length == 0)
                    {
                        // Builds only when the primary backup did not already run this cycle,
                        // since callers clear ADIFDataFull after each cycle.
                        BuildADIFStringForBackup();
                    }

                    FileFunctions.WriteAsciiFile(ADIFDataFull, userSelectedBackupPath + @"\" + DateTime.Now.ToString("yyyy-MM-dd-HHmm") + ".adi", true);
                }
                else
                {
                    MessageBox.Show(userSelectedBackupPath + " is not a valid directory path.  Unable to perform user defined backup.", "Unable to perform user defined backup.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception b)
            {
                MessageBox.Show(b.Message + "\r\n\r\nError saving to " + userSelectedBackupPath, "Error performing user selected backup.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// With the default AutoReset the timer raises Elapsed every 60000 ms on a thread-pool
        /// thread, and each tick counts toward the fifteen-minute interval.
        /// </summary>
        public static void StartBackupTimer()
        {
            aTimer = new System.Timers.Timer(60000);
            GC.KeepAlive(aTimer);
            aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            aTimer.Enabled = true;
        }

        /// <summary>
        /// Does nothing when the timer was never started or is already disabled.
        /// </summary>
        public static void StopBackupTimer()
        {
            if (aTimer != null)
            {
                if (aTimer.Enabled == true)
                {
                    aTimer.Enabled = false;
                    aTimer.Close();
                    aTimer.Dispose();
                }
            }
        }

        
        /// <summary>
        /// Example: the counter goes 1, 2, up to 15; on the fifteenth tick 15 &gt; 14, so it resets
        /// to 0 and a backup starts, giving one attempt every fifteen minutes. Exceptions from
        /// starting the backup are discarded.
        /// </summary>
        private static void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            backupMinuteCounter = (byte)(backupMinuteCounter + 1);

            if (backupMinuteCounter > 14)
            {
                try
                {
                    backupMinuteCounter = 0;
                    backup();
                }
                catch { }
            }
        }


        /// <summary>
        /// A dedicated thread lets the timer callback return at once; the backup itself then waits
        /// on backupLock.
        /// </summary>
        private static void backup()
        {
            backupMinuteCounter = 0;
            Thread thread = new Thread(new ThreadStart(BackupBackgroundThread));
            thread.Start();
        }

        /// <summary>
        /// Clearing needToBackup before writing means later ticks skip the block until the flag is
        /// set true again. With both options on, the primary backup builds the string and the user
        /// backup reuses it.
        /// </summary>
        private static void BackupBackgroundThread()
        {
            lock (backupLock)
            if (needToBackup == true)
            {
                if (primaryBackupOption == true)
                {
                    needToBackup = false;
                    PrimaryBackup();
                }

                if (userBackupOption == true)
                {
                    needToBackup = false;
                    UserSelectedBackup();
                }

                ADIFDataFull = "";
            }
        }











        /// <summary>
        /// Builds ADIFDataFull as a header ending in &lt;EOH&gt;, then one record per QSO ending in
        /// &lt;eor&gt;. AddField writes each field into the scratch ADIFData, and each finished
        /// piece is moved into a StringBuilder with ADIFData reset. A missing DXCC, mode or
        /// Alaska/Hawaii state is filled in on the QSO object itself, so those values persist after
        /// the backup.
        /// </summary>
        private static void BuildADIFStringForBackup()
        {
            ADIFData = "";

            ADIFData = ADIFData + "ADIF Export from FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion + "\r\n";

            ADIFData += "Written by Sample Author\r\n";
            ADIFData += "www.contestlog.example\r\n";
            ADIFData = ADIFData + "Log exported on: " + System.DateTime.Now.ToString() + "\r\n";

            AddField("LOG_PGM", "FENVIDEX's NDQP Contest Log (Out of State)");
            AddField("LOG_VER", Constants.ProgramVersion.ToString());
            AddField("PROGRAMID", "FENVIDEX's NDQP Contest Log (Out of State)");
            AddField("PROGRAMVERSION", Constants.ProgramVersion.ToString());

            ADIFData += "<EOH>\r\n\r\n";

            StringBuilder sb = new StringBuilder(ADIFData);
            ADIFData = "";
            ADIFDataFull = "";

            Int32 recordCount = 0;

            foreach (VariablesQSORecord q in QSOList.QSOlist.ToArray())
            {
                recordCount = recordCount + 1;

                AddField("Call", q.fldCall);
                AddField("QSO_Date", ADIF.ADIFDateFormat(q.fldDateStr));
                AddField("Time_On", ADIF.ADIFTimeFormat(q.fldTimeOnStr));
                AddField("Time_Off", ADIF.ADIFTimeFormat(q.fldTimeOffStr));
                AddField("Age", q.fldAge);
                AddField("ARCI", q.fldARCI);

                // Band is checked here; other fields rely on AddField dropping null or empty
                // values.
                if (q.fldBand != null)
                {
                    AddField("Band", ADIF.BandFormatForExport(q.fldBand));
                }

                AddField("Category", q.fldCategory);
                AddField("Check", q.fldCheck);
                AddField("Comment", q.fldComments);
                AddField("FENVIDEX_COMPUTERNAME", q.fldComputerName);
                AddField("Contest_ID", q.fldContestID);
                AddField("Cont", q.fldContinent);
                AddField("Country", q.fldCountryWorked);

                // A missing DXCC number is looked up from the country name and stored back in the
                // record.
                if (q.fldCountryDXCC == null || q.fldCountryDXCC.Length == 0)
                {
                    q.fldCountryDXCC = ADIF.DetermineADIFNumber(q.fldCountryWorked);
                }

                AddField("DXCC", q.fldCountryDXCC);

                // Process County and State together
                if ((q.fldState != null) && (q.fldCountyR != null) && (q.fldState.Length > 0) && (q.fldCountyR.Length > 0))
                {
                    AddField("Cnty", ADIF.ProcessCountyForExport(q.fldState, q.fldCountyR));
                }

                // My_Cnty pairs the operator's own state from Variables.userState with the
                // record's sent county.
                if ((Variables.userState != null) && (q.fldCountyS != null) && (Variables.userState.Length > 0) && (q.fldCountyS.Length > 0))
                {
                    AddField("My_Cnty", ADIF.ProcessCountyForExport(Variables.userState, q.fldCountyS));
                }

                AddField("CQz", q.fldCQZone);
                AddField("Class", q.fldClass);
                AddField("Fists", q.fldFists);
                AddField("Freq", q.fldFrequency);
                AddField("FENVIDEX_Future1", q.fldFuture1);
                AddField("FENVIDEX_Future2", q.fldFuture2);
                AddField("Gridsquare", q.fldGridR);
                AddField("My_Gridsquare", q.fldGridS);
                AddField("IARUz", q.fldIARUZone);
                AddField("FENVIDEX_Initials", q.fldInitials);
                AddField("IOTA", q.fldIOTA);
                AddField("ITUz", q.fldITUZone);
                AddField("LIGHT", q.fldLightHouse);

                // If Mode is blank, fall back to the contest mode
                if ((q.fldMode == null) || (q.fldMode.Length == 0))
                {
                    // Mode stays blank, and AddField omits it, when the contest mode is also null.
                    if (q.fldModeContest != null)
                    {
                        q.fldMode = q.fldModeContest;
                    }
                }

                AddField("Mode", q.fldMode);
                AddField("FENVIDEX_ModeContest", q.fldModeContest);
                AddField("Name", q.fldNameR);
                AddField("My_Name", q.fldNameS);
                AddField("OPERATOR", q.fldOperator);
                AddField("Other", q.fldOther1);
                AddField("Other2", q.fldOther2);
                AddField("Other3", q.fldOther3);
                AddField("Other4", q.fldOther4);
                AddField("Other5", q.fldOther5);
                AddField("Other6", q.fldOther6);
                AddField("Other7", q.fldOther7);
                AddField("Other8", q.fldOther8);

                // Zero or negative points are left out of the record.
                if (q.fldPoints > 0)
                {
                    AddField("FENVIDEX_Points", q.fldPoints.ToString());
                }
                
                AddField("Prop_Mode", q.fldPropMode);
                AddField("TX_PWR", q.fldPower);
                AddField("Precedence", q.fldPrecedence);
                AddField("Pfx", q.fldPrefix);
                // Both received tags carry the same value, and the two sent tags that follow do
                // likewise.
                AddField("QSLRCB", q.fldQSLConfByR);
                AddField("QSL_RCVD_VIA", q.fldQSLConfByR);
                AddField("QSLSCB", q.fldQSLConfByS);
                AddField("QSL_SENT_VIA", q.fldQSLConfByS);
                AddField("QSL_Sent", ADIF.QSLValue(q.fldQSLS));
                AddField("QSL_Rcvd", ADIF.QSLValue(q.fldQSLR));
                AddField("FENVIDEX_QTHGroup", q.fldQTHGroup);
                AddField("RST_Sent", q.fldRstS);
                AddField("RST_Rcvd", q.fldRstR);
                AddField("SAT_NAME", q.fldSatName);
                AddField("ARRL_Sect", q.fldSection);
                AddField("FENVIDEX_Serial_No_Rcvd", q.fldSerialNoR);
                AddField("FENVIDEX_Serial_No_Sent", q.fldSerialNoS);
                AddField("FENVIDEX_SPC", q.fldSPC);
                AddField("FENVIDEX_SPCNum", q.fldSPCNum);

                // Set state for Alaska and Hawaii contacts if they are not set
                if ((q.fldState == null) || (q.fldState.Length == 0))
                {
                    if (q.fldCountryWorked != null)
                    {
                        // The ToUpper comparison ignores case. This runs after Cnty was written,
                        // so a state filled here only affects Cnty on a later build.
                        if (q.fldCountryWorked.ToUpper() == "ALASKA")
                        {
                            q.fldState = "AK";
                        }

                        if (q.fldCountryWorked.ToUpper() == "HAWAII")
                        {
                            q.fldState = "HI";
                        }
                    }
                }

                AddField("State", q.fldState);

                AddField("FENVIDEX_StationID", q.fldStation);
                AddField("Ten_Ten", q.fldTenTen);
                AddField("FENVIDEX_TransmitterID", q.fldTransmitterID);
                
                ADIFData += "<eor>\r\n\r\n";
                sb.Append(ADIFData);
                ADIFData = "";
            }

            ADIFDataFull = sb.ToString();
            sb.Clear();
        }


        /// <summary>
        /// Writes one field as &lt;name:length&gt;value plus a line break. For example,
        /// AddField("Mode", "SSB") appends "&lt;Mode:3&gt;SSB". A null or empty value appends
        /// nothing, so that field is omitted.
        /// </summary>
        private static void AddField(String field, String value)
        {
            if ((value != null) && (value.Length > 0))
            {
                ADIFData = ADIFData + "<" + field + ":" + value.Length.ToString() + ">" + value + "\r\n";
            }
        }
        /// <summary>
        /// Scratch buffer holding the header or the record currently being built.
        /// </summary>
        static string ADIFData = "";

        /// <summary>
        /// Complete ADIF text shared by both backups within one cycle; it is empty between cycles.
        /// </summary>
        private static String ADIFDataFull = "";

        /// <summary>
        /// Serializes the timed backup thread with the closing backup and PrimaryBackup.
        /// </summary>
        private static readonly object backupLock = new object();






    }
}
