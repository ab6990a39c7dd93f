namespace ZalleDor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.TextBox NewEntryBox(string name, int tabIndex, int x, int width, bool visible)
        {
            System.Windows.Forms.TextBox t = new System.Windows.Forms.TextBox();
            t.Name = name;
            t.TabIndex = tabIndex;
            t.Location = new System.Drawing.Point(x, 52);
            t.Size = new System.Drawing.Size(width, 26);
            t.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            t.Visible = visible;
            this.Controls.Add(t);
            return t;
        }

        private System.Windows.Forms.Label NewLabel(string name, string text, int x, int y, int width, int height)
        {
            System.Windows.Forms.Label l = new System.Windows.Forms.Label();
            l.Name = name;
            l.Text = text;
            l.Location = new System.Drawing.Point(x, y);
            l.Size = new System.Drawing.Size(width, height);
            this.Controls.Add(l);
            return l;
        }

        private System.Windows.Forms.Button NewButton(string name, string text, int x, System.EventHandler click)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Name = name;
            b.Text = text;
            b.Location = new System.Drawing.Point(x, 199);
            b.Size = new System.Drawing.Size(70, 28);
            b.Visible = false;
            b.TabStop = false;
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.Name = "Form1";
            this.Text = Constants.FullTitle;
            this.KeyPreview = true;
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);

            // Entry line: the visible exchange boxes in tab order, then the hidden ones the API, WSJT-X and the band map fill.
            this.lblEntryCall = NewLabel("lblEntryCall", "Call", 10, 32, 140, 18);
            this.lblEntryRSTS = NewLabel("lblEntryRSTS", "RST S", 160, 32, 60, 18);
            this.lblEntryRSTR = NewLabel("lblEntryRSTR", "RST R", 230, 32, 60, 18);
            this.lblEntrySPCNum = NewLabel("lblEntrySPCNum", "State/Prov/DX", 300, 32, 110, 18);
            this.lblEntryCountyR = NewLabel("lblEntryCountyR", "ND County", 420, 32, 140, 18);
            this.txtEntryCall = NewEntryBox("txtEntryCall", 0, 10, 140, true);
            this.txtEntryRSTS = NewEntryBox("txtEntryRSTS", 1, 160, 60, true);
            this.txtEntryRSTR = NewEntryBox("txtEntryRSTR", 2, 230, 60, true);
            this.txtEntrySPCNum = NewEntryBox("txtEntrySPCNum", 3, 300, 110, true);
            this.txtEntryCountyR = NewEntryBox("txtEntryCountyR", 4, 420, 140, true);
            this.txtEntryFrequency = NewEntryBox("txtEntryFrequency", 5, 570, 80, false);
            this.txtEntryBand = NewEntryBox("txtEntryBand", 6, 570, 50, false);
            this.txtEntryMode = NewEntryBox("txtEntryMode", 7, 570, 50, false);
            this.txtEntryDate = NewEntryBox("txtEntryDate", 8, 570, 80, false);
            this.txtEntryTimeOn = NewEntryBox("txtEntryTimeOn", 9, 570, 80, false);
            this.txtEntryTimeOff = NewEntryBox("txtEntryTimeOff", 10, 570, 80, false);
            this.txtEntryPower = NewEntryBox("txtEntryPower", 11, 570, 50, false);
            this.txtEntryGrid = NewEntryBox("txtEntryGrid", 12, 570, 60, false);
            this.txtEntryComments = NewEntryBox("txtEntryComments", 13, 570, 150, false);
            this.txtEntryName = NewEntryBox("txtEntryName", 14, 570, 100, false);
            this.txtEntryContinent = NewEntryBox("txtEntryContinent", 15, 570, 40, false);
            this.txtEntryCountry = NewEntryBox("txtEntryCountry", 16, 570, 150, false);
            this.txtEntryCQZone = NewEntryBox("txtEntryCQZone", 17, 570, 40, false);
            this.txtEntryITUZone = NewEntryBox("txtEntryITUZone", 18, 570, 40, false);

            this.lblDialogue = NewLabel("lblDialogue", "", 10, 84, 550, 58);
            this.lblDialogue.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.lblPossibleDuplicatesTitle = NewLabel("lblPossibleDuplicatesTitle", "Possible Duplicates", 10, 146, 150, 18);
            this.lblPossibleDuplicates = NewLabel("lblPossibleDuplicates", "", 160, 146, 400, 36);
            this.mnuAnyPortion = new System.Windows.Forms.ToolStripMenuItem("Any Portion") { CheckOnClick = true };
            this.lblPossibleDuplicates.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lblPossibleDuplicates.ContextMenuStrip.Items.Add(this.mnuAnyPortion);
            this.lblPossibleDuplicatesTitle.ContextMenuStrip = this.lblPossibleDuplicates.ContextMenuStrip;
            this.rtbSCP = new System.Windows.Forms.RichTextBox();
            this.rtbSCP.Name = "rtbSCP";
            this.rtbSCP.Location = new System.Drawing.Point(570, 84);
            this.rtbSCP.Size = new System.Drawing.Size(420, 60);
            this.rtbSCP.ReadOnly = true;
            this.rtbSCP.TabStop = false;
            this.rtbSCP.Visible = false;
            this.Controls.Add(this.rtbSCP);
            this.lblSmallDialogue = NewLabel("lblSmallDialogue", "", 10, 184, 550, 18);
            this.lblSerialNext = NewLabel("lblSerialNext", "", 0, 0, 10, 10);
            this.lblSerialNext.Visible = false;

            this.lblBand = NewLabel("lblBand", "", 570, 32, 90, 18);
            this.lblMode = NewLabel("lblMode", "", 660, 32, 90, 18);
            this.lblFrequency = NewLabel("lblFrequency", "", 750, 32, 110, 18);
            this.lblBearing = NewLabel("lblBearing", "", 570, 56, 110, 18);
            this.lblMiles = NewLabel("lblMiles", "", 680, 56, 110, 18);
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Location = new System.Drawing.Point(790, 54);
            this.txtPrefix.Size = new System.Drawing.Size(60, 24);
            this.txtPrefix.ReadOnly = true;
            this.txtPrefix.TabStop = false;
            this.Controls.Add(this.txtPrefix);
            this.lblTimeRegular = NewLabel("lblTimeRegular", "", 860, 32, 70, 18);
            this.lblAMPM = NewLabel("lblAMPM", "", 930, 32, 40, 18);
            this.lblTimeUTC = NewLabel("lblTimeUTC", "", 860, 56, 70, 18);
            this.lblUTC = NewLabel("lblUTC", "UTC", 930, 56, 40, 18);
            this.lblOperatingTime = NewLabel("lblOperatingTime", "", 860, 146, 130, 18);
            this.lblScoreStatistics = NewLabel("lblScoreStatistics", "", 570, 146, 280, 56);

            this.lblRecentContacts = NewLabel("lblRecentContacts", "Recent Contacts", 10, 206, 300, 18);
            this.btnEdit = NewButton("btnEdit", "Edit", 320, this.btnEdit_Click);
            this.btnDelete = NewButton("btnDelete", "Delete", 395, this.btnDelete_Click);

            this.listView1 = new System.Windows.Forms.ListView();
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.HideSelection = false;
            this.listView1.TabStop = false;
            this.listView1.Location = new System.Drawing.Point(10, 228);
            this.listView1.Size = new System.Drawing.Size(700, 260);
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            this.Controls.Add(this.listView1);

            this.lstCountiesWorked = new System.Windows.Forms.ListBox();
            this.lstCountiesWorked.Name = "lstCountiesWorked";
            this.lstCountiesWorked.Location = new System.Drawing.Point(720, 228);
            this.lstCountiesWorked.Size = new System.Drawing.Size(130, 260);
            this.lstCountiesWorked.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.lstCountiesWorked.TabStop = false;
            this.Controls.Add(this.lstCountiesWorked);
            this.lstCountiesRemaining = new System.Windows.Forms.ListBox();
            this.lstCountiesRemaining.Name = "lstCountiesRemaining";
            this.lstCountiesRemaining.Location = new System.Drawing.Point(860, 228);
            this.lstCountiesRemaining.Size = new System.Drawing.Size(130, 260);
            this.lstCountiesRemaining.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.lstCountiesRemaining.TabStop = false;
            this.Controls.Add(this.lstCountiesRemaining);
            this.lblCountiesWorked = NewLabel("lblListedItemsWorked", "Counties Worked", 720, 206, 130, 18);
            this.lblCountiesRemaining = NewLabel("lblListedItemsRemaining", "Counties Remaining", 860, 206, 130, 18);
            this.lblCountiesWorked.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblCountiesRemaining.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;

            this.lvDXSpots = new System.Windows.Forms.ListView();
            this.lvDXSpots.Name = "lvDXSpots";
            this.lvDXSpots.View = System.Windows.Forms.View.Details;
            this.lvDXSpots.FullRowSelect = true;
            this.lvDXSpots.MultiSelect = false;
            this.lvDXSpots.TabStop = false;
            this.lvDXSpots.Location = new System.Drawing.Point(10, 494);
            this.lvDXSpots.Size = new System.Drawing.Size(980, 120);
            this.lvDXSpots.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.lvDXSpots.Visible = false;
            this.Controls.Add(this.lvDXSpots);

            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Visible = false;
            this.Controls.Add(this.progressBar1);

            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuStrip1.Name = "menuStrip1";
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem("&File");
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem("&Edit");
            this.mnuBand = new System.Windows.Forms.ToolStripMenuItem("&Band");
            this.mnuMode = new System.Windows.Forms.ToolStripMenuItem("&Mode");
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem("&View");
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem("&Settings");
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem("&Help");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuFile, this.mnuEdit, this.mnuBand, this.mnuMode, this.mnuView, this.mnuSettings, this.mnuHelp });
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;

            this.fileTimer = new System.Windows.Forms.Timer(this.components);
            this.fileTimer.Tick += new System.EventHandler(this.fileTimer_Tick);
            this.tmrClock = new System.Windows.Forms.Timer(this.components);
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
            this.tmrMinute = new System.Windows.Forms.Timer(this.components);
            this.tmrMinute.Interval = 60000;
            this.tmrMinute.Tick += new System.EventHandler(this.tmrMinute_Tick);
            this.tmrCWRepeat = new System.Windows.Forms.Timer(this.components);

            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtEntryCall, txtEntryRSTS, txtEntryRSTR, txtEntrySPCNum, txtEntryCountyR;
        private System.Windows.Forms.TextBox txtEntryFrequency, txtEntryBand, txtEntryMode, txtEntryDate, txtEntryTimeOn, txtEntryTimeOff;
        private System.Windows.Forms.TextBox txtEntryPower, txtEntryGrid, txtEntryComments, txtEntryName;
        private System.Windows.Forms.TextBox txtEntryContinent, txtEntryCountry, txtEntryCQZone, txtEntryITUZone, txtPrefix;
        private System.Windows.Forms.Label lblEntryCall, lblEntryRSTS, lblEntryRSTR, lblEntrySPCNum, lblEntryCountyR;
        private System.Windows.Forms.Label lblDialogue, lblPossibleDuplicatesTitle, lblPossibleDuplicates, lblSmallDialogue, lblSerialNext;
        private System.Windows.Forms.Label lblBand, lblMode, lblFrequency, lblBearing, lblMiles;
        private System.Windows.Forms.Label lblTimeRegular, lblAMPM, lblTimeUTC, lblUTC, lblOperatingTime, lblScoreStatistics;
        private System.Windows.Forms.Label lblRecentContacts, lblCountiesWorked, lblCountiesRemaining;
        private System.Windows.Forms.RichTextBox rtbSCP;
        private System.Windows.Forms.Button btnEdit, btnDelete;
        private System.Windows.Forms.ListView listView1, lvDXSpots;
        private System.Windows.Forms.ListBox lstCountiesWorked, lstCountiesRemaining;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile, mnuEdit, mnuBand, mnuMode, mnuView, mnuSettings, mnuHelp, mnuAnyPortion;
        private System.Windows.Forms.Timer fileTimer, tmrClock, tmrMinute, tmrCWRepeat;
    }
}
