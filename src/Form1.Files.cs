using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The File menu's log-file items (new and open log, ADIF, Cabrillo, backup, duplicates, history file),
    /// the Settings items for the shared-file refresh rate and the backups, and the shared-file refresh timer.
    /// </summary>
    public partial class Form1
    {
        private const string LogFilter = "Log files (*.mdb)|*.mdb|All files (*.*)|*.*";
        private const string ADIFFilter = "ADIF files (*.adi)|*.adi|All files (*.*)|*.*";

        // Cabrillo frequency of a band when no frequency was logged: the band edge in kHz, or the band name above 30 MHz.
        private static readonly Dictionary<string, string> CabrilloBandFrequency = new Dictionary<string, string>
        {
            { "160", "1800" }, { "80", "3500" }, { "40", "7000" }, { "20", "14000" }, { "15", "21000" }, { "10", "28000" },
            { "6", "50" }, { "2", "144" }, { "1.25", "222" }, { "70", "432" }
        };

        private void SetupFiles()
        {
            ToolStripItem[] items =
            {
                new ToolStripMenuItem("&New Log...", null, mnuNewLog_Click),
                new ToolStripMenuItem("&Open Log...", null, mnuOpenLog_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Import ADIF...", null, mnuImportADIF_Click),
                new ToolStripMenuItem("&Export ADIF...", null, mnuExportADIF_Click),
                new ToolStripMenuItem("Write &Cabrillo...", null, mnuWriteCabrillo_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Backup Now", null, mnuBackupNow_Click),
                new ToolStripMenuItem("&Remove Duplicates", null, mnuRemoveDuplicates_Click),
                new ToolStripMenuItem("&Merge History File...", null, mnuMergeHistoryFile_Click),
                new ToolStripMenuItem("C&lear History File", null, mnuClearHistoryFile_Click),
                new ToolStripSeparator()
            };
            for (int i = 0; i < items.Length; i++)
            {
                mnuFile.DropDownItems.Insert(i, items[i]);
            }
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Refresh &Rate...", null, mnuRefreshRate_Click));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&Backup", null, new ToolStripItem[]
            {
                CheckedSettingItem("Backup Every 15 Minutes", Backup.primaryBackupOption, v => Backup.primaryBackupOption = v),
                CheckedSettingItem("Backup on Close", Backup.backupOnClose, v => Backup.backupOnClose = v),
                CheckedSettingItem("Also Backup to My Folder", Backup.userBackupOption, v => Backup.userBackupOption = v),
                new ToolStripMenuItem("My Backup Folder...", null, mnuBackupFolder_Click)
            }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&History File", null, new ToolStripItem[]
            {
                CheckedSettingItem("Look Up Calls in the History File", Variables.HistoryFileLookupEnabled, v =>
                {
                    Variables.HistoryFileLookupEnabled = v;
                    if (v)
                    {
                        HistoryFile.OpenHistoryFile();
                    }
                }),
                CheckedSettingItem("Remind of History Data", Variables.HistoryFileReminderEnabled, v => Variables.HistoryFileReminderEnabled = v),
                CheckedSettingItem("Show Name from History File", Variables.HistoryFileNameDisplayEnabled, v => Variables.HistoryFileNameDisplayEnabled = v),
                CheckedSettingItem("Disable History File Processing", Variables.HistoryFileProcessingDisabled, v =>
                {
                    Variables.HistoryFileProcessingDisabled = v;
                    // OpenHistoryFile itself does nothing while processing is disabled.
                    if (Variables.HistoryFileLookupEnabled)
                    {
                        HistoryFile.OpenHistoryFile();
                    }
                })
            }));
            // Another computer's contacts in a shared log file appear at each tick; TCP network logging brings them itself.
            SetFileTimerAPI(!NetworkLogging.TCPNetworkLogging);
        }

        private static ToolStripMenuItem CheckedSettingItem(string text, bool value, Action<bool> set)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text) { CheckOnClick = true, Checked = value };
            m.CheckedChanged += delegate
            {
                set(m.Checked);
                MainWorker.SaveSettings();
            };
            return m;
        }

        private static string SaveFileDialogue(string filter, string fileName)
        {
            using (SaveFileDialog d = new SaveFileDialog { Filter = filter, FileName = fileName, InitialDirectory = MainWorker.userPathSettings })
            {
                return d.ShowDialog() == DialogResult.OK ? d.FileName : "";
            }
        }

        // ***** New and open log *****

        private void mnuNewLog_Click(object sender, EventArgs e)
        {
            string path = SaveFileDialogue(LogFilter, "LogData.mdb");
            if (path.Length > 0)
            {
                MainWorker.CreateNewAccessDatabase(path);
                OpenLog(path);
            }
        }

        private void mnuOpenLog_Click(object sender, EventArgs e)
        {
            string path = ApplicationPath.OpenFileDialogue(MainWorker.userPathSettings, LogFilter);
            if (path.Length > 0)
            {
                OpenLog(path);
            }
        }

        /// <summary>
        /// Switches to the log file at path; it stays the log for the next start.
        /// </summary>
        public void OpenLog(string path)
        {
            AccessDatabaseManager.CloseMDBConnection();
            MainWorker.userPathFile = path;
            AccessDatabaseManager.OpenAccessPersistentConnection(path);
            MainWorker.GetEditDeleteDateFromFileAttibute(path);
            ReloadLog();
            MainWorker.SaveSettings();
        }

        // ***** ADIF and Cabrillo *****

        private void mnuImportADIF_Click(object sender, EventArgs e)
        {
            string path = ApplicationPath.OpenFileDialogue(MainWorker.userPathSettings, ADIFFilter);
            if (path.Length > 0)
            {
                ImportADIF(path);
            }
        }

        public void ImportADIF(string path)
        {
            SetFileTimerAPI(false);
            ADIF.ImportADIFFile(path, progressBar1, this);
            ReloadLog();
            SetFileTimerAPI(true);
        }

        private void mnuExportADIF_Click(object sender, EventArgs e)
        {
            string path = SaveFileDialogue(ADIFFilter, Constants.CabrilloContestName + ".adi");
            if (path.Length > 0)
            {
                ExportADIF(path);
            }
        }

        public void ExportADIF(string path)
        {
            ADIF.ExportADIFFile(path, progressBar1, true);
        }

        private void mnuWriteCabrillo_Click(object sender, EventArgs e)
        {
            string path = SaveFileDialogue("Cabrillo files (*.log)|*.log|All files (*.*)|*.*", Variables.userCall.Replace("/", "-") + ".log");
            if (path.Length > 0)
            {
                WriteCabrillo(path);
            }
        }

        /// <summary>
        /// Writes the log as a Cabrillo 3.0 file at path unless the check finds a warning; returns whether it wrote it.
        /// </summary>
        public bool WriteCabrillo(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("START-OF-LOG: 3.0\r\nCREATED-BY: " + Constants.ProgramName + "\r\nCONTEST: " + Constants.CabrilloContestName + "\r\n");
            sb.Append("CALLSIGN: " + Variables.userCall + "\r\nLOCATION: " + Variables.userState + "\r\n");
            foreach (VariablesQSORecord q in QSOList.QSOlist.ToArray())
            {
                string freq;
                CabrilloBandFrequency.TryGetValue(q.fldBand, out freq);
                if (double.TryParse(q.fldFrequency, out double mhz) && mhz > 0 && mhz < 30)
                {
                    freq = ((int)Math.Round(mhz * 1000)).ToString();
                }
                string exchange = q.fldCountyR.Length > 0 ? CountyClass.ConvertCountyToABBR(q.fldCountyR, false) : q.fldSPCNum;
                sb.AppendFormat("QSO: {0,5} {1,-2} {2} {3} {4,-13} {5,-3} {6,-6} {7,-13} {8,-3} {9,-6}\r\n", freq ?? q.fldBand,
                    q.fldModeContest == "DIG" ? "DG" : q.fldModeContest, q.fldDateStr.Replace("/", "-"), (q.fldTimeOnStr.Replace(":", "") + "0000").Substring(0, 4),
                    Variables.userCall, q.fldRstS, Variables.userState, q.fldCall, q.fldRstR, exchange);
            }
            sb.Append("END-OF-LOG:\r\n");
            bool ok = MainWorker.CheckLogEntriesBeforeWritingCabrillo(sb.ToString(), true);
            if (ok)
            {
                FileFunctions.WriteAsciiFile(sb.ToString(), path, true);
            }
            lblDialogue.Text = ok ? "Cabrillo file written: " + path : "Cabrillo file not written: correct the warnings first.";
            return ok;
        }

        // ***** Backup, duplicates, history file *****

        private void mnuBackupNow_Click(object sender, EventArgs e)
        {
            Backup.PrimaryBackup();
            lblDialogue.Text = "Backup written to " + MainWorker.userPathSettings + "\\Backup\\" + DateTime.Now.ToString("yyyy");
        }

        private void mnuRemoveDuplicates_Click(object sender, EventArgs e)
        {
            N3FJPTCP.SortingOrDeleting = true;
            DupeCheck.RemoveAllDuplicatesFromFile(progressBar1);
            MainWorker.WriteEditDeleteFile(MainWorker.userPathFile);
            ReloadLog();
            N3FJPTCP.SortingOrDeleting = false;
        }

        private void mnuMergeHistoryFile_Click(object sender, EventArgs e)
        {
            string path = ApplicationPath.OpenFileDialogue(MainWorker.userPathShared, "Text files (*.txt)|*.txt|All files (*.*)|*.*");
            if (path.Length > 0)
            {
                HistoryFile.MergeHistoryFiles(path);
            }
        }

        private void mnuClearHistoryFile_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete the history file?", "Clear History File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                HistoryFile.ClearHistoryFile();
            }
        }

        // ***** Settings *****

        private void mnuRefreshRate_Click(object sender, EventArgs e)
        {
            string value = MainWorker.RefreshRate.ToString();
            if (InputBox.Display("Refresh Rate", "Milliseconds between checks of a shared log file (5000 to 60000):", ref value) == DialogResult.OK &&
                int.TryParse(value, out int rate) && rate >= 5000 && rate <= 60000)
            {
                MainWorker.RefreshRate = rate;
                fileTimer.Interval = rate;
                MainWorker.SaveSettings();
            }
        }

        private void mnuBackupFolder_Click(object sender, EventArgs e)
        {
            string value = Backup.userSelectedBackupPath;
            if (InputBox.Display("Backup", "Folder for the backup copies:", ref value) == DialogResult.OK)
            {
                Backup.userSelectedBackupPath = value.Trim();
                MainWorker.SaveSettings();
            }
        }
    }
}
