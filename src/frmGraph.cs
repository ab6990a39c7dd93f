/*
 * Draws a contest log's QSO rate chart straight onto the form surface and keeps it current. The
 * timer tick clears the form with Refresh and then calls DrawLines, which reads the shared QSO
 * list and computes each contact's seconds from the first contact and its 20-minute count. It sets
 * the axis fields (StartDate, EndDate, SecondsTotal, SecondsIncrement, yMax), calls DrawGraph to
 * write the axis labels from those fields, and then draws a mode-coloured rate line and a
 * band-coloured strip below the axis. Ending a manual resize redraws at once, and the copy button
 * puts a screen grab of the form's bounds on the clipboard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ZalleDor
{
	public partial class frmGraph : System.Windows.Forms.Form
	{
        // A graph of QSOs by hour for the Log
        private DateTime StartDate = Convert.ToDateTime("2012/11/24 06:49");
        /// <summary>
        /// DrawLines overwrites both dates from the first and last log entries before DrawGraph
        /// reads them, so these starting values only matter if DrawGraph runs first.
        /// </summary>
        private DateTime EndDate = Convert.ToDateTime("2012/11/25 0:49");

        /// <summary>
        /// Top of the rate axis in QSOs per hour. It only ever grows, because it is assigned only
        /// when a larger rate is found, so it keeps the highest rate seen since the form opened.
        /// </summary>
        private Double yMax = 0;
        /// <summary>
        /// Bottom of the rate axis, printed on the lowest Y label. Nothing shown here changes it
        /// from zero.
        /// </summary>
        private Double ymin = 0;
        /// <summary>
        /// Seconds from the first to the last log entry. Every x position is a fraction of this
        /// span multiplied by the axis width.
        /// </summary>
        private Double SecondsTotal = 0;
        /// <summary>
        /// Seconds between the 19 time labels: the span split into 18 steps, rounded to whole
        /// seconds.
        /// </summary>
        private Double SecondsIncrement = 0;

		public frmGraph()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Disposing the form closes it. The designer also disposes the timer through
			// components, which stops the redraws.
			this.Dispose();
		}

        private void frmGraph_Load(object sender, EventArgs e)
        {
            // Passes the design-time client size 1904 x 1014 so that FormResize can scale the
            // fixed label layout to the screen.
            FormResize.Resize(this, 1, 0, 1904, 1014, false, true, "", false);
        }

        /// <summary>
        /// Writes the axis captions only; the gridlines and plot lines are drawn by DrawLines,
        /// which calls this after it has set yMax and SecondsIncrement.
        /// </summary>
        private void DrawGraph()
        {

            lblY0.Text = ymin.ToString("N0");
            // Each Y label marks one tenth of the range. With yMax 120 and ymin 0, lblY1 shows 12,
            // lblY5 shows 60 and lblY10 shows 120.
            lblY1.Text = ((yMax - ymin) / 10 * 1).ToString("N0");
            lblY2.Text = ((yMax - ymin) / 10 * 2).ToString("N0");
            lblY3.Text = ((yMax - ymin) / 10 * 3).ToString("N0");
            lblY4.Text = ((yMax - ymin) / 10 * 4).ToString("N0");
            lblY5.Text = ((yMax - ymin) / 10 * 5).ToString("N0");
            lblY6.Text = ((yMax - ymin) / 10 * 6).ToString("N0");
            lblY7.Text = ((yMax - ymin) / 10 * 7).ToString("N0");
            lblY8.Text = ((yMax - ymin) / 10 * 8).ToString("N0");
            lblY9.Text = ((yMax - ymin) / 10 * 9).ToString("N0");
            lblY10.Text = ((yMax - ymin) / 10 * 10).ToString("N0");

            // Time labels are written only when the log has entries. With an empty log they keep
            // their designer text 00:00 and MM/DD.
            if (QSOList.QSOlist.Count > 0)
            {
                lblXDay0.Text = StartDate.ToString("MM/dd");
                lblXDay1.Text = EndDate.ToString("MM/dd");

                lblX0.Text = StartDate.ToString("HH:mm");
                // Label n shows StartDate plus n increments. For an 18-hour span the increment is
                // 64800 / 18 = 3600, so the labels step one hour at a time and lblX18 lands on
                // EndDate.
                lblX1.Text = StartDate.AddSeconds((SecondsIncrement * 1)).ToString("HH:mm");
                lblX2.Text = StartDate.AddSeconds((SecondsIncrement * 2)).ToString("HH:mm");
                lblX3.Text = StartDate.AddSeconds((SecondsIncrement * 3)).ToString("HH:mm");
                lblX4.Text = StartDate.AddSeconds((SecondsIncrement * 4)).ToString("HH:mm");
                lblX5.Text = StartDate.AddSeconds((SecondsIncrement * 5)).ToString("HH:mm");
                lblX6.Text = StartDate.AddSeconds((SecondsIncrement * 6)).ToString("HH:mm");
                lblX7.Text = StartDate.AddSeconds((SecondsIncrement * 7)).ToString("HH:mm");
                lblX8.Text = StartDate.AddSeconds((SecondsIncrement * 8)).ToString("HH:mm");
                lblX9.Text = StartDate.AddSeconds((SecondsIncrement * 9)).ToString("HH:mm");
                lblX10.Text = StartDate.AddSeconds((SecondsIncrement * 10)).ToString("HH:mm");
                lblX11.Text = StartDate.AddSeconds((SecondsIncrement * 11)).ToString("HH:mm");
                lblX12.Text = StartDate.AddSeconds((SecondsIncrement * 12)).ToString("HH:mm");
                lblX13.Text = StartDate.AddSeconds((SecondsIncrement * 13)).ToString("HH:mm");
                lblX14.Text = StartDate.AddSeconds((SecondsIncrement * 14)).ToString("HH:mm");
                lblX15.Text = StartDate.AddSeconds((SecondsIncrement * 15)).ToString("HH:mm");
                lblX16.Text = StartDate.AddSeconds((SecondsIncrement * 16)).ToString("HH:mm");
                lblX17.Text = StartDate.AddSeconds((SecondsIncrement * 17)).ToString("HH:mm");
                lblX18.Text = StartDate.AddSeconds((SecondsIncrement * 18)).ToString("HH:mm");
            }

        } // DrawGraph

        /// <summary>
        /// The Graphics comes from CreateGraphics, so everything drawn here lasts only until the
        /// form next repaints. Because of that, timer1_Tick calls Refresh first and this method
        /// afterwards.
        /// </summary>
        private void DrawLines()
        {
            // 18 x and 10 y

            Graphics g = this.CreateGraphics();
            Pen myPen = new Pen(System.Drawing.Color.Gray, 1);
            myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            try
            {

            // Each dotted gridline crosses the axis width at the vertical middle of its Y label.
            // The labels are 16 high, so the line sits 8 pixels below each label's top.
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY1.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY1.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY2.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY2.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY3.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY3.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY4.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY4.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY5.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY5.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY6.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY6.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY7.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY7.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY8.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY8.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY9.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY9.Top + lblY1.Height / 2));
            g.DrawLine(myPen, lblX.Left, Convert.ToInt32(lblY10.Top + lblY1.Height / 2), lblX.Left + lblX.Width, Convert.ToInt32(lblY10.Top + lblY1.Height / 2));

            if (QSOList.QSOlist.Count > 0)
            {
                // TryParse assigns its out field even when it fails, setting it to
                // DateTime.MinValue. The span runs from the first list entry to the last, so the
                // entries are taken to be in time order.
                Boolean startParsed = DateTime.TryParse(QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr, out StartDate);
                Boolean endParsed = DateTime.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + " " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr, out EndDate);
                if (startParsed)
                {
                    if (endParsed && EndDate != StartDate)
                    {

                        TimeSpan ts = EndDate - StartDate;
                        SecondsTotal = ts.TotalSeconds;
                        // Rounded to whole seconds. Convert.ToInt32 rounds halves to the nearest
                        // even number.
                        SecondsIncrement = Convert.ToInt32(SecondsTotal / 18);

                        int[] QsoHour = new int[QSOList.QSOlist.Count];
                        int[] Seconds = new int[QSOList.QSOlist.Count];
                        Double TwentyMinutes = 20 * 60;
                        // Entry 0 is only a seed; both loops below start at index 1, so the first
                        // contact gets no plotted point of its own.
                        QsoHour[0] = 1;
                        Seconds[0] = 1;

                        for (Int32 i = 1; i < QSOList.QSOlist.Count; i++)
                        {
                            Boolean startYet = false;
                            // Seconds from the first contact, which sets the x position of this
                            // point later.
                            TimeSpan tsx = Convert.ToDateTime(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr) - Convert.ToDateTime(QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr);
                            Seconds[i] = Convert.ToInt32(tsx.TotalSeconds);

                            Int32 QSOCount = 0;
                            // Walks back from contact i, itself included, and counts the contacts
                            // less than 1200 seconds older. For contacts at 0, 300, 900 and 1500
                            // seconds and i = 3, the differences 0 and 600 count, and 1200 stops
                            // the walk. The result is 2, a rate of 6.
                            for (Int32 k = i; k > -1; k--)
                            {
                                TimeSpan tsx1 = Convert.ToDateTime(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr) - Convert.ToDateTime(QSOList.QSOlist[k].fldDateStr + " " + QSOList.QSOlist[k].fldTimeOnStr);
                                if (tsx1.TotalSeconds < TwentyMinutes)
                                {
                                    QSOCount++;
                                }
                                else
                                {
                                    QsoHour[i] = QSOCount;
                                    startYet = true;
                                    if ((QSOCount * 3) > yMax)
                                        yMax = (QSOCount * 3);
                                    break;
                                }
                            }
                            // Reached when the walk back got to entry 0 without hitting an older
                            // contact, meaning every earlier contact is inside the window. The
                            // count so far is stored as-is.
                            if (!startYet)
                            {
                                QsoHour[i] = QSOCount;
                                startYet = true;
                                if ((QSOCount * 3) > yMax)
                                    yMax = (QSOCount * 3);
                            }
                        } // (Int32 i = 1; i < QSOList.QSOlist.Count; i++)


                        // This call must follow the rate loop, because the labels depend on the
                        // yMax and SecondsIncrement it has just set.
                        this.DrawGraph();


                        // The rate line starts one pixel inside the axis corner, at rate zero.
                        Int32 xPoint1 = lblX.Left + 1;
                        Int32 yPoint1 = lblX.Top - 1;
                        Int32 xPoint2 = 0;
                        Int32 yPoint2 = 0;
                        Int32 PenSize = 2;

                        String currMode = QSOList.QSOlist[0].fldModeContest;
                        System.DateTime currentDateTime = Convert.ToDateTime(QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr);
                        // Pixels per unit of rate. A point's height is scale times the count times
                        // 3, so a rate equal to yMax reaches 5 pixels below the top border.
                        Double scale = (lblX.Top - lblXTop.Top - 5) / yMax;
                        Boolean DistanceBetween = false;
                        for (Int32 i = 1; i < QSOList.QSOlist.Count; i++)
                        {
                            DistanceBetween = false;
                            // If the next contact is more than 20 minutes later, this point is
                            // dropped to the baseline instead of its rate height. For example,
                            // with Seconds 3000 and then 5000 the gap is 2000, so the line falls
                            // to the axis.
                            if (((i + 1) < QSOList.QSOlist.Count) && ((Seconds[i + 1] - Seconds[i]) > 1200))
                            {
                                // Proportional x position: a contact at 32400 seconds of a
                                // 64800-second span on an 1800-wide axis lands 900 pixels right of
                                // lblX.Left.
                                xPoint2 = Convert.ToInt32(lblX.Width * (Seconds[i] / SecondsTotal)) + lblX.Left;
                                yPoint2 = lblX.Top + 1;
                                DistanceBetween = true;

                            }
                            else
                            {
                                xPoint2 = Convert.ToInt32(lblX.Width * (Seconds[i] / SecondsTotal)) + lblX.Left;
                                yPoint2 = Convert.ToInt32(lblX.Top - (scale * QsoHour[i]) * 3);
                            }

                            // The segment ending at contact i takes that contact's mode colour
                            // from the legend label. Any mode other than CW or PH uses the DIG
                            // colour.
                            myPen.Dispose();
                            switch (QSOList.QSOlist[i].fldModeContest)
                            {
                                case "CW":
                                    myPen = new Pen(lblCW.ForeColor, PenSize);
                                    break;
                                case "PH":
                                    myPen = new Pen(LBLPH.ForeColor, PenSize);
                                    break;
                                default:
                                    myPen = new Pen(lblDIG.ForeColor, PenSize);
                                    break;
                            }
                            g.DrawLine(myPen, xPoint1, yPoint1, xPoint2, yPoint2);
                            // After a gap, the next segment starts from the baseline at the next
                            // contact's x, so the quiet period is left as a flat section with no
                            // rising diagonal.
                            if (DistanceBetween && ((i + 1) < QSOList.QSOlist.Count))
                            {
                                xPoint1 = Convert.ToInt32(lblX.Width * (Seconds[i + 1] / SecondsTotal)) + lblX.Left;
                                yPoint1 = lblX.Top - 1;
                            }
                            else
                            {
                                xPoint1 = xPoint2;
                                yPoint1 = yPoint2;
                            }
                        }

                        xPoint1 = lblX.Left + 1;
                        yPoint1 = lblX.Top + 10;
                        xPoint2 = 0;
                        yPoint2 = yPoint1;
                        PenSize = 7;
                        String currBand = QSOList.QSOlist[0].fldBand;
                        currentDateTime = Convert.ToDateTime(QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr);
                        for (Int32 i = 1; i < QSOList.QSOlist.Count; i++)
                        {
                            // A segment closes either when the band changes or at the last entry,
                            // so the final run is drawn too. Its length is the time from the start
                            // of the run to contact i.
                            if ((currBand != QSOList.QSOlist[i].fldBand) || (i == (QSOList.QSOlist.Count - 1)))
                            {
                                TimeSpan xxts1 = Convert.ToDateTime(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr) - currentDateTime;
                                Double Seconds2 = xxts1.TotalSeconds;

                                // x advances by the run's share of the whole span. A 3600-second
                                // run in a 64800-second span on an 1800-wide axis adds 100 pixels.
                                xPoint2 = Convert.ToInt32((lblX.Width * (Seconds2 / SecondsTotal)) + xPoint1);

                                // The colour is that of the band being closed (currBand), not of
                                // contact i. Bands without a legend label use the Oth colour.
                                myPen.Dispose();
                                switch (currBand)
                                {
                                    case "160":
                                        myPen = new Pen(lbl160.ForeColor, PenSize);
                                        break;
                                    case "80":
                                        myPen = new Pen(lbl80.ForeColor, PenSize);
                                        break;
                                    case "40":
                                        myPen = new Pen(lbl40.ForeColor, PenSize);
                                        break;
                                    case "20":
                                        myPen = new Pen(lbl20.ForeColor, PenSize);
                                        break;
                                    case "15":
                                        myPen = new Pen(lbl15.ForeColor, PenSize);
                                        break;
                                    case "10":
                                        myPen = new Pen(lbl10.ForeColor, PenSize);
                                        break;
                                    case "6":
                                        myPen = new Pen(lbl6.ForeColor, PenSize);
                                        break;
                                    case "2":
                                        myPen = new Pen(lbl2.ForeColor, PenSize);
                                        break;
                                    case "1.25":
                                        myPen = new Pen(lbl125.ForeColor, PenSize);
                                        break;
                                    case "70":
                                        myPen = new Pen(lbl70.ForeColor, PenSize);
                                        break;
                                    case "33":
                                        myPen = new Pen(lbl33.ForeColor, PenSize);
                                        break;
                                    case "23":
                                        myPen = new Pen(lbl23.ForeColor, PenSize);
                                        break;
                                    default:
                                        myPen = new Pen(lblOther.ForeColor, PenSize);
                                        break;
                                }
                                g.DrawLine(myPen, xPoint1, yPoint1, xPoint2, yPoint2);
                                xPoint1 = xPoint2;
                                currentDateTime = Convert.ToDateTime(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr);
                                // The next run starts at contact i, in its band.
                                currBand = QSOList.QSOlist[i].fldBand;
                            }
                        }
                    }
                }
            }

            }
            finally
            {
                myPen.Dispose();
                g.Dispose();
            }

        } // DrawLines

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while drawing so that a slow redraw cannot overlap the next
            // tick.
            timer1.Enabled = false;
            try
            {
                // The redraw is skipped while CW.processingCWBuffer is set, and the timer is still
                // re-armed for a minute later.
                if (!CW.processingCWBuffer)
                {
                    // Refresh repaints the form, and with it the labels, before the lines are
                    // drawn. Drawing first would let the repaint wipe the lines out.
                    this.Refresh();
                    DrawLines();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error drawing graph.\r\n\r\n" + ex.Message, "Error Drawing Graph", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The designer's 50 ms interval only gives a quick first draw after the form
                // opens. After that the chart redraws once a minute, also after a failed draw.
                timer1.Interval = 60000;
                timer1.Enabled = true;
            }
        } // timer1_Tick

        #region CaptureImage
        /// <summary>
        /// The captured rectangle is the form's outer bounds on screen, title bar and border
        /// included.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //the Point object is the current location of our main form(not of the button we clicked to do the copy)
            Point p = this.Location;//we reuse this Point object later on when specifying the Bitmap height/width 
            //the other point specifies where our screen snap  copy will end. we're recopying 
            //the form plus its controls by the way
            Point p2 = p + this.Size;
            //this is calculating the width and height of our future bitmap
            Rectangle rec = new Rectangle(p.X, p.Y, p2.X - p.X, p2.Y - p.Y);
            //this method will do the actual copying by feeding it the control points and the height and width values of our future bitmap
            this.CaptureImage(this.Location, Point.Empty, rec);
            // Focus moves back to the Done button after the message.
            MessageBox.Show("Image copied to your Windows clipboard.  To print or save the image, open an image editor such as Microsoft Paint and then click Edit > Paste.", "Image Copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
            button1.Focus();
        }//end

        /// <summary>
        /// CopyFromScreen copies whatever pixels are on screen in that area, so any window lying on
        /// top of the chart appears in the image.
        /// </summary>
        private void CaptureImage(Point SourcePoint, Point DestinationPoint, Rectangle SelectionRectangle)
        {
            using (Bitmap bitmap = new Bitmap(SelectionRectangle.Width, SelectionRectangle.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.CopyFromScreen(SourcePoint, DestinationPoint, SelectionRectangle.Size);
                }
                // The bitmap is disposed when the using block ends, after Clipboard.SetImage has
                // been called with it.
                Clipboard.SetImage(bitmap);
            }
        }//end

        #endregion

        private void frmGraph_ResizeBegin(object sender, EventArgs e)
        {
            // Lets FormResize record the form's state at the start of a manual resize; the
            // matching call runs in frmGraph_ResizeEnd.
            FormResize.UserManualResizeBegin(this);
        }

        private void frmGraph_ResizeEnd(object sender, EventArgs e)
        {
            FormResize.UserManualResizeEnd(this, true, true, false, true);
            // Redraws at once at the new size instead of waiting for the next tick. The call also
            // resets the interval to 60000, so the next redraw comes a minute after the resize.
            timer1_Tick(sender, e);
        }



    }
}
