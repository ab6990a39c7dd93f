/*
 * Builds a text summary of the contest log in a multiline text box and lets the user re-sort it or
 * copy it to the clipboard. The Load handler applies the saved sort choice, shows the form and
 * calls CalculateStatistics once. That method writes the header and then adds section after
 * section to txtStatData, calling Application.DoEvents between sections so the text appears as it
 * is built. Most category sections reuse one list of VariablesQSOStatistics, in which fldBand
 * holds the category value and CWTot its count; CheckAndAdd fills it, the radio-button choice
 * orders it, and WriteLines and GetTotal render it. Columns line up because TabRightJustify pads
 * each value to end at a fixed character column, and the flags formloading and rebuildPending keep
 * radio-button events from starting a rebuild during Load or while one is already running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class frmStatistics : Form
    {
        /// <summary>
        /// True during Load and for as long as a rebuild runs. While it is set, radio-button
        /// changes only set rebuildPending and do not start CalculateStatistics themselves.
        /// </summary>
        bool formloading = true;
        /// <summary>
        /// Set when a sort change arrives while formloading is true. The do-while loop in
        /// rbCount_CheckedChanged checks it and runs the rebuild again so the report matches the
        /// newest choice.
        /// </summary>
        bool rebuildPending = false;

        public frmStatistics()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Applies the saved sort preference, makes the form visible, and builds the report once.
        /// formloading stays true until the build is finished.
        /// </summary>
        private void frmStatistics_Load(object sender, EventArgs e)
        {
            FormResize.Resize(this, 0, 0, 934, 808, true, true, "", false);
            // The designer leaves rbCount checked, so only the alphabetical preference needs
            // applying. Because formloading is still true, the CheckedChanged events raised by
            // these two assignments only set rebuildPending and do not trigger a build.
            if (!Variables.StatisticsSortOnCount)
            {
                rbCount.Checked = false;
                rbAlpha.Checked = true;
            }

            // Put this here instead so we can set a breakpoint:
            this.Visible = true;

            // Lets the form paint before the report is built, which can take a while on a large
            // log.
            Application.DoEvents();

            // formloading is cleared only after this call. Radio-button events pumped by the
            // DoEvents calls inside the build therefore only set rebuildPending, and nothing acts
            // on that flag after Load returns.
            CalculateStatistics();
            formloading = false;
        }

        /// <summary>
        /// Returns padding plus EndingString, sized so that when the result is appended to
        /// StartingString, EndingString ends at column tab and the combined length equals tab. Only
        /// StartingString's length is used; the string itself is not part of the result. Example:
        /// for " Band" (5 chars), "CW" and tab 14, the loop runs for i = 5..11 and adds 7 spaces,
        /// giving 5 + 7 + 2 = 14. If StartingString already reaches tab minus EndingString's
        /// length, no padding is added, the value follows directly, and every later column on that
        /// line shifts right.
        /// </summary>
        private string TabRightJustify(string StartingString, string EndingString, int tab)
        {
            string sTemp4;
            sTemp4 = "";
            for (int i = StartingString.Length; i < tab - EndingString.Length; i++) { sTemp4 = sTemp4 + " "; };
            return sTemp4 + EndingString;
        }
        /// <summary>
        /// Pads so that EndingString starts at index tab - 1 of the combined line, which is its
        /// tab-th character. With a StartingString of length 5 and tab 18, i runs from 5 to 16,
        /// giving 12 spaces, so the value begins at index 17. No padding is added when
        /// StartingString already reaches tab - 1.
        /// </summary>
        private string TabLeftJustify(string StartingString, string EndingString, int tab)
        {
            string sTemp4;
            sTemp4 = "";
            for (int i = StartingString.Length; i < tab - 1; i++) { sTemp4 = sTemp4 + " "; };
            return sTemp4 + EndingString;
        }

        /// <summary>
        /// Writes the report in stages: header and totals, the band/mode table, the run summary,
        /// then one optional table per category, ending with call counts. Each stage is added to
        /// txtStatData as soon as it is done. The outer catch ends the report on any exception that
        /// no inner try handles, and appends the exception message after whatever text was already
        /// written.
        /// </summary>
        private void CalculateStatistics()
        {

            try
            {

                string sumtotal;

                // Header block. N0 formatting adds group separators for the current culture, for
                // example 1234 becomes 1,234 in English.
                sumtotal = "\r\n " + Variables.userCall + "'s Contest Summary Report for ND-QSO-PARTY\r\n";
                sumtotal = sumtotal + " Created by XX9XX's NDQP Contest Log (Out of State)\r\n " + "Version " + Constants.ProgramVersion + "  " + "                                                                                  " + "www.contestlog.example" + "\r\n\r\n";
                sumtotal = sumtotal + " Total Contacts = " + QSOList.QSOlist.Count.ToString("N0") + "\r\n";

                // The full score is used when MainWorker reports one. When it is exactly zero, the
                // QSO point sum is shown instead.
                double qTotal = MainWorker.TotalScore;
                if (qTotal == 0) { qTotal = MainWorker.TotalQSOPoints; }

                sumtotal = sumtotal + " Total Points = " + qTotal.ToString("N0") + "\r\n\r\n";

                // Assigns rather than appends, so each build replaces any earlier report text.
                // Every later stage appends to this.
                txtStatData.Text = sumtotal;
                Application.DoEvents();

                // Holds one entry per band in MainWorker.BandList, kept in that list's order, with
                // separate CW, phone and digital counts. Rows of this table follow BandList order;
                // the sort buttons do not affect them.
                List<VariablesQSOStatistics> QSOStatList = new List<VariablesQSOStatistics>();

                for (int i = 0; i < MainWorker.BandList.Count; i++)
                {
                    VariablesQSOStatistics vQ = new VariablesQSOStatistics();
                    vQ.fldBand = MainWorker.BandList[i];
                    vQ.CWTot = 0;
                    vQ.PHTot = 0;
                    vQ.DIGTot = 0;
                    QSOStatList.Add(vQ);
                }

                // Each QSO is counted against the first entry whose band string matches exactly,
                // and only when its fldModeContest is CW, PH or DIG; the break follows only a
                // counted mode. A QSO with any other mode, or with a band not in BandList, appears
                // in no row of this table, but it still counts toward the percentage denominator.
                for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                {
                    for (int j = 0; j < QSOStatList.Count; j++) // For each item in the stat list, see if the QSOStatList vband matches the qso vband
                    {
                        if (QSOList.QSOlist[i].fldBand == QSOStatList[j].fldBand)
                        {
                            if (QSOList.QSOlist[i].fldModeContest == "CW") { QSOStatList[j].CWTot++; break; }
                            if (QSOList.QSOlist[i].fldModeContest == "PH") { QSOStatList[j].PHTot++; break; }
                            if (QSOList.QSOlist[i].fldModeContest == "DIG") { QSOStatList[j].DIGTot++; break; }
                        }
                    }
                }

                // Every section after the header needs at least one QSO. With an empty log, the
                // else branch appends an explanatory message instead.
                if (QSOList.QSOlist.Count > 0)
                {
                    DateTime time = Convert.ToDateTime("1099/01/01");
                    // The operating period uses the first and last entries in list order; no
                    // sorting is done here. If a time fails to parse, its HH:mm part is left
                    // blank.
                    bool parseSuccess = DateTime.TryParse(QSOList.QSOlist[0].fldTimeOnStr, out time);
                    string firstON = "";
                    if (parseSuccess)
                    {
                        firstON = time.ToString("HH:mm");
                    }

                    time = Convert.ToDateTime("1099/01/01");
                    parseSuccess = DateTime.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr, out time);
                    string lastON = "";
                    if (parseSuccess)
                    {
                        lastON = time.ToString("HH:mm");
                    }

                    // Starts a new block with = because the header is already in the text box.
                    // This block is appended to the box after the band table is added to it.
                    sumtotal = " Operating Period: " + QSOList.QSOlist[0].fldDateStr + " " + firstON + " - " + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + " " + lastON + "\r\n\r\n";

                    // Time and rate figures need at least two QSOs. The inner try means a failure
                    // here drops only these lines.
                    if (QSOList.QSOlist.Count > 1)
                    {
                        try
                        {
                            // The argument is the break threshold in seconds (1800 for 30 minutes,
                            // 3600 for 60), matching the labels. Hours are printed as Days*24 +
                            // Hours so spans over a day do not wrap: 93,909 seconds is 1 day 2 h 5
                            // min 9 s and prints as 26:05:09.
                            TimeSpan tsp = TimeSpan.FromSeconds(MainWorker.RobotCalculatedSecondsWorked(1800));
                            sumtotal = sumtotal + " Total op time (breaks > 30 min deducted): " + ((tsp.Days * 24) + tsp.Hours).ToString("N0") + ":" + tsp.Minutes.ToString("D2") + ":" + tsp.Seconds.ToString("D2") + "\r\n";

                            TimeSpan tsp60 = TimeSpan.FromSeconds(MainWorker.RobotCalculatedSecondsWorked(3600));
                            sumtotal = sumtotal + " Total op time (breaks > 60 min deducted): " + ((tsp60.Days * 24) + tsp60.Hours).ToString("N0") + ":" + tsp60.Minutes.ToString("D2") + ":" + tsp60.Seconds.ToString("D2") + "\r\n\r\n";

                            // The average rate uses the 30-minute figure. For example, 120 QSOs
                            // over 2.5 hours gives 48.0.
                            sumtotal = sumtotal + " Avg Qs/Hr (breaks > 30 min deducted): " + (((double)QSOList.QSOlist.Count) / tsp.TotalHours).ToString("N1") + "\r\n\r\n"; 
                        }
                        catch { }
                    }


                    // The header, the dash rows and the data rows all end their columns at 14, 22,
                    // 30, 38 and 46, so TabRightJustify lines them up in a fixed-width font.
                    sumtotal = sumtotal + "\r\n Total Contacts by Band and Mode:\r\n\r\n";
                    string sumLine;
                    sumLine = "";
                    sumLine = sumLine + " Band";
                    sumLine = sumLine + TabRightJustify(sumLine, "CW", 14);
                    sumLine = sumLine + TabRightJustify(sumLine, "Phone", 22);
                    sumLine = sumLine + TabRightJustify(sumLine, "Dig", 30);
                    sumLine = sumLine + TabRightJustify(sumLine, "Total", 38);
                    sumLine = sumLine + TabRightJustify(sumLine, "%", 46);
                    sumtotal = sumtotal + sumLine + "\r\n";
                    sumLine = "";
                    sumLine = sumLine + " ----";
                    sumLine = sumLine + TabRightJustify(sumLine, "--", 14);
                    sumLine = sumLine + TabRightJustify(sumLine, "-----", 22);
                    sumLine = sumLine + TabRightJustify(sumLine, "---", 30);
                    sumLine = sumLine + TabRightJustify(sumLine, "-----", 38);
                    sumLine = sumLine + TabRightJustify(sumLine, "---", 46);
                    sumtotal = sumtotal + sumLine + "\r\n";

                    for (int i = 0; i < QSOStatList.Count; i++)
                    {
                        // Bands with no CW, phone or digital QSOs are left out.
                        if (QSOStatList[i].CWTot > 0 || QSOStatList[i].PHTot > 0 || QSOStatList[i].DIGTot > 0)
                        {
                            sumLine = "";
                            // The band value is right-justified to end at column 5, which is the
                            // end of " Band" in the header.
                            sumLine = sumLine + TabRightJustify(sumLine, QSOStatList[i].fldBand, 5); // fldBand
                            sumLine = sumLine + TabRightJustify(sumLine, QSOStatList[i].CWTot.ToString("N0"), 14); // CWTot
                            sumLine = sumLine + TabRightJustify(sumLine, QSOStatList[i].PHTot.ToString("N0"), 22); // PHTot
                            sumLine = sumLine + TabRightJustify(sumLine, QSOStatList[i].DIGTot.ToString("N0"), 30); // DIGTot

                            double iTotal = QSOStatList[i].CWTot + QSOStatList[i].PHTot + QSOStatList[i].DIGTot;
                            // Percentage of the whole log, rounded by N0. For example, 30 of 120
                            // QSOs gives 25.
                            double iPercent = (((double)iTotal) / ((double)QSOList.QSOlist.Count)) * 100;
                            sumLine = sumLine + TabRightJustify(sumLine, iTotal.ToString("N0"), 38); // Total
                            sumLine = sumLine + TabRightJustify(sumLine, iPercent.ToString("N0"), 46); // Percent
                            sumtotal = sumtotal + sumLine + "\r\n";
                        }
                    }
                    // Separator before the totals row. It starts with a single space because this
                    // row has no band label.
                    sumLine = "";
                    sumLine = sumLine + " ";
                    sumLine = sumLine + TabRightJustify(sumLine, "--", 14);
                    sumLine = sumLine + TabRightJustify(sumLine, "-----", 22);
                    sumLine = sumLine + TabRightJustify(sumLine, "---", 30);
                    sumLine = sumLine + TabRightJustify(sumLine, "-----", 38);
                    sumLine = sumLine + TabRightJustify(sumLine, "---", 46);
                    sumtotal = sumtotal + sumLine + "\r\n";
                    sumLine = "";
                    sumLine = sumLine + " Total";
                    // The totals row uses MainWorker's mode counts rather than summing the rows
                    // above, and its percent column is fixed at 100.
                    sumLine = sumLine + TabRightJustify(sumLine, MainWorker.CWContactCount.ToString("N0"), 14);
                    sumLine = sumLine + TabRightJustify(sumLine, MainWorker.PHContactCount.ToString("N0"), 22);
                    sumLine = sumLine + TabRightJustify(sumLine, MainWorker.DIGContactCount.ToString("N0"), 30);
                    sumLine = sumLine + TabRightJustify(sumLine, QSOList.QSOlist.Count.ToString("N0"), 38);
                    sumLine = sumLine + TabRightJustify(sumLine, "100", 46);
                    sumtotal = sumtotal + sumLine + "\r\n";

                    // Appends the operating period, the rate lines and the band table in one step.
                    txtStatData.Text = txtStatData.Text + sumtotal;
                    Application.DoEvents();

                    // Adds the run/search-and-pounce summary. CalculateRunTotals returns an empty
                    // string when there are fewer than two QSOs or when it fails.
                    txtStatData.Text = txtStatData.Text + CalculateRunTotals();

                    // Section Statistics  =============================================================
                    QSOStatList.Clear();

                    // From here on, QSOStatList is reused as a plain tally. CheckAndAdd stores
                    // each distinct value in fldBand and its count in CWTot; PHTot and DIGTot stay
                    // unused.
                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldSection, QSOStatList);
                    }
                    // A category is printed only when it has at least two distinct values. An
                    // empty value counts as one of them.
                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Section:\r\n\r\n Section     Total     %\r\n";
                        sumtotal = sumtotal + " -------     -----   ---\r\n";
                        // Count order puts the highest count first, with ties sorted by value.
                        // Alphabetical order sorts by value, then by count descending.
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList(); 
                        }
                        // The count ends at column 18 and the percentage 6 columns later. The
                        // sumLine argument is only scratch space, since WriteLines overwrites it
                        // for every row.
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                        // The Total line is the number of distinct non-empty values, not a QSO
                        // count.
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // State Total Statistics  =============================================================
                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldState, QSOStatList);
                    }

                    if (QSOStatList.Count > 1)
                    {
                        // The doubled backslash in the literal prints a single backslash between
                        // "State" and "Prov".
                        sumtotal = "\r\n\r\n\r\n Total Contacts by State \\ Prov:\r\n\r\n State       Total     %\r\n";
                        sumtotal = sumtotal + " -----       -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList(); 
                        }
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // SPC Totals ======================================================================== *

                    if (QSOList.QSOlist.Count > 1)
                    {

                        // The SPC, grid, QTH group, transmitter ID and call sections are also
                        // limited to logs with more than one QSO.
                        QSOStatList.Clear();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                        {
                            CheckAndAdd(QSOList.QSOlist[i].fldSPC, QSOStatList);
                        }

                        if (QSOStatList.Count > 1)
                        {
                            sumtotal = "\r\n\r\n\r\n Total Contacts by SPC:\r\n\r\n SPC         Total     %\r\n";
                            sumtotal = sumtotal + " -----       -----   ---\r\n";
                            if (rbCount.Checked)
                            {
                                QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                            }
                            else
                            {
                                QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                            }
                            txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                            txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                            Application.DoEvents();
                        }

                    }

                    // Country Totals ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldCountryWorked, QSOStatList);
                    }

                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Country:\r\n\r\n Country                      Total     %\r\n";
                        sumtotal = sumtotal + " -------                      -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        // Country names get a wider column, so the count ends at 35 instead of 18.
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 35, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();

                        // Calculate Average Bearings and Distances

                        try
                        {
                            // Distance and bearing are computed from each entity's CountryList
                            // coordinates and the user's own position, and weighted by the number
                            // of QSOs with that entity. The user's own country and blank values
                            // are skipped. This inner try drops only this block on failure.
                            double iDistanceTotal = 0;
                            int itotalWorked = 0;

                            double iBearingTotalEU = 0;
                            double itotalWorkedEU = 0;

                            double iBearingTotalNA = 0;
                            double itotalWorkedNA = 0;

                            double iBearingTotalSA = 0;
                            double itotalWorkedSA = 0;

                            double iBearingTotalOC = 0;
                            double itotalWorkedOC = 0;

                            double iBearingTotalAF = 0;
                            double itotalWorkedAF = 0;

                            double iBearingTotalAS = 0;
                            double itotalWorkedAS = 0;



                            for (int i = 0; i < QSOStatList.Count; i++)
                            {
                                if (QSOStatList[i].fldBand != null && QSOStatList[i].fldBand.Length > 0 && QSOStatList[i].fldBand != Variables.userCountry)
                                {
                                    // An entity not found in CountryList (index -1) adds nothing
                                    // to the distance or bearing totals.
                                    int iCar = CountryList.FindCountryArrayIndexNumber(QSOStatList[i].fldBand);

                                    if (iCar > -1)
                                    {
                                        // Distance
                                        double dMeters = MainWorker.CalculateDistance(CountryList.countryLatitude[iCar], CountryList.countryLongitude[iCar], Variables.userLatitude, Variables.userLongitude);
                                        // Distance is counted once per QSO. An entity 3,000 away
                                        // worked 4 times adds 12,000.
                                        iDistanceTotal = iDistanceTotal + (dMeters * QSOStatList[i].CWTot);
                                        // Counts only QSOs whose entities were found, so the
                                        // average divides by the same QSOs the distance was summed
                                        // over.
                                        itotalWorked = itotalWorked + QSOStatList[i].CWTot;

                                        // Calculate Bearings

                                        string iCarrConti = CountryList.countryContinent[iCar];
                                        
                                        // Bearings are grouped by the continent CountryList
                                        // records for the entity, not by the QSO's own continent
                                        // field. Entities with any other continent code stay in
                                        // the distance total but are left out of every bearing
                                        // average.
                                        double dBearing = MainWorker.CalculateBearing(CountryList.countryLatitude[iCar], CountryList.countryLongitude[iCar], Variables.userLatitude, Variables.userLongitude);

                                        if (iCarrConti == "EU")
                                        {
                                            iBearingTotalEU = iBearingTotalEU + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedEU = itotalWorkedEU + QSOStatList[i].CWTot;
                                        }
                                        else if (iCarrConti == "NA")
                                        {
                                            iBearingTotalNA = iBearingTotalNA + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedNA = itotalWorkedNA + QSOStatList[i].CWTot;
                                        }
                                        else if (iCarrConti == "SA")
                                        {
                                            iBearingTotalSA = iBearingTotalSA + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedSA = itotalWorkedSA + QSOStatList[i].CWTot;
                                        }
                                        else if (iCarrConti == "OC")
                                        {
                                            iBearingTotalOC = iBearingTotalOC + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedOC = itotalWorkedOC + QSOStatList[i].CWTot;
                                        }
                                        else if (iCarrConti == "AF")
                                        {
                                            iBearingTotalAF = iBearingTotalAF + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedAF = itotalWorkedAF + QSOStatList[i].CWTot;
                                        }
                                        else if (iCarrConti == "AS")
                                        {
                                            iBearingTotalAS = iBearingTotalAS + (dBearing * QSOStatList[i].CWTot);
                                            itotalWorkedAS = itotalWorkedAS + QSOStatList[i].CWTot;
                                        }

                                    }
                                }
                            }

                            // The distance and bearing lines are printed only if some distance was
                            // added up. Each continent line appears only when that continent had
                            // counted QSOs.
                            if (iDistanceTotal > 0 && itotalWorked > 0)
                            {
                                txtStatData.Text = txtStatData.Text + "\r\n\r\n\r\n Total DX Miles (QSOs in " + Variables.userCountry + " not counted) = " + iDistanceTotal.ToString("N0");
                                // Average distance equals total distance divided by counted QSOs.
                                // For example, 12,000 over 4 QSOs gives 3,000.
                                txtStatData.Text = txtStatData.Text + "\r\n Average miles per DX QSO = " + (iDistanceTotal / itotalWorked).ToString("N0");


                                txtStatData.Text = txtStatData.Text + "\r\n\r\n\r\n Average bearing to the entities worked in each continent.\r\n QSOs in " + Variables.userCountry + " not counted.\r\n\r\n";


                                // Each continent's value is a count-weighted mean of per-entity
                                // bearings: 3 QSOs at 40 and 1 at 80 give (120 + 80) / 4 = 50.
                                // TabRightJustify with an empty start pads the value to width 3,
                                // so 50 prints as " 50".
                                if (itotalWorkedAF > 0) { txtStatData.Text = txtStatData.Text + " AF = " + TabRightJustify("", (iBearingTotalAF / itotalWorkedAF).ToString("N0"), 3) + "\r\n"; }
                                if (itotalWorkedAS > 0) { txtStatData.Text = txtStatData.Text + " AS = " + TabRightJustify("", (iBearingTotalAS / itotalWorkedAS).ToString("N0"), 3) + "\r\n"; }
                                if (itotalWorkedEU > 0) { txtStatData.Text = txtStatData.Text + " EU = " + TabRightJustify("", (iBearingTotalEU / itotalWorkedEU).ToString("N0"), 3) + "\r\n"; }
                                if (itotalWorkedNA > 0) { txtStatData.Text = txtStatData.Text + " NA = " + TabRightJustify("", (iBearingTotalNA / itotalWorkedNA).ToString("N0"), 3) + "\r\n"; }
                                if (itotalWorkedOC > 0) { txtStatData.Text = txtStatData.Text + " OC = " + TabRightJustify("", (iBearingTotalOC / itotalWorkedOC).ToString("N0"), 3) + "\r\n"; }
                                if (itotalWorkedSA > 0) { txtStatData.Text = txtStatData.Text + " SA = " + TabRightJustify("", (iBearingTotalSA / itotalWorkedSA).ToString("N0"), 3) + "\r\n"; }

                                Application.DoEvents(); 

                            }
                        }
                        catch { }

                    }

                    // Continent Statistics  ===============================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        // Uses the continent stored on each QSO. The bearing block above uses
                        // CountryList's continent instead.
                        CheckAndAdd(QSOList.QSOlist[i].fldContinent, QSOStatList);
                    }

                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n Total Contacts by Continent:\r\n\r\n Continent   Total     %\r\n";
                        sumtotal = sumtotal + " ---------   -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // CQZone Totals ======================================================================
                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldCQZone, QSOStatList);
                    }

                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by CQ Zone:\r\n\r\n CQ Zone   Total     %\r\n";
                        sumtotal = sumtotal + " -------   -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        // CQ zone values are short, so the count column ends at 16.
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 16, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // GRID TOTALS  ======================================================================

                    if (QSOList.QSOlist.Count > 1)
                    {

                        QSOStatList.Clear();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                        {
                            // Tallies the fldGridR value of each QSO as it is stored.
                            CheckAndAdd(QSOList.QSOlist[i].fldGridR, QSOStatList);
                        }

                        if (QSOStatList.Count > 1)
                        {
                            sumtotal = "\r\n\r\n\r\n Total Contacts by Grid:\r\n\r\n Grid        Total     %\r\n";
                            sumtotal = sumtotal + " ---------   -----   ---\r\n";
                            if (rbCount.Checked)
                            {
                                QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                            }
                            else
                            {
                                QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                            }
                            txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                            txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                            Application.DoEvents();
                        }
                    }

                    // County TOTALS  ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        // A county's key is the upper-cased two-letter state, a space, and the
                        // county; a state of "nd" therefore becomes "ND ...". QSOs without a
                        // two-letter state or a county are skipped, but WriteLines still divides
                        // by the whole log, so the percentages can add up to less than 100.
                        if (QSOList.QSOlist[i].fldState != null && QSOList.QSOlist[i].fldState.Length == 2 && QSOList.QSOlist[i].fldCountyR != null && QSOList.QSOlist[i].fldCountyR.Length > 0)
                        {
                            CheckAndAdd(QSOList.QSOlist[i].fldState.ToUpper() + " " + QSOList.QSOlist[i].fldCountyR, QSOStatList);
                        }
                    }

                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by County:\r\n\r\n County            Total     %\r\n";
                        sumtotal = sumtotal + " ---------         -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        // Combined state-and-county values need the wider column ending at 24.
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 24, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // QTH Group  ======================================================================

                    if (QSOList.QSOlist.Count > 1)
                    {
                        QSOStatList.Clear();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                        {
                            CheckAndAdd(QSOList.QSOlist[i].fldQTHGroup, QSOStatList);
                        }


                        if (QSOStatList.Count > 1) 
                        {
                            sumtotal = "\r\n\r\n\r\n Total Contacts by QTH Group:\r\n\r\n QTH Group   Total     %\r\n";
                            sumtotal = sumtotal + " --------    -----   ---\r\n";
                            if (rbCount.Checked)
                            {
                                QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                            }
                            else
                            {
                                QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                            }
                            txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                            txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                            Application.DoEvents();
                        }
                    }

                    // Initial Totals  ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        // Same tally as the sections above, keyed on each QSO's fldInitials.
                        CheckAndAdd(QSOList.QSOlist[i].fldInitials, QSOStatList); 
                    }

                    if (QSOStatList.Count > 1) 
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Initials:\r\n\r\n Initials    Total     %\r\n";
                        sumtotal = sumtotal + " --------    -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // OPERATOR TOTALS  ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldOperator, QSOStatList);
                    }


                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Operator:\r\n\r\n Operator    Total     %\r\n";
                        sumtotal = sumtotal + " --------    -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 18, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    // STATION TOTALS  ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldStation, QSOStatList);
                    }


                    if (QSOStatList.Count > 1) 
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Station:\r\n\r\n Station           Total     %\r\n";
                        sumtotal = sumtotal + " -------           -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        // Station names use the column ending at 24, as the computer section below
                        // does.
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 24, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }


                    // COMPUTER TOTALS  ======================================================================

                    QSOStatList.Clear();

                    for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                    {
                        CheckAndAdd(QSOList.QSOlist[i].fldComputerName, QSOStatList);
                    }

                    if (QSOStatList.Count > 1)
                    {
                        sumtotal = "\r\n\r\n\r\n Total Contacts by Computer:\r\n\r\n Computer          Total     %\r\n";
                        sumtotal = sumtotal + " -------           -----   ---\r\n";
                        if (rbCount.Checked)
                        {
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                        }
                        else
                        {
                            QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                        }
                        txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 24, false);
                        txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                        Application.DoEvents();
                    }

                    if (QSOList.QSOlist.Count > 1)
                    {
                        // TRANSMITTER ID TOTALS  ======================================================================

                        QSOStatList.Clear();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                        {
                            CheckAndAdd(QSOList.QSOlist[i].fldTransmitterID, QSOStatList);
                        }

                        if (QSOStatList.Count > 1)
                        {
                            sumtotal = "\r\n\r\n\r\n Total Contacts by Trns ID:\r\n\r\n Trns ID   Total     %\r\n";
                            sumtotal = sumtotal + " -------   -----   ---\r\n";

                            if (rbCount.Checked)
                            {
                                QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();
                            }
                            else
                            {
                                QSOStatList = QSOStatList.OrderBy(x => x.fldBand).ThenByDescending(x => x.CWTot).ToList();
                            }
                            // Transmitter ID values are short, so the count column ends at 16.
                            txtStatData.Text = txtStatData.Text + WriteLines(sumLine, sumtotal, QSOStatList, 16, false);
                            txtStatData.Text = txtStatData.Text + "\r\n Total = " + GetTotal(QSOStatList);

                            Application.DoEvents();
                        }

                        // CALL TOTALS  ======================================================================

                        QSOStatList.Clear();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++) // For each QSO
                        {
                            // CheckAndAdd merges calls that differ only by letter case, so the
                            // first spelling seen is the one printed.
                            CheckAndAdd(QSOList.QSOlist[i].fldCall, QSOStatList);
                        }

                        if (QSOStatList.Count > 1) 
                        {

                            // This list is always sorted by count, whatever the radio buttons say,
                            // because the most-worked listing below needs the highest counts
                            // first.
                            QSOStatList = QSOStatList.OrderByDescending(x => x.CWTot).ThenBy(x => x.fldBand).ToList();

                            // The unique call figure is the number of distinct non-empty calls.
                            txtStatData.Text = txtStatData.Text + "\r\n\r\n\r\n Total Contacts by Unique Call = " + GetTotal(QSOStatList).ToString();

                            // The most-worked list is shown only when some call was worked more
                            // than once. Since the list is sorted, the first entry holds the
                            // highest count.
                            if (QSOStatList[0].CWTot > 1)
                            {
                                txtStatData.Text = txtStatData.Text + "\r\n\r\n Call(s) Most Worked (highest followed by second highest totals):\r\n\r\n";
                                // stop starts as true. At the first change in count it is set to
                                // false and a blank line is added; at the second change the loop
                                // breaks. So only the highest-count group and the next group
                                // print: with counts 5, 5, 3, 3, 2, the two 5s print, then a blank
                                // line, then the two 3s, and the loop stops at 2.
                                bool stop = true;
                                for (int i = 0; i < QSOStatList.Count; i++)
                                {
                                    if (i < 500)
                                    {
                                        if (i > 0)
                                        {
                                            if (QSOStatList[i].CWTot != QSOStatList[i - 1].CWTot)
                                            {
                                                if (!stop)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    txtStatData.Text = txtStatData.Text + "\r\n";
                                                    stop = false;
                                                }
                                            }
                                        }

                                        // Calls worked only once are never listed. If the second
                                        // group has a count of 1, only the blank line follows the
                                        // first group.
                                        if (QSOStatList[i].CWTot > 1)
                                        {
                                            // The line break is part of the value passed to
                                            // TabRightJustify, so its two characters count toward
                                            // the width. A 5-character call with count 3 gets 8
                                            // spaces, and the count ends at column 15 when the
                                            // leading space is included.
                                            txtStatData.Text = txtStatData.Text + " " + QSOStatList[i].fldBand + TabRightJustify(QSOStatList[i].fldBand, QSOStatList[i].CWTot.ToString("N0") + "\r\n", 16);
                                        }
                                    }
                                    else
                                    {
                                        // Limits the listing to indices 0 through 499. When index
                                        // 500 is reached, this note is appended and the loop ends.
                                        if (i >= 500) { txtStatData.Text = txtStatData.Text + " List exceeds 500 most worked call maximum.\r\n"; break; }
                                    }
                                }
                            }


                            Application.DoEvents();
                        }
                    }
                }
                else
                {
                    // Shown only when the log has no QSOs at all.
                    txtStatData.Text = txtStatData.Text + "\r\n\r\nThere isn't currently enough data to generate additional statistics.  There must be at least two different items (such as two different states, two different sections, two different countries, etc.) for a statistical category to appear.\r\n\r\nPlease enter some contacts and try again!";
                }


            }
            catch (Exception error)
            {
                // Catches any exception not handled by an inner try, such as a null category value
                // reaching CheckAndAdd or GetTotal. The report stops here with the message added
                // after the text already written.
                txtStatData.Text = txtStatData.Text + "\r\n\r\n " + error.Message;
            }

        }

        /// <summary>
        /// Appends one row per entry to the heading passed in as sumtotal and returns the result.
        /// Each row is a space and the value, then the count ending at column tab, then (unless
        /// includePercentage is false) the percentage ending at tab + 6; with justifyLeft,
        /// TabLeftJustify starts the values at those columns instead. Example: value "ND" with 12
        /// of 48 QSOs and tab 18 gives " ND", 13 spaces, "12", 4 spaces, "25", 24 characters in
        /// all.
        /// </summary>
        private string WriteLines(string sumLine, string sumtotal, List<VariablesQSOStatistics> QSOStatList, int tab, bool justifyLeft, bool includePercentage = true)
        {
            for (int i = 0; i < QSOStatList.Count; i++)
            {
                sumLine = "";
                sumLine = sumLine + " " + QSOStatList[i].fldBand;
                // The percentage is of the whole log, not of this table's entries. It therefore
                // drops when some QSOs are not in the table, as in the county section.
                Double pCount = (double)QSOStatList[i].CWTot / (double)QSOList.QSOlist.Count * 100;

                if (justifyLeft) // left justify the data instead of right justifying it
                {
                    sumLine = sumLine + TabLeftJustify(sumLine, QSOStatList[i].CWTot.ToString("N0"), tab);
                    if (includePercentage)
                    {
                        sumLine = sumLine + TabLeftJustify(sumLine, pCount.ToString("N0"), tab + 6);
                    }
                }
                else
                {
                    sumLine = sumLine + TabRightJustify(sumLine, QSOStatList[i].CWTot.ToString("N0"), tab);
                    if (includePercentage)
                    {
                        sumLine = sumLine + TabRightJustify(sumLine, pCount.ToString("N0"), tab + 6);
                    }
                }
                sumtotal = sumtotal + sumLine + "\r\n";
            }
            return sumtotal;
        }
        /// <summary>
        /// Tallies one value with a linear scan. The first entry whose value matches ignoring case
        /// (both sides ToUpper) gets CWTot incremented; otherwise a new entry is added with CWTot
        /// 1, keeping the first spelling seen. bNew is true when a match was found, so the add runs
        /// only on a miss. An empty string is tallied as its own value. A null value throws as soon
        /// as it is compared with another entry.
        /// </summary>
        private void CheckAndAdd(string qBand, List<VariablesQSOStatistics> QSOStatList)
        {
            bool bNew = false;
            for (int i = 0; i < QSOStatList.Count; i++) // For each item in the stat list, see if the QSOStatList vband matches the qso vband
            {
                if (qBand.ToUpper() == QSOStatList[i].fldBand.ToUpper()) // band field in the list item is call or band or state etc.
                {
                    QSOStatList[i].CWTot++;
                    bNew = true;
                    break;
                }
            }
            if (!bNew)
            {
                VariablesQSOStatistics vQ = new VariablesQSOStatistics();
                vQ.fldBand = qBand;
                vQ.CWTot = 1;
                QSOStatList.Add(vQ);
            }
        }
        /// <summary>
        /// Copies the whole report as text, tells the user to paste it in a fixed-width font so the
        /// padded columns stay aligned, then moves focus to the Done button.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.SetText(txtStatData.Text);
            MessageBox.Show(
"Data copied successfully.  To preserve column alignment," +
" after you paste the information in your receiving program," +
" be sure to use a fixed width font such as Courier New."
                , "Data Copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
            button1.Focus();
        }

        /// <summary>
        /// The designer turns off the control box, so this button is how the form is closed.
        /// Dispose follows Close to release the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        /// <summary>
        /// Counts entries whose value is non-empty and returns the number as a string. For example,
        /// the values "ND", "MN" and "" give "2". A null value throws on Length.
        /// </summary>
        private string GetTotal(List<VariablesQSOStatistics> QSOStatList)
        {
            int iRet = 0;
            for (int i = 0; i < QSOStatList.Count; i++)
            {
                if (QSOStatList[i].fldBand.Length > 0) { iRet++; }
            }
            return iRet.ToString();
        }

        /// <summary>
        /// Both radio buttons route here, so switching from one to the other can raise this handler
        /// for each of them. Outside Load and outside a rebuild, it sets formloading as a busy flag
        /// and rebuilds. A change that arrives during the rebuild, which is possible because
        /// CalculateStatistics pumps messages with Application.DoEvents, only sets rebuildPending,
        /// and the loop then runs again. The final choice is saved to
        /// Variables.StatisticsSortOnCount.
        /// </summary>
        private void rbCount_CheckedChanged(object sender, EventArgs e)
        {
            if (!formloading)
            {
                formloading = true;
                do
                {
                    rebuildPending = false;
                    // Blanks the box right away. CalculateStatistics replaces the text anyway when
                    // it writes the header.
                    txtStatData.Text = "";
                    CalculateStatistics();
                } while (rebuildPending);
                formloading = false;
                Variables.StatisticsSortOnCount = rbCount.Checked;
            }
            else { rebuildPending = true; }
        }

        private void rbAlpha_CheckedChanged(object sender, EventArgs e)
        {
            // Delegates so that both buttons share one rebuild path and one reentrancy guard.
            rbCount_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Finds runs: stretches of QSOs that are next to each other in list order and on the same
        /// rounded frequency. Returns text with the total running and search-and-pounce QSO counts
        /// and one row per run. Returns an empty string when there are fewer than two QSOs, or on
        /// any exception.
        /// </summary>
        private string CalculateRunTotals()
        {
            try
            {
                // newRun is true while a run is open. startQ is the list index of the run's first
                // QSO, endQ the index of its last, and numberOfQsos its length; totalQsosRun adds
                // up all runs.
                bool newRun = false; ;
                int totalQsosRun = 0;
                int numberOfQsos = 0;
                int startQ = -1;
                int endQ = -1;
                double freqA = 0;
                double freqB = 0;
                string startRun = "";
                string endRun = "";
                string runActivityStr = "";
                double totalMinutesRun = 0.0;

                if (QSOList.QSOlist.Count > 1)
                {
                    // Compares each QSO with the one before it. With two QSOs the loop runs once,
                    // with i = 1.
                    for (int i = 1; i < QSOList.QSOlist.Count; i++) // If count = 2, then this counts correctly 
                    {
                        // A frequency that does not parse becomes 0, which ends any open run and
                        // prevents a new one from starting.
                        double.TryParse(QSOList.QSOlist[i - 1].fldFrequency, out freqA);
                        double.TryParse(QSOList.QSOlist[i].fldFrequency, out freqB);

                        if (freqA > 0 && freqB > 0)
                        {
                            // Rounding precision depends on the later QSO's fldMode: 3 decimals by
                            // default, 4 for CW and 5 for DIG. For example, 14.0251 and 14.0254
                            // match as phone (both round to 14.025) but not as CW.
                            int roundLen = 3;
                            if (QSOList.QSOlist[i].fldMode != null && QSOList.QSOlist[i].fldMode == "CW") { roundLen = 4; }
                            if (QSOList.QSOlist[i].fldMode != null && QSOList.QSOlist[i].fldMode == "DIG") { roundLen = 5; }

                            freqA = Math.Round(freqA, roundLen);
                            freqB = Math.Round(freqB, roundLen);

                            if (freqA == freqB)
                            {
                                // On the first match, the earlier QSO is counted too, so a
                                // matching pair adds 2 and each further matching QSO adds 1.
                                // Frequencies A, A, A, B give one run of 3 QSOs starting at index
                                // 0.
                                if (!newRun)
                                {
                                    totalQsosRun = totalQsosRun + 1;
                                    numberOfQsos = 1;
                                    startRun = ConcenateDateTime(i - 1);
                                    startQ = i - 1;
                                }
                                newRun = true;
                                totalQsosRun = totalQsosRun + 1;
                                numberOfQsos = numberOfQsos + 1;
                            }
                        }

                        // Record the totals from freqA and reset

                        if (i == QSOList.QSOlist.Count - 1 || freqA <= 0 || freqB <= 0 || freqA != freqB)
                        {
                            // A run closes at the end of the list or when the pair does not match.
                            // lastInRun is i when the pair still matched, which can only happen at
                            // the end of the list; otherwise it is i - 1, the last matching QSO.
                            if (newRun)
                            {
                                int lastInRun = (freqA > 0 && freqB > 0 && freqA == freqB) ? i : i - 1;
                                endRun = ConcenateDateTime(lastInRun);
                                endQ = lastInRun;

                                double dTotalMinutes = CalculateTimeSpan(startQ, endQ);
                                // Durations under a minute count as 1 minute, which also covers
                                // times that failed to parse and entries out of time order. This
                                // keeps the rate from dividing by zero or a negative number: 3
                                // QSOs in 0.5 minutes becomes 180.0 Qs/Hr.
                                if (dTotalMinutes < 1) { dTotalMinutes = 1; }

                                // For example, 12 QSOs over 20 minutes gives 36.0 Qs/Hr.
                                double dQHr = ((double)numberOfQsos / (double)dTotalMinutes) * 60;

                                // Row columns end at 9, 14, 26, 38, 46 and 53. freqA here is the
                                // run's rounded frequency, because a run stays open only while
                                // freqA matches the QSO before it.
                                string sTemp1 = TabRightJustify("", freqA.ToString("N3"), 9);
                                sTemp1 = sTemp1 + TabRightJustify(sTemp1, numberOfQsos.ToString("N0"), 14);
                                sTemp1 = sTemp1 + TabRightJustify(sTemp1, startRun, 26);
                                sTemp1 = sTemp1 + TabRightJustify(sTemp1, endRun, 38);
                                sTemp1 = sTemp1 + TabRightJustify(sTemp1, dTotalMinutes.ToString("N0"), 46);
                                sTemp1 = sTemp1 + TabRightJustify(sTemp1, dQHr.ToString("N1"), 53);

                                runActivityStr = runActivityStr + "\r\n " + sTemp1;
                                newRun = false;
                                numberOfQsos = 0;
                                startQ = -1; endQ = -1;
                                totalMinutesRun = totalMinutesRun + dTotalMinutes;
                            }
                        }

                        freqA = 0;
                        freqB = 0;
                    }

                    // Headings and the title are added, ahead of the rows, only when at least one
                    // run was found.
                    if (runActivityStr.Length > 0)
                    {
                        string tempHeadings = "";
                        tempHeadings = tempHeadings + "\r\n Frequency";
                        tempHeadings = tempHeadings + TabRightJustify(tempHeadings, "QSOs", 17);
                        tempHeadings = tempHeadings + TabRightJustify(tempHeadings, "Start", 26);
                        tempHeadings = tempHeadings + TabRightJustify(tempHeadings, "Stop", 37);
                        tempHeadings = tempHeadings + TabRightJustify(tempHeadings, "Minutes", 49);
                        tempHeadings = tempHeadings + TabRightJustify(tempHeadings, "Qs/Hr", 56) + "\r\n";

                        string tempHeadinga = " ---------";
                        tempHeadinga = tempHeadinga + TabRightJustify(tempHeadinga, "----", 15);
                        tempHeadinga = tempHeadinga + TabRightJustify(tempHeadinga, "-----------", 27);
                        tempHeadinga = tempHeadinga + TabRightJustify(tempHeadinga, "-----------", 39);
                        tempHeadinga = tempHeadinga + TabRightJustify(tempHeadinga, "-------", 47);
                        tempHeadinga = tempHeadinga + TabRightJustify(tempHeadinga, "------", 54);
                        tempHeadings = tempHeadings + tempHeadinga;

                        runActivityStr = "\r\n\r\n                 Run Activity Summary\r\n" + tempHeadings + runActivityStr;
                    }

                    // The running rate is total run QSOs over total run minutes, so 90 QSOs in 120
                    // minutes gives 45.0. Search-and-pounce counts every QSO that is not part of a
                    // run.
                    string returnRuns = "\r\n\r\n Total QSOs Running = " + totalQsosRun.ToString("N0");
                    if (totalMinutesRun > 0)
                    {
                        returnRuns = returnRuns + ", Minutes = " + totalMinutesRun.ToString("N0") + ", Rate = " + ((double)totalQsosRun / ((double)totalMinutesRun / 60)).ToString("N1");
                    }
                    returnRuns = returnRuns + "\r\n Total QSOs Search and Pounce = " + (QSOList.QSOlist.Count - totalQsosRun).ToString("N0") + runActivityStr;
                    return returnRuns;
                }
                else { return ""; }
            }
            catch { return ""; }
        }
        /// <summary>
        /// Returns the minutes from QSO startQ to QSO endQ, each parsed from its date and time
        /// strings joined by a space. Returns 0 if either fails to parse or the lookup throws. The
        /// result is negative when endQ's timestamp is earlier than startQ's.
        /// </summary>
        private double CalculateTimeSpan(int startQ, int endQ)
        {
            try
            {
                DateTime time2;
                bool parseSuccess = DateTime.TryParse(QSOList.QSOlist[endQ].fldDateStr + " " + QSOList.QSOlist[endQ].fldTimeOnStr, out time2);

                DateTime time;
                bool parseSuccess2 = DateTime.TryParse(QSOList.QSOlist[startQ].fldDateStr + " " + QSOList.QSOlist[startQ].fldTimeOnStr, out time);

                if (parseSuccess && parseSuccess2)
                {
                    TimeSpan span = time2 - time;
                    return span.TotalMinutes;
                }
                else { return 0; }
            }
            catch { return 0; }
        }

        /// <summary>
        /// Formats QSO i as "MM/dd HH:mm" for the run table, parsing the time and the date
        /// separately. A part that fails to parse is left empty, so the result can be just a space
        /// plus the time, or the date plus a trailing space. An exception gives an empty string.
        /// </summary>
        private string ConcenateDateTime(int i)
        {
            try
            {
                DateTime time = Convert.ToDateTime("1099/01/01");
                bool parseSuccess = DateTime.TryParse(QSOList.QSOlist[i].fldTimeOnStr, out time);
                string concen = "";
                if (parseSuccess)
                {
                    concen = time.ToString("HH:mm");
                }

                string date = "";

                if (DateTime.TryParse(QSOList.QSOlist[i].fldDateStr, out time))
                {
                    date = time.ToString("MM/dd");
                }
                return date + " " + concen;
            }
            catch { return ""; }
        }
    }
}
