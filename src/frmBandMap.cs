using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmBandMap : Form
    {
        /// <summary>
        /// True until the first tmrSecond tick, which uses it to run the one-time redraw, subscribe
        /// to events and switch to a one-second interval.
        /// </summary>
        private bool Startup = true;
        /// <summary>
        /// Upper edge of the displayed range, in the same units as spot frequencies; with
        /// lowerlimit it maps a frequency to a pixel, so every placement divides by their
        /// difference.
        /// </summary>
        private double upperlimit;
        /// <summary>
        /// Lower edge of the displayed range; band changes, zoom, drag, follow and auto scale all
        /// rewrite it.
        /// </summary>
        private double lowerlimit;
        /// <summary>
        /// Orientation flag; true selects the tall column layout, where frequency runs down the
        /// window and the scale labels are hidden.
        /// </summary>
        private bool Vertical = true;
        /// <summary>
        /// Number of pool labels filled in the current redraw; it is also the index of the next
        /// label CreateAndPlaceLabel writes to.
        /// </summary>
        private int LabelCount = 0;
        /// <summary>
        /// Spots this many minutes old or older are dropped from the map and from auto-scaling. Age
        /// is counted in whole minutes, so a spot 40 minutes 59 seconds old is still shown.
        /// </summary>
        private const byte MaxMinutesElapsed = 41;
        /// <summary>
        /// Window and button sizes are captured on load before saved settings are applied.
        /// Switching back to horizontal restores these sizes, and the vertical width is 1.3 times
        /// the button width.
        /// </summary>
        private int startingHeight;
        private int startingWidth;
        private int BtnStartingWidth;
        /// <summary>
        /// Set while the range is a user zoom, drag or follow window, so AddSpotsFromList keeps the
        /// current limits instead of recomputing them.
        /// </summary>
        private bool ZoomingNow = false;
        /// <summary>
        /// Set when zooming out reaches the full band; further zoom-out steps are ignored until a
        /// zoom-in clears it.
        /// </summary>
        private bool ExitedZooming = false;
        private double LastFrequencyRead;
        /// <summary>
        /// Last pointer position over the spot area; keyboard zoom uses it as the fixed point.
        /// </summary>
        private int MouseX;
        private int MouseY;
        /// <summary>
        /// Pointer position at mouse-down on the spot area, compared at mouse-up to detect a drag.
        /// </summary>
        private int MouseDownX;
        /// <summary>
        /// When set, each rig poll recentres the range on the rig frequency; it is cleared whenever
        /// the rig is not being polled.
        /// </summary>
        private bool FollowRig;
        private int MouseDownY;
        /// <summary>
        /// Width of the follow window, also kept equal to the current zoom span; pressing F sets it
        /// to 0.05, and it is saved on close.
        /// </summary>
        private double FollowRange;

        // Variables passed from the form and needed to change
        private string bandThisForm = "";
        /// <summary>
        /// Logging-form controls that this map writes into when a spot is clicked; the constructors
        /// replace these initial instances with the caller's controls.
        /// </summary>
        private TextBox CallField = new TextBox();
        private TextBox FrequencyField = new TextBox();
        private Control DateTB = new Control();
        private Control TimeTB = new Control();
        private Control BandTB = new Control();
        private Control ModeTB = new Control();
        private Control NameTB = new Control();
        private Control CommentsTB = new Control();
        private Control StateTB = new Control();
        private Control CountyTB = new Control();
        private Control RstSnt = new Control();
        private Control RstRcvd = new Control();

        /// <summary>
        /// Fixed pool of spot labels filled by CreateLabelsOnStartup; each redraw reuses them from
        /// index 0 instead of creating new controls.
        /// </summary>
        private Label[] BandMapLabelArray = new Label[201];

        /// <summary>
        /// Wires the map to the caller's call, frequency, date, time, band, mode, name, comments,
        /// state and county fields before the layout is built.
        /// </summary>
        public frmBandMap(TextBox c, TextBox f, Control d, Control t, Control b, Control m, Control n, Control com, Control s, Control cou)
        {
            CallField = c;
            FrequencyField = f;
            DateTB = d;
            TimeTB = t;
            BandTB = b;
            ModeTB = m;
            NameTB = n;
            CommentsTB = com;
            StateTB = s;
            CountyTB = cou;
            InitializeComponent();
        }

        /// <summary>
        /// Same as the other constructor, but also takes the received and sent RST fields, which a
        /// spot click fills with the mode's default report.
        /// </summary>
        public frmBandMap(TextBox c, TextBox f, Control d, Control t, Control b, Control m, Control n, Control com, Control s, Control cou, Control rr, Control rs)
        {
            CallField = c;
            FrequencyField = f;
            DateTB = d;
            TimeTB = t;
            BandTB = b;
            ModeTB = m;
            NameTB = n;
            CommentsTB = com;
            StateTB = s;
            CountyTB = cou;
            RstRcvd = rr;
            RstSnt = rs;
            InitializeComponent();
        }

        /// <summary>
        /// Applies colors, places the window at the bottom of the primary working area, records the
        /// unscaled sizes and reads saved settings. It then builds the label pool and scale, and
        /// only after that restores a saved position if it lies on screen.
        /// </summary>
        private void frmBandMap_Load(object sender, EventArgs e)
        {
            // Start ls008
            MouseWheel += new MouseEventHandler(frmBandMap_MouseWheel);
            FormResize.Resize(this, 0, 0, 1904, 64, true, true, "", false);
            // End ls008
            if (Variables.UseDXSpotsListBackColorOnBandmap)
                UpdateBackcolors();
            // End li007

            bandThisForm = Variables.currentBand;

            // The working area excludes the taskbar, so the window sits 5 pixels above the
            // taskbar; only the top edge is set here.
            Rectangle r = Screen.PrimaryScreen.WorkingArea;
            // Put this window at the bottom of the primary screen
            this.Top = r.Height - this.Height - 5;

            CallField.Focus();
            this.Text = "Band Map  (Ctrl E)  Displaying " + bandThisForm + " Meters";

            // These are captured before saved sizes are applied, so btnVerticalHorizontal_Click
            // later restores the designed horizontal size rather than the saved one.
            startingHeight = this.Height;
            startingWidth = this.Width;
            BtnStartingWidth = btnVerticalHorizontal.Width;
            lblDXSpot.Left = 0;
            lblDXSpot.Top = 0;
            // Far-off defaults make the on-screen check below fail, so without a settings file the
            // window keeps the bottom-of-screen position.
            int top = -100000;
            int left = -100000;
            int width = this.Width;
            int height = this.Height;

            // Start li008
            if (ApplicationPath.FileExists
                (MainWorker.userPathSettings + "\\DXBandMapSettings.xml"))
            {
                // TryParse writes 0 or false when a key is missing or malformed. A partial file
                // therefore yields 0 instead of the defaults above, and a missing Orient gives
                // horizontal.
                UserPreferencesGeneric userPreferences = 
                    new UserPreferencesGeneric();
                userPreferences.LoadSettingsFile(
                    MainWorker.userPathSettings + "\\DXBandMapSettings.xml");
                int.TryParse(userPreferences.GetUserPerferences("Left", ""), out left);
                int.TryParse(userPreferences.GetUserPerferences("Top", ""), out top);
                int.TryParse(userPreferences.GetUserPerferences("Width", ""), 
                    out width);
                int.TryParse(userPreferences.GetUserPerferences("Height", ""), 
                    out height);
                bool.TryParse(userPreferences.GetUserPerferences("Orient", ""), 
                    out Vertical);
                bool bAutomatic = false;
                bool.TryParse(userPreferences.GetUserPerferences("AutoScale", ""),
                    out bAutomatic);
                // Assigning Checked raises chkAutoScale_CheckedChanged when the saved value
                // differs from the designed checked state.
                chkAutoScale.Checked = bAutomatic;
                bool.TryParse(userPreferences.GetUserPerferences("FollowRig", ""), 
                    out FollowRig);
                double.TryParse(userPreferences.GetUserPerferences("FollowRange", ""), 
                    out FollowRange);
            }
            // End li008

            CreateLabelsOnStartup();
            // Lays out the controls for the current orientation and fills the scale; Vertical
            // still holds the loaded value at this point.
            SizeStuff();
            UpdateFrequencyLabels();
            tmrVisible.Enabled = true;

            // The click handler toggles the orientation. Vertical is flipped to false first so the
            // click switches into the vertical layout, moves the window to the right screen edge
            // and redraws.
            if (Vertical)
            {
                Vertical = false;
                btnVerticalHorizontal_Click(sender, e);
            }

            // A saved position is used only if the top-left corner is no more than 50 pixels above
            // or left of the virtual screen and at least 100 pixels inside its far edges. On a
            // single 1920x1080 virtual screen, for example, a saved left of 1850 is rejected
            // because it is not below 1820. The saved size then replaces the size set by the
            // orientation switch.
            if (top >= SystemInformation.VirtualScreen.Top - 50)
                if (top < SystemInformation.VirtualScreen.Height + 
                    SystemInformation.VirtualScreen.Top - 100)
                    if (left > SystemInformation.VirtualScreen.Left - 50)
                        if (left < SystemInformation.VirtualScreen.Width + 
                            SystemInformation.VirtualScreen.Left - 100)
                        {
                            Top = top;
                            Left = left;
                            Width = width;
                            Height = height;
                        }

            // One tooltip text describing the mouse and key controls is attached to the
            // background, the orientation button and the checkbox.
            ToolTip t = new ToolTip();
            string MyStr = "Scroll mouse wheel to zoom in (or + -)\r\n" + // ls008
                "Press F to follow rig\r\n" + // li008
                "Esc or Right click Zoom label clears zoom\r\n" + // ls008
                "Click and drag to reposition zoom\r\n" + // ls008
                "Left click spot to tune your rig\r\n" + // ls008
                "Right click spot to remove spot"; // ls008
            FormFunctions.SetNewToolTip(this, lblDXSpot, t, MyStr);
            FormFunctions.SetNewToolTip(this, btnVerticalHorizontal, t, MyStr);
            FormFunctions.SetNewToolTip(this, chkAutoScale, t, MyStr);
            // A shared setting can hide the orientation button; Ctrl+Shift+H toggles that setting.
            if (DXFiltering.HideHVButton)
                btnVerticalHorizontal.Visible = false;
            // tmrSecond's first tick does the initial redraw and subscriptions; it starts at the
            // designed 4-second interval.
            tmrSecond.Enabled = true;

        } // End frmBandMap_Load

        /// <summary>
        /// Wheel deltas are passed on unchanged. Zoom uses only their sign, and the pointer
        /// position sets the point that stays fixed.
        /// </summary>
        private void frmBandMap_MouseWheel(object sender, MouseEventArgs e) // ls008
        {
            Zoom(e.Delta, e.X, e.Y);
        } // End frmBandMap_MouseWheel

        /// <summary>
        /// Each call changes the span by one fifteenth of its current width, split around the
        /// pointer so the frequency under it stays put. With 14.000–14.350 (span 0.350, step about
        /// 0.0233) and the pointer at the middle, zooming in gives about 14.0117–14.3383. A
        /// frequency at fraction z of the width remains at z, because lower moves by step times z
        /// and the span shrinks by step. Limits are clamped to the band, and when both reach the
        /// band edges, zoom and follow are turned off.
        /// </summary>
        private void Zoom(int Delta, int X, int Y) // ls008
        {
            try
            {
                VariablesFrequencyList freqList = null;
                // The band limits come from the privilege-list entry for class O on this band;
                // with no such entry, nothing happens.
                freqList = FrequencyPrivilegeList.FrequencyprivilegeList.
                   Find(delegate(VariablesFrequencyList r)
                   {
                       return r.fldLicenseClass == "O"
                        && bandThisForm == r.fldBand;
                   }
                   );
                if (freqList != null)
                {
                    double steps = (upperlimit - lowerlimit) / 15;
                    double zone = 0.5;
                    // In vertical mode frequency runs top to bottom, so the pointer's Y fraction
                    // locates it; in horizontal mode the X fraction does.
                    if (Vertical)
                        zone = (double)Y / (double)lblDXSpot.Height;
                    else
                        zone = (double)X / (double)lblDXSpot.Width;
                    // A negative delta widens the range; while ExitedZooming is set, the full band
                    // is already shown and the step is skipped.
                    if (Delta < 0)
                    {
                        if (ExitedZooming)
                            return;
                        lowerlimit -= steps * zone;
                        upperlimit += steps * (1.0 - zone);
                    }
                    else
                    {
                        ExitedZooming = false;
                        lowerlimit += steps * zone;
                        upperlimit -= steps * (1.0 - zone);
                    }
                    if (freqList.fldUpperLimit < upperlimit)
                        upperlimit = freqList.fldUpperLimit;
                    if (freqList.fldLowerLimit > lowerlimit)
                        lowerlimit = freqList.fldLowerLimit;

                    // Reaching both band edges after clamping means the full band is shown. Zoom
                    // mode then ends, and the next redraw returns to band or auto-scaled limits.
                    if (freqList.fldLowerLimit >= lowerlimit && 
                        freqList.fldUpperLimit <= upperlimit)
                    {
                        ZoomingNow = false;
                        lblZoom.Visible = false;
                        ExitedZooming = true;
                        FollowRange = 0;
                        FollowRig = false;
                    }
                    else
                    {
                        lblZoom.Visible = true;
                        ZoomingNow = true;
                    }
                    lblZoom.Text = "Zoom: " + lowerlimit.ToString("N3") + " - " + 
                        upperlimit.ToString("N3");
                    // The scale text is shown only in horizontal mode; passing false keeps the
                    // zoomed limits instead of resetting them to the band.
                    if (!Vertical)
                        UpdateFrequencyLabels(false);
                    AddSpotsFromList();

                    LastFrequencyRead = 0;
                    // This runs after the redraw and after both branches, so FollowRange always
                    // ends as the span now displayed, even when zoom was just cleared.
                    FollowRange = upperlimit - lowerlimit;
                }

            }
            catch{}
        } // End Zoom

        /// <summary>
        /// Builds the 201 hidden, auto-sized labels once; each carries its index in
        /// AccessibleDefaultActionDescription until a redraw replaces it with call and frequency.
        /// Controls added after the designed ones sit at the back of the z-order, behind lblDXSpot,
        /// so each label must be brought to the front when shown.
        /// </summary>
        private void CreateLabelsOnStartup()
        {
            for (int i = 0; i < 201; i++)
            {
                Label newLabel = new Label();
                newLabel.Name = "lblDXSpot" + i.ToString();
                newLabel.Visible = false;
                newLabel.Font = new Font("Courier New", lblF1.Font.Size, 
                    FontStyle.Regular, GraphicsUnit.Point);
                newLabel.Text = "";
                newLabel.BackColor = Color.MidnightBlue;
                newLabel.ForeColor = Color.Yellow;
                newLabel.BorderStyle = BorderStyle.None;
                newLabel.MouseDown += new System.Windows.Forms.
                    MouseEventHandler(this.NewLabel_MouseDown);
                newLabel.AutoSize = true;
                newLabel.AccessibleDefaultActionDescription = i.ToString();
                newLabel.Location = new System.Drawing.Point(1, 1);
                this.Controls.Add(newLabel);
                BandMapLabelArray[i] = newLabel;
            }
        }

        /// <summary>
        /// Callback for incoming telnet data and list updates; the argument is ignored. It only
        /// enables tmrStartThread, and only when the spot list has at least one entry, so the
        /// redraw itself runs on the form's timer tick.
        /// </summary>
        private void TCPDataHasArrived(string t)
        {
            try
            {
                if (DXFiltering.counterSpot > -1)
                    FormFunctions.SetTimerEnableSafe(this, tmrStartThread, true);
            }
            catch { }
        } // End TCPDataHasArrived

        /// <summary>
        /// Every Resize event triggers a relayout; zoom is cleared separately when the user
        /// finishes resizing.
        /// </summary>
        private void frmBandMap_Resize(object sender, EventArgs e)
        {
            SizeStuff();
        }

        /// <summary>
        /// Single redraw path. Unless a zoom window is active, it resets the range to auto-scaled
        /// or band limits. It then walks spot indices 0 through counterSpot and places each spot
        /// that lies strictly inside the range and is younger than 41 minutes. Labels used last
        /// time beyond the new count are hidden, and overlay controls are raised above the spots.
        /// With counterSpot at -1 the loop does nothing, so every previously shown label is hidden.
        /// </summary>
        private void AddSpotsFromList()
        {
            // The previous count is kept so that only labels shown last time and now unused are
            // hidden.
            int LastLabelCount = LabelCount;
            LabelCount = 0;
            try
            {
                if (!ZoomingNow)
                {
                    if (chkAutoScale.Checked)
                        SetUpperAndLowerDynamically();
                    else
                    {
                        VariablesFrequencyList freqList = null;
                        freqList = FrequencyPrivilegeList.FrequencyprivilegeList.
                           Find(delegate(VariablesFrequencyList r)
                           {
                               return r.fldLicenseClass == "O"
                                && bandThisForm == r.fldBand;
                           }
                           );
                        if (freqList != null)
                        {
                            lowerlimit = freqList.fldLowerLimit;
                            upperlimit = freqList.fldUpperLimit;
                        }
                    }
                }

                // One timestamp is taken for the whole pass, so every spot's age is measured
                // against the same moment.
                DateTime timenow = GetAndSetSystemTime.
                    GetCurrentSystemDateAndTimeFormatted();

                for (int i = 0; i < DXFiltering.counterSpot + 1; i++)
                {
                    double freq = 0;
                    // Frequencies that do not parse, and those equal to either limit, are skipped.
                    if (double.TryParse(DXFiltering.Frequency[i], out freq) &&
                        freq > lowerlimit && freq < upperlimit)
                    {
                        TimeSpan diff = timenow - DXFiltering.datetime[i];

                        // Age in whole minutes: 1 day, 2 hours and 5 minutes gives 5 + 120 + 1440
                        // = 1565. A spot time in the future gives a negative sum and is still
                        // shown.
                        int sum = diff.Minutes + diff.Hours * 60 + diff.Days * 24 * 60;

                        if (sum < MaxMinutesElapsed)
                        {
                            CreateAndPlaceLabel(freq,
                                DXFiltering.Call[i],
                                DXFiltering.Prefix[i],
                                DXFiltering.datetime[i],
                                DXFiltering.NewMult[i],
                                DXFiltering.LoTWUser[i]);
                            LabelCount++;
                        }
                    }
                }
                MakeRemainingLabelsInvisible(LastLabelCount);
                // Spot labels were brought to the front as they were placed, so the zoom label,
                // button and checkbox are raised again to stay on top.
                if (ZoomingNow)
                    FormFunctions.BringControlToFrontItem(this, lblZoom);
                if (btnVerticalHorizontal.Visible)
                {
                    FormFunctions.BringControlToFrontItem(this, btnVerticalHorizontal);
                    FormFunctions.BringControlToFrontItem(this, chkAutoScale);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Add Spots From List Error");
            }
        } // End AddSpotsFromList

        /// <summary>
        /// Fills the pool label at index LabelCount; the caller increments LabelCount afterwards.
        /// The position is the frequency's fraction of the range times the line width (horizontal)
        /// or the client height (vertical); with 14.000–14.100 and a 1900-pixel line, 14.025 lands
        /// at x 475. Font and color encode age and status, and any exception leaves the label as it
        /// was.
        /// </summary>
        public void CreateAndPlaceLabel(double freq, string call, string pref, DateTime datetime, bool NewMult, bool LoTWUser)
        {
            try
            {
                int x = 0;
                int y = 0;

                if (!Vertical)
                {
                    x = (int)((freq - lowerlimit) / (upperlimit - lowerlimit) *
                        lblLineHorizontal.Width);
                    // In horizontal mode every spot label is centered vertically in the band above
                    // the scale line; with the line at 33 and 18-pixel labels, that is y 7.
                    y = (lblLineHorizontal.Top / 2) - lblF1.Height / 2;
                }
                else
                {
                    // In vertical mode all labels share a left margin of 5% of the client width,
                    // and only y carries the frequency.
                    x = (int)(this.ClientRectangle.Width * 0.05);
                    y = (int)((freq - lowerlimit) / (upperlimit - lowerlimit) *
                        this.ClientRectangle.Height);
                }

                TimeSpan diff = GetAndSetSystemTime.
                    GetCurrentSystemDateAndTimeFormatted() - datetime;

                // Age in whole minutes, computed the same way as in AddSpotsFromList.
                int IntervalSinceSpot = diff.Minutes + diff.Hours * 60 + diff.Days * 24 * 60;

                // Spots under three minutes old are bold. New multipliers are bold italic at any
                // age when ItalicForNewMult is set, and other older spots are regular.
                if (IntervalSinceSpot < 3)
                {
                    if (NewMult && DXFiltering.ItalicForNewMult) // li005
                        FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount],
                            "Courier New", lblF1.Font.Size,
                            FontStyle.Bold | FontStyle.Italic,
                            GraphicsUnit.Point);
                    else
                        FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount],
                            "Courier New", lblF1.Font.Size, // Bold starting signal
                            FontStyle.Bold, GraphicsUnit.Point);
                }
                else if (NewMult && DXFiltering.ItalicForNewMult) // li005
                    FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount],
                        "Courier New", lblF1.Font.Size,
                        FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
                else
                    FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount],
                        "Courier New", lblF1.Font.Size, FontStyle.Regular,
                        GraphicsUnit.Point);

                // Horizontal labels show only the prefix to save width; vertical labels show the
                // frequency to four decimals followed by the call.
                if (!Vertical)
                    FormFunctions.SetTextToControl(this, BandMapLabelArray[LabelCount],
                        pref, 0);
                else
                    FormFunctions.SetTextToControl(this, BandMapLabelArray[LabelCount],
                        freq.ToString("N4") + " " + call, 0);

                // A new multiplier from a LoTW user overrides the age styling with bold italic
                // orange-red, unless LoTW users are hidden.
                if (!DXFiltering.HideLoTWUsers & LoTWUser & NewMult)
                {
                    FormFunctions.SetNewFont(this, BandMapLabelArray[LabelCount],
                        "Courier New", lblF1.Font.Size, FontStyle.Bold |
                        FontStyle.Italic, GraphicsUnit.Point);
                    FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount],
                        Color.OrangeRed, lblDXSpot.BackColor);
                }
                else
                {
                    // Otherwise the text color fades with age: under 5 minutes yellow, 5 to 9
                    // white, 10 to 19 silver, 20 and over gray. The background always follows
                    // lblDXSpot's, which UpdateBackcolors may change.
                    if (IntervalSinceSpot < 5)
                        FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount],
                            Color.Yellow, lblDXSpot.BackColor);
                    if (IntervalSinceSpot >= 5 && IntervalSinceSpot < 10)
                        FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount],
                            Color.White, lblDXSpot.BackColor);
                    if (IntervalSinceSpot >= 10 && IntervalSinceSpot < 20)
                        FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount],
                            Color.Silver, lblDXSpot.BackColor);
                    if (IntervalSinceSpot >= 20)
                        FormFunctions.SetNewControlColor(this, BandMapLabelArray[LabelCount],
                            Color.Gray, lblDXSpot.BackColor);
                }

               // The tooltip is cleared first and then set to the call, frequency and spot time.
               FormFunctions.SetNewToolTip(this, BandMapLabelArray[LabelCount],
                    toolTip1, null);
                FormFunctions.SetNewToolTip(this, BandMapLabelArray[LabelCount],
                    toolTip1, call + "  " + freq.ToString("N4") +
                    "  " + datetime.ToString("HH:mm"));
                // NewLabel_MouseDown splits this text on the space to recover call and frequency,
                // so the first word must be the call and the second the frequency.
                FormFunctions.SetNewAccessibleDefaultActionDescription(this, BandMapLabelArray[LabelCount],
                    call + " " + freq.ToString());
                FormFunctions.SetNewControlLocation(this, BandMapLabelArray[LabelCount], x, y);
                FormFunctions.SetControlVisibility(this,BandMapLabelArray[LabelCount], true);

                // Pool labels sit behind the background label, so each one is brought to the front
                // to be visible.
                FormFunctions.BringControlToFrontItem(this, BandMapLabelArray[LabelCount]);
            }
            catch (Exception) { }
        } // End CreateAndPlaceLabel

        /// <summary>
        /// Hides pool entries from this pass's count up to the last pass's count; with 12 shown
        /// before and 9 now, labels 9 through 11 are hidden. When the count grew, the loop does
        /// nothing.
        /// </summary>
        private void MakeRemainingLabelsInvisible(int LastLabelCount)
        {
            try
            {
                for (int i = LabelCount; i < LastLabelCount; i++)
                    FormFunctions.SetControlVisibility(this, BandMapLabelArray[i], false);
            }
            catch (Exception) { }
        } // End MakeRemainingLabelsInvisible

        /// <summary>
        /// Starts from the band limits and narrows the range to the spread of live in-range spots
        /// plus a margin; during the loop, up ends as the lowest and low as the highest spot
        /// frequency. The margin is the spread times label height over map size. Spots at 14.010
        /// and 14.030 in a 900-pixel vertical map with 18-pixel labels give 0.02 x 0.02 = 0.0004,
        /// so the range becomes 14.0096 to 14.0308, with twice the margin above the top spot. With
        /// fewer than two distinct spot frequencies, the band limits stay.
        /// </summary>
        private void SetUpperAndLowerDynamically()
        {
            if (chkAutoScale.Checked)
            {
                VariablesFrequencyList freqList = null;
                freqList = FrequencyPrivilegeList.FrequencyprivilegeList.
                   Find(delegate(VariablesFrequencyList r)
                   {
                       return r.fldLicenseClass == "O" && 
                        bandThisForm == r.fldBand;
                   }
                   );
                // With no band entry, the previous limits are reused as the starting range.
                if (freqList != null)
                {
                    lowerlimit = freqList.fldLowerLimit;
                    upperlimit = freqList.fldUpperLimit;
                }

                double up = upperlimit;
                double low = lowerlimit;

                DateTime timenow = GetAndSetSystemTime.
                    GetCurrentSystemDateAndTimeFormatted();

                for (int i = 0; i < DXFiltering.counterSpot + 1; i++)
                {
                    TimeSpan diff = timenow - DXFiltering.datetime[i];

                    int sum = diff.Minutes + diff.Hours * 60 + diff.Days * 24 * 60;

                    if (sum < MaxMinutesElapsed)
                    {
                        double freq = 0;
                        if (double.TryParse(DXFiltering.Frequency[i], out freq) &&
                            freq > lowerlimit && freq < upperlimit)
                        {
                            if (freq < up)
                                up = freq;
                            if (freq > low)
                                low = freq;
                        }
                    }
                }

                if (low > up)
                {
                    // In horizontal mode the ratio uses the map width instead of its height, so a
                    // wide map gets a much smaller margin.
                    double scalingfactor = (float)lblF1.Height / (float)lblDXSpot.Height;
                    if (!Vertical)
                        scalingfactor = (float)lblF1.Height / (float)lblDXSpot.Width;

                    double step = (low - up) * scalingfactor;

                    lowerlimit = up - step;
                    upperlimit = low + step + step;
                    // The scale text is refreshed with false so the new limits are kept.
                    if (!Vertical)
                        UpdateFrequencyLabels(false);
                }
            } // End if automatic set scale via auto adjust
        } // End SetUpperAndLower

        /// <summary>
        /// Lays out every fixed control for the current orientation from the client size, then
        /// refreshes the scale labels. Horizontal mode stacks, from the bottom, a 3-pixel gap, the
        /// frequency labels, another 3 pixels and the tick marks, with the scale line at their top;
        /// with a 64-pixel client, 18-pixel labels and 7-pixel ticks, the line sits at 33 and the
        /// labels at 43. Vertical mode hides the scale and stacks the button, checkbox and zoom
        /// label at the bottom center.
        /// </summary>
        private void SizeStuff() 
        {
            try
            {
                // The background label always fills the client area, so its size serves as the
                // map's drawing area in every position calculation.
                lblDXSpot.Size = this.ClientRectangle.Size;
                if (!Vertical)
                {
                    lblLineHorizontal.Left = 0;
                    lblLineHorizontal.Top = lblDXSpot.Top + lblDXSpot.Height - 
                        (3 + lblF1.Height + 3 + lblV1.Height);
                    lblLineHorizontal.Width = lblDXSpot.Width;
                    lblLineHorizontal.Visible = true;
                    lblV1.Top = lblLineHorizontal.Top;
                    lblV2.Top = lblLineHorizontal.Top;
                    lblV3.Top = lblLineHorizontal.Top;
                    lblV4.Top = lblLineHorizontal.Top;
                    lblV5.Top = lblLineHorizontal.Top;

                    lblV1.Left = 1; // ls007
                    // Ticks sit at 0, 25, 50, 75 and 100 percent of the line, with the end ticks
                    // inset one pixel so they stay inside the window.
                    lblV2.Left = (int)(lblLineHorizontal.Width * .25);
                    lblV3.Left = (int)(lblLineHorizontal.Width * .5);
                    lblV4.Left = (int)(lblLineHorizontal.Width * .75);
                    lblV5.Left = lblLineHorizontal.Width - 1;
                    btnVerticalHorizontal.Top = lblDXSpot.Height -
                        btnVerticalHorizontal.Height - 3;
                    // The checkbox and button are centered as a pair, 5 pixels apart and with the
                    // checkbox on the left, on the midpoint between the 75% and 100% ticks.
                    btnVerticalHorizontal.Left = (lblV4.Left + lblV5.Left) / 2 -
                        (btnVerticalHorizontal.Width + chkAutoScale.Width + 5) / 2 +
                        chkAutoScale.Width;
                    chkAutoScale.Left = btnVerticalHorizontal.Left -
                        (chkAutoScale.Width + 5);
                    chkAutoScale.Top = btnVerticalHorizontal.Top + 2;
                    // The zoom label is centered vertically in the strip below the line and
                    // horizontally between the 25% and 50% ticks.
                    int potentialZoomTop = (lblDXSpot.Height - lblLineHorizontal.Top -
                        lblZoom.Height) / 2 + lblLineHorizontal.Top;
                    lblZoom.Top = potentialZoomTop;
                    lblZoom.Left = (lblV2.Left + lblV3.Left) / 2 - (lblZoom.Width + 5) / 2;

                    lblV1.Visible = true; // ls008
                    lblV2.Visible = true;
                    lblV3.Visible = true;
                    lblV4.Visible = true;
                    lblV5.Visible = true;

                    lblF1.Visible = true;
                    lblF2.Visible = true;
                    lblF3.Visible = true;
                    lblF4.Visible = true;
                    lblF5.Visible = true;
                }
                else // vertical
                {
                    lblLineHorizontal.Visible = false;
                    lblV1.Visible = false; // ls008
                    lblV2.Visible = false;
                    lblV3.Visible = false;
                    lblV4.Visible = false;
                    lblV5.Visible = false;

                    lblF1.Visible = false;
                    lblF2.Visible = false;
                    lblF3.Visible = false;
                    lblF4.Visible = false;
                    lblF5.Visible = false;
                    btnVerticalHorizontal.Top = this.ClientRectangle.Height -
                        btnVerticalHorizontal.Height - 5;
                    btnVerticalHorizontal.Left = (this.ClientRectangle.Width -
                        btnVerticalHorizontal.Width) / 2;
                    chkAutoScale.Left = btnVerticalHorizontal.Left +
                        (btnVerticalHorizontal.Width - chkAutoScale.Width) / 2;
                    chkAutoScale.Top = btnVerticalHorizontal.Top -
                        chkAutoScale.Height - 1;
                    // With the button hidden, the checkbox drops to the bottom edge and the zoom
                    // label follows it.
                    if (DXFiltering.HideHVButton)
                        chkAutoScale.Top = lblDXSpot.Height - chkAutoScale.Height - 3;
                    lblZoom.Top = chkAutoScale.Top - lblZoom.Height - 2;
                    lblZoom.Left = (this.ClientRectangle.Width - lblZoom.Width) / 2;
                } // End else vertical

                UpdateFrequencyLabels();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Sizing Error");
            }
        } // End SizeStuff

        /// <summary>
        /// Resets the range to the band limits unless ResetLimits is false, and also when the two
        /// limits are equal, which covers a range never set. In horizontal mode it writes five
        /// scale values at equal quarters (14.000, 14.100, 14.200, 14.300 and 14.400 for
        /// 14.000–14.400) and positions them against the tick marks. Callers that hold a zoom or
        /// auto-scaled range pass false.
        /// </summary>
        private void UpdateFrequencyLabels(bool ResetLimits = true)
        {
            VariablesFrequencyList freqList = null;
            freqList = FrequencyPrivilegeList.FrequencyprivilegeList.
               Find(delegate(VariablesFrequencyList r)
               {
                   return r.fldLicenseClass == "O" 
                    && bandThisForm == r.fldBand;
               }
               );
            if (freqList != null)
            {
                if (ResetLimits || lowerlimit == upperlimit)
                {
                    lowerlimit = freqList.fldLowerLimit;
                    upperlimit = freqList.fldUpperLimit;
                }

                if (!Vertical)
                {
                    lblF1.Text = lowerlimit.ToString("N3");
                    lblF2.Text = (lowerlimit + ((upperlimit - lowerlimit) * 0.25)).ToString("N3");
                    lblF3.Text = (lowerlimit + ((upperlimit - lowerlimit) * 0.5)).ToString("N3");
                    lblF4.Text = (lowerlimit + ((upperlimit - lowerlimit) * 0.75)).ToString("N3");
                    lblF5.Text = upperlimit.ToString("N3");

                    // The first label is left-aligned at the window edge and the last is
                    // right-aligned to its tick, so neither is clipped; the middle three are
                    // centered on their ticks.
                    lblF1.Left = 0; // ls007
                    lblF2.Left = lblV2.Left - lblF2.Width / 2;
                    lblF3.Left = lblV3.Left - lblF3.Width / 2;
                    lblF4.Left = lblV4.Left - lblF4.Width / 2;
                    lblF5.Left = lblV5.Left - lblF5.Width;
                    lblF1.Top = lblV1.Top + lblV1.Height + 3;
                    lblF2.Top = lblF1.Top;
                    lblF3.Top = lblF1.Top;
                    lblF4.Top = lblF1.Top;
                    lblF5.Top = lblF1.Top;
                }
            }
        } // End UpdateFrequencyLabels

        /// <summary>
        /// A left click turns a spot into a new log entry: it clears the entry fields and enters
        /// the call, then tunes the rig when it is being polled. It also derives band and mode from
        /// the spot frequency and fills the mode, band, RST and frequency fields. Any other button
        /// removes that spot from the shared list and redraws.
        /// </summary>
        private void NewLabel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The text holds call and frequency separated by a space, as written by
                // CreateAndPlaceLabel. A frequency that does not parse leaves qfreq at 0, which
                // skips tuning and the frequency field.
                string[] MyText = ((Label)sender).AccessibleDefaultActionDescription.Split(' ');

                string call = MyText[0];
                string freq = MyText[1];
                double qfreq = 0;
                double.TryParse(freq, out qfreq);
                if (e.Button.ToString() == "Left")
                {
                    CallField.Text = "";
                    DateTB.Text = "";
                    TimeTB.Text = "";
                    BandTB.Text = "";
                    ModeTB.Text = "";
                    NameTB.Text = "";
                    CommentsTB.Text = "";
                    StateTB.Text = "";
                    CountyTB.Text = "";
                    // Pending window messages are processed after the fields are cleared and
                    // before the call is written back.
                    Application.DoEvents();
                    CallField.Text = call;
                    CallField.Focus();
                    CallField.SelectionLength = 0;
                    CallField.SelectionStart = CallField.TextLength;

                    if (RigInterface.PollingRig && qfreq > 0)
                    {
                        RigInterface.ChangeFrequency(qfreq, true);
                        // The rig marker moves at once instead of waiting for the next one-second
                        // tick.
                        PlaceRigLabel();
                    }

                    Application.DoEvents();
                    string InMode = "SSB";
                    InMode = RigInterface.DetermineMode(qfreq, InMode, false);

                    // Only CW and SSB are used for the entry; any other mode from the lookup
                    // becomes SSB.
                    if (InMode != "CW")
                        InMode = "SSB";

                    Variables.currentBand = BandSectionStateLookup.
                        BandFromFrequency(qfreq.ToString());
                    // On 160 the derived mode is discarded and the current mode is kept.
                    if (Variables.currentBand == "160")
                        InMode = Variables.currentMode;

                    // In an RTTY contest the global mode is left unchanged, though the mode field
                    // still shows InMode.
                    if (Variables.ModeForThisContest != "RTTY")
                        Variables.currentMode = InMode; // li007

                    FormFunctions.SetTextToControl(this, ModeTB, InMode, 0);
                    FormFunctions.SetTextToControl(this, BandTB, Variables.currentBand, 0);
                    DXFiltering.OnCompletedClicking();

                    if (InMode == "CW")
                    {
                        FormFunctions.SetTextToControl(this, RstRcvd, Variables.RSTDefaultCW, 0); // ls007
                        FormFunctions.SetTextToControl(this, RstSnt, Variables.RSTDefaultCW, 0);
                    }
                    else
                    {
                        FormFunctions.SetTextToControl(this, RstRcvd, Variables.RSTDefaultPH, 0);
                        FormFunctions.SetTextToControl(this, RstSnt, Variables.RSTDefaultPH, 0);
                    }
                    // When fields are not filled on tabbing from the call, the RST defaults just
                    // written are cleared again.
                    if (!Variables.FillFieldsWhenTabbingFromCall)
                    {
                        FormFunctions.SetTextToControl(this, RstRcvd, "", 0);
                        FormFunctions.SetTextToControl(this, RstSnt, "", 0);
                    }
                    // The frequency is shown to five decimals, so 14.025 becomes 14.02500.
                    if (qfreq > 0)
                        FormFunctions.SetTextToControl(this, FrequencyField,
                            qfreq.ToString("N5"), 0);
                    Application.DoEvents();
                }
                else
                {
                    // Removal is by call and frequency; the redraw then hides the freed label.
                    DXFiltering.RemoveSpotFromList(call, qfreq);
                    AddSpotsFromList();
                    CallField.Focus();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        } // End NewLabel_MouseDown

        /// <summary>
        /// Runs every second after the first tick. At start-up, or when the log's band differs from
        /// the displayed one, it clears zoom, relays out, resets the scale and redraws, defaulting
        /// to band 15 when the log has no band. The first pass also subscribes to telnet data, list
        /// updates and completed entries, and shortens the interval from the designed 4 seconds to
        /// 1. Every tick then moves the rig marker while the rig is polled, or otherwise hides it
        /// and stops following.
        /// </summary>
        private void tmrSecond_Tick(object sender, EventArgs e)
        {
            if (bandThisForm != Variables.currentBand || Startup)
            {
                bandThisForm = Variables.currentBand;
                if (bandThisForm == "")
                    bandThisForm = "15";
                lblZoom.Visible = false;
                ZoomingNow = false;
                this.Text = "Band Map  (Ctrl E)  Displaying " + bandThisForm + " Meters";
                SizeStuff();
                UpdateFrequencyLabels();
                tmrVisible.Enabled = true;
                AddSpotsFromList();

                if (Startup)
                {
                    Startup = false;
                    MainWorker.telnetWorker.Subscribe(
                        new clsTelnet.UpdateLogCallback(TCPDataHasArrived));
                    MainWorker.UpdatedListNote += 
                        new MainWorker.NoteListUpdated(MainWorker_UpdatedListNote); // ls008
                    tmrSecond.Interval = 1000;
                    MainWorker.CompletedEnter += new MainWorker.EnterComplete(EnterEvent); // li005
                }
            }

            if (RigInterface.PollingRig)
                PlaceRigLabel();
            else
            {
                if (lblRigSpot.Visible)
                    lblRigSpot.Visible = false;
                FollowRig = false;
            }
        } // End tmrSecond_Tick

        private void MainWorker_UpdatedListNote() // ls008
        {
            // List updates take the same path as telnet data: a short one-shot redraw through
            // tmrStartThread.
            TCPDataHasArrived(null);  // li008
        } // End MainWorker_UpdatedListNote

        // Start li005
        private void EnterEvent()
        {
            // A completed entry only arms tmrAddEnteredSpot, whose tick performs the redraw on the
            // form's timer.
            FormFunctions.SetTimerEnableSafe(this, tmrAddEnteredSpot, true);
        } // End EnterEvent

        /// <summary>
        /// Parses the rig's frequency text and, when following, recentres the range first so the
        /// marker lands in the middle. Inside the range, the red marker is placed on the scale line
        /// (horizontal) or at the right edge level with the spot rows (vertical); outside it, the
        /// marker is hidden. Unparseable text leaves the marker as it was.
        /// </summary>
        private void PlaceRigLabel()
        {
            try
            {
                if (!lblRigSpot.Visible)
                    lblRigSpot.Visible = true;
                double qfreq = 0;
                if (double.TryParse(RigInterface.strFrequency, out qfreq))
                {
                    if (FollowRig)
                        FollowAlongWithRig(qfreq);
                    if ( qfreq >= lowerlimit && qfreq <= upperlimit )
                    {
                        int x = 0;
                        int y = 0;
                        if (!Vertical)
                        {
                            x = (int)((qfreq - lowerlimit) / 
                                (upperlimit - lowerlimit) * lblLineHorizontal.Width);
                            y = lblLineHorizontal.Top - lblRigSpot.Height / 2;
                        }
                        else
                        {
                            x = (this.ClientSize.Width - lblRigSpot.Width - 2);
                            // The offset centers the small marker on a row of lblF1's height.
                            y = (int)((qfreq - lowerlimit) / (upperlimit - 
                                lowerlimit) * this.ClientRectangle.Height) + 
                                (lblF1.Height - lblRigSpot.Height) / 2;
                        }
                        lblRigSpot.Left = x;
                        lblRigSpot.Top = y;
                        lblRigSpot.BringToFront();
                        LastFrequencyRead = qfreq;
                    }
                    else
                        lblRigSpot.Visible = false;
                } // End if RigInterface.strFrequency
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        } // End PlaceRigLabel

        /// <summary>
        /// Centres a window of width FollowRange on the rig frequency and marks it as a zoom, so
        /// redraws keep it. With FollowRange 0.05 and the rig at 14.025, the range becomes
        /// 14.000–14.050.
        /// </summary>
        private void FollowAlongWithRig(double qfreq)
        {
            ZoomingNow = true;
            lowerlimit = qfreq - FollowRange * 0.5;
            upperlimit = qfreq + FollowRange * 0.5;
            if (!Vertical)
                UpdateFrequencyLabels(false);
            lblZoom.Text = "Zoom: " + lowerlimit.ToString("N3") + " - " +
                upperlimit.ToString("N3");
            if (!lblZoom.Visible)
                lblZoom.Visible = true;
            AddSpotsFromList();
        } // End FollowAlongWithRig

        /// <summary>
        /// In vertical mode, moving over the map shows the hidden controls again and arms the hide
        /// timer; the pointer position is always stored for keyboard zoom.
        /// </summary>
        private void lblDXSpot_MouseMove(object sender, MouseEventArgs e)
        {
            if (Vertical)
            {
                if (!DXFiltering.HideHVButton)
                    btnVerticalHorizontal.Visible = true;
                chkAutoScale.Visible = true;
                tmrVisible.Enabled = true;
                lblZoom.Top = chkAutoScale.Top - lblZoom.Height - 2;
            }
            MouseX = e.X; // ls008
            MouseY = e.Y;
        } // End lblDXSpot_MouseMove

        /// <summary>
        /// One-shot: after the idle delay (3.5 s horizontal, 1 s vertical) it hides the orientation
        /// button, checkbox and combo box. In vertical mode it also moves the zoom label into the
        /// space they left at the bottom.
        /// </summary>
        private void tmrVisible_Tick(object sender, EventArgs e)
        {
            btnVerticalHorizontal.Visible = false;
            chkAutoScale.Visible = false;
            cmbBamd.Visible = false;
            tmrVisible.Enabled = false;
            if (Vertical)
            {
                lblZoom.Top = lblDXSpot.Height - lblZoom.Height - 2;
                lblZoom.BringToFront();
            }
        }

        /// <summary>
        /// In horizontal mode the scale line is where the pointer reveals the controls and arms the
        /// hide timer.
        /// </summary>
        private void lblLineHorizontal_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DXFiltering.HideHVButton)
                btnVerticalHorizontal.Visible = true;
            chkAutoScale.Visible = true;
            tmrVisible.Enabled = true;
        }

        /// <summary>
        /// Once a minute it redraws so that colors age and old spots drop off; the redraw is
        /// skipped while the CW buffer is being processed.
        /// </summary>
        private void tmrMinute_Tick(object sender, EventArgs e)
        {
            if (!CW.processingCWBuffer)
                AddSpotsFromList();
        }

        /// <summary>
        /// Finishing a resize clears any zoom or follow and redraws at the default range.
        /// </summary>
        private void frmBandMap_ResizeEnd(object sender, EventArgs e)
        {
            DisableZooming();
        }

        /// <summary>
        /// Toggles orientation, clears zoom, resizes and moves the window, relays out and redraws.
        /// Vertical uses the full working-area height at the right edge and a width of 1.3 times
        /// the designed button width (144 gives 187); horizontal restores the sizes recorded on
        /// load at the bottom of the screen. The minute timer is off during the switch and
        /// re-enabled at the end, which restarts its minute.
        /// </summary>
        private void btnVerticalHorizontal_Click(object sender, EventArgs e)
        {
            tmrMinute.Enabled = false;
            ZoomingNow = false;
            lblZoom.Visible = false;
            if (Vertical)
            {
                Vertical = false;
                tmrVisible.Interval = 3500;
            }
            else
            {
                Vertical = true;
                tmrVisible.Interval = 1000;
            }

            Rectangle r = Screen.PrimaryScreen.WorkingArea;
            if (Vertical)
            {
                Width = (int)(BtnStartingWidth * 1.3);
                Height = r.Height;
                Top = 0;
                Left = r.Width - this.Width;
            }
            else
            {
                Height = startingHeight;
                Width = startingWidth;
                Top = r.Height - Height - 5;
                Left = 1;
            }
            SizeStuff();
            AddSpotsFromList();
            tmrMinute.Enabled = true;
            LastFrequencyRead = 0;
        }

        /// <summary>
        /// Writes orientation, position, size, scaling and follow settings to the band map settings
        /// file and calls FormResize with a per-form file path. It then detaches the list-update
        /// and completed-entry handlers attached on the first tmrSecond tick.
        /// </summary>
        private void frmBandMap_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Start li008
            UserPreferencesGeneric userPreferences =
                new UserPreferencesGeneric();
            userPreferences.UpdateUserPreferences("Left", Left.ToString());
            userPreferences.UpdateUserPreferences("Top", Top.ToString());
            userPreferences.UpdateUserPreferences("Orient", Vertical.ToString());
            userPreferences.UpdateUserPreferences("Width", Width.ToString());
            userPreferences.UpdateUserPreferences("Height", Height.ToString());
            userPreferences.UpdateUserPreferences("AutoScale", 
                chkAutoScale.Checked.ToString());
            userPreferences.UpdateUserPreferences("FollowRig", 
                FollowRig.ToString());
            userPreferences.UpdateUserPreferences("FollowRange", 
                FollowRange.ToString());
            userPreferences.SaveSettingsFile(
                MainWorker.userPathSettings + "\\DXBandMapSettings.xml");
            // End li008

            // Start ls008
            FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings +
               "\\" + this.Name + ".xml", false);
            // End ls008

            MainWorker.UpdatedListNote -=
                new MainWorker.NoteListUpdated(MainWorker_UpdatedListNote);
            MainWorker.CompletedEnter -= new MainWorker.EnterComplete(EnterEvent);
        } // End frmBandMap_FormClosed

        // Start li007
        private void UpdateBackcolors()
        {
            // Copies the shared DX list background color to the map background, scale text,
            // checkbox and zoom label; spot labels take it from lblDXSpot on each redraw.
            lblDXSpot.BackColor = Variables.DXListBackcolor;
            lblF1.BackColor = Variables.DXListBackcolor;
            lblF2.BackColor = Variables.DXListBackcolor;
            lblF3.BackColor = Variables.DXListBackcolor;
            lblF4.BackColor = Variables.DXListBackcolor;
            lblF5.BackColor = Variables.DXListBackcolor;
            chkAutoScale.BackColor = Variables.DXListBackcolor;
            lblZoom.BackColor = Variables.DXListBackcolor;
        } // End UpdateBackcolors

        // Start li008
        private void tmrStartThread_Tick(object sender, EventArgs e)
        {
            // One-shot, disabled first so each arming gives one run. It reapplies the background
            // color if it changed, then redraws only if the highest-index spot parses and lies
            // strictly inside the band limits, not the zoom limits. With no band entry both bounds
            // stay 0 and nothing is redrawn. The minute timer is stopped and restarted around the
            // redraw so the next timed refresh is a full minute away.
            tmrStartThread.Enabled = false;
            try
            {
                if (Variables.UseDXSpotsListBackColorOnBandmap && lblDXSpot.BackColor
                    != Variables.DXListBackcolor)
                    UpdateBackcolors();
                // Added next block of code to detect new spots that may have been
                // posted via Telnet. If new spots have been added, I want to know
                // about them without having to wait for the minute timer to fire
                // used for process CW Buffer data.
                double freq = 0;
                if (double.TryParse(DXFiltering.Frequency[DXFiltering.counterSpot],
                    out freq))
                {
                    VariablesFrequencyList freqList = null;
                    freqList = FrequencyPrivilegeList.FrequencyprivilegeList.
                       Find(delegate(VariablesFrequencyList r)
                       {
                           return r.fldLicenseClass == "O"
                           && bandThisForm == r.fldBand;
                       }
                       );
                    double low = 0;
                    double up = 0;
                    if (freqList != null)
                    {
                        low = freqList.fldLowerLimit;
                        up = freqList.fldUpperLimit;
                    }
                    if (freq > low && freq < up)
                    {
                        if (!CW.processingCWBuffer)
                        {
                            FormFunctions.SetTimerEnableSafe(this, tmrMinute, false);
                            AddSpotsFromList();
                        }
                        // The minute timer is re-enabled even when the redraw was skipped for CW
                        // processing.
                        FormFunctions.SetTimerEnableSafe(this, tmrMinute, true);
                    }
                }
            }
            catch { }
        } // End tmrStartThread_Tick
          // End li008

        private void chkAutoScale_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling auto scale ends any zoom. When auto scale is turned off, the scale returns
            // to band limits; the redraw then applies band or auto-scaled limits.
            ZoomingNow = false;
            lblZoom.Visible = false;
            LastFrequencyRead = 0;
            if (!chkAutoScale.Checked)
                UpdateFrequencyLabels();
            AddSpotsFromList();
        } // End chkAutoScale_CheckedChanged

        // Start li005
        private void frmBandMap_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Esc clears zoom; Shift+C empties the spot list by setting counterSpot to -1 and
            // redraws, which hides every label.
            if (e.KeyChar == (char)27) // Esc
                DisableZooming();
            if ((Control.ModifierKeys & Keys.Shift) != 0 &&
                ((char)e.KeyChar) == 'C') // Zap list
            {
                DXFiltering.counterSpot = -1;
                AddSpotsFromList();
            }

            if ((Control.ModifierKeys & Keys.Control) != 0 &&
                (Control.ModifierKeys & Keys.Shift) != 0)
            {
                // With Ctrl held, letter keys arrive as control characters: H as 8, L as 12 and N
                // as 14.
                if (e.KeyChar == 8) // Ctrl + Shift + H
                {
                    if (DXFiltering.HideHVButton)
                    {
                        DXFiltering.HideHVButton = false;
                        btnVerticalHorizontal.Visible = true;
                    }
                    else
                    {
                        DXFiltering.HideHVButton = true;
                        btnVerticalHorizontal.Visible = false;
                    }
                    // The relayout moves the checkbox and zoom label to fill or leave space for
                    // the button.
                    SizeStuff(); // ls008
                }

                if (e.KeyChar == 12) // Ctrl + Shift + L
                {
                    if (DXFiltering.HideLoTWUsers)
                        DXFiltering.HideLoTWUsers = false;
                    else
                        DXFiltering.HideLoTWUsers = true;
                    // The LoTW highlight and new-multiplier italics are shared settings read per
                    // label, so a redraw applies them.
                    AddSpotsFromList();
                }

                if (e.KeyChar == 14) // Ctrl + Shift + N
                {
                    if (DXFiltering.ItalicForNewMult)
                    {
                        DXFiltering.ItalicForNewMult = false;
                        AddSpotsFromList();
                    }
                    else
                    {
                        DXFiltering.ItalicForNewMult = true;
                        AddSpotsFromList();
                    }
                }
            } // End ctrl + shift keyboard responses
        } // End frmBandMap_KeyPress

        private void lblZoom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ends zoom and following and redraws at band or auto-scaled limits. In horizontal mode
        /// without auto scale, the scale text is reset to the band as well; with auto scale on,
        /// SetUpperAndLowerDynamically refreshes it when it narrows the range.
        /// </summary>
        private void DisableZooming()
        {
            ZoomingNow = false;
            lblZoom.Visible = false;
            FollowRig = false;
            FollowRange = 0;
            AddSpotsFromList();
            if (!Vertical && !chkAutoScale.Checked)
                UpdateFrequencyLabels();
            LastFrequencyRead = 0;
        }

        private void lblZoom_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click clears zoom. Any other button opens the zoom dialog modally with the
            // current limits and applies what it returns, keeping the zoom label, follow width and
            // scale in step.
            if (e.Button.ToString() == "Right") // ls008
                DisableZooming();
            else
            {
                frmZoomSettings frm = new frmZoomSettings();
                frm.upper = upperlimit;
                frm.lower = lowerlimit;
                frm.ShowDialog();
                upperlimit = frm.upper;
                lowerlimit = frm.lower;
                frm.Dispose();
                lblZoom.Text = "Zoom: " + lowerlimit.ToString("N3") + " - " +
                    upperlimit.ToString("N3");
                FollowRange = upperlimit - lowerlimit;
                if (!Vertical)
                    UpdateFrequencyLabels(false);
                AddSpotsFromList();
            }
            LastFrequencyRead = 0;
        }

        private void frmBandMap_MouseMove(object sender, MouseEventArgs e)
        {
        } // End frmBandMap_MouseMove

        /// <summary>
        /// Up or keypad plus zooms in, and Down or keypad minus zooms out, by one step around the
        /// last pointer position over the map; 120 matches one wheel notch, though only the sign is
        /// used. F starts following the rig with a 0.05 window and, when the rig is polled, runs
        /// the second tick at once to recentre.
        /// </summary>
        private void frmBandMap_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyValue == (int)Keys.Add)
                Zoom(120, MouseX, MouseY);
            if (e.KeyCode == Keys.Down || e.KeyValue == (int)Keys.Subtract)
                Zoom(-120, MouseX, MouseY);
            if (e.KeyCode == Keys.F)
            {
                FollowRig = true;
                LastFrequencyRead = 0;
                FollowRange = 0.05;
                if (RigInterface.PollingRig) // ls008
                    tmrSecond_Tick(sender, e); // ls008
            }
        } // End frmBandMap_KeyDown

        private void frmBandMap_MouseDown(object sender, MouseEventArgs e) // ls008
        {
        }

        private void frmBandMap_MouseUp(object sender, MouseEventArgs e) // ls008
        {
        }

        /// <summary>
        /// Records the press point for drag detection in lblDXSpot_MouseUp.
        /// </summary>
        private void lblDXSpot_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownX = e.X;
            MouseDownY = e.Y;
        }

        /// <summary>
        /// Any movement between press and release pans the range by the dragged fraction of the
        /// span, opposite to the drag, so the content follows the pointer. Dragging 190 pixels
        /// right on a 1900-pixel map showing 14.000–14.100 shifts it to 13.990–14.090. Panning
        /// makes the range a zoom and stops following, and the limits are not clamped to the band.
        /// </summary>
        private void lblDXSpot_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (MouseDownX != e.X || MouseDownY != e.Y) // ls008
                {
                    double freq = 0;
                    if (!Vertical)
                        freq = (double)(e.X - MouseDownX) / (double)lblDXSpot.Width *
                            (upperlimit - lowerlimit);
                    else
                        freq = (double)(e.Y - MouseDownY) / (double)lblDXSpot.Height *
                            (upperlimit - lowerlimit);
                    upperlimit -= freq;
                    lowerlimit -= freq;
                    if (!Vertical)
                        UpdateFrequencyLabels(false);
                    FollowRig = false;
                    lblZoom.Visible = true;
                    ZoomingNow = true;
                    lblZoom.Text = "Zoom: " + lowerlimit.ToString("N3") + " - " +
                        upperlimit.ToString("N3");
                    if (!Vertical)
                        UpdateFrequencyLabels(false);
                    AddSpotsFromList();
                    LastFrequencyRead = 0;
                }
            }
            catch { }
        } // End lblDXSpot_MouseUp

        private void lblRigSpot_Click(object sender, EventArgs e)
        {
            // Opens the frequency change form non-modally with a new, unattached text box.
            frmFrequencyChange f = new frmFrequencyChange(new TextBox());
            f.Show();
        } // End lblRigSpot_Click

        /// <summary>
        /// Auto-property of type object; inside each event handler, the parameter named e hides it.
        /// </summary>
        public object e
        {
            set; get;
        }

        /// <summary>
        /// One-shot run after a completed entry: it disables itself, redraws unless the CW buffer
        /// is being processed, and restarts the minute timer so its next refresh is a full minute
        /// away.
        /// </summary>
        private void tmrAddEnteredSpot_Tick(object sender, EventArgs e)
        {
            FormFunctions.SetTimerEnableSafe(this, tmrAddEnteredSpot, false); // ls010
            try
            {
                if (!CW.processingCWBuffer)
                {
                    FormFunctions.SetTimerEnableSafe(this, tmrMinute, false);
                    AddSpotsFromList();
                }
                FormFunctions.SetTimerEnableSafe(this, tmrMinute, true);
            }
            catch { }
        } // End tmrAddEnteredSpot_Tick

        private void lblDXSpot_Click(object sender, EventArgs e)
        {
        } // End lblDXSpot_Click

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Background label that fills the client area and receives the map's mouse-down, move and
        /// up events.
        /// </summary>
        private System.Windows.Forms.Label lblDXSpot;
        private System.Windows.Forms.Label lblLineHorizontal;
        private System.Windows.Forms.Label lblV1;
        private System.Windows.Forms.Label lblV2;
        private System.Windows.Forms.Label lblV3;
        private System.Windows.Forms.Label lblV4;
        private System.Windows.Forms.Label lblV5;
        private System.Windows.Forms.Label lblF1;
        private System.Windows.Forms.Label lblF2;
        private System.Windows.Forms.Label lblF3;
        private System.Windows.Forms.Label lblF4;
        private System.Windows.Forms.Label lblF5;
        /// <summary>
        /// Starts at 4 s; the first tick sets it to 1 s.
        /// </summary>
        private System.Windows.Forms.Timer tmrSecond;
        private System.Windows.Forms.Button btnVerticalHorizontal;
        private System.Windows.Forms.Timer tmrVisible;
        private System.Windows.Forms.ComboBox cmbBamd;
        private System.Windows.Forms.Timer tmrMinute;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// tmrStartThread and tmrAddEnteredSpot are one-shot timers with 5 and 3 ms intervals that
        /// move redraws onto the form's timer tick.
        /// </summary>
        private System.Windows.Forms.Timer tmrStartThread;
        private System.Windows.Forms.CheckBox chkAutoScale;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.Label lblRigSpot;
        private System.Windows.Forms.Timer tmrAddEnteredSpot;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the fixed controls and timers and hooks their events. The map background is added
        /// last, which places it behind every other designed control. KeyPreview lets the form's
        /// key handlers see keys before the focused control, tmrMinute starts enabled at 60 s, and
        /// auto scale starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(frmBandMap));
            this.lblDXSpot = new System.Windows.Forms.Label();
            this.lblLineHorizontal = new System.Windows.Forms.Label();
            this.lblV1 = new System.Windows.Forms.Label();
            this.lblV2 = new System.Windows.Forms.Label();
            this.lblV3 = new System.Windows.Forms.Label();
            this.lblV4 = new System.Windows.Forms.Label();
            this.lblV5 = new System.Windows.Forms.Label();
            this.lblF1 = new System.Windows.Forms.Label();
            this.lblF2 = new System.Windows.Forms.Label();
            this.lblF3 = new System.Windows.Forms.Label();
            this.lblF4 = new System.Windows.Forms.Label();
            this.lblF5 = new System.Windows.Forms.Label();
            this.tmrSecond = new System.Windows.Forms.Timer(this.components);
            this.btnVerticalHorizontal = new System.Windows.Forms.Button();
            this.tmrVisible = new System.Windows.Forms.Timer(this.components);
            this.cmbBamd = new System.Windows.Forms.ComboBox();
            this.tmrMinute = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tmrStartThread = new System.Windows.Forms.Timer(this.components);
            this.chkAutoScale = new System.Windows.Forms.CheckBox();
            this.lblZoom = new System.Windows.Forms.Label();
            this.lblRigSpot = new System.Windows.Forms.Label();
            this.tmrAddEnteredSpot = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();
            //
            // lblDXSpot
            //
            this.lblDXSpot.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblDXSpot.Location = new System.Drawing.Point(12, 5);
            this.lblDXSpot.Name = "lblDXSpot";
            this.lblDXSpot.Size = new System.Drawing.Size(425, 51);
            this.lblDXSpot.TabIndex = 0;
            this.lblDXSpot.Click += new System.EventHandler(this.lblDXSpot_Click);
            this.lblDXSpot.MouseDown += new System.Windows.Forms.MouseEventHandler(
                this.lblDXSpot_MouseDown);
            this.lblDXSpot.MouseMove += new System.Windows.Forms.MouseEventHandler(
                this.lblDXSpot_MouseMove);
            this.lblDXSpot.MouseUp += new System.Windows.Forms.MouseEventHandler(
                this.lblDXSpot_MouseUp);
            //
            // lblLineHorizontal
            //
            this.lblLineHorizontal.BackColor = System.Drawing.Color.White;
            this.lblLineHorizontal.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblLineHorizontal.ForeColor = System.Drawing.Color.White;
            this.lblLineHorizontal.Location = new System.Drawing.Point(58, 9);
            this.lblLineHorizontal.Name = "lblLineHorizontal";
            this.lblLineHorizontal.Size = new System.Drawing.Size(50, 1);
            this.lblLineHorizontal.TabIndex = 2;
            this.lblLineHorizontal.MouseMove += new System.Windows.Forms.MouseEventHandler(
                this.lblLineHorizontal_MouseMove);
            //
            // lblV1
            //
            this.lblV1.BackColor = System.Drawing.Color.White;
            this.lblV1.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblV1.ForeColor = System.Drawing.Color.White;
            this.lblV1.Location = new System.Drawing.Point(100, 26);
            this.lblV1.Name = "lblV1";
            this.lblV1.Size = new System.Drawing.Size(1, 7);
            this.lblV1.TabIndex = 3;
            //
            // lblV2
            //
            this.lblV2.BackColor = System.Drawing.Color.White;
            this.lblV2.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblV2.ForeColor = System.Drawing.Color.White;
            this.lblV2.Location = new System.Drawing.Point(90, 29);
            this.lblV2.Name = "lblV2";
            this.lblV2.Size = new System.Drawing.Size(1, 7);
            this.lblV2.TabIndex = 4;
            //
            // lblV3
            //
            this.lblV3.BackColor = System.Drawing.Color.White;
            this.lblV3.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblV3.ForeColor = System.Drawing.Color.White;
            this.lblV3.Location = new System.Drawing.Point(110, 29);
            this.lblV3.Name = "lblV3";
            this.lblV3.Size = new System.Drawing.Size(1, 7);
            this.lblV3.TabIndex = 5;
            //
            // lblV4
            //
            this.lblV4.BackColor = System.Drawing.Color.White;
            this.lblV4.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblV4.ForeColor = System.Drawing.Color.White;
            this.lblV4.Location = new System.Drawing.Point(120, 29);
            this.lblV4.Name = "lblV4";
            this.lblV4.Size = new System.Drawing.Size(1, 7);
            this.lblV4.TabIndex = 6;
            //
            // lblV5
            //
            this.lblV5.BackColor = System.Drawing.Color.White;
            this.lblV5.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblV5.ForeColor = System.Drawing.Color.White;
            this.lblV5.Location = new System.Drawing.Point(130, 29);
            this.lblV5.Name = "lblV5";
            this.lblV5.Size = new System.Drawing.Size(1, 7);
            this.lblV5.TabIndex = 7;
            //
            // lblF1
            //
            this.lblF1.AutoSize = true;
            this.lblF1.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblF1.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblF1.ForeColor = System.Drawing.Color.White;
            this.lblF1.Location = new System.Drawing.Point(507, 29);
            this.lblF1.Name = "lblF1";
            this.lblF1.Size = new System.Drawing.Size(17, 18);
            this.lblF1.TabIndex = 8;
            this.lblF1.Text = "1";
            //
            // lblF2
            //
            this.lblF2.AutoSize = true;
            this.lblF2.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblF2.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblF2.ForeColor = System.Drawing.Color.White;
            this.lblF2.Location = new System.Drawing.Point(530, 29);
            this.lblF2.Name = "lblF2";
            this.lblF2.Size = new System.Drawing.Size(17, 18);
            this.lblF2.TabIndex = 9;
            this.lblF2.Text = "2";
            //
            // lblF3
            //
            this.lblF3.AutoSize = true;
            this.lblF3.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblF3.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblF3.ForeColor = System.Drawing.Color.White;
            this.lblF3.Location = new System.Drawing.Point(553, 31);
            this.lblF3.Name = "lblF3";
            this.lblF3.Size = new System.Drawing.Size(17, 18);
            this.lblF3.TabIndex = 10;
            this.lblF3.Text = "3";
            //
            // lblF4
            //
            this.lblF4.AutoSize = true;
            this.lblF4.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblF4.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblF4.ForeColor = System.Drawing.Color.White;
            this.lblF4.Location = new System.Drawing.Point(576, 29);
            this.lblF4.Name = "lblF4";
            this.lblF4.Size = new System.Drawing.Size(17, 18);
            this.lblF4.TabIndex = 11;
            this.lblF4.Text = "4";
            //
            // lblF5
            //
            this.lblF5.AutoSize = true;
            this.lblF5.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblF5.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblF5.ForeColor = System.Drawing.Color.White;
            this.lblF5.Location = new System.Drawing.Point(599, 31);
            this.lblF5.Name = "lblF5";
            this.lblF5.Size = new System.Drawing.Size(17, 18);
            this.lblF5.TabIndex = 12;
            this.lblF5.Text = "5";
            //
            // tmrSecond
            //
            this.tmrSecond.Interval = 4000;
            this.tmrSecond.Tick += new System.EventHandler(this.tmrSecond_Tick);
            //
            // btnVerticalHorizontal
            //
            this.btnVerticalHorizontal.BackColor = System.Drawing.SystemColors.Control;
            this.btnVerticalHorizontal.Font = new System.Drawing.Font("Arial", 9.75F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.btnVerticalHorizontal.Location = new System.Drawing.Point(781, 32);
            this.btnVerticalHorizontal.Name = "btnVerticalHorizontal";
            this.btnVerticalHorizontal.Size = new System.Drawing.Size(144, 24);
            this.btnVerticalHorizontal.TabIndex = 13;
            this.btnVerticalHorizontal.Text = "&Horz / Vert";
            this.btnVerticalHorizontal.UseVisualStyleBackColor = false;
            this.btnVerticalHorizontal.Click += new System.EventHandler(
                this.btnVerticalHorizontal_Click);
            //
            // tmrVisible
            //
            this.tmrVisible.Interval = 3500;
            this.tmrVisible.Tick += new System.EventHandler(this.tmrVisible_Tick);
            //
            // cmbBamd
            //
            this.cmbBamd.FormattingEnabled = true;
            this.cmbBamd.Items.AddRange(new object[] 
            { 
                "Follow Log", 
                "160", 
                "80", 
                "60", 
                "40", 
                "30", 
                "20", 
                "15", 
                "10", 
                "6", 
                "2" 
            });
            this.cmbBamd.Location = new System.Drawing.Point(1032, 32);
            this.cmbBamd.Name = "cmbBamd";
            this.cmbBamd.Size = new System.Drawing.Size(121, 26);
            this.cmbBamd.TabIndex = 14;
            this.cmbBamd.Text = "Follow Log";
            this.cmbBamd.Visible = false;
            //
            // tmrMinute
            //
            this.tmrMinute.Enabled = true;
            this.tmrMinute.Interval = 60000;
            this.tmrMinute.Tick += new System.EventHandler(this.tmrMinute_Tick);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 18);
            this.label1.TabIndex = 15;
            this.label1.Text = "Test Label";
            this.label1.Visible = false;
            //
            // tmrStartThread
            //
            this.tmrStartThread.Interval = 5;
            this.tmrStartThread.Tick += new System.EventHandler(this.tmrStartThread_Tick);
            //
            // chkAutoScale
            //
            this.chkAutoScale.AutoSize = true;
            this.chkAutoScale.Checked = true;
            this.chkAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoScale.Font = new System.Drawing.Font("Arial", 9.75F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.chkAutoScale.ForeColor = System.Drawing.Color.White;
            this.chkAutoScale.Location = new System.Drawing.Point(781, 9);
            this.chkAutoScale.Name = "chkAutoScale";
            this.chkAutoScale.Size = new System.Drawing.Size(91, 20);
            this.chkAutoScale.TabIndex = 16;
            this.chkAutoScale.Text = "Auto Scale";
            this.chkAutoScale.UseVisualStyleBackColor = true;
            this.chkAutoScale.CheckedChanged += new System.EventHandler(
                this.chkAutoScale_CheckedChanged);
            //
            // lblZoom
            //
            this.lblZoom.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblZoom.Font = new System.Drawing.Font("Arial", 11.25F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblZoom.ForeColor = System.Drawing.Color.White;
            this.lblZoom.Location = new System.Drawing.Point(969, 8);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(184, 18);
            this.lblZoom.TabIndex = 17;
            this.lblZoom.Text = "Zoom:  144.300 - 147.500";
            this.lblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblZoom.Visible = false;
            this.lblZoom.Click += new System.EventHandler(this.lblZoom_Click);
            this.lblZoom.MouseDown += new System.Windows.Forms.MouseEventHandler(
                this.lblZoom_MouseDown);
            //
            // lblRigSpot
            //
            this.lblRigSpot.BackColor = System.Drawing.Color.Red;
            this.lblRigSpot.Font = new System.Drawing.Font("Arial", 12F, 
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                ((byte)(0)));
            this.lblRigSpot.ForeColor = System.Drawing.Color.White;
            this.lblRigSpot.Location = new System.Drawing.Point(1210, 31);
            this.lblRigSpot.Margin = new System.Windows.Forms.Padding(0);
            this.lblRigSpot.Name = "lblRigSpot";
            this.lblRigSpot.Size = new System.Drawing.Size(8, 8);
            this.lblRigSpot.TabIndex = 18;
            this.lblRigSpot.Visible = false;
            this.lblRigSpot.Click += new System.EventHandler(this.lblRigSpot_Click);
            //
            // tmrAddEnteredSpot
            //
            this.tmrAddEnteredSpot.Interval = 3;
            this.tmrAddEnteredSpot.Tick += new System.EventHandler(
                this.tmrAddEnteredSpot_Tick);
            //
            // frmBandMap
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(1904, 64);
            this.Controls.Add(this.lblRigSpot);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.chkAutoScale);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbBamd);
            this.Controls.Add(this.btnVerticalHorizontal);
            this.Controls.Add(this.lblF5);
            this.Controls.Add(this.lblF4);
            this.Controls.Add(this.lblF3);
            this.Controls.Add(this.lblF2);
            this.Controls.Add(this.lblF1);
            this.Controls.Add(this.lblV5);
            this.Controls.Add(this.lblV4);
            this.Controls.Add(this.lblV3);
            this.Controls.Add(this.lblV2);
            this.Controls.Add(this.lblV1);
            this.Controls.Add(this.lblLineHorizontal);
            this.Controls.Add(this.lblDXSpot);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, 
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmBandMap";
            this.Text = "Band Map  (Ctrl E)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(
                this.frmBandMap_FormClosed);
            this.Load += new System.EventHandler(this.frmBandMap_Load);
            this.ResizeEnd += new System.EventHandler(this.frmBandMap_ResizeEnd);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBandMap_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(
                this.frmBandMap_KeyPress);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(
                this.frmBandMap_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(
                this.frmBandMap_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmBandMap_MouseUp);
            this.Resize += new System.EventHandler(this.frmBandMap_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
