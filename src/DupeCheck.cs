/*
 * Answers whether a call has already been worked, either by counting matching rows in the Access
 * log file with SQL or by scanning the in-memory QSOList.QSOlist. Both paths match on call, band,
 * mode group and county fields, taking band and mode from Variables.currentBand and
 * RigInterface.PH_CWorDig(Variables.currentMode). List methods also build text for the UI: prefix
 * or partial call hints, a "Duplicate!" message, or a filtered QSOListTemp that
 * MainWorker.ListCallsInTempList shows. RemoveAllDuplicatesFromFile thins the list and then
 * rewrites the database from it, so the list is the source the file is rebuilt from.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZalleDor
{
    internal class DupeCheck
    {
        /// <summary>
        /// Shared by every SQL dupe query so only one thread opens the database file at a time.
        /// </summary>
        private static object SpinLock = new object();

        /// <summary>
        /// Returns the row count for an exact match on call, current band, current mode group and
        /// both counties; a result above zero means the contact is already logged, and -1 means the
        /// query failed.
        /// </summary>
        public static int DupeCheckFromFile(string CallToCheck, string CountyR, string CountyS)
        {
            return CallBandModeContest(CallToCheck, Variables.currentBand, RigInterface.PH_CWorDig(Variables.currentMode), CountyR, CountyS);
        }

        /// <summary>
        /// Doubles each single quote so a value such as O'Neil stays inside its quoted SQL literal;
        /// null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// These variants count matches on fewer columns than the full check, but the two county
        /// fields are always compared.
        /// </summary>
        private static int CallOnly(string CallToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        private static int CallBand(string CallToCheck, string BandToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldBand = '" + SqlText(BandToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        private static int CallBandModeContest(string CallToCheck, string BandToCheck, string ModeContestToCheck, string CountyR, string CountyS)
        {
            var dupeSQL = "SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldBand = '" + SqlText(BandToCheck) + "' and fldModeContest = '" + SqlText(ModeContestToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'";
            return CheckifDupe(dupeSQL);
        }

        private static int CallModeContest(string CallToCheck, string ModeContestToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldModeContest = '" + SqlText(ModeContestToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        /// <summary>
        /// Returns the first column of the first row, which for the COUNT(*) queries above is the
        /// number of matching contacts.
        /// </summary>
        private static int CheckifDupe(string SQLCommand)
        {
            lock (SpinLock)
            {
                if (ApplicationPath.FileExists(MainWorker.userPathFile))
                {
                    try
                    {
                        // The connection string points the Jet OLE DB provider at the user's log
                        // file.
                        var ds = AccessDatabaseManager.GetDatasetResetCounter("Provider=Microsoft.Jet.OLEDB.4.0; Ole DB Services=-4; Data Source=" + MainWorker.userPathFile, SQLCommand);
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            return Convert.ToInt32(dr[0]);
                        }
                    }
                    catch
                    {
                        // A read failure shows a message box and returns -1 while the lock is
                        // still held.
                        MessageBox.Show("Dupe Check Error.  Error accessing\r\n\r\n" + MainWorker.userPathFile, "Dupe Check Error.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return -1;
                    }
                }
            }
            // Reached when the file does not exist or the query returns no rows; the message box
            // is shown after the lock is released.
            MessageBox.Show("Unable to connect to " + MainWorker.userPathFile, "Unable to read database.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return -1;
        }

        /// <summary>
        /// Keeps the first occurrence of each call, band, mode group and county combination, then
        /// recreates the database file and adds the remaining records back one by one.
        /// </summary>
        public static void RemoveAllDuplicatesFromFile(ProgressBar p)
        {
            p.Value = 0;
            p.Maximum = QSOList.QSOlist.Count;
            p.Visible = true;
            for (var j = 0; j < QSOList.QSOlist.Count; j++)
            {
                // The list shrinks as dupes are removed, so Maximum is reset on each pass to keep
                // Value within range.
                p.Maximum = QSOList.QSOlist.Count;
                p.Value = j;
                for (var i = j + 1; i < QSOList.QSOlist.Count; i++)
                    // find dupes .. i started at j+1 so we don't compare ourselves
                {
                    if (QSOList.QSOlist[i].fldCall == QSOList.QSOlist[j].fldCall && QSOList.QSOlist[i].fldBand == QSOList.QSOlist[j].fldBand && QSOList.QSOlist[i].fldModeContest == QSOList.QSOlist[j].fldModeContest && QSOList.QSOlist[i].fldCountyR == QSOList.QSOlist[j].fldCountyR && QSOList.QSOlist[i].fldCountyS == QSOList.QSOlist[j].fldCountyS)
                    {
                        QSOList.QSOlist.RemoveAt(i);
                        // RemoveAt shifts the next record into slot i, so stepping back rechecks
                        // that slot; with A,B,A,A and j=0, index 2 is removed twice and the list
                        // ends as A,B.
                        i--;
                    }
                }
            }

            // The file is recreated empty before any records are added, so its contents come only
            // from the deduplicated list.
            MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);
            int cc;
            cc = 0;
            p.Value = 0;
            p.Maximum = QSOList.QSOlist.Count;
            foreach (VariablesQSORecord qsoRecord in QSOList.QSOlist)
            {
                p.Value = cc;
                MainWorker.AddRecord(qsoRecord, 1);
                cc++;
            }
            AccessDatabaseManager.CloseMDBConnection();
            p.Visible = false;
        }

        /// <summary>
        /// Clears the temp list first so results from an earlier lookup don't pile up, then copies
        /// records whose call matches exactly.
        /// </summary>
        public static void ListPrevousContacts(string CallToCheck, ListView l)
        {
            QSOListTemp.QSOlistTemp.Clear();
            foreach (VariablesQSORecord oq in QSOList.QSOlist)
            {
                if (oq.fldCall == CallToCheck)
                    QSOListTemp.QSOlistTemp.Add(oq);
            }

            MainWorker.ListCallsInTempList(l, QSOListTemp.QSOlistTemp.Count);
        }

        /// <summary>
        /// Same as the exact lookup, but a record qualifies when the typed text appears anywhere in
        /// its call.
        /// </summary>
        public static void ListPrevousContactsIncludingPartials(string CallToCheck, ListView l)
        {
            QSOListTemp.QSOlistTemp.Clear();
            foreach (VariablesQSORecord qs in QSOList.QSOlist)
            {
                if (qs.fldCall.IndexOf(CallToCheck) > -1)
                {
                    QSOListTemp.QSOlistTemp.Add(qs);
                }
            }

            MainWorker.ListCallsInTempList(l, QSOListTemp.QSOlistTemp.Count);
        }

        /// <summary>
        /// Builds a space-separated list of calls that start with, or when AnyPortionOfCall is set
        /// contain, the typed text, limited to the current band and mode group and the given sent
        /// county.
        /// </summary>
        public static string PossibleDupesFromList(string CallToCheck, bool AnyPortionOfCall, string CountyS)
        {
            var tempDupeList = "";
            if (CallToCheck.Length > 0)
            {
                foreach (VariablesQSORecord qs in QSOList.QSOlist)
                {
                    // Passing an empty CountyR makes the filter ignore the received county.
                    if (OtherCriteriaForDupesFromList(qs, CallToCheck, "", CountyS))
                    {
                        // This length check keeps Substring from running past the end of calls
                        // shorter than the typed text.
                        if (qs.fldCall.Length >= CallToCheck.Length)
                        {
                            if (!AnyPortionOfCall)
                            {
                                if (CallToCheck.CompareTo(qs.fldCall.Substring(0, CallToCheck.Length)) == 0)
                                {
                                    tempDupeList += qs.fldCall + " ";
                                }

                                // The length limit is tested after every candidate record, so the
                                // text returned can exceed 130 characters by at most one call and
                                // a space.
                                if (tempDupeList.Length > 130)
                                {
                                    return tempDupeList;
                                }
                            }
                            else
                            {
                                if (qs.fldCall.IndexOf(CallToCheck) > -1)
                                {
                                    tempDupeList += qs.fldCall + " ";
                                }

                                if (tempDupeList.Length > 130)
                                {
                                    return tempDupeList;
                                }
                            }
                        }
                    }
                }
            }

            return tempDupeList;
        }

        /// <summary>
        /// Reports only the first exact match and returns an empty string when there is none or the
        /// call is empty.
        /// </summary>
        public static string DupeCheckFromList(string CallToCheck, string CountyR = "", string CountyS = "")
        {
            var returnString = "";
            if (CallToCheck.Length > 0)
            {
                foreach (VariablesQSORecord qs in QSOList.QSOlist)
                {
                    if (OtherCriteriaForDupesFromList(qs, CallToCheck, CountyR, CountyS) && qs.fldCall == CallToCheck)
                    {
                        string call = qs.fldCall + " at ";
                        string fldD = qs.fldDateStr;
                        string fldT = qs.fldTimeOnStr;
                        var formattedDate = Convert.ToDateTime("1900-01-01");
                        // If date and time don't parse, fldD keeps the raw stored date; a parsed 5
                        // June 14:07 becomes "6/05 14:07".
                        if (DateTime.TryParse(fldD + " " + fldT, out formattedDate))
                        {
                            fldD = formattedDate.ToString("M/dd H:mm"); ;
                        }

                        string fldB = qs.fldBand + " " + qs.fldModeContest;
                        int n = qs.fldPrimaryKey;
                        // The softer "if not Rover" wording is chosen only when no received county
                        // was given and the stored fldSPCNum is "ND".
                        if (CountyR.Length > 0 || qs.fldSPCNum != "ND")
                        {
                            returnString = "Duplicate!  " + call + fldD + " on " + fldB + ", Rec# " + n;
                        }
                        else
                        {
                            returnString = "Duplicate if not Rover!  " + call + fldD + " on " + fldB + ", Rec# " + n;
                        }

                        // The dupe message is passed to N3FJPTCP.CallTabDupeEvent before it is
                        // returned.
                        N3FJPTCP.CallTabDupeEvent(CallToCheck, returnString);
                        return returnString;
                    }
                }
            }

            return returnString;
        }

        private static bool OtherCriteriaForDupesFromList(VariablesQSORecord qso, string CallToCheck, string CountyR, string CountyS)
        {
            var returnfunction = false;
            // An empty CountyR means any received county matches; otherwise fldCountyR must equal
            // it, and band, mode group and sent county must always match.
            if (!(CountyR.Length > 0))
            {
                if (qso.fldBand == Variables.currentBand && qso.fldModeContest == RigInterface.PH_CWorDig(Variables.currentMode) && qso.fldCountyS == CountyS)
                    returnfunction = true;
            }
            else
            {
                if (qso.fldBand == Variables.currentBand && qso.fldModeContest == RigInterface.PH_CWorDig(Variables.currentMode) && qso.fldCountyR == CountyR && qso.fldCountyS == CountyS)
                    returnfunction = true;
            }
            return returnfunction;
        }
    }
}
