/*
 * Draws, for one licence class letter at a time, one row per band: a black strip for the band's
 * full span, with blue CW and green PH segments for that class's privileges, all taken from
 * FrequencyPrivilegeList. DrawLines rebuilds these rows. The rig marker and the DX spot labels
 * find the rows again by their "lblBand" names and read each span back from the black strip's
 * text. Spots are drawn on a fixed pool of 201 labels built at load. Cluster data, the main
 * worker's enter event and the Show DX Spots box each start tmrStartThread, and its tick redraws
 * the spots.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class frmFrequencyPrivileges : Form
    {
        /// <summary>
        /// Number of pool labels filled in the latest spot pass; it is also the index of the next
        /// label CreateAndPlaceLabel will fill.
        /// </summary>
        private int LabelCount;
        /// <summary>
        /// Stays true until the end of Load so the Resize handler ignores the resizes that loading
        /// causes.
        /// </summary>
        private bool formLoading = true;
        /// <summary>
        /// Window size saved after load and after each allowed manual resize; unchecking HF Only
        /// restores it.
        /// </summary>
        private int FullHeight;
        private int FullWidth;

        /// <summary>
        /// Pool of 201 spot labels created once in CreateLabelsOnStartup and reused on every
        /// redraw; the loops that create and hide them use the same count.
        /// </summary>
        private Label[] BandMapLabelArray = new Label[201];



        #region Form_Events
        public frmFrequencyPrivileges()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Disposing closes the form; Dispose in the designer part also unsubscribes EnterEvent
            // from MainWorker.CompletedEnter.
            Dispose();
        }

        private void frmFrequencyPrivileges_Load(object sender, EventArgs e)
        {
            // The pool must exist before any class button handler runs, because DrawLines may call
            // AddSpotsFromList.
            CreateLabelsOnStartup();

            // Applies the designer size of 1549 by 855 through FormResize before any rows are
            // drawn, since DrawLines sizes rows from the current client area.
            FormResize.Resize(this, 0, 0, 1549, 855, true, true, "", false);

            if (FrequencyPrivilegeList.FrequencyprivilegeList.Count > 0)
            {
                // Appends the data date to the designer text "Frequencies Effective: ".
                lblFrequenciesEffective.Text += FrequencyPrivileges.LastUpdatedDate;
                // With no saved class, "E" is used, so the first open shows the Extra rows.
                if (Variables.FrequencyPrivilegesLicenseClass == "") Variables.FrequencyPrivilegesLicenseClass = "E";
                // Calling the button handler draws the rows, sets the heading and stores the class
                // letter again.
                if (Variables.FrequencyPrivilegesLicenseClass == "N") button2_Click(sender, e);
                if (Variables.FrequencyPrivilegesLicenseClass == "T") button3_Click(sender, e);
                if (Variables.FrequencyPrivilegesLicenseClass == "P") button4_Click(sender, e);
                if (Variables.FrequencyPrivilegesLicenseClass == "G") button5_Click(sender, e);
                if (Variables.FrequencyPrivilegesLicenseClass == "A") button6_Click(sender, e);
                if (Variables.FrequencyPrivilegesLicenseClass == "E") button7_Click(sender, e);

                //go ahead and subscribe and setup the code to add spots to the form
                MainWorker.telnetWorker.Subscribe(TCPDataHasArrived);
                // EnterEvent is removed again in Dispose, so the static event does not keep
                // calling a closed form.
                MainWorker.CompletedEnter += EnterEvent;
                // If the saved value differs from the box's current state,
                // chkShowSpots_CheckedChanged runs and starts the refresh timer.
                chkShowSpots.Checked = Variables.ShowDXSpotsOnFreqPrivForm;            
            }
            else
            {
                // With an empty list no rows are drawn, and nothing is subscribed.
                lblFrequenciesEffective.Text = "Please download the latest frequency data!";
            }

            // ResizeCleanup runs on both branches and draws spots if the box is checked.
            ResizeCleanup();

            FullHeight = Height;
            FullWidth = Width;

            TopMost = true; //help the people that have their stuff "hidden"
            formLoading = false;
        }
        #endregion


        #region Questionable functions
        /// <summary>
        /// Rebuilds all band rows for one class letter. Rows with class "O" give each band's full
        /// span, and rows with the given letter whose band matches the latest "O" row become CW or
        /// PH segments. The list must therefore have each band's "O" row before that band's class
        /// rows, with each band's rows kept together.
        /// </summary>
        private void DrawLines(string privilege)
        {
            //clear the form
            for (int j = Controls.Count - 1; j > -1; j--)
            {
                // The length test keeps Substring(0, 7) in range. The "lblBand" prefix also
                // matches the lblBandBlack, lblBandCW and lblBandPH names, so every row control
                // goes, while the lblDXSpot pool stays.
                if (Controls[j].Name.Length > 6)
                    if (Controls[j].Name.Substring(0, 7) == "lblBand")
                    {
                        Control removed = Controls[j];
                        Font removedFont = removed.Font;
                        Controls.Remove(removed);
                        removed.Dispose();
                        // Labels that never got their own font use the form's font, and that one
                        // must not be disposed here.
                        if (removedFont != Font) removedFont.Dispose();
                    }
            }

            Rectangle monitorRes = Screen.PrimaryScreen.WorkingArea;
            // Scales horizontal sizes by the primary screen's working width against 1920; for
            // example, 1280 gives about 0.667.
            double multWidth = monitorRes.Width / 1920.0;

            string band = "";
            double minFreq = 0;
            double maxFreq = 0;

            double minFreqForBand = 0;
            double maxFreqForBand = 0;

            int margin = Convert.ToInt32(10.0 * multWidth);
            // At multWidth 1.0 this is 10 + (65 + 10) = 85: the margin, the 65-wide band name
            // label, then another margin before the strips start.
            int xstart = Convert.ToInt32(margin + (65.0 * multWidth + margin));
            int i;

            int bandCount = 0;
            int totalbandCount = 0;
            int onebandHeight = 0;
            // Strip width is the client width minus xstart and a right margin; at client width
            // 1549 and multWidth 1.0, that gives 1549 - (85 + 10) = 1454.
            int xaxisTotal = Convert.ToInt32(this.ClientSize.Width - (xstart + Convert.ToInt32(10.0 * multWidth)));

            band = "";
            for (i = 0; i < FrequencyPrivilegeList.FrequencyprivilegeList.Count; i++)
            {
                // Counts bands by changes of band name across "O" rows, so this count also depends
                // on each band's rows being kept together.
                if (band != FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand && FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLicenseClass == "O")
                {
                    totalbandCount++;
                    band = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand;
                }
            }

            // Two extra row slots leave room above the first band; rows are placed at bandCount 1
            // and up.
            totalbandCount += 2; //for labels at the top
            // The space between the divider line and the Done button is split evenly; for example,
            // (803 - 77) / 14 = 51 pixels for 12 bands.
            onebandHeight = (btnDone.Top - lblLine1.Top) / totalbandCount;

            //set label for all band frequency spans
            band = "";
            for (i = 0; i < FrequencyPrivilegeList.FrequencyprivilegeList.Count; i++)
            {
                if (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLicenseClass == "O" && band != FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand)
                {
                    bandCount++;
                    // The "O" row's limits set the band span that every segment of this band is
                    // scaled against.
                    minFreqForBand = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit;
                    maxFreqForBand = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit;
                    band = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand;
                    Label myControl = new Label();
                    myControl.Name = "lblBand" + band;
                    myControl.Font = new Font("Arial", Convert.ToInt32(lblRefereneceLabel.Font.Size), FontStyle.Bold, GraphicsUnit.Point);
                    myControl.Text = band;
                    myControl.BackColor = Color.Yellow;
                    myControl.ForeColor = Color.Black;
                    myControl.BorderStyle = BorderStyle.Fixed3D;
                    // Row n sits at lblLine1.Top + n * onebandHeight, so with 51-pixel rows the
                    // first band row is at 128.
                    myControl.Location = new Point(Convert.ToInt32(margin), lblLine1.Top + (onebandHeight * bandCount));
                    myControl.Size = new Size(Convert.ToInt32(65.0 * multWidth), Convert.ToInt32(lblRefereneceLabel.Height));
                    myControl.TextAlign = ContentAlignment.MiddleCenter;
                    this.Controls.Add(myControl);

                    myControl = new Label();
                    myControl.Name = "lblBandBlack" + band;
                    myControl.BackColor = Color.Black;
                    myControl.BorderStyle = BorderStyle.Fixed3D;
                    myControl.Location = new Point(xstart, lblLine1.Top + (onebandHeight * bandCount));
                    myControl.Size = new Size(xaxisTotal, Convert.ToInt32(lblRefereneceLabel.Height));
                    myControl.TextAlign = ContentAlignment.MiddleCenter;
                    // Text colour equals the back colour, so this "min - max" text is hidden;
                    // timer1_Tick and CreateAndPlaceLabel split it on '-' to get the span back.
                    myControl.Text = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit.ToString("N3") + " - " + FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit.ToString("N3");
                    myControl.ForeColor = myControl.BackColor;
                    this.Controls.Add(myControl);
                }

                // Matches only rows for the current band, so a class row seen before its band's
                // "O" row is skipped.
                if (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLicenseClass == privilege && band == FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand)
                {
                    minFreq = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit;
                    maxFreq = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit;

                    if (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldModePhCwAll == "CW")
                    {
                        Label myControl = new Label();
                        myControl.Name = "lblBandCW" + band;
                        myControl.Font = new Font("Arial", Convert.ToInt32(lblRefereneceLabel.Font.Size), FontStyle.Regular, GraphicsUnit.Point);
                        myControl.Text = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit.ToString("N3") + " - " + FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit.ToString("N3");
                        myControl.BackColor = Color.Blue;
                        myControl.ForeColor = Color.White;
                        myControl.BorderStyle = BorderStyle.Fixed3D;
                        // Left edge is the segment's offset as a share of the band span. For
                        // example, 14.025 in 14.000 to 14.350 over 1454 pixels gives 85 + 104 =
                        // 189, and a segment up to 14.150 is 519 wide.
                        myControl.Location = new Point(xstart + Convert.ToInt32(xaxisTotal * ((minFreq - minFreqForBand) / (maxFreqForBand - minFreqForBand))), lblLine1.Top + (onebandHeight * bandCount));
                        myControl.Size = new Size(Convert.ToInt32(xaxisTotal * ((maxFreq - minFreq) / (maxFreqForBand - minFreqForBand))), Convert.ToInt32(lblRefereneceLabel.Height));
                        myControl.TextAlign = ContentAlignment.MiddleCenter;
                        this.Controls.Add(myControl);
                        // The black strip was added earlier, so the segment is raised above it.
                        myControl.BringToFront();
                    }
                    if (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldModePhCwAll == "PH")
                    {
                        Label myControl = new Label();
                        myControl.Name = "lblBandPH" + band;
                        myControl.Font = new Font("Arial", Convert.ToInt32(lblRefereneceLabel.Font.Size), FontStyle.Regular, GraphicsUnit.Point);
                        myControl.Text = FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit.ToString("N3") + " - " + FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit.ToString("N3");
                        myControl.BackColor = Color.ForestGreen;
                        myControl.ForeColor = Color.White;
                        myControl.BorderStyle = BorderStyle.Fixed3D;
                        myControl.Location = new Point(xstart + Convert.ToInt32(xaxisTotal * ((minFreq - minFreqForBand) / (maxFreqForBand - minFreqForBand))), lblLine1.Top + (onebandHeight * bandCount));
                        myControl.Size = new Size(Convert.ToInt32(xaxisTotal * ((maxFreq - minFreq) / (maxFreqForBand - minFreqForBand))), Convert.ToInt32(lblRefereneceLabel.Height));
                        myControl.TextAlign = ContentAlignment.MiddleCenter;
                        this.Controls.Add(myControl);
                        myControl.BringToFront();
                    }
                }
            }

            // Spots are placed against the new strips, so they are redrawn after every rebuild.
            if (chkShowSpots.Checked) AddSpotsFromList();
            btnDone.Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DrawLines("N");
            lblClass.Text = "Novice Frequency Privileges";
            // Saving the letter makes Load reopen the form on the same class.
            Variables.FrequencyPrivilegesLicenseClass = "N";
        }

        private void button3_Click(object sender, EventArgs e)
        {
            DrawLines("T");
            lblClass.Text = "Technician Frequency Privileges";
            Variables.FrequencyPrivilegesLicenseClass = "T";
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Letter "P" draws its own rows, although its heading text is the same as for "T".
            DrawLines("P");
            lblClass.Text = "Technician Frequency Privileges";
            Variables.FrequencyPrivilegesLicenseClass = "P";
        }

        private void button5_Click(object sender, EventArgs e)
        {
            DrawLines("G");
            lblClass.Text = "General Frequency Privileges";
            Variables.FrequencyPrivilegesLicenseClass = "G";
        }

        private void button6_Click(object sender, EventArgs e)
        {
            DrawLines("A");
            lblClass.Text = "Advanced Frequency Privileges";
            Variables.FrequencyPrivilegesLicenseClass = "A";
        }

        private void button7_Click(object sender, EventArgs e)
        {
            DrawLines("E");
            lblClass.Text = "Extra Frequency Privileges";
            Variables.FrequencyPrivilegesLicenseClass = "E";
        }
        #endregion

        #region Resizing
        /// <summary>
        /// Windows message for a double-click in the non-client area, such as the title bar.
        /// </summary>
        private const int WM_NCLBUTTONDBLCLK = 0xA3;
        /// <summary>
        /// False while HF Only is checked, so the shortened height is not rescaled or saved as the
        /// full size.
        /// </summary>
        private bool allowResize = true;

        private void frmFrequencyPrivileges_Click(object sender, EventArgs e)
        {
        }

        private void frmFrequencyPrivileges_Resize(object sender, EventArgs e)
        {
            // Passes the current mouse buttons to FormResize; skipped during Load and while HF
            // Only holds the height.
            if (!formLoading && allowResize) FormResize.FormMaximizeButtonEvent(this, MouseButtons, true, true, true);
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                // The title-bar double-click goes to FormResize instead of the normal maximize or
                // restore.
                FormResize.FormDoubleClickEvent(this, true);
                m.Result = IntPtr.Zero;    // suppress default handling to prevent restore
                return;
            }
            base.WndProc(ref m);
        }

        private void frmFrequencyPrivileges_ResizeBegin(object sender, EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }

        private void frmFrequencyPrivileges_ResizeEnd(object sender, EventArgs e)
        {
            if (allowResize)
            {
                FormResize.UserManualResizeEnd(this, true, true, true, true);
                // Only a resize made while allowResize is true becomes the size that unchecking HF
                // Only restores.
                FullHeight = Height;
                FullWidth = Width;
            }
            // Runs even when the size is not saved, so the checkboxes and spots follow whatever
            // size the window now has.
            ResizeCleanup();
        }


        #endregion

        #region Rig
        /// <summary>
        /// Every 500 ms, moves the red marker to the polled rig frequency on the first strip that
        /// holds it. The search runs backward over Controls, so strips added later are checked
        /// first.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //move the rig frequency indicator
            try
            {
                // When the rig is not polled, the marker is hidden and no search is done.
                if (!RigInterface.PollingRig)
                {
                    if (lblRigSpot.Visible) lblRigSpot.Visible = false;
                    return;
                }
                bool foundBand = false;
                for (int i = Controls.Count - 1; i > -1; i--)
                {
                    // Names must be longer than 12 to hold the 12-character "lblBandBlack" prefix
                    // plus a band.
                    if (Controls[i].Name.Length > 12)
                    {
                        if (Controls[i].Name.Substring(0, 12) == "lblBandBlack")
                        {
                            string[] freqs = Controls[i].Text.Split('-');
                            double minFreq = 0;
                            double maxFreq = 0;
                            double.TryParse(freqs[0].Trim(), out minFreq);
                            double.TryParse(freqs[1].Trim(), out maxFreq);

                            //does it match
                            if (RigInterface.numFrequency >= minFreq && RigInterface.numFrequency <= maxFreq)
                            {
                                foundBand = true;
                                // For example, a rig at 14.175 on a 14.000 to 14.350 strip that is
                                // 1454 wide at left 85 gives ratio 0.5 and indent 812.
                                double ratio = (RigInterface.numFrequency - minFreq) / (maxFreq - minFreq);
                                double totalLength = Controls[i].Width;
                                int indent = (int)(Controls[i].Left + totalLength * ratio);
                                lblRigSpot.Top = Controls[i].Top + 2;
                                // Centres the 8-pixel marker on the indent, so with an indent of
                                // 812 its left edge is 808.
                                lblRigSpot.Left = indent - (int)(lblRigSpot.Width / 2.0);
                                // Together with Top + 2, this insets the marker 2 pixels from the
                                // strip's top and bottom.
                                lblRigSpot.Height = Controls[i].Height - 4;
                                lblRigSpot.BringToFront();
                                // Stops at the first matching strip, so for a frequency on two
                                // strips' shared edge the marker goes on the strip added later.
                                break;
                            }
                        }
                    }
                }

                // Visible is set only when it changes.
                if (foundBand)
                {
                    if (!lblRigSpot.Visible) lblRigSpot.Visible = true;
                }
                else
                {
                    if (lblRigSpot.Visible) lblRigSpot.Visible = false;
                }
            }
            catch
            {
                // Any exception during the search hides the marker until the next tick.
                lblRigSpot.Visible = false;
            }
        }
        #endregion

        #region DX Cluster
        private void CreateLabelsOnStartup()
        {
            // Each label starts hidden at (1, 1); CreateAndPlaceLabel later gives it text,
            // position and visibility.
            for (int i = 0; i < 201; i++)
            {
                Label myLabel = new Label();
                myLabel.Name = "lblDXSpot" + i.ToString();
                myLabel.Visible = false;
                myLabel.Font = new Font("Courier New", lblRefereneceLabel.Font.Size, FontStyle.Regular, GraphicsUnit.Point);
                myLabel.Text = "";
                myLabel.BackColor = Color.MidnightBlue;
                myLabel.ForeColor = Color.Yellow;
                myLabel.BorderStyle = BorderStyle.None;
                myLabel.MouseDown += NewLabel_MouseDown;
                myLabel.AutoSize = true;
                // Holds the pool index at first; CreateAndPlaceLabel replaces it with "call
                // frequency" for the click handler.
                myLabel.AccessibleDefaultActionDescription = i.ToString();
                myLabel.Location = new Point(1, 1);
                Controls.Add(myLabel);

                BandMapLabelArray[i] = myLabel;
            }
        }
        /// <summary>
        /// Reads the "call frequency" pair that CreateAndPlaceLabel stored in the clicked label's
        /// AccessibleDefaultActionDescription.
        /// </summary>
        private void NewLabel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                string[] call_freq = ((Label)sender).AccessibleDefaultActionDescription.Split(' ');
                string call = call_freq[0];
                string freq = call_freq[1];

                double freqdbl = 0;
                // If the frequency does not parse, freqdbl stays 0, and the rig change below is
                // skipped.
                double.TryParse(freq, out freqdbl);

                if (e.Button.ToString() == "Left")
                {
                    // The form is kept topmost while the commands are sent, then restored below
                    // unless On Top is checked.
                    TopMost = true;
                    // The commands go in order: clear, focus the call box, set the frequency,
                    // change band and mode, then fill in the call.
                    N3FJPTCP.FormAction("<CMD><ACTION><VALUE>CLEAR</VALUE></CMD>"); //clear callsign box too
                    N3FJPTCP.FormAction("<CMD><FOCUS><CONTROL>TXTENTRYCALL</CONTROL></CMD>");
                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYFREQUENCY</CONTROL><VALUE>" + freq + "</VALUE></CMD>");
                    N3FJPTCP.FormAction("<CMD><CHANGEBM><BAND>" + BandSectionStateLookup.BandFromFrequency(freqdbl.ToString()) + "</BAND>" + "<MODE>" + RigInterface.DetermineMode(freqdbl, "", false) + "</MODE>" + "</CMD>");
                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>" + call + "</VALUE></CMD>");
                    // After the commands, the rig is tuned to the spot only when polling is on and
                    // the frequency is positive.
                    if (!chkOnTop.Checked) TopMost = false;

                    //do I need to change rig
                    if (RigInterface.PollingRig && freqdbl > 0) { RigInterface.ChangeFrequency(freqdbl, true, false); }
                }
                else
                {
                    //remove spot
                    DXFiltering.RemoveSpotFromList(call, freqdbl);
                    // Any button other than left removes the spot from DXFiltering's list; this
                    // redraw then drops its label.
                    AddSpotsFromList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Hides the labels used in the previous pass but not this one; for example, going from 12
        /// to 8 hides indices 8 to 11.
        /// </summary>
        private void MakeRemainingLabelsInvisible(int LastLabelCount)
        {
            try
            {
                for (int i = LabelCount; i < LastLabelCount; i++)
                {
                    // Errors are swallowed, so one failed label stops the loop but does not raise.
                    FormFunctions.SetControlVisibility(this, BandMapLabelArray[i], false);
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Redraws all spots up to 40 minutes old from DXFiltering's parallel arrays, filling pool
        /// labels from index 0 and then hiding the ones left over.
        /// </summary>
        private void AddSpotsFromList()
        {
            // The previous count is kept so MakeRemainingLabelsInvisible knows how far the last
            // pass reached.
            int LastLabelCount = LabelCount;
            LabelCount = 0;

            try
            {
                DateTime datetime = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted();

                // counterSpot is the last used index, so the loop includes it; -1 means no spots.
                for (int i = 0; i < DXFiltering.counterSpot + 1; i++)
                {
                    double freq = 0;
                    if (double.TryParse(DXFiltering.Frequency[i], out freq))
                    {
                        TimeSpan diff = datetime - DXFiltering.datetime[i];
                        // Whole minutes of age, since Minutes, Hours and Days add up to the
                        // truncated total; 1 day 2 hours 5 minutes gives 1565.
                        int minutes = diff.Minutes + diff.Hours * 60 + diff.Days * 24 * 60;
                        if (minutes < 40)
                        {
                            // LabelCount moves on for every spot under 40 minutes, even one
                            // outside all strips; that label is then hidden inside
                            // CreateAndPlaceLabel.
                            CreateAndPlaceLabel(freq, DXFiltering.Call[i], DXFiltering.Prefix[i], DXFiltering.datetime[i], DXFiltering.NewMult[i], DXFiltering.LoTWUser[i]);
                            LabelCount++;
                        }
                    }
                }
                MakeRemainingLabelsInvisible(LastLabelCount);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Add Spots From List Error");
            }
        }
        /// <summary>
        /// Fills the pool label at LabelCount: places it on the strip holding freq and sets font
        /// and colour by the spot's age and flags. It also stores "call frequency" for the click
        /// handler, and hides the label when no strip holds freq.
        /// </summary>
        public void CreateAndPlaceLabel(double freq, string call, string pref, DateTime datetime, bool NewMult, bool LoTWUser)
        {
            try
            {
                int xindent = 0;
                int yindent = 0;
                bool foundBand = false;
                for (int i = Controls.Count - 1; i > -1; i--)
                {
                    if (Controls[i].Name.Length > 12)
                    {
                        if (Controls[i].Name.Substring(0, 12) == "lblBandBlack")
                        {
                            string[] freqs = Controls[i].Text.Split('-');
                            double minFreq = 0;
                            double maxFreq = 0;
                            double.TryParse(freqs[0].Trim(), out minFreq);
                            double.TryParse(freqs[1].Trim(), out maxFreq);

                            //does it match
                            if (freq >= minFreq && freq <= maxFreq)
                            {
                                foundBand = true;
                                double ratio = (freq - minFreq) / (maxFreq - minFreq);
                                double totalLength = Controls[i].Width;
                                xindent = (int)(Controls[i].Left + totalLength * ratio);
                                // Centres the label vertically on the strip; a 30-pixel strip and
                                // an 18-pixel label give an offset of 6.
                                yindent = Controls[i].Top + (Controls[i].Height - BandMapLabelArray[LabelCount].Height) / 2;
                                break;
                            }
                        }
                    }
                }

                if (foundBand)
                {
                    TimeSpan minutediff = (GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted() - datetime);
                    int minutes = minutediff.Minutes + minutediff.Hours * 60 + minutediff.Days * 24 * 60;
                    // Spots under 3 minutes old are bold. A new multiplier is bold italic at any
                    // age when ItalicForNewMult is set.
                    if (minutes < 3)
                    {
                        if (NewMult && DXFiltering.ItalicForNewMult) FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount], "Courier New", lblRefereneceLabel.Font.Size, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
                        else FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount], "Courier New", lblRefereneceLabel.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
                    }
                    else
                    {
                        if (NewMult && DXFiltering.ItalicForNewMult) FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount], "Courier New", lblRefereneceLabel.Font.Size, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
                        else FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount], "Courier New", lblRefereneceLabel.Font.Size, FontStyle.Regular, GraphicsUnit.Point);
                    }

                    FormFunctions.SetTextToControl(this, BandMapLabelArray[LabelCount], pref, 0, true);

                    // A new multiplier that is also flagged LoTWUser gets orange-red bold italic
                    // unless HideLoTWUsers is set. Other spots are coloured by age.
                    if (!DXFiltering.HideLoTWUsers & LoTWUser & NewMult)
                    {
                        FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount], "Courier New", lblRefereneceLabel.Font.Size, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
                        FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount], Color.OrangeRed, Color.MidnightBlue);
                    }
                    else
                    {

                        // Age bands: under 5 minutes yellow, 5 to 9 white, 10 to 19 silver, and 20
                        // or more gray; a 7-minute spot is white.
                        if (minutes < 5) FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount], Color.Yellow, Color.MidnightBlue);
                        if (minutes >= 5 && minutes < 10) FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount], Color.White, Color.MidnightBlue);
                        if (minutes >= 10 && minutes < 20) FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount], Color.Silver, Color.MidnightBlue);
                        if (minutes >= 20) FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount], Color.Gray, Color.MidnightBlue);
                    }

                    FormFunctions.SetTextToControl(this, BandMapLabelArray[LabelCount], pref, 0, true);
                    // The tooltip is cleared first and then set to the call, the frequency to four
                    // decimals and the HH:mm time.
                    FormFunctions.SetNewToolTip(this, BandMapLabelArray[LabelCount], toolTip1, null);
                    FormFunctions.SetNewToolTip(this, BandMapLabelArray[LabelCount], toolTip1, call + "  " + freq.ToString("N4") + "  " + datetime.ToString("HH:mm"));
                    // Space-separated so NewLabel_MouseDown can split it back into the call and
                    // the frequency.
                    FormFunctions.SetNewAccessibleDefaultActionDescription(this, BandMapLabelArray[LabelCount], call + " " + freq.ToString());
                    FormFunctions.SetNewControlLocation(this, BandMapLabelArray[LabelCount], xindent, yindent);
                    FormFunctions.SetControlVisibility(this, BandMapLabelArray[LabelCount], true);
                    FormFunctions.BringControlToFrontItem(this, BandMapLabelArray[LabelCount]);
                }
                else FormFunctions.SetControlVisibility(this, BandMapLabelArray[LabelCount], false);
            }
            catch (Exception)
            { }
        }

        private void TCPDataHasArrived(string t)
        {
            try
            {
                // Does not redraw here. When spots are shown and at least one exists, it only
                // starts tmrStartThread, and the redraw happens on its tick.
                if (chkShowSpots.Checked && DXFiltering.counterSpot > -1)
                {
                    FormFunctions.SetTimerEnableSafe(this, tmrStartThread, true);
                }
            }
            catch
            { }
        }
        private void tmrStartThread_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it turns itself off before redrawing, so each start gives one
            // redraw.
            FormFunctions.SetTimerEnableSafe(this, tmrStartThread, false);
            if (chkShowSpots.Checked) { AddSpotsFromList(); }
        }
        private void chkShowSpots_CheckedChanged(object sender, EventArgs e)
        {
            //When not checked need to hit the remove label function to remove current labels

            //start the timer if needed
            tmrStartThread.Enabled = chkShowSpots.Checked;
            // Saved so the next Load restores the box's state. Checking it starts the timer, which
            // redraws spots 300 ms later.
            Variables.ShowDXSpotsOnFreqPrivForm = chkShowSpots.Checked;

            if (!chkShowSpots.Checked)
            {
                // Resetting the count and hiding all 201 labels clears every spot whatever the
                // last pass used.
                LabelCount = 0;
                MakeRemainingLabelsInvisible(201); //remove anything on the form since they do not want it checked
            }

            btnDone.Focus();
        }
        #endregion

        #region Post form needed stuff
        /// <summary>
        /// Centres the three checkboxes vertically in their header labels. For example, (29 - 20) /
        /// 2 + 45 = 49 for Show DX Spots.
        /// </summary>
        private void ResizeCleanup()
        {
            chkShowSpots.Top = (lblFrequenciesEffective.Height - chkShowSpots.Height) / 2 + lblFrequenciesEffective.Top;
            chkHFOnly.Top = (lblClass.Height - chkHFOnly.Height) / 2 + lblClass.Top;
            chkOnTop.Top = (lblClass.Height - chkOnTop.Height) / 2 + lblClass.Top;

            // Pending window messages are handled before the spots are placed against the strip
            // positions.
            Application.DoEvents();

            if (chkShowSpots.Checked) { AddSpotsFromList(); }
        }

        /// <summary>
        /// HF Only shortens the window so the client area ends 3 pixels below the row labelled
        /// "10". Unchecking restores the saved full size.
        /// </summary>
        private void chkHFOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkHFOnly.Checked)
            {
                for (int i = Controls.Count - 1; i > -1; i--)
                {
                    // If no band label is named "lblBand10", the height is left as it is.
                    if (Controls[i].Name == "lblBand10")
                    {
                        allowResize = false;
                        // Height - ClientSize.Height is the window border; for example, a row at
                        // top 500, 30 tall, with a 30-pixel border gives a height of 563.
                        Height = Controls[i].Height + Controls[i].Top + Height - ClientSize.Height + 3;
                        break;
                    }
                }
            }
            else
            {
                Height = FullHeight;
                Width = FullWidth;
                // Resizing is allowed again only after the full size has been restored, so the
                // restore is not saved as a new size.
                allowResize = true;
            }
            btnDone.Focus();
        }

        private void chkOnTop_CheckedChanged(object sender, EventArgs e)
        {
            TopMost = chkOnTop.Checked;
        }

        private void EnterEvent()
        {
            // Like TCPDataHasArrived, this only starts the one-shot timer. Unlike it, it does not
            // check the Show DX Spots box; the tick checks it before redrawing.
            FormFunctions.SetTimerEnableSafe(this, tmrStartThread, true);
        }
        #endregion 



    }
}
