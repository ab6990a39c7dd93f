using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The main logging window: the entry line, the recent contacts, the county multipliers and score.
    /// It owns the one RigInterface and NetworkBandAndChat instances and joins the workers at start and close.
    /// </summary>
    public partial class Form1 : Form
    {
        private RigInterface rfi;
        private NetworkBandAndChat NBaC;
        private int editingKey = -1;
        private bool started;
        private static readonly string[] MainListHeaders = { "Rec#", "Age", "ARCI", "Band", "Call", "Category", "Check", "Class", "Comments", "ComputerName",
            "ContestID", "Continent", "DXCC", "Country", "CountyR", "CountyS", "CQZ", "MM/dd HH:mm", "Fists", "Frequency", "Future1", "Future2", "GridR",
            "GridS", "IARU", "Initials", "IOTA", "ITUZ", "Lighthouse", "Mode", "ModeContest", "NameR", "NameS", "Operator", "Other1", "Other2", "Other3",
            "Other4", "Other5", "Other6", "Other7", "Other8", "Points", "Power", "Precedence", "Prefix", "PropMode", "QSLConfByR", "QSLConfByS", "QSLR",
            "QSLS", "QTHGroup", "RstR", "RstS", "SatName", "Section", "SerialNoR", "SerialNoS", "SPC", "SPCNum", "State", "Station", "TenTen", "TimeOff",
            "TransmitterID" };
        private static readonly string[] DXListHeaders = { "Time", "Call", "Freq", "Country", "Status", "de: spotter comments", "Prefix", "DateTime2",
            "Continent", "Bearing", "Distance" };

        public Form1()
        {
            InitializeComponent();
            rfi = new RigInterface();
            NBaC = new NetworkBandAndChat();
            SetupNetwork();
            ListviewManager.SetHeaders(listView1, MainListHeaders);
            int[] widths = new int[MainListHeaders.Length];
            foreach (int i in new int[] { 0, 3, 4, 14, 17, 30, 52, 53, 59 })
            {
                widths[i] = 80;
            }
            ListviewManager.SetHeaderWidths(listView1, widths);
            ListviewManager.SetHeaders(lvDXSpots, DXListHeaders);
            txtEntryCall.Leave += new EventHandler(txtEntryCall_Leave);
            txtEntryCall.TextChanged += new EventHandler(txtEntryCall_TextChanged);
            txtEntryRSTS.TextChanged += delegate { CW.RSTSentField = txtEntryRSTS.Text; };
            foreach (Control c in Controls)
            {
                if (c.Name.StartsWith("txtEntry"))
                {
                    c.TextChanged += new EventHandler(N3FJPTCP.UpdateAllTextboxChanges);
                }
            }
            DXFiltering.CompletedClicking += delegate
            {
                // A spot click (main list, large list, band map) may have changed the band and mode.
                ShowBandAndMode();
                mnuBandCheckOnStartup();
                mnuModeCheckOnStartup();
                txtEntryCall_Leave(null, null);
            };
            listView1.ColumnClick += delegate (object sender, ColumnClickEventArgs e)
            {
                listView1.ListViewItemSorter = new Sorter { Column = e.Column };
            };
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            MainWorker.OnStart();
            CW.OnStart();
            SetupKeying();
            foreach (string band in MainWorker.BandList)
            {
                mnuBand.DropDownItems.Add(new ToolStripMenuItem(band, null, mnuBandItem_Click) { Tag = band });
            }
            foreach (string mode in new string[] { "CW", "PH", "DIG" })
            {
                mnuMode.DropDownItems.Add(new ToolStripMenuItem(mode, null, mnuModeItem_Click) { Tag = mode });
            }
            SetupApi();
            SetupRig();
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, delegate { Close(); }));
            mnuEdit.DropDownItems.Add(new ToolStripMenuItem("&Clear Entry", null, delegate { ClearEntryLine(); }) { ShortcutKeyDisplayString = "Esc" });
            mnuEdit.DropDownItems.Add(new ToolStripMenuItem("&Recall Last Contact", null, delegate { RecallLastContact(); }) { ShortcutKeys = Keys.Alt | Keys.R });
            mnuEdit.DropDownItems.Add(new ToolStripMenuItem("&Find (List Previous Contacts)", null, delegate { DupeCheck.ListPrevousContactsIncludingPartials(txtEntryCall.Text, listView1); }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&Station Information...", null, delegate { AskStationInformation(); }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Change &County (Sent)...", null, delegate { AskCountiesSent(); }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Super Check &Partial...", null, delegate { new frmSuperCPSettings().ShowDialog(); ShowSCPWindow(); }));
            SetupWindows();
            string countyFile = MainWorker.userPathSettings + "\\" + Constants.CountyFileName;
            CountyList.OpenCountyListFile(ApplicationPath.FileExists(countyFile) ? countyFile : ApplicationPath.AppPath + Constants.CountyFileName);
            CountyClass.OpenCountyLineListFile();
            SuperCheckPartial.LoadSettings();
            if (SuperCheckPartial.SCPEnabled)
            {
                SuperCheckPartial.OpenSCPFile();
            }
            if (Variables.HistoryFileLookupEnabled)
            {
                HistoryFile.OpenHistoryFile();
            }
            WebContestStatusUploader.LoadPreferences();
            SetupWeb();

            MainWorker.OpenLogFile(MainWorker.userPathFile);

            if (Variables.FormWidth > 0 && Variables.FormHeight > 0 && !Variables.ResetFormWidthandHeight)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Variables.FormLocationX, Variables.FormLocationY);
                Size = new Size(Variables.FormWidth, Variables.FormHeight);
            }
            ListviewManager.LoadColumnWidth(listView1, MainWorker.userPathSettings + "\\" + Constants.Form1Listview1ColumnWidthFileName);
            ListviewManager.LoadColumnOrder(listView1, MainWorker.userPathSettings + "\\" + Constants.Form1Listview1ColumnOrderFileName);
            listView1.DoubleBuffered(true);
            lvDXSpots.DoubleBuffered(true);
            ResizeDXSpotting.f = this;
            ResizeDXSpotting.c = lvDXSpots;

            mnuBandCheckOnStartup();
            mnuModeCheckOnStartup();
            ShowBandAndMode();
            SetRSTDefaults();
            ListCallsAPI(-1);

            fileTimer.Interval = MainWorker.RefreshRate;
            SetupFiles();
            tmrClock.Enabled = true;
            tmrMinute.Enabled = true;
            // Last: it hides and shows the form again, and Mono raises Shown when it does.
            DarkMode.ColorContestConfigurable(this, listView1, lvDXSpots);
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown again each time the form is shown again (DarkMode, DX spotting); the start runs once.
            if (started)
            {
                return;
            }
            started = true;
            List<Control> apiControls = new List<Control>();
            foreach (Control c in Controls)
            {
                if (c.Name.StartsWith("txtEntry"))
                {
                    apiControls.Add(c);
                }
            }
            apiControls.Add(lblDialogue);
            apiControls.Add(lblSerialNext);
            N3FJPTCP.Initialize(this, apiControls, lblDialogue, rfi);
            if (Variables.N3FJPTCPEnabled)
            {
                N3FJPTCP.Open();
            }
            if (RigInterface.RigName != "None" && RigInterface.PollingRig)
            {
                rfi.OpenPort();
            }
            MainWorker.telnetWorker.StartDXSpottingFormInvisibly();
            SetupDXSpotting();
            if (NetworkBandAndChat.NetworkFunctionsEnabled)
            {
                NBaC.StartService();
            }
            ShowSCPWindow();
            MainWorker.OnStartAfterLoad(this, lblDialogue, lblPossibleDuplicates, lblOperatingTime, lblBand, lblMode, lblRecentContacts, lblScoreStatistics);
            TelvalinExtensions.AppendMenuItems(mnuView);
            txtEntryCall.Focus();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                Variables.FormLocationX = Location.X;
                Variables.FormLocationY = Location.Y;
                Variables.FormWidth = Width;
                Variables.FormHeight = Height;
            }
            ListviewManager.SaveColumnWidth(this, listView1, MainWorker.userPathSettings + "\\" + Constants.Form1Listview1ColumnWidthFileName, false);
            ListviewManager.SaveColumnOrder(listView1, MainWorker.userPathSettings + "\\" + Constants.Form1Listview1ColumnOrderFileName);
            MainWorker.SaveSettings();
            MainWorker.SaveCommonSettings();
            CountyClass.SaveCountyLineListItems();
            SuperCheckPartial.SaveSettings();
            HistoryFile.CreateHistoryFile();

            fileTimer.Enabled = false;
            tmrClock.Enabled = false;
            tmrMinute.Enabled = false;
            Backup.StopBackupTimer();
            Backup.BackupOnClose();

            N3FJPTCP.Close();
            N3FJPAPIClient.CloseClient();
            MainWorker.telnetWorker.CloseTelnet();
            NBaC.StopService();
            rfi.ClosePort();
            CW.ClosePort();
            PhoneWaves.ClosePort();
            Winkey.CloseWinkey();
            AccessDatabaseManager.CloseMDBConnection();
            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                // Application.Exit (the update installer has started) stops at the hidden windows that only hide
                // on close, and under Mono a modal dialog's loop goes on after it: the program ends once it returns.
                BeginInvoke(new MethodInvoker(() => Environment.Exit(0)));
            }
        }

        // ***** Entry line *****

        public void ClearLocalAllEntryTextBoxes()
        {
            FormFunctions.ClearAllEntryTextBoxes(this);
            lblPossibleDuplicates.Text = "";
            lblSmallDialogue.Text = "";
            lblBearing.Text = "";
            lblMiles.Text = "";
            txtPrefix.Text = "";
            rtbSCP.Visible = false;
            CW.CallField = "";
            editingKey = -1;
            btnEdit.Visible = false;
            btnDelete.Visible = false;
            SetRSTDefaults();
        }

        private void ClearEntryLine()
        {
            CW.StopSendingNow();
            ClearLocalAllEntryTextBoxes();
            lblDialogue.Text = "";
            ListCallsAPI(-1);
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Fills the entry line from a logged contact: the last one to log it again with another county, or one to edit.
        /// </summary>
        private void FillEntryLine(VariablesQSORecord q)
        {
            ClearLocalAllEntryTextBoxes();
            txtEntryCall.Text = q.fldCall;
            txtEntryRSTS.Text = q.fldRstS;
            txtEntryRSTR.Text = q.fldRstR;
            txtEntrySPCNum.Text = q.fldSPCNum;
            txtEntryCountyR.Text = q.fldCountyR;
            txtEntryCall.Focus();
        }

        private void RecallLastContact()
        {
            if (QSOList.QSOlist.Count > 0)
            {
                FillEntryLine(QSOList.QSOlist[QSOList.QSOlist.Count - 1]);
                txtEntryCountyR.Text = "";
                txtEntryCountyR.Focus();
            }
        }

        private void ShowSCPWindow()
        {
            if (SuperCheckPartial.showResultsOnSeperateForm && !SuperCheckPartial.currentlyShowingForm)
            {
                new frmSCP(txtEntryCall).Show();
            }
        }

        private void AskStationInformation()
        {
            string call = Variables.userCall, name = Variables.userName, state = Variables.userState, county = Variables.userCounty, grid = Variables.userGrid;
            string latitude = Variables.userLatitude.ToString(), longitude = Variables.userLongitude.ToString();
            if (InputBox.Display("Station Information", "Your call sign:", ref call) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your name:", ref name) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your state or province:", ref state) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your county:", ref county) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your grid square:", ref grid) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your latitude (degrees, north positive):", ref latitude) != DialogResult.OK ||
                InputBox.Display("Station Information", "Your longitude (degrees, west positive):", ref longitude) != DialogResult.OK)
            {
                return;
            }
            Variables.userCall = call.Trim().ToUpper();
            Variables.userName = name.Trim();
            Variables.userState = state.Trim().ToUpper();
            Variables.userCounty = county.Trim().ToUpper();
            Variables.userGrid = grid.Trim().ToUpper();
            double.TryParse(latitude, out Variables.userLatitude);
            double.TryParse(longitude, out Variables.userLongitude);
            MainWorker.SaveSettings();
            MainWorker.SaveCommonSettings();
        }

        private void AskCountiesSent()
        {
            string counties = string.Join("+", CountyClass.CountyLineList);
            if (InputBox.Display("Change County", "Counties you are sending, separated by + (more than one on a county line):", ref counties) == DialogResult.OK)
            {
                CountyClass.CountyLineList = new List<string>(counties.ToUpper().Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                CountyClass.SaveCountyLineListItems();
                ListCallsAPI(-1);
            }
        }

        private void SetRSTDefaults()
        {
            string mode = RigInterface.PH_CWorDig(Variables.currentMode);
            string rst = mode == "PH" ? Variables.RSTDefaultPH : mode == "DIG" ? Variables.RSTDefaultDIG : Variables.RSTDefaultCW;
            if (txtEntryRSTS.TextLength == 0)
            {
                txtEntryRSTS.Text = rst;
            }
            if (txtEntryRSTR.TextLength == 0)
            {
                txtEntryRSTR.Text = rst;
            }
            if (txtEntrySPCNum.TextLength == 0)
            {
                txtEntrySPCNum.Text = Constants.StateParty;
            }
        }

        private string CountySent()
        {
            return CountyClass.CountyLineList.Count > 0 ? CountyClass.CountyLineList[0] : "";
        }

        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            CW.CallField = txtEntryCall.Text;
            lblPossibleDuplicates.Text = DupeCheck.PossibleDupesFromList(txtEntryCall.Text, mnuAnyPortion.Checked, CountySent());
            SuperCheckPartial.ListPartials(txtEntryCall.Text, rtbSCP, lblPossibleDuplicates, mnuAnyPortion.Checked, lblPossibleDuplicatesTitle, lblPossibleDuplicates.ForeColor);
        }

        public void txtEntryCall_Leave(object sender, EventArgs e)
        {
            string call = txtEntryCall.Text;
            CW.CallField = call;
            if (call.Length == 0)
            {
                return;
            }
            GetInfoFromCall.GetInfoMainForm(call, txtEntryContinent, txtEntryCountry, txtEntryCQZone, txtEntryITUZone, txtPrefix, lblBearing, lblMiles, false, true);
            MainWorker.CallTab(txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);
            N3FJPAPIClient.CheckMasterFileForEntity(txtEntryCountry.Text, lblDialogue);
            DupeCheckForm1TabFromCall();
            TextBox none = new TextBox();
            HistoryFile.LookupCall(call, lblDialogue, none, none, none, txtEntryCountyR, txtEntryGrid, txtEntryName, none, none, txtEntrySPCNum, none, none, none, none, none, none, none, none);
            HistoryFile.NameForDialogue(txtEntryName, lblDialogue, call);
            SetRSTDefaults();
            if (Variables.ListPreviousMatchesOnCallTab)
            {
                DupeCheck.ListPrevousContacts(call, listView1);
            }
            MainWorker.SecondFieldEntry(this, txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);
            SpeakCallTab();
        }

        public void DupeCheckForm1TabFromCall()
        {
            string dupe = DupeCheck.DupeCheckFromList(txtEntryCall.Text, txtEntryCountyR.Text, CountySent());
            if (dupe.Length > 0)
            {
                lblDialogue.Text = dupe;
                lblDialogue.ForeColor = Color.Red;
                MainWorker.PlayDuplicateSound();
            }
            else if (lblDialogue.Text.StartsWith("Duplicate"))
            {
                lblDialogue.Text = "";
                lblDialogue.ForeColor = Color.FromArgb(0, 192, 192);
            }
        }

        public void LogTheContact()
        {
            if (editingKey >= 0)
            {
                SaveEditedContact();
                return;
            }
            if (txtEntryCall.TextLength == 0)
            {
                return;
            }
            if (!MainWorker.PreLogCheck(txtEntryCall, lblDialogue, lblPossibleDuplicates))
            {
                return;
            }
            if (Variables.ModeForThisContest.Length > 0 && !MainWorker.CheckCorrectModeSingleModeContest(txtEntryMode))
            {
                return;
            }
            string countyR = CountyClass.ConvertABBRToCounty(txtEntryCountyR.Text.Split('+')[0], false);
            string countyMessage = MainWorker.CheckIfValidCounty(countyR);
            if (countyMessage.Length > 0 && countyMessage != countyR)
            {
                lblDialogue.Text = countyMessage;
                txtEntryCountyR.Focus();
                return;
            }
            MainWorker.LogMultipleCountiesPreLogCheck(txtEntryCountyR);
            if (!MainWorker.AllowDuplicates)
            {
                string dupe = DupeCheck.DupeCheckFromList(txtEntryCall.Text, txtEntryCountyR.Text, CountySent());
                if (dupe.Length > 0)
                {
                    lblDialogue.Text = dupe;
                    lblDialogue.ForeColor = Color.Red;
                    MainWorker.PlayDuplicateSound();
                    return;
                }
            }

            DateTime utc = DateTime.UtcNow;
            List<string> countiesSent = CountyClass.CountyLineList.Count > 0 ? CountyClass.CountyLineList : new List<string> { "" };
            if (NetworkLogging.TCPNetworkLogging)
            {
                SendContactToServer(utc, countiesSent);
                return;
            }
            int before = QSOList.QSOlist.Count;
            foreach (string countyS in countiesSent)
            {
                VariablesQSORecord q = NewQSORecord(utc, countyS);
                ADIF.FinalCheckBeforeAdding(ref q);
                MainWorker.AddRecord(q, 0);
                MainWorker.UpdateLogFile(MainWorker.userPathFile);
                MainWorker.LogMultipleCounties();
            }
            MainWorker.UpdateLogFile(MainWorker.userPathFile);

            for (int i = before; i < QSOList.QSOlist.Count; i++)
            {
                VariablesQSORecord q = QSOList.QSOlist[i];
                OtherMultiplierLists.AddSingleToListCounties(q.fldBand, q.fldModeContest, q.fldCountyR, this, lstCountiesWorked);
                OtherMultiplierLists.RefreshCountyRemainingListboxSingle(this, lstCountiesRemaining, q.fldCountyR);
                MainWorker.InsertCallInMainList(this, listView1, -1, q);
            }
            UpdateScore();

            string call = txtEntryCall.Text;
            ClearLocalAllEntryTextBoxes();
            lblDialogue.Text = "";
            lblDialogue.ForeColor = Color.FromArgb(0, 192, 192);
            txtEntryCall.Text = "";
            MainWorker.PostEnterProcessingTCP(this, txtEntryCall, txtEntryFrequency);
            txtEntryCall.Focus();
        }

        private VariablesQSORecord NewQSORecord(DateTime utc, string countyS)
        {
            VariablesQSORecord q = new VariablesQSORecord();
            foreach (System.Reflection.FieldInfo fi in typeof(VariablesQSORecord).GetFields())
            {
                if (fi.FieldType == typeof(string))
                {
                    fi.SetValue(q, "");
                }
            }
            string mode = txtEntryMode.TextLength > 0 ? txtEntryMode.Text : Variables.currentMode;
            q.fldCall = txtEntryCall.Text.Trim();
            q.fldBand = txtEntryBand.TextLength > 0 ? txtEntryBand.Text : Variables.currentBand;
            q.fldMode = mode;
            q.fldModeContest = RigInterface.PH_CWorDig(mode);
            q.fldPoints = q.fldModeContest == "PH" ? Constants.PointsPerPHQSO : q.fldModeContest == "DIG" ? Constants.PointsPerDIGQSO : Constants.PointsPerCWQSO;
            q.fldFrequency = txtEntryFrequency.Text;
            q.fldDateStr = txtEntryDate.TextLength > 0 ? txtEntryDate.Text : utc.ToString("yyyy/MM/dd");
            q.fldTimeOnStr = txtEntryTimeOn.TextLength > 0 ? txtEntryTimeOn.Text : utc.ToString("HH:mm:ss");
            q.fldTimeOffStr = txtEntryTimeOff.TextLength > 0 ? txtEntryTimeOff.Text : q.fldTimeOnStr;
            q.fldRstS = txtEntryRSTS.Text;
            q.fldRstR = txtEntryRSTR.Text;
            q.fldSPCNum = txtEntrySPCNum.Text;
            q.fldCountyR = CountyClass.ConvertABBRToCounty(txtEntryCountyR.Text, false);
            q.fldCountyS = countyS;
            q.fldPower = txtEntryPower.Text;
            q.fldGridR = txtEntryGrid.Text;
            q.fldComments = txtEntryComments.Text;
            q.fldNameR = txtEntryName.Text;
            q.fldContinent = txtEntryContinent.Text;
            q.fldCountryWorked = txtEntryCountry.Text;
            q.fldCQZone = txtEntryCQZone.Text;
            q.fldITUZone = txtEntryITUZone.Text;
            q.fldPrefix = txtPrefix.Text;
            q.fldOperator = Variables.userOperator;
            q.fldInitials = Variables.userInitials;
            q.fldTransmitterID = Variables.userTransmitterID;
            q.fldComputerName = Dns.GetHostName();
            q.fldStation = NetworkBandAndChat.thisClientName;
            q.fldContestID = Constants.CabrilloContestName;
            return q;
        }

        // ***** Lists, multipliers and score *****

        public void ListCallsAPI(int row)
        {
            MainWorker.ListCallsInMainList(this, listView1, row);
            OtherMultiplierLists.ClearMultiplierLists();
            foreach (VariablesQSORecord q in QSOList.QSOlist.ToArray())
            {
                OtherMultiplierLists.AddToListCounty(q.fldBand, q.fldModeContest, q.fldCountyR);
            }
            OtherMultiplierLists.RefreshListboxForCurrentBandCounties(this, lstCountiesWorked, Variables.currentBand, Variables.currentMode);
            OtherMultiplierLists.RefreshCountyRemainingListboxOnLoad(this, lstCountiesWorked, lstCountiesRemaining);
            UpdateScore();
        }

        private void UpdateScore()
        {
            MainWorker.ScoreTotalsRefreshFromRam();
            int multipliers = OtherMultiplierLists.TotalMultipliers();
            MainWorker.TotalQSOPoints = MainWorker.TotalContactPoints - MainWorker.DeductedPoints;
            MainWorker.TotalScore = MainWorker.TotalQSOPoints * multipliers;
            WebContestStatusUploader.LabelScore1 = "Total QSOs";
            WebContestStatusUploader.ValueScore1 = QSOList.QSOlist.Count.ToString();
            WebContestStatusUploader.LabelScore2 = "Total QSO Points";
            WebContestStatusUploader.ValueScore2 = MainWorker.TotalQSOPoints.ToString("#,0");
            WebContestStatusUploader.LabelScore3 = "Total Multipliers";
            WebContestStatusUploader.ValueScore3 = multipliers.ToString();
            WebContestStatusUploader.LabelScore4 = "Total Score";
            WebContestStatusUploader.ValueScore4 = MainWorker.TotalScore.ToString("#,0");
            WebContestStatusUploader.Q20 = QSOsSince(20).ToString();
            WebContestStatusUploader.Q60 = QSOsSince(60).ToString();
            lblScoreStatistics.Text = "QSOs = " + WebContestStatusUploader.ValueScore1 + "   Points = " + WebContestStatusUploader.ValueScore2 +
                "\r\nMultipliers = " + WebContestStatusUploader.ValueScore3 + "\r\nTotal Score = QSOs X Multipliers = " + WebContestStatusUploader.ValueScore4;
        }

        /// <summary>
        /// QSOs per hour over the last given minutes.
        /// </summary>
        private int QSOsSince(int minutes)
        {
            DateTime since = DateTime.UtcNow.AddMinutes(-minutes);
            int count = 0;
            foreach (VariablesQSORecord q in QSOList.QSOlist.ToArray())
            {
                if (DateTime.TryParse(q.fldDateStr + " " + q.fldTimeOnStr, out DateTime t) && t >= since)
                {
                    count++;
                }
            }
            return count * 60 / minutes;
        }

        // ***** Recent contacts: select, edit, delete *****

        private void listView1_Click(object sender, EventArgs e)
        {
            btnEdit.Visible = listView1.SelectedItems.Count > 0;
            btnDelete.Visible = listView1.SelectedItems.Count > 0;
        }

        private VariablesQSORecord SelectedQSO()
        {
            if (listView1.SelectedItems.Count == 0 || !int.TryParse(listView1.SelectedItems[0].Text, out int key))
            {
                return null;
            }
            return QSOList.QSOlist.Find(q => q.fldPrimaryKey == key);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            VariablesQSORecord q = SelectedQSO();
            if (q != null)
            {
                FillEntryLine(q);
                editingKey = q.fldPrimaryKey;
                lblDialogue.Text = "Editing record " + q.fldPrimaryKey + ".  Change the fields and press Enter to save, or Esc to cancel.";
            }
        }

        /// <summary>
        /// Enter while a record is being edited: the entry line is written back to that record.
        /// </summary>
        private void SaveEditedContact()
        {
            VariablesQSORecord q = QSOList.QSOlist.Find(r => r.fldPrimaryKey == editingKey);
            if (q == null || !MainWorker.CheckIfValidCallForEdit(txtEntryCall))
            {
                return;
            }
            q.fldCall = txtEntryCall.Text.Trim();
            q.fldRstS = txtEntryRSTS.Text;
            q.fldRstR = txtEntryRSTR.Text;
            q.fldSPCNum = txtEntrySPCNum.Text;
            q.fldCountyR = CountyClass.ConvertABBRToCounty(txtEntryCountyR.Text, false);
            MainWorker.EditExistingRecord(MainWorker.userPathFile, q, q.fldPrimaryKey);
            ClearLocalAllEntryTextBoxes();
            lblDialogue.Text = "";
            ReloadLog();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            VariablesQSORecord q = SelectedQSO();
            if (q == null || MessageBox.Show("Delete record " + q.fldPrimaryKey + " (" + q.fldCall + ")?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + MainWorker.userPathFile))
            {
                connection.Open();
                OleDbCommand command = new OleDbCommand { Connection = connection, CommandText = "delete from tblContacts where fldPrimaryKey = @key" };
                command.Parameters.AddWithValue("@key", q.fldPrimaryKey);
                command.ExecuteNonQuery();
            }
            MainWorker.WriteEditDeleteFile(MainWorker.userPathFile);
            Backup.needToBackup = true;
            ReloadLog();
        }

        private void ReloadLog()
        {
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            ListCallsAPI(-1);
            btnEdit.Visible = false;
            btnDelete.Visible = false;
            txtEntryCall.Focus();
        }

        // ***** Log file refresh *****

        public void SetFileTimerAPI(bool enabled)
        {
            FormFunctions.SetTimerEnableSafe(this, fileTimer, enabled);
        }

        public void fileTimer_Tick(object sender, EventArgs e)
        {
            if (txtEntryCall.TextLength > 0)
            {
                return;
            }
            if (MainWorker.CheckForEditDeleteUpdate(MainWorker.userPathFile))
            {
                MainWorker.OpenLogFile(MainWorker.userPathFile);
            }
            else if (MainWorker.CheckQSOCount(MainWorker.userPathFile) != MainWorker.CCounter)
            {
                MainWorker.UpdateLogFile(MainWorker.userPathFile);
            }
            else
            {
                return;
            }
            ListCallsAPI(-1);
        }

        // ***** Band and mode *****

        private void ShowBandAndMode()
        {
            // Numeric bands take their unit from the ADIF name ("40m", "70cm"); the others are shown as they are ("6cm", "SAT").
            lblBand.Text = double.TryParse(Variables.currentBand, out double _) ? ADIF.BandFormatForExport(Variables.currentBand).ToLower() : Variables.currentBand;
            lblMode.Text = Variables.currentMode;
        }

        public void mnuBandChangeActions()
        {
            ShowBandAndMode();
            if (MainWorker.ListCurrentBandOnly)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
            OtherMultiplierLists.RefreshListboxForCurrentBandCounties(this, lstCountiesWorked, Variables.currentBand, Variables.currentMode);
            OtherMultiplierLists.RefreshCountyRemainingListboxOnLoad(this, lstCountiesWorked, lstCountiesRemaining);
            NBaC.UpdateNetworkforBandAndMode();
            N3FJPTCP.CheckForBandModeFrequencyUpdates();
            DupeCheckForm1TabFromCall();
        }

        private void mnuBandItem_Click(object sender, EventArgs e)
        {
            Variables.currentBand = (string)((ToolStripMenuItem)sender).Tag;
            mnuBandChangeActions();
            mnuBandCheckOnStartup();
        }

        public void mnuBandCheckOnStartup()
        {
            CheckMenuItemByTag(mnuBand, Variables.currentBand);
        }

        private static void CheckMenuItemByTag(ToolStripMenuItem menu, string tag)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item is ToolStripMenuItem m)
                {
                    m.Checked = (string)m.Tag == tag;
                }
            }
        }

        public void mnuModeChangeActions()
        {
            ShowBandAndMode();
            txtEntryRSTS.Text = "";
            txtEntryRSTR.Text = "";
            SetRSTDefaults();
            if (MainWorker.ListCurrentBandOnly)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
            NBaC.UpdateNetworkforBandAndMode();
            N3FJPTCP.CheckForBandModeFrequencyUpdates();
            DupeCheckForm1TabFromCall();
        }

        private void mnuModeItem_Click(object sender, EventArgs e)
        {
            Variables.currentMode = (string)((ToolStripMenuItem)sender).Tag;
            mnuModeChangeActions();
            mnuModeCheckOnStartup();
        }

        public void mnuModeCheckOnStartup()
        {
            CheckMenuItemByTag(mnuMode, RigInterface.PH_CWorDig(Variables.currentMode));
        }

        // ***** Keys and timers *****

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            N3FJPTCP.SendKeypress(e.KeyCode.ToString(), e.Modifiers.ToString());
            if (MainWorker.KeyDownMainFormAdditionalCommands(this, sender, e))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                LogTheContact();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                ClearEntryLine();
            }
        }

        private void tmrClock_Tick(object sender, EventArgs e)
        {
            MainWorker.UpdateClocks(lblTimeRegular, lblAMPM, lblTimeUTC, lblUTC);
            MainWorker.ContestSecondsElapsed++;
            TimeSpan t = TimeSpan.FromSeconds(MainWorker.ContestSecondsElapsed);
            lblOperatingTime.Text = "Op Time " + ((int)t.TotalHours).ToString() + t.ToString("\\:mm\\:ss");
        }

        private void tmrMinute_Tick(object sender, EventArgs e)
        {
            UpdateScore();
            WebContestStatusUploader.MinuteTick();
        }
    }
}
