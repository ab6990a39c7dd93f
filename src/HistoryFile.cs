/*
 * Keeps a per-callsign store of exchange data from past contacts, saved as a quoted,
 * comma-separated text file with a header row and 20 columns. OpenHistoryFile loads that file into
 * the shared HistoryFileList.HFList, sorts it by call and copies the calls into CallToArray.
 * LookupCall then finds a call in CallToArray and uses the same index into HFList to prefill empty
 * form fields. CreateHistoryFile folds the QSOList log into HFList, newer data winning field by
 * field, and rewrites the file. MergeHistoryFiles does the same with a second history file and
 * then reloads, and ClearHistoryFile empties both lists and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace ZalleDor
{
    internal class HistoryFile
    {
        /// <summary>
        /// Holds the calls in the same order as HistoryFileList.HFList, so an index found here is a
        /// valid index there. Only OpenHistoryFile rebuilds it, so after HFList is re-sorted or
        /// grown elsewhere the two line up again only once OpenHistoryFile runs.
        /// </summary>
        public static List<string> CallToArray = new List<string>();


        /// <summary>
        /// Updates the in-memory history from every logged QSO and rewrites the whole file from it.
        /// Does nothing when history processing is disabled, and any exception is shown in a
        /// message box instead of being thrown.
        /// </summary>
        public static void CreateHistoryFile()
        {
            if (Variables.HistoryFileProcessingDisabled)
            {
                return;
            }

            try
            {
                // UTC is used only for the year in the age test below.
                DateTime CurrentDate = DateTime.UtcNow;

                // Marks records for removal by blanking their call rather than deleting them,
                // which keeps the loop's indices valid; rows with an empty call are skipped when
                // the file is written. A record goes when its date does not parse, when it is more
                // than five calendar years old, or when its call holds a space. The age test
                // compares years only: with current year Y, a record from any month of Y-6 is
                // dropped, while one from January of Y-5 is kept.
                for (int i = 0; i < HistoryFileList.HFList.Count; i++)
                {
                    DateTime dfile = DateTime.UtcNow;
                    if (!DateTime.TryParse(HistoryFileList.HFList[i].DateQSO, out dfile)
                        || CurrentDate.Year - dfile.Year > 5
                        || HistoryFileList.HFList[i].Call.Contains(" "))
                    {
                        HistoryFileList.HFList[i].Call = "";
                    }
                }

                // For each QSO, the first history record with exactly the same call is updated and
                // the search stops; the match is case-sensitive, and loaded calls are uppercased
                // while QSO calls are compared as they are. If no record matches, a new record is
                // built further down.
                for (int j = 0; j < QSOList.QSOlist.Count; j++)
                {
                    bool CallInHistory = false;

                    for (int i = 0; i < HistoryFileList.HFList.Count; i++)
                    {
                        if (QSOList.QSOlist[j].fldCall == HistoryFileList.HFList[i].Call)
                        {
                            CallInHistory = true;

                            DateTime histdate = DateTime.UtcNow;
                            bool dateHistParse = DateTime.TryParse(HistoryFileList.HFList[i].DateQSO, out histdate);
                            DateTime qsodate = DateTime.UtcNow;
                            bool dateQSOParse = DateTime.TryParse(QSOList.QSOlist[j].fldDateStr, out qsodate);
                            // If either date fails to parse, the break leaves the record
                            // untouched, but CallInHistory is already true, so no second record is
                            // added for this call either.
                            if (!dateHistParse || !dateQSOParse)
                            {
                                break;
                            }


                            /* This code can only be performed when both dates are converted tp DateTime. Otherwise, strange field assignments may occur. */
                            HistoryFileList.HFList[i].Call = QSOList.QSOlist[j].fldCall;
                            // DateTime.Compare returns a negative value for an earlier first date,
                            // so > -1 means the QSO is on or after the stored date, and only then
                            // does the record's date move forward. histdate keeps the old value,
                            // so the field updates below still compare against the date the record
                            // had before this step.
                            if (DateTime.Compare(qsodate, histdate) > -1)
                            {
                                HistoryFileList.HFList[i].DateQSO = QSOList.QSOlist[j].fldDateStr;
                            }

                            // Each field goes through GetFieldValue, so an empty QSO value never
                            // erases stored data.
                            HistoryFileList.HFList[i].fldPrecedence = GetFieldValue(QSOList.QSOlist[j].fldPrecedence, qsodate, histdate, HistoryFileList.HFList[i].fldPrecedence);

                            // JOTA QSOs do not update Check, and the new-record path below stores
                            // an empty Check for them.
                            if (QSOList.QSOlist[j].fldContestID != "JOTA")
                            {
                                HistoryFileList.HFList[i].fldCheck = GetFieldValue(QSOList.QSOlist[j].fldCheck, qsodate, histdate, HistoryFileList.HFList[i].fldCheck);
                            }

                            HistoryFileList.HFList[i].fldSection = GetFieldValue(QSOList.QSOlist[j].fldSection, qsodate, histdate, HistoryFileList.HFList[i].fldSection);

                            // Class is taken only from Field Day QSOs, and the WFD class goes to
                            // its own column. Both are read from the QSO's fldClass, and other
                            // contests leave these columns as they were.
                            if (QSOList.QSOlist[j].fldContestID == "ARRL-FIELD-DAY" || QSOList.QSOlist[j].fldContestID == "ARRL-FD")
                            {
                                HistoryFileList.HFList[i].fldClass = GetFieldValue(QSOList.QSOlist[j].fldClass, qsodate, histdate, HistoryFileList.HFList[i].fldClass);
                            }
                            else
                            {
                                HistoryFileList.HFList[i].fldClass = HistoryFileList.HFList[i].fldClass;
                            }

                            if (QSOList.QSOlist[j].fldContestID == "WFD")
                            {
                                HistoryFileList.HFList[i].fldClassWFD = GetFieldValue(QSOList.QSOlist[j].fldClass, qsodate, histdate, HistoryFileList.HFList[i].fldClassWFD);
                            }
                            else
                            {
                                HistoryFileList.HFList[i].fldClassWFD = HistoryFileList.HFList[i].fldClassWFD;
                            }

                            double dNumber = 0;
                            bool CanConvert = double.TryParse(QSOList.QSOlist[j].fldSPCNum, out dNumber);
                            // The exchange field is stored as SPC only when it is not numeric, is
                            // shorter than four characters and is not "USA". For example "ON" or
                            // "VE3" qualifies, while "599", "1234" or "ABCD" does not.
                            if (!CanConvert && QSOList.QSOlist[j].fldSPCNum.Length < 4 && QSOList.QSOlist[j].fldSPCNum != "USA")
                            {
                                HistoryFileList.HFList[i].fldSpcNum = GetFieldValue(QSOList.QSOlist[j].fldSPCNum, qsodate, histdate, HistoryFileList.HFList[i].fldSpcNum);
                            }
                            else
                            {
                                HistoryFileList.HFList[i].fldSpcNum = HistoryFileList.HFList[i].fldSpcNum;
                            }

                            HistoryFileList.HFList[i].fldName = GetFieldValue(QSOList.QSOlist[j].fldNameR, qsodate, histdate, HistoryFileList.HFList[i].fldName);

                            HistoryFileList.HFList[i].fldState = GetFieldValue(QSOList.QSOlist[j].fldState, qsodate, histdate, HistoryFileList.HFList[i].fldState);

                            HistoryFileList.HFList[i].fldCounty = GetFieldValue(QSOList.QSOlist[j].fldCountyR, qsodate, histdate, HistoryFileList.HFList[i].fldCounty);

                            HistoryFileList.HFList[i].fldGrid = GetFieldValue(QSOList.QSOlist[j].fldGridR, qsodate, histdate, HistoryFileList.HFList[i].fldGrid);

                            HistoryFileList.HFList[i].fld1010 = GetFieldValue(QSOList.QSOlist[j].fldTenTen, qsodate, histdate, HistoryFileList.HFList[i].fld1010);

                            // In these CWOps contests the same exchange field holds the member
                            // number, which goes to its own column instead.
                            if (QSOList.QSOlist[j].fldContestID == "CWOPS-CWT" || QSOList.QSOlist[j].fldContestID == "CW-OPS")
                            {
                                HistoryFileList.HFList[i].fldCWOps = GetFieldValue(QSOList.QSOlist[j].fldSPCNum, qsodate, histdate, HistoryFileList.HFList[i].fldCWOps);
                            }
                            else
                            {
                                HistoryFileList.HFList[i].fldCWOps = HistoryFileList.HFList[i].fldCWOps;
                            }

                            // For ARRL-DX the exchange field is a power value. The candidate from
                            // GetFieldValue, new or kept, is accepted only if its first character
                            // parses as a number or the whole value is K or KW in any case, e.g.
                            // "100" or "kw". Otherwise the stored power is cleared, even when it
                            // was the old value that failed.
                            if (QSOList.QSOlist[j].fldContestID == "ARRL-DX")
                            {
                                string pwr = GetFieldValue(QSOList.QSOlist[j].fldSPCNum, qsodate, histdate, HistoryFileList.HFList[i].fldPower);

                                CanConvert = false;
                                if (pwr.Length > 0)
                                {
                                    CanConvert = double.TryParse(pwr.Substring(0, 1), out dNumber);
                                    if (!CanConvert)
                                    {
                                        if (pwr.ToUpper() == "K" || pwr.ToUpper() == "KW")
                                        {
                                            CanConvert = true;
                                        }
                                    }
                                }
                                if (CanConvert)
                                {
                                    HistoryFileList.HFList[i].fldPower = pwr;
                                }
                                else
                                {
                                    HistoryFileList.HFList[i].fldPower = "";
                                }
                                
                            }
                            else
                            {
                                HistoryFileList.HFList[i].fldPower = HistoryFileList.HFList[i].fldPower;
                            }
                            break;
                        }

                    }
                    // A QSO with no matching record starts a new one, unless its call contains a
                    // space. Fields a contest does not supply, by the same contest rules as above,
                    // are stored as empty strings, so the new row fills all 20 columns.
                    if (!CallInHistory && !QSOList.QSOlist[j].fldCall.Contains(" "))
                    {
                        HistoryFileVariables hfv = new HistoryFileVariables();
                        hfv.Call = QSOList.QSOlist[j].fldCall;
                        hfv.DateQSO = QSOList.QSOlist[j].fldDateStr;
                        hfv.fldPrecedence = QSOList.QSOlist[j].fldPrecedence;
                        if (QSOList.QSOlist[j].fldContestID != "JOTA")
                        {
                            hfv.fldCheck = QSOList.QSOlist[j].fldCheck;
                        }
                        else
                        {
                            hfv.fldCheck = "";
                        }
                        hfv.fldSection = QSOList.QSOlist[j].fldSection;
                        if (QSOList.QSOlist[j].fldContestID == "ARRL-FIELD-DAY" || QSOList.QSOlist[j].fldContestID == "ARRL-FD")
                        {
                            hfv.fldClass = QSOList.QSOlist[j].fldClass;
                        }
                        else
                        {
                            hfv.fldClass = "";
                        }
                        if (QSOList.QSOlist[j].fldContestID == "WFD")
                        {
                            hfv.fldClassWFD = QSOList.QSOlist[j].fldClass;
                        }
                        else
                        {
                            hfv.fldClassWFD = "";
                        }

                        double dNumber = 0;
                        bool CanConvert = double.TryParse(QSOList.QSOlist[j].fldSPCNum, out dNumber);
                        // Same SPC rule as for updates; a rejected value is stored as empty.
                        if (!CanConvert && QSOList.QSOlist[j].fldSPCNum.Length < 4 && QSOList.QSOlist[j].fldSPCNum != "USA")
                        {
                            hfv.fldSpcNum = QSOList.QSOlist[j].fldSPCNum;
                        }
                        else
                        {
                            hfv.fldSpcNum = "";
                        }
                        hfv.fldName = QSOList.QSOlist[j].fldNameR;
                        hfv.fldState = QSOList.QSOlist[j].fldState;
                        hfv.fldCounty = QSOList.QSOlist[j].fldCountyR;
                        hfv.fldGrid = QSOList.QSOlist[j].fldGridR;
                        hfv.fld1010 = QSOList.QSOlist[j].fldTenTen;

                        if (QSOList.QSOlist[j].fldContestID == "CWOPS-CWT" || QSOList.QSOlist[j].fldContestID == "CW-OPS")
                        {
                            hfv.fldCWOps = QSOList.QSOlist[j].fldSPCNum;
                        }
                        else
                        {
                            hfv.fldCWOps = "";
                        }
                        // Same power rule as for updates, applied to this QSO's value alone.
                        if (QSOList.QSOlist[j].fldContestID == "ARRL-DX")
                        {
                            string pwr = QSOList.QSOlist[j].fldSPCNum;

                            CanConvert = false;
                            if (pwr.Length > 0)
                            {
                                CanConvert = double.TryParse(pwr.Substring(0, 1), out dNumber);
                                if (!CanConvert)
                                {
                                    if (pwr.ToUpper() == "K" || pwr.ToUpper() == "KW")
                                    {
                                        CanConvert = true;
                                    }
                                }
                            }
                            if (CanConvert)
                            {
                                hfv.fldPower = pwr;
                            }
                            else
                            {
                                hfv.fldPower = "";
                            }
                        }
                        else
                        {
                            hfv.fldPower = "";
                        }
                        // New records start with empty Fut3 to Fut7; only rows loaded or merged
                        // from a file can carry values there.
                        hfv.fldFut3 = "";
                        hfv.fldFut4 = "";
                        hfv.fldFut5 = "";
                        hfv.fldFut6 = "";
                        hfv.fldFut7 = "";

                        HistoryFileList.HFList.Add(hfv);
                    }
                }
                // Re-sorts by call, then by the date text in descending order, which is a string
                // order and not a parsed date order. The call order is what the lookup depends on
                // once OpenHistoryFile rebuilds CallToArray from this list.
                HistoryFileList.HFList = HistoryFileList.HFList.OrderBy(x => x.Call).ThenByDescending(x => x.DateQSO).ToList();


                // Every field is wrapped in double quotes and joined with "," so the columns match
                // the parser used when reading. A quote inside a value is left out, as the
                // parser drops it too, so the row keeps its columns.
                string q = '"'.ToString();
                string c = ",";
                string qcq = q + c + q;

                StringBuilder file = new StringBuilder();

                // Header row of 20 column names. The readers skip any row whose first column reads
                // CALL and take the rest by position, so this order must match theirs.
                file.Append(q + "Call" + qcq + "Date" + qcq + "Prec" + qcq + "Check" + qcq + "Sec" +
                    qcq + "Class" + qcq + "ClassWFD" + qcq + "SpcNum" + qcq + "Name" + qcq + "State" + qcq + "County" + qcq + "Grid" + qcq + "1010" +
                    qcq + "CWOps" + qcq + "Pwr" + qcq + "Future" + qcq + "Future" + qcq + "Future" + qcq + "Future" + qcq + "Future" + q + "\r\n");

                for (int i = 0; i < HistoryFileList.HFList.Count; i++)
                {
                    // Rows blanked above, or with a null call, are dropped here, which is how old
                    // and invalid records leave the file.
                    if (HistoryFileList.HFList[i].Call != null && HistoryFileList.HFList[i].Call.Length > 0)
                    {
                        file.Append(q + QuoteSafe(HistoryFileList.HFList[i].Call) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].DateQSO) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldPrecedence) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldCheck) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldSection) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldClass) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldClassWFD) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldSpcNum) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldName) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldState) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldCounty) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldGrid) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fld1010) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldCWOps) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldPower) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldFut3) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldFut4) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldFut5) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldFut6) + qcq);
                        file.Append(QuoteSafe(HistoryFileList.HFList[i].fldFut7) + q + "\r\n");
                    }
                }

                // OpenHistoryFile and ClearHistoryFile use the same path rule: a non-empty
                // alternative location replaces the default file in the shared user folder.
                string path = MainWorker.userPathShared + @"\ContestHistory.txt";
                if (Variables.HistoryFileAlternativeLocation.Length > 0)
                {
                    path = Variables.HistoryFileAlternativeLocation;
                }

                FileFunctions.WriteAsciiFile(file.ToString(), path, true);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Creating Histroy File");
            }
        }

        /// <summary>
        /// Returns an empty string for null and removes every double quote, so a value cannot close
        /// its quoted column early.
        /// </summary>
        private static string QuoteSafe(string value)
        {
            return value == null ? "" : value.Replace("\"", "");
        }

        /// <summary>
        /// Decides one field during an update. The incoming QSOField wins when it is non-empty and
        /// its record is at least as new as the stored one, or when the stored field is exactly
        /// empty; otherwise HistField is kept. For example, stored "Bob" with incoming "Robert"
        /// from an older QSO keeps "Bob", but an empty stored name takes "Robert". A null QSOField
        /// throws on Length and the catch returns HistField, so null behaves like empty.
        /// </summary>
        private static string GetFieldValue(string QSOField, DateTime CurrentRecordDate, DateTime HistRecordDate, string HistField)
        {
            string value = HistField;
            try
            {
                if (QSOField.Length > 0)
                {
                    if (DateTime.Compare(CurrentRecordDate, HistRecordDate) > -1 || HistField == "")
                    {
                        value = QSOField;
                    }
                }
                return value;
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Reloads the in-memory history from disk, replacing whatever HFList and CallToArray held;
        /// with no file, both stay empty. Skipped entirely when history processing is disabled.
        /// </summary>
        public static void OpenHistoryFile()
        {
            if (Variables.HistoryFileProcessingDisabled)
            {
                return;
            }

            try
            {
                HistoryFileList.HFList.Clear();
                CallToArray.Clear();
                string path = MainWorker.userPathShared + @"\ContestHistory.txt";

                if (Variables.HistoryFileAlternativeLocation.Length > 0)
                {
                    path = Variables.HistoryFileAlternativeLocation;
                }

                if (ApplicationPath.FileExists(path))
                {
                    List<string> raw = FileFunctions.ReadAsciiFile(path, true);
                    foreach (string line in raw)
                    {
                        // Each line is split by the shared comma parser and read by position into
                        // the 20 fields. The header is recognised by its first column, and calls
                        // are uppercased so that lookups and merges compare in one case. A line
                        // giving fewer than 20 items makes the List indexer throw, which ends the
                        // load in the catch below before sorting and before CallToArray is filled.
                        List<string> rec = StringFunctions.ParseCommaDelimitedData(line);
                        if (rec[0] != null && rec[0].ToUpper() != "CALL")
                        {
                            HistoryFileVariables hfv = new HistoryFileVariables();
                            hfv.Call = rec[0].ToUpper();
                            hfv.DateQSO = rec[1];
                            hfv.fldPrecedence = rec[2];
                            hfv.fldCheck = rec[3];
                            hfv.fldSection = rec[4];
                            hfv.fldClass = rec[5];
                            hfv.fldClassWFD = rec[6];
                            hfv.fldSpcNum = rec[7];
                            hfv.fldName = rec[8];
                            hfv.fldState = rec[9];
                            hfv.fldCounty = rec[10];
                            hfv.fldGrid = rec[11];
                            hfv.fld1010 = rec[12];
                            hfv.fldCWOps = rec[13];
                            hfv.fldPower = rec[14];
                            hfv.fldFut3 = rec[15];
                            hfv.fldFut4 = rec[16];
                            hfv.fldFut5 = rec[17];
                            hfv.fldFut6 = rec[18];
                            hfv.fldFut7 = rec[19];
                            HistoryFileList.HFList.Add(hfv);
                        }
                    }
                    // The sort must come before CallToArray is filled, because LookupCall searches
                    // CallToArray with FindSortedArray and uses the index it returns directly on
                    // HFList.
                    HistoryFileList.HFList = HistoryFileList.HFList.OrderBy(x => x.Call).ThenByDescending(x => x.DateQSO).ToList();
                }

                // Built after the sort so each position matches HFList index for index.
                for (int i = 0; i < HistoryFileList.HFList.Count; i++)
                {
                    CallToArray.Add(HistoryFileList.HFList[i].Call);
                }



            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Opening History File");
            }
        }

        /// <summary>
        /// Folds the history file at path into the current in-memory history, then saves and
        /// reloads. HFList is not cleared first, so merged records join whatever it holds at the
        /// time. CreateHistoryFile and OpenHistoryFile return at once when history processing is
        /// disabled, so in that case the merge stays in memory only.
        /// </summary>
        public static void MergeHistoryFiles(string path)
        {
            try
            {
                if (ApplicationPath.FileExists(path))
                {
                    List<string> raw = FileFunctions.ReadAsciiFile(path, true);
                    foreach (string line in raw)
                    {
                        List<string> rec = StringFunctions.ParseCommaDelimitedData(line);
                        if (rec[0] != null && rec[0].ToUpper() != "CALL")
                        {
                            HistoryFileVariables hfv = new HistoryFileVariables();
                            hfv.Call = rec[0].ToUpper();
                            hfv.DateQSO = rec[1];
                            hfv.fldPrecedence = rec[2];
                            hfv.fldCheck = rec[3];
                            hfv.fldSection = rec[4];
                            hfv.fldClass = rec[5];
                            hfv.fldClassWFD = rec[6];
                            hfv.fldSpcNum = rec[7];
                            hfv.fldName = rec[8];
                            hfv.fldState = rec[9];
                            hfv.fldCounty = rec[10];
                            hfv.fldGrid = rec[11];
                            hfv.fld1010 = rec[12];
                            hfv.fldCWOps = rec[13];
                            hfv.fldPower = rec[14];
                            hfv.fldFut3 = rec[15];
                            hfv.fldFut4 = rec[16];
                            hfv.fldFut5 = rec[17];
                            hfv.fldFut6 = rec[18];
                            hfv.fldFut7 = rec[19];

                            /* Reconciliation Procedures */
                            bool CallInHistory = false;

                            // Only the first record with a matching call whose date and the
                            // incoming date both parse is updated. Unlike CreateHistoryFile, a
                            // parse failure moves on to the next record with that call instead of
                            // stopping. CallInHistory is already true by then, so the incoming row
                            // is never added as a separate record.
                            for (int i = 0; i < HistoryFileList.HFList.Count; i++)
                            {
                                if (hfv.Call == HistoryFileList.HFList[i].Call)
                                {
                                    CallInHistory = true;

                                    DateTime qsodate = DateTime.UtcNow;
                                    bool dateQSOParse = DateTime.TryParse(hfv.DateQSO, out qsodate);
                                    DateTime histdate = DateTime.UtcNow;
                                    bool dateHistParse = DateTime.TryParse(HistoryFileList.HFList[i].DateQSO, out histdate);
                                    if (!dateHistParse || !dateQSOParse)
                                    {
                                        continue;
                                    }
                                    /* This code can only be performed when both dates are converted to DateTime. Otherwise, strange field assignments may occur. */
                                    HistoryFileList.HFList[i].Call = hfv.Call;
                                    if (DateTime.Compare(qsodate, histdate) > -1)
                                    {
                                        HistoryFileList.HFList[i].DateQSO = hfv.DateQSO;
                                    }

                                    // Every field here, including Class, SPC, CWOps and power,
                                    // uses the plain GetFieldValue rule with no contest-specific
                                    // checks. Fut3 to Fut7 are not merged into existing records
                                    // and arrive only with newly added ones.
                                    HistoryFileList.HFList[i].fldPrecedence = GetFieldValue(hfv.fldPrecedence, qsodate, histdate, HistoryFileList.HFList[i].fldPrecedence);
                                    HistoryFileList.HFList[i].fldCheck = GetFieldValue(hfv.fldCheck, qsodate, histdate, HistoryFileList.HFList[i].fldCheck);
                                    HistoryFileList.HFList[i].fldSection = GetFieldValue(hfv.fldSection, qsodate, histdate, HistoryFileList.HFList[i].fldSection);
                                    HistoryFileList.HFList[i].fldClass = GetFieldValue(hfv.fldClass, qsodate, histdate, HistoryFileList.HFList[i].fldClass);
                                    HistoryFileList.HFList[i].fldClassWFD = GetFieldValue(hfv.fldClassWFD, qsodate, histdate, HistoryFileList.HFList[i].fldClassWFD);
                                    HistoryFileList.HFList[i].fldSpcNum = GetFieldValue(hfv.fldSpcNum, qsodate, histdate, HistoryFileList.HFList[i].fldSpcNum);
                                    HistoryFileList.HFList[i].fldName = GetFieldValue(hfv.fldName, qsodate, histdate, HistoryFileList.HFList[i].fldName);
                                    HistoryFileList.HFList[i].fldState = GetFieldValue(hfv.fldState, qsodate, histdate, HistoryFileList.HFList[i].fldState);
                                    HistoryFileList.HFList[i].fldCounty = GetFieldValue(hfv.fldCounty, qsodate, histdate, HistoryFileList.HFList[i].fldCounty);
                                    HistoryFileList.HFList[i].fldGrid = GetFieldValue(hfv.fldGrid, qsodate, histdate, HistoryFileList.HFList[i].fldGrid);
                                    HistoryFileList.HFList[i].fld1010 = GetFieldValue(hfv.fld1010, qsodate, histdate, HistoryFileList.HFList[i].fld1010);
                                    HistoryFileList.HFList[i].fldCWOps = GetFieldValue(hfv.fldCWOps, qsodate, histdate, HistoryFileList.HFList[i].fldCWOps);
                                    HistoryFileList.HFList[i].fldPower = GetFieldValue(hfv.fldPower, qsodate, histdate, HistoryFileList.HFList[i].fldPower);

                                    break;

                                }
                            }
                            // A call absent from the history is added with all 20 incoming fields
                            // as read.
                            if (!CallInHistory)
                            {
                                HistoryFileList.HFList.Add(hfv);
                            }
                        }
                    }
                    HistoryFileList.HFList = HistoryFileList.HFList.OrderBy(x => x.Call).ThenByDescending(x => x.DateQSO).ToList();

                    // CreateHistoryFile also folds in the current QSO log and writes the file.
                    // OpenHistoryFile then reloads it so that CallToArray matches the merged,
                    // sorted HFList.
                    CreateHistoryFile();
                    OpenHistoryFile();
                }
                else
                {
                    MessageBox.Show("Unable to find: \r\n\r\n" + path, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception e)
            {
                // Uses the path parameter, so the message names the file that was being merged.
                System.Media.SystemSounds.Beep.Play();
                MessageBox.Show(e.Message + "\r\n\r\n" + path, "Error Merging / Processing History File");
            }
        }

        /// <summary>
        /// Prefills empty form fields for call from its history record. Returns true when a record
        /// was found, and false when lookup is disabled, the call is empty, either list is empty,
        /// the call is not found or an exception occurs. Each fill goes through CheckAndAdd, so
        /// only visible, named, still-empty boxes change, and when several candidates target one
        /// box the first non-empty one wins. SPCOption chooses what goes into the SPC or CWOps box,
        /// and values above 3 fill neither.
        /// </summary>
        public static bool LookupCall(string call, Label lblDialogue,
                            TextBox txt1010, TextBox txtChk, TextBox txtClass, TextBox txtCounty, TextBox txtGrid, TextBox txtName,
                            TextBox txtPre, TextBox txtSec, TextBox txtSPCNum, TextBox txtState, TextBox txtCWOps, TextBox txtFut2,
                            TextBox txtFut3, TextBox txtFut4, TextBox txtFut5, TextBox txtFut6, TextBox txtFut7,
                            byte SPCOption = 0)
        {
            try
            {
                if (Variables.HistoryFileLookupEnabled)
                {
                    if (call != null && call.Length > 0)
                    {
                        // CallToArray stays empty until OpenHistoryFile has run, so a lookup
                        // before that returns false.
                        if (HistoryFileList.HFList != null && CallToArray != null && HistoryFileList.HFList.Count > 0 && CallToArray.Count > 0)
                        {
                            byte FoundFlag = 0;
                            int rFromIndex = 0;
                            int rSortedArraySize = 0;
                            // The fill runs only when FoundFlag comes back as 1. rFromIndex comes
                            // from the search over CallToArray and is used directly as the HFList
                            // index, which holds only while both lists come from the same
                            // OpenHistoryFile run.
                            StringFunctions.FindSortedArray(call, CallToArray.ToArray(), CallToArray.Count, ref rFromIndex, ref rSortedArraySize, ref FoundFlag, false);
                            if (FoundFlag == 1)
                            {
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fld1010, txt1010, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldCheck, txtChk, lblDialogue, call);
                                // County is filled only for records whose state is exactly ND.
                                if (HistoryFileList.HFList[rFromIndex].fldState != null
                                    && HistoryFileList.HFList[rFromIndex].fldState == "ND")
                                {
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldCounty, txtCounty, lblDialogue, call);
                                }
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldGrid, txtGrid, lblDialogue, call);
                                // Whatever txtGrid holds at this point, even text entered before
                                // the lookup, is cut to its first four characters, e.g. "FN31pr"
                                // becomes "FN31".
                                if (txtGrid.TextLength > 4)
                                {
                                    txtGrid.Text = txtGrid.Text.Substring(0, 4);
                                }
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldName, txtName, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldPrecedence, txtPre, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldSection, txtSec, lblDialogue, call);

                                // For options 0 and 1 the SPC box is tried in this order: the
                                // stored SPC value (always with option 1, but with option 0 only
                                // when CheckIfStateOrProvince accepts it), then the state, the
                                // state derived from the section, the state derived from the SPC
                                // value, and finally the raw SPC value.
                                if (SPCOption < 2)
                                {
                                    if (SPCOption == 1 || BandSectionStateLookup.CheckIfStateOrProvince(HistoryFileList.HFList[rFromIndex].fldSpcNum, false) > 0)
                                    {
                                        CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldSpcNum, txtSPCNum, lblDialogue, call);
                                    }
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldState, txtSPCNum, lblDialogue, call);
                                    CheckAndAdd(BandSectionStateLookup.StateFromSection(HistoryFileList.HFList[rFromIndex].fldSection), txtSPCNum, lblDialogue, call);
                                    CheckAndAdd(BandSectionStateLookup.StateFromSection(HistoryFileList.HFList[rFromIndex].fldSpcNum), txtSPCNum, lblDialogue, call);
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldSpcNum, txtSPCNum, lblDialogue, call);
                                }
                                // Option 2 tries the section, then SPC, then state.
                                if (SPCOption == 2)
                                {
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldSection, txtSPCNum, lblDialogue, call);
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldSpcNum, txtSPCNum, lblDialogue, call);
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldState, txtSPCNum, lblDialogue, call);
                                }

                                // Option 3 fills the CWOps box with the member number, or else the
                                // state, or else the state derived from the section.
                                if (SPCOption == 3)
                                {
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldCWOps, txtCWOps, lblDialogue, call);
                                    CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldState, txtCWOps, lblDialogue, call);
                                    CheckAndAdd(BandSectionStateLookup.StateFromSection(HistoryFileList.HFList[rFromIndex].fldSection), txtCWOps, lblDialogue, call);
                                }

                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldState, txtState, lblDialogue, call);
                                // The Fut2 box receives the stored power.
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldPower, txtFut2, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldFut3, txtFut3, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldFut4, txtFut4, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldFut5, txtFut5, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldFut6, txtFut6, lblDialogue, call);
                                CheckAndAdd(HistoryFileList.HFList[rFromIndex].fldFut7, txtFut7, lblDialogue, call);
                                return true;
                            }
                            else return false;
                        }
                        else return false;
                    }
                    else return false;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Copies value into t only when t has a non-empty Name, is visible, is still empty and
        /// value is non-empty, so existing entries are never overwritten and the first value sent
        /// to a box stays. On each such fill, if reminders are enabled and the label does not
        /// already mention a duplicate in any case, the label is replaced with the history warning
        /// and tinted. Exceptions are swallowed.
        /// </summary>
        public static void CheckAndAdd(string value, TextBox t, Label lblDialogue, string call)
        {
            try
            {
                /*  if field name is empty, there is no field for that data in that contest and value will always be empty.
                    So, if there is no field name, there is no need for any processing. 
                 
                    Don't do anything if t != Visible. But, this is complicated because sometimes a textbox is not visible <
                    say an SPC field>, but we still want to do something with the value.  e.g. Sections could be added into an SPC field. */

                if (t.Name != "" && t.Visible && t.TextLength == 0 && value != null && value.Length > 0)
                {
                    t.Text = value;

                    if (Variables.HistoryFileReminderEnabled && lblDialogue.Text.ToUpper().IndexOf("DUPLICATE") == -1 && t.Visible)
                    {
                        lblDialogue.Text = "Careful, " + call + " value(s) are from your history file and may require editing.";
                        lblDialogue.BackColor = Color.NavajoWhite;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Empties both in-memory lists and deletes the file at the same path OpenHistoryFile uses.
        /// Unlike the other file methods, it is not skipped when history processing is disabled.
        /// </summary>
        public static void ClearHistoryFile()
        {
            try
            {
                HistoryFileList.HFList.Clear();
                CallToArray.Clear();

                string path = MainWorker.userPathShared + @"\ContestHistory.txt";
                if (Variables.HistoryFileAlternativeLocation.Length > 0)
                {
                    path = Variables.HistoryFileAlternativeLocation;
                }

                if (ApplicationPath.FileExists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error Deleting History File", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// When lookup and name display are both enabled, puts the name from tName on its own line
        /// above the dialogue text. This happens only if the label is empty or already contains
        /// call as a substring, the name and call are non-empty, and no duplicate warning is
        /// showing. For example, "Careful, K1ABC value(s) ..." for call K1ABC becomes the name, a
        /// line break, then that warning.
        /// </summary>
        public static void NameForDialogue(TextBox tName, Label lDialogue, string call)
        {
            try
            {
                if (Variables.HistoryFileLookupEnabled && Variables.HistoryFileNameDisplayEnabled)
                {
                    if (lDialogue.Text.Length == 0 || lDialogue.Text.IndexOf(call) > -1)
                    {
                        if (tName.TextLength > 0 && call.Length > 0 && lDialogue.Text.ToUpper().IndexOf("DUPLICATE") == -1)
                        {
                            lDialogue.Text = tName.Text + "\r\n" + lDialogue.Text;
                        }
                    }
                }
                // Regardless of the settings, a hidden name box is cleared.
                if (!tName.Visible)
                {
                    tName.Text = "";
                }
            }
            catch { }
        }
    }
}
