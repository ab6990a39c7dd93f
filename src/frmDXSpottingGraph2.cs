/*
 * Draws a bar chart in which each bar's height is the share of the spots held in DXFiltering that
 * fall on one band (left section) or one continent (right section). The bars are plain labels that
 * are resized and moved at run time. On load the form restores its saved size and position, lays
 * out the bars between the vertical axis lines, colours them from their caption labels and draws
 * once. It then subscribes to the telnet worker, so each arrival of data arms timer1, whose tick
 * redraws the chart unless CW.processingCWBuffer is set. Hovering over a bar or its caption calls
 * BandSummary or ContSummary, which recount the same spot arrays and write a percentage breakdown
 * into lblDialogue. tmrInvisible hides that text and the option check boxes 3.5 seconds after it
 * was last restarted.
 */
using System.Windows.Forms;
using System;

namespace ZalleDor
{
    /// <summary>
    /// No state is kept besides the controls and timers, so every redraw and every summary is
    /// recomputed from the DXFiltering arrays at the moment it is requested.
    /// </summary>
    public class frmDXSpottingGraph2 : Form
    {
        /// <summary>
        /// Container that owns timer1 and tmrInvisible, so Dispose releases both timers together
        /// with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// One-pixel horizontal baseline. DrawChart sets each bar's Top so that the bar's bottom
        /// edge sits on this line's Top.
        /// </summary>
        private System.Windows.Forms.Label lblX0;

        /// <summary>
        /// Top horizontal line. The distance from its Top down to lblX0.Top is the height a bar
        /// reaches at 100 percent (262 - 13 = 249 pixels in the designer layout).
        /// </summary>
        private System.Windows.Forms.Label lblX1;

        /// <summary>
        /// Left vertical line. Its Left is where the band section starts; PositionBandLabel divides
        /// the space up to lblY1 into eleven equal slots.
        /// </summary>
        private System.Windows.Forms.Label lblY0;

        /// <summary>
        /// Middle vertical line. It ends the eleven-slot band section and starts the six-slot
        /// continent section.
        /// </summary>
        private System.Windows.Forms.Label lblY1;

        /// <summary>
        /// Caption for the 160 band. Its ForeColor becomes lblBar160's colour and its Left anchors
        /// that bar. Its width and the gap to lbl80 give the centring offsets that
        /// PositionBandLabel applies to the band columns.
        /// </summary>
        private System.Windows.Forms.Label lbl160;

        private System.Windows.Forms.Label lbl80;

        private System.Windows.Forms.Label lbl60;

        private System.Windows.Forms.Label lbl40;

        private System.Windows.Forms.Label lbl30;

        private System.Windows.Forms.Label lbl20;

        private System.Windows.Forms.Label lbl17;

        private System.Windows.Forms.Label lbl15;

        private System.Windows.Forms.Label lbl12;

        private System.Windows.Forms.Label lbl10;

        private System.Windows.Forms.Label lbl6;

        /// <summary>
        /// First continent caption. The gap between it and lblAS sets the centring offset used for
        /// all six continent captions.
        /// </summary>
        private System.Windows.Forms.Label lblAF;

        private System.Windows.Forms.Label lblAS;

        private System.Windows.Forms.Label lblEU;

        private System.Windows.Forms.Label lblNA;

        private System.Windows.Forms.Label lblOC;

        private System.Windows.Forms.Label lblSA;

        /// <summary>
        /// Right vertical line that closes the continent section.
        /// </summary>
        private System.Windows.Forms.Label lblY2;

        /// <summary>
        /// Bar for the 160 band. DrawChart rewrites its Height and Top; hovering over it or
        /// clicking it shows BandSummary for that band.
        /// </summary>
        private System.Windows.Forms.Label lblBar160;

        private System.Windows.Forms.Label lblBar80;

        private System.Windows.Forms.Label lblBar60;

        private System.Windows.Forms.Label lblBar40;

        private System.Windows.Forms.Label lblBar30;

        private System.Windows.Forms.Label lblBar20;

        private System.Windows.Forms.Label lblBar17;

        private System.Windows.Forms.Label lblBar15;

        private System.Windows.Forms.Label lblBar12;

        private System.Windows.Forms.Label lblBar10;

        private System.Windows.Forms.Label lblBar6;

        /// <summary>
        /// Continent bar. Hovering shows ContSummary for AF; unlike the band bars, the continent
        /// bars have no Click handler.
        /// </summary>
        private System.Windows.Forms.Label lblBarAF;

        private System.Windows.Forms.Label lblBarAS;

        private System.Windows.Forms.Label lblBarEU;

        private System.Windows.Forms.Label lblBarNA;

        private System.Windows.Forms.Label lblBarOC;

        private System.Windows.Forms.Label lblBarSA;

        /// <summary>
        /// 400 ms redraw timer. TCPDataHasArrived arms it and its own Tick disables it again, so it
        /// fires once per arming.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Mirrors Variables.DXSpotsSumGraphOnTop. tmrInvisible hides it and hovering over an axis
        /// line shows it again.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTopmost;

        private System.Windows.Forms.CheckBox chkDisplayOnStart;

        /// <summary>
        /// Summary text area. It starts with a hint, is hidden by tmrInvisible and is shown again
        /// by each band or continent summary.
        /// </summary>
        private System.Windows.Forms.Label lblDialogue;

        /// <summary>
        /// 3500 ms timer that hides lblDialogue and both check boxes. Callers restart its countdown
        /// by disabling it and then enabling it.
        /// </summary>
        private System.Windows.Forms.Timer tmrInvisible;

        /// <summary>
        /// Only builds the controls. Layout, the data subscription and the first drawing wait for
        /// the Load event.
        /// </summary>
        public frmDXSpottingGraph2()
        {
            this.InitializeComponent();
        }

        private void frmDXSpottingGraph2_Load(object sender, EventArgs e)
        {
            // TopMost is applied directly because assigning Checked below raises CheckedChanged
            // only when the value actually changes.
            if (Variables.DXSpotsSumGraphOnTop)
            {
                base.TopMost = true;
            }
            // Any CheckedChanged handlers raised by these two assignments only copy the same
            // values back into Variables.
            this.chkTopmost.Checked = Variables.DXSpotsSumGraphOnTop;
            this.chkDisplayOnStart.Checked = Variables.DisplayDXSpotsSumGraphOnStartUp;
            // Registers TCPDataHasArrived with the telnet worker so that later spot traffic leads
            // to redraws through timer1.
            MainWorker.telnetWorker.Subscribe(new clsTelnet.UpdateLogCallback(this.TCPDataHasArrived));
            // Size and position come from an XML file named after the form under
            // MainWorker.userPathSettings; FormClosed writes to the same path. PositionBandLabel
            // runs after these calls, so it reads the axis-line positions as they stand
            // afterwards.
            FormResize.Resize(this, 0, 0, 739, 302, true, true, MainWorker.userPathSettings + "\\" + base.Name + ".xml", false);
            FormResize.OpenFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + base.Name + ".xml", false, true, false, false, 1);
            // Colouring must happen before the first DrawChart so that the bars appear in their
            // caption colours straight away.
            this.ColorLabels();
            this.PositionBandLabel();
            // The form is shown and pending window messages are processed before the first
            // DrawChart, so the window is on screen when the bars are first sized.
            base.Visible = true;
            System.Windows.Forms.Application.DoEvents();
            this.DrawChart();
            // Starts the 3.5 s countdown after which the hint text and the two check boxes
            // disappear.
            this.tmrInvisible.Enabled = true;
        }

        /// <summary>
        /// Runs for each update from the telnet worker and ignores the text. It does not draw; it
        /// only enables timer1 through FormFunctions.SetTimerEnableSafe. Enabling an already
        /// running timer does nothing, so a burst of updates within 400 ms ends in a single redraw
        /// on the next tick.
        /// </summary>
        private void TCPDataHasArrived(string t)
        {
            FormFunctions.SetTimerEnableSafe(this, this.timer1, true);
        }

        /// <summary>
        /// Copies each caption's text colour onto its bar's background. For example, lbl20 is
        /// LimeGreen in the designer, so lblBar20 is drawn LimeGreen; recolouring a caption is
        /// enough to recolour its bar.
        /// </summary>
        private void ColorLabels()
        {
            this.lblBar6.BackColor = this.lbl6.ForeColor;
            this.lblBar10.BackColor = this.lbl10.ForeColor;
            this.lblBar12.BackColor = this.lbl12.ForeColor;
            this.lblBar15.BackColor = this.lbl15.ForeColor;
            this.lblBar17.BackColor = this.lbl17.ForeColor;
            this.lblBar20.BackColor = this.lbl20.ForeColor;
            this.lblBar30.BackColor = this.lbl30.ForeColor;
            this.lblBar40.BackColor = this.lbl40.ForeColor;
            this.lblBar60.BackColor = this.lbl60.ForeColor;
            this.lblBar80.BackColor = this.lbl80.ForeColor;
            this.lblBar160.BackColor = this.lbl160.ForeColor;
            this.lblBarAF.BackColor = this.lblAF.ForeColor;
            this.lblBarAS.BackColor = this.lblAS.ForeColor;
            this.lblBarEU.BackColor = this.lblEU.ForeColor;
            this.lblBarNA.BackColor = this.lblNA.ForeColor;
            this.lblBarOC.BackColor = this.lblOC.ForeColor;
            this.lblBarSA.BackColor = this.lblSA.ForeColor;
        }

        /// <summary>
        /// Spreads the captions evenly between the axis lines and then centres each bar under its
        /// caption. The bar offset at the end depends on the captions having been moved first.
        /// </summary>
        private void PositionBandLabel()
        {
            // The half-gap is measured from the captions' current positions before they are moved.
            // In the designer layout 67 - (26 + 41) = 0, so no extra shift is added.
            int offset = (int)((this.lbl80.Left - (this.lbl160.Left + this.lbl160.Width)) / 2);
            // Slot n starts at lblY0.Left + n * (lblY1.Left - lblY0.Left) / 11, truncated. With 11
            // and 470 the slot width is 41.727. Slot 1 (80) lands at 41 + 11 = 52, and slot 10 (6)
            // at 417 + 11 = 428.
            this.lbl160.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 0.0) + this.lblY0.Left + offset;
            this.lbl80.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 1.0) + this.lblY0.Left + offset;
            this.lbl60.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 2.0) + this.lblY0.Left + offset;
            this.lbl40.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 3.0) + this.lblY0.Left + offset;
            this.lbl30.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 4.0) + this.lblY0.Left + offset;
            this.lbl20.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 5.0) + this.lblY0.Left + offset;
            this.lbl17.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 6.0) + this.lblY0.Left + offset;
            this.lbl15.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 7.0) + this.lblY0.Left + offset;
            this.lbl12.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 8.0) + this.lblY0.Left + offset;
            this.lbl10.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 9.0) + this.lblY0.Left + offset;
            this.lbl6.Left = (int)(((double)this.lblY1.Left - (double)this.lblY0.Left) / 11.0 * 10.0) + this.lblY0.Left + offset;
            // Same half-gap rule for the continent captions, measured before they move. In the
            // designer layout 518 - (477 + 41) = 0.
            offset = (int)((this.lblAS.Left - (this.lblAF.Left + this.lblAF.Width)) / 2);
            // Six slots between lblY1 and lblY2. With 470 and 720 each slot is 41.667 wide, so AF
            // sits at 470 and AS at 41 + 470 = 511.
            this.lblAF.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 0.0) + this.lblY1.Left + offset;
            this.lblAS.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 1.0) + this.lblY1.Left + offset;
            this.lblEU.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 2.0) + this.lblY1.Left + offset;
            this.lblNA.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 3.0) + this.lblY1.Left + offset;
            this.lblOC.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 4.0) + this.lblY1.Left + offset;
            this.lblSA.Left = (int)(((double)this.lblY2.Left - (double)this.lblY1.Left) / 6.0 * 5.0) + this.lblY1.Left + offset;

            // Centres a 30-pixel bar in a 41-pixel caption. Integer division gives (41 - 30) / 2 =
            // 5, so every bar starts 5 pixels right of its caption. The one offset is used for all
            // seventeen bars, so it assumes all captions and bars share lbl160's and lblBar160's
            // widths.
            offset = (int)((this.lbl160.Width - this.lblBar160.Width) / 2);
            this.lblBar160.Left = this.lbl160.Left + offset;
            this.lblBar80.Left = this.lbl80.Left + offset;
            this.lblBar60.Left = this.lbl60.Left + offset;
            this.lblBar40.Left = this.lbl40.Left + offset;
            this.lblBar30.Left = this.lbl30.Left + offset;
            this.lblBar20.Left = this.lbl20.Left + offset;
            this.lblBar17.Left = this.lbl17.Left + offset;
            this.lblBar15.Left = this.lbl15.Left + offset;
            this.lblBar12.Left = this.lbl12.Left + offset;
            this.lblBar10.Left = this.lbl10.Left + offset;
            this.lblBar6.Left = this.lbl6.Left + offset;
            this.lblBarAF.Left = this.lblAF.Left + offset;
            this.lblBarAS.Left = this.lblAS.Left + offset;
            this.lblBarEU.Left = this.lblEU.Left + offset;
            this.lblBarNA.Left = this.lblNA.Left + offset;
            this.lblBarOC.Left = this.lblOC.Left + offset;
            this.lblBarSA.Left = this.lblSA.Left + offset;
        }

        /// <summary>
        /// Hands the start of a user-driven resize to FormResize.
        /// </summary>
        private void frmDXSpottingGraph2_ResizeBegin(object sender, EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }

        /// <summary>
        /// Passes the end of a user-driven resize to FormResize with this form's option flags.
        /// </summary>
        private void frmDXSpottingGraph2_ResizeEnd(object sender, EventArgs e)
        {
            FormResize.UserManualResizeEnd(this, true, true, false, true);
        }

        /// <summary>
        /// Saves the size and position to the same per-form XML path that Load reads from.
        /// </summary>
        private void frmDXSpottingGraph2_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + base.Name + ".xml", false);
        }

        /// <summary>
        /// Disables itself first so each arming yields one redraw. If CW.processingCWBuffer is set,
        /// that redraw is skipped entirely and nothing happens until the next data arrival arms the
        /// timer again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            if (CW.processingCWBuffer)
            {
                return;
            }
            this.DrawChart();
        }

        /// <summary>
        /// Counts every spot once by band and once by continent. Each bar's height is then set to
        /// its count's share of all spots times the plot height, and bars grow upward from the
        /// baseline.
        /// </summary>
        private void DrawChart()
        {
            try
            {
                // The counters are doubles so that the divisions below give fractions rather than
                // integer zeros.
                double count160 = 0.0;
                double count80 = 0.0;
                double count60 = 0.0;
                double count40 = 0.0;
                double count30 = 0.0;
                double count20 = 0.0;
                double count17 = 0.0;
                double count15 = 0.0;
                double count12 = 0.0;
                double count10 = 0.0;
                double count6 = 0.0;
                double countAF = 0.0;
                double countAS = 0.0;
                double countEU = 0.0;
                double countNA = 0.0;
                double countOC = 0.0;
                double countSA = 0.0;
                // Walks indices 0 through counterSpot inclusive, so counterSpot is the last used
                // index and -1 means there are no spots. Each spot adds at most one to a band
                // counter and at most one to a continent counter.
                for (int i = 0; i <= DXFiltering.counterSpot; i++)
                {
                    // Only the eleven band names tested below have bars. A spot on any other band
                    // still counts in totalSpots but raises no bar.
                    string band = BandSectionStateLookup.BandFromFrequency(DXFiltering.Frequency[i]);
                    string continent = "";
                    // An empty prefix skips the country lookup. The continent then stays "" and
                    // matches no bar, though the spot still counts in the total.
                    if (DXFiltering.Prefix[i].Length > 0)
                    {
                        int countryIndex = 0;
                        int prefixIndex = 0;
                        byte found = 0;
                        // The lookup reports through its ref arguments. Only found == 1 makes
                        // countryIndex usable for the continent table.
                        CountryList.CountryLookup(DXFiltering.Prefix[i], CountryList.countryPrefix, CountryList.countryCounter, ref countryIndex, ref prefixIndex, ref found);
                        if (found == 1)
                        {
                            continent = CountryList.countryContinent[countryIndex];
                        }
                    }
                    if (band == "160")
                    {
                        count160 += 1.0;
                    }
                    else if (band == "80")
                    {
                        count80 += 1.0;
                    }
                    else if (band == "60")
                    {
                        count60 += 1.0;
                    }
                    else if (band == "40")
                    {
                        count40 += 1.0;
                    }
                    else if (band == "30")
                    {
                        count30 += 1.0;
                    }
                    else if (band == "20")
                    {
                        count20 += 1.0;
                    }
                    else if (band == "17")
                    {
                        count17 += 1.0;
                    }
                    else if (band == "15")
                    {
                        count15 += 1.0;
                    }
                    else if (band == "12")
                    {
                        count12 += 1.0;
                    }
                    else if (band == "10")
                    {
                        count10 += 1.0;
                    }
                    else if (band == "6")
                    {
                        count6 += 1.0;
                    }
                    if (continent == "AF")
                    {
                        countAF += 1.0;
                    }
                    else if (continent == "AS")
                    {
                        countAS += 1.0;
                    }
                    else if (continent == "EU")
                    {
                        countEU += 1.0;
                    }
                    else if (continent == "NA")
                    {
                        countNA += 1.0;
                    }
                    else if (continent == "OC")
                    {
                        countOC += 1.0;
                    }
                    else if (continent == "SA")
                    {
                        countSA += 1.0;
                    }
                }
                // Plot height in pixels; 249 with the designer positions of the two horizontal
                // lines.
                double graphHeight = (double)(this.lblX0.Top - this.lblX1.Top);
                // With no spots the whole block is skipped, so the bars keep whatever sizes they
                // had before.
                if (DXFiltering.counterSpot > -1)
                {
                    // Every bar uses all spots as the denominator. For example, counterSpot 199
                    // gives 200 spots; 50 of them on 20 gives 249 * 0.25 = 62.25, truncated to 62,
                    // with Top = 262 - 62 = 200. The bars of one section therefore add up to at
                    // most the plot height, and less when spots fall outside the listed bands or
                    // continents.
                    double totalSpots = (double)(DXFiltering.counterSpot + 1);
                    this.lblBar160.Height = (int)(graphHeight * (count160 / totalSpots));
                    this.lblBar160.Top = this.lblX0.Top - this.lblBar160.Height;
                    this.lblBar80.Height = (int)(graphHeight * (count80 / totalSpots));
                    this.lblBar80.Top = this.lblX0.Top - this.lblBar80.Height;
                    this.lblBar60.Height = (int)(graphHeight * (count60 / totalSpots));
                    this.lblBar60.Top = this.lblX0.Top - this.lblBar60.Height;
                    this.lblBar40.Height = (int)(graphHeight * (count40 / totalSpots));
                    this.lblBar40.Top = this.lblX0.Top - this.lblBar40.Height;
                    this.lblBar30.Height = (int)(graphHeight * (count30 / totalSpots));
                    this.lblBar30.Top = this.lblX0.Top - this.lblBar30.Height;
                    this.lblBar20.Height = (int)(graphHeight * (count20 / totalSpots));
                    this.lblBar20.Top = this.lblX0.Top - this.lblBar20.Height;
                    this.lblBar17.Height = (int)(graphHeight * (count17 / totalSpots));
                    this.lblBar17.Top = this.lblX0.Top - this.lblBar17.Height;
                    this.lblBar15.Height = (int)(graphHeight * (count15 / totalSpots));
                    this.lblBar15.Top = this.lblX0.Top - this.lblBar15.Height;
                    this.lblBar12.Height = (int)(graphHeight * (count12 / totalSpots));
                    this.lblBar12.Top = this.lblX0.Top - this.lblBar12.Height;
                    this.lblBar10.Height = (int)(graphHeight * (count10 / totalSpots));
                    this.lblBar10.Top = this.lblX0.Top - this.lblBar10.Height;
                    this.lblBar6.Height = (int)(graphHeight * (count6 / totalSpots));
                    this.lblBar6.Top = this.lblX0.Top - this.lblBar6.Height;
                    this.lblBarAF.Height = (int)(graphHeight * (countAF / totalSpots));
                    this.lblBarAF.Top = this.lblX0.Top - this.lblBarAF.Height;
                    this.lblBarAS.Height = (int)(graphHeight * (countAS / totalSpots));
                    this.lblBarAS.Top = this.lblX0.Top - this.lblBarAS.Height;
                    this.lblBarEU.Height = (int)(graphHeight * (countEU / totalSpots));
                    this.lblBarEU.Top = this.lblX0.Top - this.lblBarEU.Height;
                    this.lblBarNA.Height = (int)(graphHeight * (countNA / totalSpots));
                    this.lblBarNA.Top = this.lblX0.Top - this.lblBarNA.Height;
                    this.lblBarOC.Height = (int)(graphHeight * (countOC / totalSpots));
                    this.lblBarOC.Top = this.lblX0.Top - this.lblBarOC.Height;
                    this.lblBarSA.Height = (int)(graphHeight * (countSA / totalSpots));
                    this.lblBarSA.Top = this.lblX0.Top - this.lblBarSA.Height;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the choice in Variables and applies it to the window at once.
        /// </summary>
        private void chkTopmost_CheckedChanged(object sender, EventArgs e)
        {
            Variables.DXSpotsSumGraphOnTop = this.chkTopmost.Checked;
            if (Variables.DXSpotsSumGraphOnTop)
            {
                base.TopMost = true;
                return;
            }
            base.TopMost = false;
        }

        /// <summary>
        /// Only stores the choice. On this form the value is read back only in Load, to set the
        /// box.
        /// </summary>
        private void chkDisplayOnStart_CheckedChanged(object sender, EventArgs e)
        {
            Variables.DisplayDXSpotsSumGraphOnStartUp = this.chkDisplayOnStart.Checked;
        }

        /// <summary>
        /// One-shot: it stops itself and then hides the summary text and both check boxes.
        /// Summaries and axis-line hovers restart it to delay this.
        /// </summary>
        private void tmrInvisible_Tick(object sender, EventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.lblDialogue.Visible = false;
            this.chkDisplayOnStart.Visible = false;
            this.chkTopmost.Visible = false;
        }

        /// <summary>
        /// Shows only the two check boxes; lblDialogue stays as it is.
        /// </summary>
        private void MakeVisible()
        {
            this.chkDisplayOnStart.Visible = true;
            this.chkTopmost.Visible = true;
        }

        /// <summary>
        /// Moving over the empty background blanks the summary text at once but leaves lblDialogue
        /// visible.
        /// </summary>
        private void frmDXSpottingGraph2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.lblDialogue.Text = "";
        }

        /// <summary>
        /// Recounts all spots for one continent. The header gives that continent's share of all
        /// spots; each band entry gives the band's share of that continent's spots, listed only
        /// when nonzero, in order from 160 to 6. For example, with 200 spots, 40 from EU and 10 of
        /// those on 20, the header shows 20 % and the entry reads "20 = 25 %".
        /// </summary>
        private void ContSummary(string cont)
        {
            try
            {
                double count160 = 0.0;
                double count80 = 0.0;
                double count60 = 0.0;
                double count40 = 0.0;
                double count30 = 0.0;
                double count20 = 0.0;
                double count17 = 0.0;
                double count15 = 0.0;
                double count12 = 0.0;
                double count10 = 0.0;
                double count6 = 0.0;
                double contTotal = 0.0;
                for (int i = 0; i <= DXFiltering.counterSpot; i++)
                {
                    // Unlike DrawChart and BandSummary, this loop calls the lookup even when the
                    // prefix is empty; only a found country whose continent equals cont is
                    // counted.
                    int countryIndex = 0;
                    int prefixIndex = 0;
                    byte found = 0;
                    CountryList.CountryLookup(DXFiltering.Prefix[i], CountryList.countryPrefix, CountryList.countryCounter, ref countryIndex, ref prefixIndex, ref found);
                    if (found == 1 && CountryList.countryContinent[countryIndex] == cont)
                    {
                        contTotal += 1.0;
                        string band = BandSectionStateLookup.BandFromFrequency(DXFiltering.Frequency[i]);
                        if (band == "160")
                        {
                            count160 += 1.0;
                        }
                        else if (band == "80")
                        {
                            count80 += 1.0;
                        }
                        else if (band == "60")
                        {
                            count60 += 1.0;
                        }
                        else if (band == "40")
                        {
                            count40 += 1.0;
                        }
                        else if (band == "30")
                        {
                            count30 += 1.0;
                        }
                        else if (band == "20")
                        {
                            count20 += 1.0;
                        }
                        else if (band == "17")
                        {
                            count17 += 1.0;
                        }
                        else if (band == "15")
                        {
                            count15 += 1.0;
                        }
                        else if (band == "12")
                        {
                            count12 += 1.0;
                        }
                        else if (band == "10")
                        {
                            count10 += 1.0;
                        }
                        else if (band == "6")
                        {
                            count6 += 1.0;
                        }
                    }
                }
                // The countdown is stopped while the text is rebuilt and restarted after it is
                // shown, so the summary stays for a full 3.5 s after the last hover.
                this.tmrInvisible.Enabled = false;
                if (contTotal > 0.0)
                {
                    // The "p0" format multiplies by 100 and rounds to a whole percent, with the
                    // sign placement set by the current culture.
                    string summary = string.Concat(new string[]
                    {
                        "Continent:  ",
                        cont,
                        "   ",
                        (contTotal / (double)(DXFiltering.counterSpot + 1)).ToString("p0"),
                        " of spots.\r\n"
                    });
                    // Taken before any band entries are appended, so it measures only the header
                    // line and its CR LF.
                    int headerLength = summary.Length;
                    if (count160 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "160 = ",
                            (count160 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count80 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "80 = ",
                            (count80 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count60 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "60 = ",
                            (count60 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count40 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "40 = ",
                            (count40 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count30 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "30 = ",
                            (count30 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count20 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "20 = ",
                            (count20 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count17 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "17 = ",
                            (count17 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count15 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "15 = ",
                            (count15 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count12 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "12 = ",
                            (count12 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count10 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "10 = ",
                            (count10 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (count6 > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "6 = ",
                            (count6 / contTotal).ToString("p0"),
                            "  "
                        });
                    }
                    // The finished text, with each entry ending in two spaces, passes through
                    // StringFunctions.AddCarriageReturns with width 40, the "%" marker and the
                    // header length before it is displayed.
                    summary = StringFunctions.AddCarriageReturns(summary, 40, "%", headerLength);
                    this.lblDialogue.Text = summary;
                }
                else
                {
                    // Shown when no spot maps to this continent, including when there are no spots
                    // at all.
                    this.lblDialogue.Text = "Continent = " + cont + ": None.";
                }
                this.lblDialogue.Visible = true;
                this.tmrInvisible.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recounts all spots on one band, split by continent. Only spots on the band with a
        /// nonempty prefix and a found country count toward bandTotal. For example, with 200 spots,
        /// 60 such spots on 20 and 30 of them NA, the header shows 30 % and the entry reads "NA =
        /// 50 %".
        /// </summary>
        private void BandSummary(string Band)
        {
            try
            {
                double countAF = 0.0;
                double countAS = 0.0;
                double countEU = 0.0;
                double countNA = 0.0;
                double countOC = 0.0;
                double countSA = 0.0;
                double bandTotal = 0.0;
                for (int i = 0; i <= DXFiltering.counterSpot; i++)
                {
                    string spotBand = BandSectionStateLookup.BandFromFrequency(DXFiltering.Frequency[i]);
                    string continent = "";
                    // The continent stays "" for spots on other bands, so those spots fall through
                    // every continent test below.
                    if (spotBand == Band && DXFiltering.Prefix[i].Length > 0)
                    {
                        int countryIndex = 0;
                        int prefixIndex = 0;
                        byte found = 0;
                        CountryList.CountryLookup(DXFiltering.Prefix[i], CountryList.countryPrefix, CountryList.countryCounter, ref countryIndex, ref prefixIndex, ref found);
                        if (found == 1)
                        {
                            continent = CountryList.countryContinent[countryIndex];
                            // bandTotal also counts found countries whose continent is none of the
                            // six, so the continent entries can add up to less than 100 %.
                            bandTotal += 1.0;
                        }
                    }
                    if (continent == "AF")
                    {
                        countAF += 1.0;
                    }
                    else if (continent == "AS")
                    {
                        countAS += 1.0;
                    }
                    else if (continent == "EU")
                    {
                        countEU += 1.0;
                    }
                    else if (continent == "NA")
                    {
                        countNA += 1.0;
                    }
                    else if (continent == "OC")
                    {
                        countOC += 1.0;
                    }
                    else if (continent == "SA")
                    {
                        countSA += 1.0;
                    }
                }
                this.tmrInvisible.Enabled = false;
                if (bandTotal > 0.0)
                {
                    // The header share uses the sum of the six continent counts rather than
                    // bandTotal, divided by the number of all spots.
                    string summary = string.Concat(new string[]
                    {
                        "Band:  ",
                        Band,
                        " Meters    ",
                        ((countAF + countAS + countEU + countNA + countOC + countSA) / (double)(DXFiltering.counterSpot + 1)).ToString("p0"),
                        " of spots.\r\n"
                    });
                    // Measures only the header line and its CR LF, before any continent entries
                    // are added.
                    int headerLength = summary.Length;
                    if (countAF > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "AF = ",
                            (countAF / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (countAS > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "AS = ",
                            (countAS / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (countEU > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "EU = ",
                            (countEU / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (countNA > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "NA = ",
                            (countNA / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (countOC > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "OC = ",
                            (countOC / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    if (countSA > 0.0)
                    {
                        summary = string.Concat(new string[]
                        {
                            summary,
                            "SA = ",
                            (countSA / bandTotal).ToString("p0"),
                            "  "
                        });
                    }
                    summary = StringFunctions.AddCarriageReturns(summary, 40, "%", headerLength);
                    this.lblDialogue.Text = summary;
                }
                else
                {
                    // Shown when no spot on the band has a found country, including when there are
                    // no spots at all.
                    this.lblDialogue.Text = "Band = " + Band + ": None.";
                }
                this.lblDialogue.Visible = true;
                this.tmrInvisible.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A click on a band bar shows the same summary as hovering over it.
        /// </summary>
        private void lblBar160_Click(object sender, EventArgs e)
        {
            this.BandSummary("160");
        }

        private void lblBar80_Click(object sender, EventArgs e)
        {
            this.BandSummary("80");
        }

        private void lblBar60_Click(object sender, EventArgs e)
        {
            this.BandSummary("60");
        }

        private void lblBar40_Click(object sender, EventArgs e)
        {
            this.BandSummary("40");
        }

        private void lblBar30_Click(object sender, EventArgs e)
        {
            this.BandSummary("30");
        }

        private void lblBar20_Click(object sender, EventArgs e)
        {
            this.BandSummary("20");
        }

        private void lblBar17_Click(object sender, EventArgs e)
        {
            this.BandSummary("17");
        }

        private void lblBar15_Click(object sender, EventArgs e)
        {
            this.BandSummary("15");
        }

        private void lblBar12_Click(object sender, EventArgs e)
        {
            this.BandSummary("12");
        }

        private void lblBar10_Click(object sender, EventArgs e)
        {
            this.BandSummary("10");
        }

        private void lblBar6_Click(object sender, EventArgs e)
        {
            this.BandSummary("6");
        }

        /// <summary>
        /// Hovering over a band bar or its caption shows that band's summary. Each mouse-move event
        /// recounts every spot, so the text follows the latest data while the pointer moves.
        /// </summary>
        private void lblBar160_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("160");
        }

        private void lbl160_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("160");
        }

        private void lblBar80_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("80");
        }

        private void lbl80_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("80");
        }

        private void lblBar60_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("60");
        }

        private void lbl60_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("60");
        }

        private void lblBar40_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("40");
        }

        private void lbl40_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("40");
        }

        private void lblBar30_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("30");
        }

        private void lbl30_Move(object sender, EventArgs e)
        {
        }

        private void lblBar20_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("20");
        }

        private void lbl20_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("20");
        }

        private void lblBar17_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("17");
        }

        private void lbl17_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("17");
        }

        private void lblBar15_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("15");
        }

        private void lbl15_Move(object sender, EventArgs e)
        {
        }

        private void lblBar12_Move(object sender, EventArgs e)
        {
        }

        private void lbl12_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("12");
        }

        private void lblBar10_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("10");
        }

        private void lbl10_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("10");
        }

        private void lblBar6_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("6");
        }

        private void lbl6_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("6");
        }

        private void lbl15_Click(object sender, EventArgs e)
        {
        }

        private void lbl15_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("15");
        }

        private void lblBar12_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("12");
        }

        private void lbl30_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BandSummary("30");
        }

        /// <summary>
        /// Hovering over a continent bar or its caption shows that continent's summary, recounted
        /// on every mouse-move event.
        /// </summary>
        private void lblBarAF_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("AF");
        }

        private void lblAF_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("AF");
        }

        private void lblBarAS_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("AS");
        }

        private void lblAS_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("AS");
        }

        private void lblBarEU_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("EU");
        }

        private void lblEU_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("EU");
        }

        private void lblBarNA_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("NA");
        }

        private void lblNA_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("NA");
        }

        private void lblBarOC_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("OC");
        }

        private void lblOC_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("OC");
        }

        private void lblBarSA_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("SA");
        }

        private void lblSA_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ContSummary("SA");
        }

        /// <summary>
        /// Hovering over an axis line brings back the two check boxes and restarts the 3.5 s
        /// countdown; lblDialogue is not shown here.
        /// </summary>
        private void lblY0_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.MakeVisible();
            this.tmrInvisible.Enabled = true;
        }

        private void lblX1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.MakeVisible();
            this.tmrInvisible.Enabled = true;
        }

        private void lblY2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.MakeVisible();
            this.tmrInvisible.Enabled = true;
        }

        private void lblX0_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.MakeVisible();
            this.tmrInvisible.Enabled = true;
        }

        private void lblY1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.tmrInvisible.Enabled = false;
            this.MakeVisible();
            this.tmrInvisible.Enabled = true;
        }

        /// <summary>
        /// Disposing components also stops and releases both timers, which it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout at a fixed 739 by 302 client size with no auto-scaling. The axes are
        /// one-pixel white labels: the baseline at y 262, the top at y 13, and vertical lines at x
        /// 11, 470 and 720. The designer positions of the captions and bars are starting values
        /// only; PositionBandLabel and DrawChart overwrite them. It wires each bar and caption to
        /// its hover handler and sets the timers to 400 ms and 3500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmDXSpottingGraph2));
            this.lblX0 = new System.Windows.Forms.Label();
            this.lblX1 = new System.Windows.Forms.Label();
            this.lblY0 = new System.Windows.Forms.Label();
            this.lblY1 = new System.Windows.Forms.Label();
            this.lbl160 = new System.Windows.Forms.Label();
            this.lbl80 = new System.Windows.Forms.Label();
            this.lbl60 = new System.Windows.Forms.Label();
            this.lbl40 = new System.Windows.Forms.Label();
            this.lbl30 = new System.Windows.Forms.Label();
            this.lbl20 = new System.Windows.Forms.Label();
            this.lbl17 = new System.Windows.Forms.Label();
            this.lbl15 = new System.Windows.Forms.Label();
            this.lbl12 = new System.Windows.Forms.Label();
            this.lbl10 = new System.Windows.Forms.Label();
            this.lbl6 = new System.Windows.Forms.Label();
            this.lblAF = new System.Windows.Forms.Label();
            this.lblAS = new System.Windows.Forms.Label();
            this.lblEU = new System.Windows.Forms.Label();
            this.lblNA = new System.Windows.Forms.Label();
            this.lblOC = new System.Windows.Forms.Label();
            this.lblSA = new System.Windows.Forms.Label();
            this.lblY2 = new System.Windows.Forms.Label();
            this.lblBar160 = new System.Windows.Forms.Label();
            this.lblBar80 = new System.Windows.Forms.Label();
            this.lblBar60 = new System.Windows.Forms.Label();
            this.lblBar40 = new System.Windows.Forms.Label();
            this.lblBar30 = new System.Windows.Forms.Label();
            this.lblBar20 = new System.Windows.Forms.Label();
            this.lblBar17 = new System.Windows.Forms.Label();
            this.lblBar15 = new System.Windows.Forms.Label();
            this.lblBar12 = new System.Windows.Forms.Label();
            this.lblBar10 = new System.Windows.Forms.Label();
            this.lblBar6 = new System.Windows.Forms.Label();
            this.lblBarAF = new System.Windows.Forms.Label();
            this.lblBarAS = new System.Windows.Forms.Label();
            this.lblBarEU = new System.Windows.Forms.Label();
            this.lblBarNA = new System.Windows.Forms.Label();
            this.lblBarOC = new System.Windows.Forms.Label();
            this.lblBarSA = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.chkTopmost = new System.Windows.Forms.CheckBox();
            this.chkDisplayOnStart = new System.Windows.Forms.CheckBox();
            this.lblDialogue = new System.Windows.Forms.Label();
            this.tmrInvisible = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.lblX0.BackColor = System.Drawing.Color.White;
            this.lblX0.ForeColor = System.Drawing.Color.White;
            this.lblX0.Location = new System.Drawing.Point(11, 262);
            this.lblX0.Name = "lblX0";
            this.lblX0.Size = new System.Drawing.Size(711, 1);
            this.lblX0.TabIndex = 0;
            this.lblX0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblX0_MouseMove);
            this.lblX1.BackColor = System.Drawing.Color.White;
            this.lblX1.ForeColor = System.Drawing.Color.White;
            this.lblX1.Location = new System.Drawing.Point(11, 13);
            this.lblX1.Name = "lblX1";
            this.lblX1.Size = new System.Drawing.Size(711, 1);
            this.lblX1.TabIndex = 1;
            this.lblX1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblX1_MouseMove);
            this.lblY0.BackColor = System.Drawing.Color.White;
            this.lblY0.ForeColor = System.Drawing.Color.White;
            this.lblY0.Location = new System.Drawing.Point(11, 13);
            this.lblY0.Name = "lblY0";
            this.lblY0.Size = new System.Drawing.Size(1, 250);
            this.lblY0.TabIndex = 2;
            this.lblY0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblY0_MouseMove);
            this.lblY1.BackColor = System.Drawing.Color.White;
            this.lblY1.ForeColor = System.Drawing.Color.White;
            this.lblY1.Location = new System.Drawing.Point(470, 14);
            this.lblY1.Name = "lblY1";
            this.lblY1.Size = new System.Drawing.Size(1, 249);
            this.lblY1.TabIndex = 3;
            this.lblY1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblY1_MouseMove);
            this.lbl160.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl160.ForeColor = System.Drawing.Color.White;
            this.lbl160.Location = new System.Drawing.Point(26, 273);
            this.lbl160.Name = "lbl160";
            this.lbl160.Size = new System.Drawing.Size(41, 25);
            this.lbl160.TabIndex = 4;
            this.lbl160.Text = "160";
            this.lbl160.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl160.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl160_MouseMove);
            this.lbl80.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl80.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl80.Location = new System.Drawing.Point(67, 273);
            this.lbl80.Name = "lbl80";
            this.lbl80.Size = new System.Drawing.Size(41, 25);
            this.lbl80.TabIndex = 5;
            this.lbl80.Text = "80";
            this.lbl80.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl80.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl80_MouseMove);
            this.lbl60.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl60.ForeColor = System.Drawing.Color.LightGray;
            this.lbl60.Location = new System.Drawing.Point(108, 273);
            this.lbl60.Name = "lbl60";
            this.lbl60.Size = new System.Drawing.Size(41, 25);
            this.lbl60.TabIndex = 6;
            this.lbl60.Text = "60";
            this.lbl60.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl60.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl60_MouseMove);
            this.lbl40.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl40.ForeColor = System.Drawing.Color.Red;
            this.lbl40.Location = new System.Drawing.Point(149, 273);
            this.lbl40.Name = "lbl40";
            this.lbl40.Size = new System.Drawing.Size(41, 25);
            this.lbl40.TabIndex = 7;
            this.lbl40.Text = "40";
            this.lbl40.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl40.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl40_MouseMove);
            this.lbl30.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl30.ForeColor = System.Drawing.Color.LightGray;
            this.lbl30.Location = new System.Drawing.Point(190, 273);
            this.lbl30.Name = "lbl30";
            this.lbl30.Size = new System.Drawing.Size(41, 25);
            this.lbl30.TabIndex = 8;
            this.lbl30.Text = "30";
            this.lbl30.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl30.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl30_MouseMove);
            this.lbl30.Move += new System.EventHandler(this.lbl30_Move);
            this.lbl20.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl20.ForeColor = System.Drawing.Color.LimeGreen;
            this.lbl20.Location = new System.Drawing.Point(231, 273);
            this.lbl20.Name = "lbl20";
            this.lbl20.Size = new System.Drawing.Size(41, 25);
            this.lbl20.TabIndex = 9;
            this.lbl20.Text = "20";
            this.lbl20.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl20.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl20_MouseMove);
            this.lbl17.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl17.ForeColor = System.Drawing.Color.LightGray;
            this.lbl17.Location = new System.Drawing.Point(272, 273);
            this.lbl17.Name = "lbl17";
            this.lbl17.Size = new System.Drawing.Size(41, 25);
            this.lbl17.TabIndex = 10;
            this.lbl17.Text = "17";
            this.lbl17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl17.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl17_MouseMove);
            this.lbl15.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl15.ForeColor = System.Drawing.Color.PaleTurquoise;
            this.lbl15.Location = new System.Drawing.Point(313, 273);
            this.lbl15.Name = "lbl15";
            this.lbl15.Size = new System.Drawing.Size(41, 25);
            this.lbl15.TabIndex = 11;
            this.lbl15.Text = "15";
            this.lbl15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl15.Click += new System.EventHandler(this.lbl15_Click);
            this.lbl15.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl15_MouseMove);
            this.lbl15.Move += new System.EventHandler(this.lbl15_Move);
            this.lbl12.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl12.ForeColor = System.Drawing.Color.LightGray;
            this.lbl12.Location = new System.Drawing.Point(354, 273);
            this.lbl12.Name = "lbl12";
            this.lbl12.Size = new System.Drawing.Size(41, 25);
            this.lbl12.TabIndex = 12;
            this.lbl12.Text = "12";
            this.lbl12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl12_MouseMove);
            this.lbl10.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl10.ForeColor = System.Drawing.Color.Salmon;
            this.lbl10.Location = new System.Drawing.Point(395, 273);
            this.lbl10.Name = "lbl10";
            this.lbl10.Size = new System.Drawing.Size(41, 25);
            this.lbl10.TabIndex = 13;
            this.lbl10.Text = "10";
            this.lbl10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl10_MouseMove);
            this.lbl6.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lbl6.ForeColor = System.Drawing.Color.Cyan;
            this.lbl6.Location = new System.Drawing.Point(436, 273);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(41, 25);
            this.lbl6.TabIndex = 14;
            this.lbl6.Text = "6";
            this.lbl6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl6_MouseMove);
            this.lblAF.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblAF.ForeColor = System.Drawing.Color.White;
            this.lblAF.Location = new System.Drawing.Point(477, 273);
            this.lblAF.Name = "lblAF";
            this.lblAF.Size = new System.Drawing.Size(41, 25);
            this.lblAF.TabIndex = 15;
            this.lblAF.Text = "AF";
            this.lblAF.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAF.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblAF_MouseMove);
            this.lblAS.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblAS.ForeColor = System.Drawing.Color.Salmon;
            this.lblAS.Location = new System.Drawing.Point(518, 273);
            this.lblAS.Name = "lblAS";
            this.lblAS.Size = new System.Drawing.Size(41, 25);
            this.lblAS.TabIndex = 16;
            this.lblAS.Text = "AS";
            this.lblAS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAS.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblAS_MouseMove);
            this.lblEU.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblEU.ForeColor = System.Drawing.Color.LimeGreen;
            this.lblEU.Location = new System.Drawing.Point(559, 273);
            this.lblEU.Name = "lblEU";
            this.lblEU.Size = new System.Drawing.Size(41, 25);
            this.lblEU.TabIndex = 17;
            this.lblEU.Text = "EU";
            this.lblEU.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblEU.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblEU_MouseMove);
            this.lblNA.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNA.ForeColor = System.Drawing.Color.Red;
            this.lblNA.Location = new System.Drawing.Point(600, 273);
            this.lblNA.Name = "lblNA";
            this.lblNA.Size = new System.Drawing.Size(41, 25);
            this.lblNA.TabIndex = 18;
            this.lblNA.Text = "NA";
            this.lblNA.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblNA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblNA_MouseMove);
            this.lblOC.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblOC.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblOC.Location = new System.Drawing.Point(641, 273);
            this.lblOC.Name = "lblOC";
            this.lblOC.Size = new System.Drawing.Size(41, 25);
            this.lblOC.TabIndex = 19;
            this.lblOC.Text = "OC";
            this.lblOC.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblOC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblOC_MouseMove);
            this.lblSA.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblSA.ForeColor = System.Drawing.Color.Gold;
            this.lblSA.Location = new System.Drawing.Point(682, 273);
            this.lblSA.Name = "lblSA";
            this.lblSA.Size = new System.Drawing.Size(41, 25);
            this.lblSA.TabIndex = 20;
            this.lblSA.Text = "SA";
            this.lblSA.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSA_MouseMove);
            this.lblY2.BackColor = System.Drawing.Color.White;
            this.lblY2.ForeColor = System.Drawing.Color.White;
            this.lblY2.Location = new System.Drawing.Point(720, 13);
            this.lblY2.Name = "lblY2";
            this.lblY2.Size = new System.Drawing.Size(1, 250);
            this.lblY2.TabIndex = 21;
            this.lblY2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblY2_MouseMove);
            this.lblBar160.BackColor = System.Drawing.Color.White;
            this.lblBar160.ForeColor = System.Drawing.Color.White;
            this.lblBar160.Location = new System.Drawing.Point(31, 190);
            this.lblBar160.Name = "lblBar160";
            this.lblBar160.Size = new System.Drawing.Size(30, 72);
            this.lblBar160.TabIndex = 22;
            this.lblBar160.Click += new System.EventHandler(this.lblBar160_Click);
            this.lblBar160.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar160_MouseMove);
            this.lblBar80.BackColor = System.Drawing.Color.White;
            this.lblBar80.ForeColor = System.Drawing.Color.White;
            this.lblBar80.Location = new System.Drawing.Point(72, 190);
            this.lblBar80.Name = "lblBar80";
            this.lblBar80.Size = new System.Drawing.Size(30, 72);
            this.lblBar80.TabIndex = 23;
            this.lblBar80.Click += new System.EventHandler(this.lblBar80_Click);
            this.lblBar80.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar80_MouseMove);
            this.lblBar60.BackColor = System.Drawing.Color.White;
            this.lblBar60.ForeColor = System.Drawing.Color.LightGray;
            this.lblBar60.Location = new System.Drawing.Point(113, 190);
            this.lblBar60.Name = "lblBar60";
            this.lblBar60.Size = new System.Drawing.Size(30, 72);
            this.lblBar60.TabIndex = 24;
            this.lblBar60.Click += new System.EventHandler(this.lblBar60_Click);
            this.lblBar60.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar60_MouseMove);
            this.lblBar40.BackColor = System.Drawing.Color.White;
            this.lblBar40.ForeColor = System.Drawing.Color.White;
            this.lblBar40.Location = new System.Drawing.Point(154, 190);
            this.lblBar40.Name = "lblBar40";
            this.lblBar40.Size = new System.Drawing.Size(30, 72);
            this.lblBar40.TabIndex = 25;
            this.lblBar40.Click += new System.EventHandler(this.lblBar40_Click);
            this.lblBar40.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar40_MouseMove);
            this.lblBar30.BackColor = System.Drawing.Color.White;
            this.lblBar30.ForeColor = System.Drawing.Color.White;
            this.lblBar30.Location = new System.Drawing.Point(195, 190);
            this.lblBar30.Name = "lblBar30";
            this.lblBar30.Size = new System.Drawing.Size(30, 72);
            this.lblBar30.TabIndex = 26;
            this.lblBar30.Click += new System.EventHandler(this.lblBar30_Click);
            this.lblBar30.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar30_MouseMove);
            this.lblBar20.BackColor = System.Drawing.Color.White;
            this.lblBar20.ForeColor = System.Drawing.Color.White;
            this.lblBar20.Location = new System.Drawing.Point(236, 190);
            this.lblBar20.Name = "lblBar20";
            this.lblBar20.Size = new System.Drawing.Size(30, 72);
            this.lblBar20.TabIndex = 27;
            this.lblBar20.Click += new System.EventHandler(this.lblBar20_Click);
            this.lblBar20.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar20_MouseMove);
            this.lblBar17.BackColor = System.Drawing.Color.White;
            this.lblBar17.ForeColor = System.Drawing.Color.White;
            this.lblBar17.Location = new System.Drawing.Point(277, 190);
            this.lblBar17.Name = "lblBar17";
            this.lblBar17.Size = new System.Drawing.Size(30, 72);
            this.lblBar17.TabIndex = 28;
            this.lblBar17.Click += new System.EventHandler(this.lblBar17_Click);
            this.lblBar17.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar17_MouseMove);
            this.lblBar15.BackColor = System.Drawing.Color.White;
            this.lblBar15.ForeColor = System.Drawing.Color.White;
            this.lblBar15.Location = new System.Drawing.Point(318, 190);
            this.lblBar15.Name = "lblBar15";
            this.lblBar15.Size = new System.Drawing.Size(30, 72);
            this.lblBar15.TabIndex = 29;
            this.lblBar15.Click += new System.EventHandler(this.lblBar15_Click);
            this.lblBar15.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar15_MouseMove);
            this.lblBar12.BackColor = System.Drawing.Color.White;
            this.lblBar12.ForeColor = System.Drawing.Color.White;
            this.lblBar12.Location = new System.Drawing.Point(359, 190);
            this.lblBar12.Name = "lblBar12";
            this.lblBar12.Size = new System.Drawing.Size(30, 72);
            this.lblBar12.TabIndex = 30;
            this.lblBar12.Click += new System.EventHandler(this.lblBar12_Click);
            this.lblBar12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar12_MouseMove);
            this.lblBar12.Move += new System.EventHandler(this.lblBar12_Move);
            this.lblBar10.BackColor = System.Drawing.Color.White;
            this.lblBar10.ForeColor = System.Drawing.Color.White;
            this.lblBar10.Location = new System.Drawing.Point(395, 190);
            this.lblBar10.Name = "lblBar10";
            this.lblBar10.Size = new System.Drawing.Size(30, 72);
            this.lblBar10.TabIndex = 31;
            this.lblBar10.Click += new System.EventHandler(this.lblBar10_Click);
            this.lblBar10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar10_MouseMove);
            this.lblBar6.BackColor = System.Drawing.Color.White;
            this.lblBar6.ForeColor = System.Drawing.Color.White;
            this.lblBar6.Location = new System.Drawing.Point(434, 190);
            this.lblBar6.Name = "lblBar6";
            this.lblBar6.Size = new System.Drawing.Size(30, 72);
            this.lblBar6.TabIndex = 32;
            this.lblBar6.Click += new System.EventHandler(this.lblBar6_Click);
            this.lblBar6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBar6_MouseMove);
            this.lblBarAF.BackColor = System.Drawing.Color.White;
            this.lblBarAF.ForeColor = System.Drawing.Color.White;
            this.lblBarAF.Location = new System.Drawing.Point(477, 190);
            this.lblBarAF.Name = "lblBarAF";
            this.lblBarAF.Size = new System.Drawing.Size(30, 72);
            this.lblBarAF.TabIndex = 33;
            this.lblBarAF.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarAF_MouseMove);
            this.lblBarAS.BackColor = System.Drawing.Color.White;
            this.lblBarAS.ForeColor = System.Drawing.Color.White;
            this.lblBarAS.Location = new System.Drawing.Point(518, 190);
            this.lblBarAS.Name = "lblBarAS";
            this.lblBarAS.Size = new System.Drawing.Size(30, 72);
            this.lblBarAS.TabIndex = 34;
            this.lblBarAS.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarAS_MouseMove);
            this.lblBarEU.BackColor = System.Drawing.Color.White;
            this.lblBarEU.ForeColor = System.Drawing.Color.White;
            this.lblBarEU.Location = new System.Drawing.Point(559, 190);
            this.lblBarEU.Name = "lblBarEU";
            this.lblBarEU.Size = new System.Drawing.Size(30, 72);
            this.lblBarEU.TabIndex = 35;
            this.lblBarEU.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarEU_MouseMove);
            this.lblBarNA.BackColor = System.Drawing.Color.White;
            this.lblBarNA.ForeColor = System.Drawing.Color.White;
            this.lblBarNA.Location = new System.Drawing.Point(600, 190);
            this.lblBarNA.Name = "lblBarNA";
            this.lblBarNA.Size = new System.Drawing.Size(30, 72);
            this.lblBarNA.TabIndex = 36;
            this.lblBarNA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarNA_MouseMove);
            this.lblBarOC.BackColor = System.Drawing.Color.White;
            this.lblBarOC.ForeColor = System.Drawing.Color.White;
            this.lblBarOC.Location = new System.Drawing.Point(641, 190);
            this.lblBarOC.Name = "lblBarOC";
            this.lblBarOC.Size = new System.Drawing.Size(30, 72);
            this.lblBarOC.TabIndex = 37;
            this.lblBarOC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarOC_MouseMove);
            this.lblBarSA.BackColor = System.Drawing.Color.White;
            this.lblBarSA.ForeColor = System.Drawing.Color.White;
            this.lblBarSA.Location = new System.Drawing.Point(684, 190);
            this.lblBarSA.Name = "lblBarSA";
            this.lblBarSA.Size = new System.Drawing.Size(30, 72);
            this.lblBarSA.TabIndex = 38;
            this.lblBarSA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBarSA_MouseMove);
            this.timer1.Interval = 400;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.chkTopmost.AutoSize = true;
            this.chkTopmost.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkTopmost.ForeColor = System.Drawing.Color.White;
            this.chkTopmost.Location = new System.Drawing.Point(477, 15);
            this.chkTopmost.Name = "chkTopmost";
            this.chkTopmost.Size = new System.Drawing.Size(97, 20);
            this.chkTopmost.TabIndex = 39;
            this.chkTopmost.Text = "Keep on top";
            this.chkTopmost.UseVisualStyleBackColor = true;
            this.chkTopmost.CheckedChanged += new System.EventHandler(this.chkTopmost_CheckedChanged);
            this.chkDisplayOnStart.AutoSize = true;
            this.chkDisplayOnStart.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkDisplayOnStart.ForeColor = System.Drawing.Color.White;
            this.chkDisplayOnStart.Location = new System.Drawing.Point(477, 41);
            this.chkDisplayOnStart.Name = "chkDisplayOnStart";
            this.chkDisplayOnStart.Size = new System.Drawing.Size(132, 20);
            this.chkDisplayOnStart.TabIndex = 40;
            this.chkDisplayOnStart.Text = "Display on startup";
            this.chkDisplayOnStart.UseVisualStyleBackColor = true;
            this.chkDisplayOnStart.CheckedChanged += new System.EventHandler(this.chkDisplayOnStart_CheckedChanged);
            this.lblDialogue.AutoSize = true;
            this.lblDialogue.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDialogue.ForeColor = System.Drawing.Color.White;
            this.lblDialogue.Location = new System.Drawing.Point(18, 21);
            this.lblDialogue.Name = "lblDialogue";
            this.lblDialogue.Size = new System.Drawing.Size(319, 16);
            this.lblDialogue.TabIndex = 41;
            this.lblDialogue.Text = "Mouse over graph bar for more band / continent detail.";
            this.tmrInvisible.Interval = 3500;
            this.tmrInvisible.Tick += new System.EventHandler(this.tmrInvisible_Tick);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            base.ClientSize = new System.Drawing.Size(739, 302);
            base.Controls.Add(this.lblDialogue);
            base.Controls.Add(this.chkDisplayOnStart);
            base.Controls.Add(this.chkTopmost);
            base.Controls.Add(this.lblBarSA);
            base.Controls.Add(this.lblBarOC);
            base.Controls.Add(this.lblBarNA);
            base.Controls.Add(this.lblBarEU);
            base.Controls.Add(this.lblBarAS);
            base.Controls.Add(this.lblBarAF);
            base.Controls.Add(this.lblBar6);
            base.Controls.Add(this.lblBar10);
            base.Controls.Add(this.lblBar12);
            base.Controls.Add(this.lblBar15);
            base.Controls.Add(this.lblBar17);
            base.Controls.Add(this.lblBar20);
            base.Controls.Add(this.lblBar30);
            base.Controls.Add(this.lblBar40);
            base.Controls.Add(this.lblBar60);
            base.Controls.Add(this.lblBar80);
            base.Controls.Add(this.lblBar160);
            base.Controls.Add(this.lblY2);
            base.Controls.Add(this.lblSA);
            base.Controls.Add(this.lblOC);
            base.Controls.Add(this.lblNA);
            base.Controls.Add(this.lblEU);
            base.Controls.Add(this.lblAS);
            base.Controls.Add(this.lblAF);
            base.Controls.Add(this.lbl6);
            base.Controls.Add(this.lbl10);
            base.Controls.Add(this.lbl12);
            base.Controls.Add(this.lbl15);
            base.Controls.Add(this.lbl17);
            base.Controls.Add(this.lbl20);
            base.Controls.Add(this.lbl30);
            base.Controls.Add(this.lbl40);
            base.Controls.Add(this.lbl60);
            base.Controls.Add(this.lbl80);
            base.Controls.Add(this.lbl160);
            base.Controls.Add(this.lblY1);
            base.Controls.Add(this.lblY0);
            base.Controls.Add(this.lblX1);
            base.Controls.Add(this.lblX0);
            this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            base.Icon = ((System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon"));
            base.MaximizeBox = false;
            base.Name = "frmDXSpottingGraph2";
            this.Text = "DX Spots Activity Graph  (% of Last 200 Spots)";
            base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDXSpottingGraph2_FormClosed);
            base.Load += new System.EventHandler(this.frmDXSpottingGraph2_Load);
            base.ResizeBegin += new System.EventHandler(this.frmDXSpottingGraph2_ResizeBegin);
            base.ResizeEnd += new System.EventHandler(this.frmDXSpottingGraph2_ResizeEnd);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDXSpottingGraph2_MouseMove);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
