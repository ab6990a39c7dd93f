/*
 * Converts the program's QSO list to and from ADIF text. Export walks a snapshot of
 * QSOList.QSOlist, builds each record tag by tag in the shared ADIFData buffer through AddField,
 * applies the mode, band, date, time and county conversions below, and writes the whole text at
 * once through SaveADIFData. Import reads a file in 1000-character chunks into the same buffer.
 * ProcessADIFImport cuts out each record that ends in <EOR>, and ProcessRecord turns its tags into
 * a VariablesQSORecord. FinalCheckBeforeAdding then fills in and normalizes that record before
 * MainWorker.AddRecord stores it. The public flags and form values must be set before an export
 * starts, and DXCC number and country name lookups find nothing until OpenADIFCntListFile has
 * loaded the country table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Every member is static, and both directions share the ADIFData buffer, so an import and an
    /// export must not run at the same time.
    /// </summary>
    class ADIF
    {
        /// <summary>
        /// Set from each CALL tag as records are parsed, and shown in the import error message to
        /// point the user at the failing spot in the file.
        /// </summary>
        public static string LastCallProcessed = "";

        /// <summary>
        /// Number of filled rows in the two parallel arrays below: index i of ADIFCountryName pairs
        /// with index i of ADIFCountryNumber, and only the first ADIFCounter rows are searched.
        /// </summary>
        public static int ADIFCounter = 0;
        /// <summary>
        /// The arrays are fixed at 1000 rows. A longer country list raises an index error inside
        /// OpenADIFCntListFile; its catch reports the error and keeps the rows already read.
        /// </summary>
        public static string[] ADIFCountryName = new string[1000];
        public static string[] ADIFCountryNumber = new string[1000];

        /// <summary>
        /// Mode conversion switches read by ModeMapping during export. They are applied in the
        /// order of the checks there, so the result of one conversion can feed the next.
        /// </summary>
        public static bool AllToCWPHorDIG = false;
        public static bool PHtoFM = false;
        public static bool PHtoSSB = false;
        public static bool DIGtoRTTY = false;
        public static bool DIGtoPSK = false;
        public static bool RTTYtoDIG = false;
        public static bool DIGtoUserDefined = false;
        /// <summary>
        /// OPERATOR output options: OperatorFieldBlank drops the tag entirely; otherwise
        /// UserCallInsteadOfOperatorCall chooses Variables.userCall over each record's own
        /// operator.
        /// </summary>
        public static bool UserCallInsteadOfOperatorCall = false;
        public static bool OperatorFieldBlank = false;
        /// <summary>
        /// Replacement mode text used when DIGtoUserDefined turns DIG into a custom mode.
        /// </summary>
        public static string DIGtoUserDefinedValue = "";
        /// <summary>
        /// Fallback values written as Comment and TX_PWR for any record whose own field is null or
        /// empty.
        /// </summary>
        public static string CommentsFromForm = "";
        public static string PowerFromForm = "";
        /// <summary>
        /// When true, every exported record also gets a Station_Callsign tag holding
        /// Variables.userCall.
        /// </summary>
        public static bool AddStationCallsign = false;

        /// <summary>
        /// Set at the start of each import and export from
        /// StringFunctions.CheckIfCommaForDecimalFormat. It decides how frequency text is converted
        /// between the locale's form and ADIF's period decimal.
        /// </summary>
        public static bool CommaDecimalSeparator = false;

        /// <summary>
        /// Shared text buffer. During export it holds the record being built, which AddField
        /// appends to. During import it holds text that has been read but not yet parsed, including
        /// any incomplete record left over from the previous chunk.
        /// </summary>
        private static string ADIFData = "";

        /// <summary>
        /// Writes every QSO to a fresh ADIF file at path, updating p as it goes. When ExcludeQTCs
        /// is true, only records without an Other8 value are written. Besides writing, it changes
        /// the records themselves: an empty DXCC number, mode or state is filled in on the QSO
        /// object, so those values stay in the log after the export.
        /// </summary>
        public static void ExportADIFFile(string path, ProgressBar p, bool ShowADIFMap, bool ExcludeQTCs = false)
        {
            // The mapping dialog is modal, so the export waits until the user closes it.
            if (ShowADIFMap == true)
            {
                frmADIFExportMapping f = new frmADIFExportMapping();
                f.ShowDialog();
            }

            // Both setup calls must run before the record loop: the frequency conversion reads
            // CommaDecimalSeparator, and CheckForSubModeExport reads the list that LoadSubModeList
            // fills.
            CommaDecimalSeparator = StringFunctions.CheckIfCommaForDecimalFormat();
            LoadSubModeList();

            // SaveADIFData opens the file in append mode, so deleting the file here is what makes
            // the export replace an old file instead of adding to it.
            if (ApplicationPath.FileExists(path))
            {
                ApplicationPath.DeleteFile(path);
            }

            lock (QSOList.QSOlist)
            {
                p.Value = 0;
            }
            p.Visible = true;
            p.Maximum = QSOList.QSOlist.Count;

            // Text before <EOH> is a free-form ADIF header. ADIF readers skip it, and
            // ProcessADIFImport here starts parsing after <EOH>.
            ADIFData = "";

            // ADIF Header Information
            ADIFData = ADIFData + "ADIF Export from FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion + "\r\n";
            ADIFData += "Written by J. Doe\r\n";
            ADIFData += "www.fenvidex.example\r\n";
            ADIFData = ADIFData + "Log exported on: " + DateTime.Now.ToString() + "\r\n";
            // Header fields also go through AddField, so they use the same <NAME:length>value form
            // as record fields.
            AddField("LOG_PGM", "FENVIDEX's NDQP Contest Log (Out of State)");

            AddField("LOG_VER", Constants.ProgramVersion.ToString());
            AddField("PROGRAMID", "FENVIDEX's NDQP Contest Log (Out of State)");
            AddField("PROGRAMVERSION", Constants.ProgramVersion.ToString());

            ADIFData = ADIFData + "<EOH>\r\n\r\n";

            // Add ADIF Records
            StringBuilder b = new StringBuilder(ADIFData);
            // The header now lives in b, so ADIFData is emptied and reused as the per-record
            // buffer. Each finished record is appended to b and the buffer is emptied again.
            ADIFData = "";
            int c = 0;
            // ToArray takes a snapshot, so the loop walks a fixed array. The record objects in it
            // are the log's own, so the assignments to q below change the stored QSOs.
            foreach (VariablesQSORecord q in QSOList.QSOlist.ToArray())
            {
                // ExcludeQTCs skips any record whose Other8 is non-empty; records with a null or
                // empty Other8 are written in every case.
                if (ExcludeQTCs == false || q.fldOther8 == null || q.fldOther8.Length == 0)
                {
                    // c counts only written records, so skipped records do not advance the bar.
                    p.Value = c;
                    c++;

                    AddField("Call", q.fldCall);
                    // Stored date and time text is reformatted to ADIF's YYYYMMDD and HHMMSS. Text
                    // that does not parse gives an empty string, and AddField then leaves the tag
                    // out.
                    AddField("QSO_Date", ADIFDateFormat(q.fldDateStr));
                    AddField("Time_On", ADIFTimeFormat(q.fldTimeOnStr));
                    AddField("Time_Off", ADIFTimeFormat(q.fldTimeOffStr));
                    AddField("Age", q.fldAge);
                    AddField("ARCI", q.fldARCI);
                    // BandFormatForExport adds the unit: for example, stored 20 becomes 20M and
                    // stored 70 becomes 70CM.
                    if (q.fldBand != null)
                        AddField("Band", BandFormatForExport(q.fldBand));
                    AddField("Category", q.fldCategory);
                    AddField("Check", q.fldCheck);
                    if (q.fldComments == null || q.fldComments.Length == 0)
                    {
                        AddField("Comment", CommentsFromForm);
                    }
                    else
                    {
                        AddField("Comment", q.fldComments);
                    }
                    AddField("FENVIDEX_COMPUTERNAME", q.fldComputerName);
                    AddField("Contest_ID", q.fldContestID);
                    AddField("Cont", q.fldContinent);
                    AddField("Country", q.fldCountryWorked);
                    // A missing DXCC number is looked up from the country name and written back to
                    // the record. With no table match it stays empty, and no DXCC tag is written.
                    if (q.fldCountryDXCC == null || q.fldCountryDXCC.Length == 0)
                    {
                        q.fldCountryDXCC = DetermineADIFNumber(q.fldCountryWorked);
                    }
                    AddField("DXCC", q.fldCountryDXCC);
                    // Counties are exported as state plus county, for example state XX and county
                    // NAME give XX,NAME, and ProcessCountyForImport strips that prefix again on
                    // import. Both the state and the county must be non-empty.
                    if (q.fldState != null && q.fldCountyR != null && q.fldState.Length > 0 && q.fldCountyR.Length > 0)
                    {
                        AddField("Cnty", ProcessCountyForExport(q.fldState, q.fldCountyR));
                    }
                    if (Variables.userState != null && q.fldCountyS != null && Variables.userState.Length > 0 && q.fldCountyS.Length > 0)
                    {
                        AddField("My_Cnty", ProcessCountyForExport(Variables.userState, q.fldCountyS));
                        // My_State is added only for a two-character user state, and only when the
                        // user's own county is also set.
                        if (Variables.userState.Length == 2)
                        {
                            AddField("My_State", Variables.userState);
                        }
                    }

                    AddField("CQz", q.fldCQZone);
                    AddField("Class", q.fldClass);
                    AddField("Fists", q.fldFists);
                    // Frequency is stored in the locale's format. With comma decimals, 14,025
                    // becomes 14.025. Otherwise commas are treated as grouping and removed, so
                    // 14,025.5 becomes 14025.5.
                    string f = q.fldFrequency ?? "";
                    if (CommaDecimalSeparator == true)
                    {
                        f = f.Replace(",", ".");
                    }
                    else
                    {
                        f = f.Replace(",", "");
                    }
                    AddField("Freq", f);
                    AddField("FENVIDEX_Future1", q.fldFuture1);
                    AddField("FENVIDEX_Future2", q.fldFuture2);
                    AddField("Gridsquare", q.fldGridR);
                    AddField("My_Gridsquare", q.fldGridS);
                    AddField("IARUz", q.fldIARUZone);
                    AddField("FENVIDEX_Initials", q.fldInitials);
                    AddField("IOTA", q.fldIOTA);
                    AddField("ITUz", q.fldITUZone);
                    AddField("LIGHT", q.fldLightHouse);
                    // An empty mode falls back to the contest mode, which is saved on the record.
                    // ModeMapping then applies the user's switches, and CheckForSubModeExport
                    // writes MODE, plus SUBMODE when the mapped value is a known submode. With no
                    // mode at all, no MODE tag is written.
                    if (q.fldMode == null || q.fldMode.Length == 0)
                    {
                        if (q.fldModeContest != null)
                        {
                            q.fldMode = q.fldModeContest;
                        }
                    }
                    if (q.fldMode != null && q.fldMode.Length > 0)
                    {
                        CheckForSubModeExport(ModeMapping(q.fldMode));
                    }
                    AddField("FENVIDEX_ModeContest", q.fldModeContest);
                    AddField("Name", q.fldNameR);
                    AddField("My_Name", q.fldNameS);
                    if (OperatorFieldBlank == false)
                    {
                        if (UserCallInsteadOfOperatorCall == false)
                        {
                            // The ?? lets a missing operator reach AddField as empty text, which
                            // writes no tag.
                            AddField("OPERATOR", (q.fldOperator ?? "").ToUpper());
                        }
                        else
                        {
                            AddField("OPERATOR", Variables.userCall.ToUpper());
                        }
                    }
                    AddField("Other", q.fldOther1);
                    AddField("Other2", q.fldOther2);
                    AddField("Other3", q.fldOther3);
                    AddField("Other4", q.fldOther4);
                    AddField("Other5", q.fldOther5);
                    AddField("Other6", q.fldOther6);
                    AddField("Other7", q.fldOther7);
                    AddField("Other8", q.fldOther8);

                    // Points are written only when positive, so a zero or negative score produces
                    // no tag.
                    if (q.fldPoints > 0.0)
                        AddField("FENVIDEX_Points", q.fldPoints.ToString());
                    AddField("Prop_Mode", q.fldPropMode);
                    if (q.fldPower == null || q.fldPower.Length == 0)
                    {
                        AddField("TX_PWR", PowerFromForm);
                    }
                    else
                    {
                        AddField("TX_PWR", q.fldPower);
                    }
                    AddField("Precedence", q.fldPrecedence);
                    AddField("Pfx", q.fldPrefix);
                    // The older QSLRCB/QSLSCB names and the QSL_RCVD_VIA/QSL_SENT_VIA names are
                    // both written from the same fields, and import accepts either name.
                    AddField("QSLRCB", q.fldQSLConfByR);
                    AddField("QSL_RCVD_VIA", q.fldQSLConfByR);
                    AddField("QSLSCB", q.fldQSLConfByS);
                    AddField("QSL_SENT_VIA", q.fldQSLConfByS);
                    // QSLValue reduces these to Y or N, so a null or unknown status is written as
                    // N.
                    AddField("QSL_Sent", QSLValue(q.fldQSLS));
                    AddField("QSL_Rcvd", QSLValue(q.fldQSLR));
                    AddField("FENVIDEX_QTHGroup", q.fldQTHGroup);
                    AddField("RST_Sent", q.fldRstS);
                    AddField("RST_Rcvd", q.fldRstR);
                    AddField("SAT_NAME", q.fldSatName);
                    AddField("ARRL_Sect", q.fldSection);
                    // Serial numbers are written under both the standard SRX/STX tags and the
                    // program's own tags, and import reads either.
                    AddField("SRX", q.fldSerialNoR);
                    AddField("FENVIDEX_Serial_No_Rcvd", q.fldSerialNoR);
                    if (AddStationCallsign == true)
                    {
                        AddField("Station_Callsign", Variables.userCall);
                    }
                    AddField("STX", q.fldSerialNoS);
                    AddField("FENVIDEX_Serial_No_Sent", q.fldSerialNoS);
                    AddField("FENVIDEX_SPC", q.fldSPC);
                    AddField("FENVIDEX_SPCNum", q.fldSPCNum);
                    // Alaska and Hawaii entered as countries get state AK or HI when no state is
                    // set. The value is written back to the record so the State tag is filled.
                    if (q.fldState == null || q.fldState.Length == 0)
                    {
                        if (q.fldCountryWorked != null)
                        {
                            if (q.fldCountryWorked.ToUpper() == "ALASKA")
                            {
                                q.fldState = "AK";
                            }
                            if (q.fldCountryWorked.ToUpper() == "HAWAII")
                            {
                                q.fldState = "HI";
                            }
                        }
                    }
                    AddField("State", q.fldState);
                    AddField("FENVIDEX_StationID", q.fldStation);
                    AddField("Ten_Ten", q.fldTenTen);
                    AddField("FENVIDEX_TransmitterID", q.fldTransmitterID);

                    // <eor> ends the record. ProcessADIFImport matches it case-insensitively, so
                    // the lower-case form reads back.
                    ADIFData += "<eor>\r\n\r\n";

                    b.Append(ADIFData);
                    ADIFData = "";
                }
            }
            // Save ADIF File
            SaveADIFData(path, b.ToString());
            p.Visible = false;
        }

        /// <summary>
        /// Appends one field as &lt;name:length&gt;value plus a line break to ADIFData, where
        /// length is value.Length. For example, Freq with 14.025 gives &lt;Freq:6&gt;14.025. Null
        /// or empty values add nothing, which is how every optional field in the export is left
        /// out.
        /// </summary>
        private static void AddField(string field, string value)
        {
            if (value != null && value.Length > 0)
            {
                ADIFData = ADIFData + "<" + field + ":" + value.Length.ToString() + ">" + value + "\r\n";
            }
        }

        /// <summary>
        /// Applies the enabled switches one after another, comparing case-insensitively, so a later
        /// step sees the result of an earlier one. With DIGtoRTTY and RTTYtoDIG both on, DIG
        /// becomes RTTY and then DIG again. With DIGtoRTTY and DIGtoPSK both on, DIG becomes RTTY,
        /// because the PSK check then sees RTTY. With PHtoFM and PHtoSSB both on, PH becomes FM.
        /// The input must not be null, since ToUpper is called on it.
        /// </summary>
        public static string ModeMapping(string q)
        {
            if (AllToCWPHorDIG == true)
            {
                // The mode first passes through RigInterface.PH_CWorDig, and every check below
                // tests that result.
                q = RigInterface.PH_CWorDig(q);
            }
            if (PHtoFM == true && q.ToUpper() == "PH")
            {
                q = "FM";
            }
            if (PHtoSSB == true && q.ToUpper() == "PH")
            {
                q = "SSB";
            }
            if (DIGtoRTTY == true && q.ToUpper() == "DIG")
            {
                q = "RTTY";
            }
            if (DIGtoPSK == true && q.ToUpper() == "DIG")
            {
                q = "PSK31";
            }
            if (RTTYtoDIG == true && q.ToUpper() == "RTTY")
            {
                q = "DIG";
            }
            if (DIGtoUserDefined == true && q.ToUpper() == "DIG")
            {
                // This step runs last, so the user-defined value is not converted further. It
                // applies only while the value is still DIG at this point.
                q = DIGtoUserDefinedValue;
            }
            return q;
        }

        /// <summary>
        /// Normalizes a QSL status to exactly Y or N. Null, empty and every value other than y or Y
        /// become N; for example, R becomes N.
        /// </summary>
        public static string QSLValue(string s)
        {
            if (s == null)
            {
                s = "N";
            }
            else
            {
                s = s.ToUpper();
                if (s != "Y")
                {
                    s = "N";
                }
            }
            return s;
        }

        /// <summary>
        /// Writes the text in the Windows-1252 code page in append mode, so characters outside that
        /// code page go through the encoder's replacement fallback. Errors raised during the write
        /// are shown in a message box rather than thrown, so the caller goes on either way.
        /// </summary>
        private static void SaveADIFData(string filePath, string data)
        {
            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.GetEncoding("WINDOWS-1252")))
            {
                try
                {
                    sw.Write(data.ToString());
                    sw.Close();
                }
                catch (Exception e)
                {
                    sw.Close();
                    MessageBox.Show(e.Message + "\r\n\r\nError saving settings file to: " + filePath);
                }
            }
        }

        /// <summary>
        /// Imports every complete record in the file at filePath into the log through
        /// ProcessADIFImport, showing progress on p. After the read it closes the database
        /// connection and calls WSJTWorker.Reindex. An error in the read also closes the connection
        /// and is reported in a message box.
        /// </summary>
        public static void ImportADIFFile(string filePath, ProgressBar p, Form f = null)
        {
            CommaDecimalSeparator = StringFunctions.CheckIfCommaForDecimalFormat();

            ADIFData = "";
            // ExportADIFFile writes Windows-1252, so a file that is not valid UTF-8 is read in that
            // code page; any other file, such as the one the API writes, is read as UTF-8.
            Encoding encoding = Encoding.UTF8;
            try
            {
                // Strict decoding throws on the first invalid byte sequence. The decoded text is
                // discarded; only whether the exception occurs matters.
                new UTF8Encoding(false, true).GetString(File.ReadAllBytes(filePath));
            }
            catch (DecoderFallbackException)
            {
                encoding = Encoding.GetEncoding("WINDOWS-1252");
            }
            // The file is opened twice: sr1 is read once in full only to size the progress bar,
            // and sr feeds the parser in chunks.
            using (StreamReader sr1 = new StreamReader(filePath, encoding))
            {
                using (StreamReader sr = new StreamReader(filePath, encoding))
                {
                    try
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(sr1.ReadToEnd());
                        p.Maximum = sb.ToString().Length + 5; // size of progress bar
                        sr1.Close();
                        sb.Clear();

                        ADIFData = "";
                        int z = 0;
                        p.Value = 0;
                        p.Visible = true;

                        // Each chunk is appended to ADIFData and parsed at once. A record cut at a
                        // chunk boundary stays in the buffer until the rest of it arrives with the
                        // next chunk.
                        char[] c = new char[1000];
                        int i = sr.Read(c, 0, 1000);
                        while (i != 0)
                        {
                            ADIFData = ADIFData + new string(c);
                            ProcessADIFImport();
                            Array.Clear(c, 0, c.Length);
                            z += c.Length;
                            if (z < p.Maximum)
                            {
                                // The bar moves only when it would advance by more than 1/300 of
                                // its range, which limits redraws. For example, a range of 30005
                                // needs a step of more than 100.
                                if (z > p.Value + (p.Maximum / 300))
                                {
                                    p.Value = z;
                                }
                            }
                            i = sr.Read(c, 0, 1000);
                        }

                        p.Visible = false;

                        // Close out connection to database
                        sr.Close();
                        // The connection is closed once after all records have been added, here on
                        // success and in the catch on failure.
                        AccessDatabaseManager.CloseMDBConnection();

                        // Sort Data
                        WSJTWorker.Reindex();
                    }
                    catch (Exception e)
                    {
                        AccessDatabaseManager.CloseMDBConnection();
                        sr.Close();
                        MessageBox.Show(e.Message + "\r\n\r\nError reading ADIF file from: " + filePath);
                    }
                }
            }
            p.Visible = false;
        }

        /// <summary>
        /// Cuts each complete record out of ADIFData and passes it to ProcessRecord, leaving any
        /// incomplete tail in the buffer. Nothing is parsed until the buffer holds at least one
        /// &lt;EOR&gt;. The &lt;EOR&gt; and &lt;EOH&gt; tags are matched case-insensitively. Any
        /// exception is reported together with LastCallProcessed.
        /// </summary>
        private static void ProcessADIFImport()
        {
            try
            {
                int pEORPosition = ADIFData.ToUpper().IndexOf("<EOR>");
                if (pEORPosition > -1)
                {
                    bool l = false;
                    int pEOHPosition = ADIFData.ToUpper().IndexOf("<EOH>");
                    // Without <EOH> the text is parsed from the start. When <EOH> is found after
                    // index 0, adding 5 moves past the tag's five characters.
                    if (pEOHPosition < 0)
                    {
                        pEOHPosition = 0;
                    }
                    if (pEOHPosition > 0)
                    {
                        pEOHPosition = pEOHPosition + 5;
                    }
                    while (!l)
                    {
                        // Check for incomplete record
                        int rs = ADIFData.IndexOf("<", pEOHPosition);
                        // With no < left there is no further tag, so the rest waits for the next
                        // chunk.
                        if (rs == -1)
                        {
                            l = true;
                            break;
                        }
                        pEORPosition = ADIFData.ToUpper().IndexOf("<EOR>", rs);
                        // A record whose <EOR> has not arrived yet stays in the buffer for the
                        // next call.
                        if (pEORPosition == -1)
                        {
                            l = true;
                            break;
                        }
                        // The record passed on runs from its first < up to, but not including, its
                        // <EOR>.
                        ProcessRecord(ADIFData.Substring(rs, pEORPosition - rs));
                        // Only the < of <EOR> is dropped here. The leftover EOR> text contains no
                        // <, so the next search for < skips past it to the following record,
                        // starting again at index 0.
                        ADIFData = ADIFData.Substring(pEORPosition + 1);
                        pEOHPosition = 0;
                    }
                }
            }
            catch (Exception e) //exception is a fallback use case
            {
                MessageBox.Show("Error importing data.  The last Callsign read before the error occurred was " + LastCallProcessed + "\r\n\r\n" + e.Message);
            }
        }

        /// <summary>
        /// Parses one record's tags into a new VariablesQSORecord and adds it to the log when the
        /// text runs out. Parsing walks left to right from n1: n2 finds the next &lt;, n3 the
        /// following colon, the digits after the colon give the data length, and the data starts
        /// after the next &gt;. For example, &lt;BAND:3&gt;20M&lt;FREQ:6&gt;14.025 gives BAND=20M
        /// and FREQ=14.025. A type letter, as in &lt;CALL:4:S&gt;, is skipped, because digit
        /// reading stops at the second colon.
        /// </summary>
        private static void ProcessRecord(string record)
        {
            bool doneProcessing = false;

            int n1 = 0;
            VariablesQSORecord q = new VariablesQSORecord();

            try
            {
                while (!doneProcessing)
                {
                    // Get Field
                    int n2 = record.IndexOf("<", n1);
                    // With no further tag the record is complete: FinalCheckBeforeAdding finishes
                    // it and it is stored. Text after the last value, such as line breaks, is
                    // ignored.
                    if (n2 == -1)
                    {
                        FinalCheckBeforeAdding(ref q);
                        MainWorker.AddRecord(q, 1);

                        doneProcessing = true;
                        break;
                    }

                    int n3 = record.IndexOf(":", n2);
                    // A < with no colon after it also ends the record, and the fields read so far
                    // are still added.
                    if (n3 == -1)
                    {
                        FinalCheckBeforeAdding(ref q);
                        MainWorker.AddRecord(q, 1);

                        doneProcessing = true;
                        break;
                    }

                    string f = record.Substring(n2 + 1, n3 - n2 - 1); // Field Name
                    string strA = "";
                    int intA = 0;
                    string strB = "";
                    int intB = 0;
                    // Reads the run of digits after the colon. A tag with no digits leaves strA
                    // empty, TryParse fails, and the length is 0, so the value taken is empty.
                    for (int i = n3 + 1; i < record.Length; i++)
                    {
                        strB = record.Substring(i, 1);
                        if (int.TryParse(strB, out intB) == false)
                        {
                            break;
                        }
                        strA += strB;
                    }
                    int.TryParse(strA, out intA); // Data Size

                    // The value starts right after the next >, which also skips any type
                    // indicator.
                    n1 = record.IndexOf(">", n3) + 1; // Data Starting Position

                    // A declared length that runs past the end of the record is cut to what
                    // remains. For example, if only 3 characters remain, a length of 10 becomes 3,
                    // so Substring does not throw.
                    if (intA > (record.Length - n1))
                    {
                        intA = (record.Length - n1);
                    }

                    string dataInput = record.Substring(n1, intA);
                    // Field names are upper-cased, so tags match in any case.
                    f = f.ToUpper();
                    // n1 moves past the value, so a < inside the value is never taken for a tag.
                    n1 = n1 + intA; // Data Ending Position

                    // Unknown field names fall through with no effect. The same QSO field can be
                    // set by more than one tag (QSLRCB/QSL_RCVD_VIA, SRX/FENVIDEX_SERIAL_NO_RCVD);
                    // whichever comes last wins.
                    switch (f)
                    {
                        case "CALL":
                            q.fldCall = dataInput;
                            LastCallProcessed = q.fldCall;
                            break;
                        case "AGE":
                            q.fldAge = dataInput;
                            break;
                        case "ARCI":
                            q.fldARCI = dataInput;
                            break;
                        case "BAND":
                            q.fldBand = BandFormatForImport(dataInput);
                            break;
                        case "CATEGORY":
                            q.fldCategory = dataInput;
                            break;
                        case "CHECK":
                            q.fldCheck = dataInput;
                            break;
                        case "COMMENT":
                            q.fldComments = dataInput;
                            break;
                        case "CONTEST_ID":
                            q.fldContestID = dataInput;
                            break;
                        case "CONT":
                            q.fldContinent = dataInput;
                            break;
                        case "COUNTRY":
                            q.fldCountryWorked = dataInput;
                            break;
                        case "DXCC":
                            q.fldCountryDXCC = dataInput;
                            break;
                        case "CNTY":
                            q.fldCountyR = dataInput;
                            break;
                        case "MY_CNTY":
                            q.fldCountyS = dataInput;
                            break;
                        case "FENVIDEX_COMPUTERNAME":
                            q.fldComputerName = dataInput;
                            break;
                        case "CQZ":
                            q.fldCQZone = dataInput;
                            break;
                        case "CLASS":
                            q.fldClass = dataInput;
                            break;
                        case "FISTS":
                            q.fldFists = dataInput;
                            break;
                        case "FREQ":
                            // ADIF frequencies use a period. In comma-decimal locales it becomes a
                            // comma, so 14.025 becomes 14,025, which the export converts back.
                            if (CommaDecimalSeparator == true)
                            {
                                dataInput = dataInput.Replace(".", ",");
                            }
                            q.fldFrequency = dataInput;
                            break;
                        case "FENVIDEX_FUTURE1":
                            q.fldFuture1 = dataInput;
                            break;
                        case "FENVIDEX_FUTURE2":
                            q.fldFuture2 = dataInput;
                            break;
                        case "GRIDSQUARE":
                            q.fldGridR = dataInput;
                            break;
                        case "MY_GRIDSQUARE":
                            q.fldGridS = dataInput;
                            break;
                        case "IARUZ":
                            q.fldIARUZone = dataInput;
                            break;
                        case "FENVIDEX_INITIALS":
                            q.fldInitials = dataInput;
                            break;
                        case "IOTA":
                            q.fldIOTA = dataInput;
                            break;
                        case "ITUZ":
                            q.fldITUZone = dataInput;
                            break;
                        case "LIGHT":
                            q.fldLightHouse = dataInput;
                            break;
                        case "MODE":
                            // MODE is kept only while no mode is set, and a non-empty SUBMODE
                            // always overwrites, so SUBMODE wins whichever tag comes first. For
                            // example, MODE PSK with SUBMODE PSK31 stores PSK31.
                            if (q.fldMode == null || q.fldMode.Length == 0)
                                q.fldMode = dataInput;
                            break;
                        case "SUBMODE":
                            if (dataInput.Length > 0)
                                q.fldMode = dataInput;
                            break;
                        case "FENVIDEX_MODECONTEST":
                            q.fldModeContest = dataInput;
                            break;
                        case "NAME":
                            q.fldNameR = dataInput;
                            break;
                        case "MY_NAME":
                            q.fldNameS = dataInput;
                            break;
                        case "OPERATOR":
                            q.fldOperator = dataInput;
                            break;
                        case "OTHER":
                            q.fldOther1 = dataInput;
                            break;
                        case "OTHER2":
                            q.fldOther2 = dataInput;
                            break;
                        case "OTHER3":
                            q.fldOther3 = dataInput;
                            break;
                        case "OTHER4":
                            q.fldOther4 = dataInput;
                            break;
                        case "OTHER5":
                            q.fldOther5 = dataInput;
                            break;
                        case "OTHER6":
                            q.fldOther6 = dataInput;
                            break;
                        case "OTHER7":
                            q.fldOther7 = dataInput;
                            break;
                        case "OTHER8":
                            q.fldOther8 = dataInput;
                            break;
                        case "FENVIDEX_POINTS":
                            // A value that cannot be parsed leaves fldPoints at 0.
                            double.TryParse(dataInput, out q.fldPoints);
                            break;
                        case "TX_PWR":
                            q.fldPower = dataInput;
                            break;
                        case "PRECEDENCE":
                            q.fldPrecedence = dataInput;
                            break;
                        case "PFX":
                            q.fldPrefix = dataInput;
                            break;
                        case "PROP_MODE":
                            q.fldPropMode = dataInput;
                            break;
                        case "QSLRCB":
                            q.fldQSLConfByR = dataInput;
                            break;
                        case "QSL_RCVD_VIA":
                            q.fldQSLConfByR = dataInput;
                            break;
                        case "QSLSCB":
                            q.fldQSLConfByS = dataInput;
                            break;
                        case "QSL_SENT_VIA":
                            q.fldQSLConfByS = dataInput;
                            break;
                        case "QSL_SENT":
                            q.fldQSLS = dataInput; //"N" or "Y"
                            break;
                        case "QSL_RCVD":
                            q.fldQSLR = dataInput; //"N" or "Y"
                            break;
                        case "QSO_DATE":
                            q.fldDateStr = dataInput;
                            break;
                        case "TIME_ON":
                            q.fldTimeOnStr = dataInput;
                            break;
                        case "TIME_OFF":
                            q.fldTimeOffStr = dataInput;
                            break;
                        case "FENVIDEX_QTHGROUP":
                            q.fldQTHGroup = dataInput;
                            break;
                        case "RST_SENT":
                            q.fldRstS = dataInput;
                            break;
                        case "RST_RCVD":
                            q.fldRstR = dataInput;
                            break;
                        case "SAT_NAME":
                            q.fldSatName = dataInput;
                            break;
                        case "ARRL_SECT":
                            q.fldSection = dataInput;
                            break;
                        case "SRX":
                            q.fldSerialNoR = dataInput;
                            break;
                        case "FENVIDEX_SERIAL_NO_RCVD":
                            q.fldSerialNoR = dataInput;
                            break;
                        case "STX":
                            q.fldSerialNoS = dataInput;
                            break;
                        case "FENVIDEX_SERIAL_NO_SENT":
                            q.fldSerialNoS = dataInput;
                            break;
                        case "FENVIDEX_SPC":
                            q.fldSPC = dataInput;
                            break;
                        case "FENVIDEX_SPCNUM":
                            q.fldSPCNum = dataInput;
                            break;
                        case "STATE":
                            q.fldState = dataInput;
                            break;
                        case "FENVIDEX_STATIONID":
                            q.fldStation = dataInput;
                            break;
                        case "TEN_TEN":
                            q.fldTenTen = dataInput;
                            break;
                        case "FENVIDEX_TRANSMITTERID":
                            q.fldTransmitterID = dataInput;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // After an error the record in progress is not added. The message names its call
                // if one has been read.
                MessageBox.Show("Error importing callsign " + q.fldCall + "\r\n\r\n" + e.Message, "ADIF Import Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Loads the country table from a comma-delimited file, one row per line, with the name in
        /// column 0 and the DXCC number in column 1. Resetting ADIFCounter makes the new rows
        /// replace the old ones for every search. A line with fewer than two columns throws, and
        /// the catch ends the load there, keeping the rows already read.
        /// </summary>
        public static void OpenADIFCntListFile(string filePath)
        {
            string line;
            ADIFCounter = 0;

            try
            {
                List<string> fromFile = new List<string>();
                fromFile = FileFunctions.ReadAsciiFile(filePath, true);
                foreach (string t in fromFile)
                {
                    line = t;
                    List<string> returnList = StringFunctions.ParseCommaDelimitedData(line);
                    ADIFCountryName[ADIFCounter] = returnList[0];
                    ADIFCountryNumber[ADIFCounter] = returnList[1];
                    ADIFCounter++;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n\r\nError processing ADIF file: " + filePath);
            }
        }

        /// <summary>
        /// Returns the number from the first row whose name matches exactly. Returns an empty
        /// string when no row matches or no table is loaded.
        /// </summary>
        public static string DetermineADIFNumber(string CountryName)
        {
            // Will return ADIF number based on Country.  NOTE: Case sensitive table lookup
            for (int i = 0; i < ADIFCounter; i++)
            {
                if (ADIFCountryName[i] == CountryName)
                {
                    return ADIFCountryNumber[i];
                }
            }
            return ("");
        }

        /// <summary>
        /// The reverse lookup: returns the name from the first row whose number matches exactly, or
        /// an empty string when none does.
        /// </summary>
        public static string DetermineADIFCountryName(string ADIFNumber)
        {
            // Will return Country Name based on ADIF number.  NOTE: Case sensitive table lookup
            for (int i = 0; i < ADIFCounter; i++)
            {
                if (ADIFCountryNumber[i] == ADIFNumber)
                {
                    return ADIFCountryName[i];
                }
            }
            return ("");
        }

        /// <summary>
        /// Turns a stored, unit-less band into ADIF band text. The numbers 70, 33, 23, 13, 9 and 3
        /// mean centimetre bands and get CM, while 6 becomes 6M, because 6 cm is stored as 6CM with
        /// its unit. Any other number gets M, so 222 becomes 222M. Text that is not a number comes
        /// back upper-cased, and null comes back as null.
        /// </summary>
        public static string BandFormatForExport(string qBand)
        {
            //Assumption: All stored band values are "XXXX" and need converted to "XXXXm"
            // unless the values are XXXXcm or XXXXmm
            try
            {
                if (qBand != null)
                {
                    qBand = qBand.ToUpper();
                    if (qBand == "2190")
                    { return ("2190M"); }
                    if (qBand == "630")
                    { return ("630M"); }
                    if (qBand == "160")
                    { return ("160M"); }
                    if (qBand == "80")
                    { return ("80M"); }
                    if (qBand == "60")
                    { return ("60M"); }
                    if (qBand == "40")
                    { return ("40M"); }
                    if (qBand == "30")
                    { return ("30M"); }
                    if (qBand == "20")
                    { return ("20M"); }
                    if (qBand == "17")
                    { return ("17M"); }
                    if (qBand == "15")
                    { return ("15M"); }
                    if (qBand == "12")
                    { return ("12M"); }
                    if (qBand == "10")
                    { return ("10M"); }
                    if (qBand == "6")
                    { return ("6M"); }
                    if (qBand == "4")
                    { return ("4M"); }
                    if (qBand == "2")
                    { return ("2M"); }
                    if (qBand == "1.25")
                    { return ("1.25M"); }
                    if (qBand == "70")
                    { return ("70CM"); }
                    if (qBand == "33")
                    { return ("33CM"); }
                    if (qBand == "23")
                    { return ("23CM"); }
                    if (qBand == "13")
                    { return ("13CM"); }
                    if (qBand == "9")
                    { return ("9CM"); }
                    if (qBand == "6CM")
                    { return ("6CM"); }
                    if (qBand == "3")
                    { return ("3CM"); }
                    if (qBand == "1.25cm")
                    { return ("1.25CM"); }
                    if (qBand == "6mm")
                    { return ("6MM"); }
                    if (qBand == "4mm")
                    { return ("4MM"); }
                    if (qBand == "2.5mm")
                    { return ("2.5MM"); }
                    if (qBand == "2mm")
                    { return ("2MM"); }
                    if (qBand == "1mm")
                    { return ("1MM"); }
                    if (qBand == ".5mm")
                    { return (".5MM"); }

                    double i = 0.0;
                    if (double.TryParse(qBand, out i) == true)
                    {
                        qBand = qBand + "M";
                        return (qBand);
                    }

                    return (qBand);
                }
                else
                {
                    return qBand;
                }
            }
            catch
            {
                return qBand;
            }
        }

        /// <summary>
        /// Reverses BandFormatForExport. Metre bands lose the M, so 20M becomes 20, and most
        /// centimetre bands lose CM, so 70CM becomes 70. 6CM, 1.25CM and the millimetre bands keep
        /// a lower-case unit, because plain 6 and 1.25 already mean metre bands. Anything else
        /// ending in M with a numeric rest, such as 222M, becomes 222; all other text comes back
        /// upper-cased.
        /// </summary>
        public static string BandFormatForImport(string qBand)
        {
            // Assumption: All ADIF band values are stored as "XXXXm" and need converted to "XXXX" unless
            // values are "XXXXcm" or "XXXXmm"
            try
            {
                if (qBand != null)
                {
                    qBand = qBand.ToUpper();
                    if (qBand == "2190M")
                    { return ("2190"); }
                    if (qBand == "630M")
                    { return ("630"); }
                    if (qBand == "160M")
                    { return ("160"); }
                    if (qBand == "80M")
                    { return ("80"); }
                    if (qBand == "60M")
                    { return ("60"); }
                    if (qBand == "40M")
                    { return ("40"); }
                    if (qBand == "30M")
                    { return ("30"); }
                    if (qBand == "20M")
                    { return ("20"); }
                    if (qBand == "17M")
                    { return ("17"); }
                    if (qBand == "15M")
                    { return ("15"); }
                    if (qBand == "12M")
                    { return ("12"); }
                    if (qBand == "10M")
                    { return ("10"); }
                    if (qBand == "6M")
                    { return ("6"); }
                    if (qBand == "4M")
                    { return ("4"); }
                    if (qBand == "2M")
                    { return ("2"); }
                    if (qBand == "1.25M")
                    { return ("1.25"); }
                    if (qBand == "70CM")
                    { return ("70"); }
                    if (qBand == "33CM")
                    { return ("33"); }
                    if (qBand == "23CM")
                    { return ("23"); }
                    if (qBand == "13CM")
                    { return ("13"); }
                    if (qBand == "9CM")
                    { return ("9"); }
                    if (qBand == "6CM")
                    { return ("6cm"); }
                    if (qBand == "3CM")
                    { return ("3"); }
                    if (qBand == "1.25CM")
                    { return ("1.25cm"); }
                    if (qBand == "6MM")
                    { return ("6mm"); }
                    if (qBand == "4MM")
                    { return ("4mm"); }
                    if (qBand == "2.5MM")
                    { return ("2.5mm"); }
                    if (qBand == "2MM")
                    { return ("2mm"); }
                    if (qBand == "1MM")
                    { return ("1mm"); }
                    if (qBand == ".5MM")
                    { return (".5mm"); }

                    // The length check keeps a lone M from turning into an empty band.
                    if (qBand.Length > 1 && qBand.Substring(qBand.Length - 1) == "M")
                    {
                        double j = 0.0;
                        if (double.TryParse(qBand.Substring(0, qBand.Length - 1), out j) == true)
                        {
                            return (qBand.Substring(0, qBand.Length - 1));
                        }
                    }

                    return (qBand);
                }
                else
                {
                    return qBand;
                }
            }
            catch
            {
                return qBand;
            }
        }

        /// <summary>
        /// Parses the stored date with the current culture's rules and writes it as yyyyMMdd;
        /// YYYY/MM/DD text from RegularDateFormat parses this way. Null or unparsable text gives an
        /// empty string, so the tag is dropped.
        /// </summary>
        public static string ADIFDateFormat(string d)
        {
            if (d != null)
            {
                DateTime dt = System.Convert.ToDateTime("1900/01/01");
                if (DateTime.TryParse(d, out dt) == true)
                {
                    return (dt.ToString("yyyyMMdd"));
                }
                else
                {
                    return ("");
                }
            }
            else
            {
                return ("");
            }
        }

        /// <summary>
        /// Turns stored time text into HHmmss, so 14:30 gives 143000 and 14:30:15 gives 143015.
        /// Null or unparsable text gives an empty string.
        /// </summary>
        public static string ADIFTimeFormat(string t)
        {
            if (t != null)
            {
                // d is HH:MM  returns HHMMSS
                DateTime dt = System.Convert.ToDateTime("1900/01/01");

                if (DateTime.TryParse(t, out dt) == true)
                {
                    return (dt.ToString("HHmmss"));
                }
            }
            else
            {
                return ("");
            }
            return ("");
        }

        /// <summary>
        /// Converts an eight-character ADIF date, YYYYMMDD, to YYYY/MM/DD and returns it only if
        /// that text parses as a date; otherwise it returns an empty string. Values of other
        /// lengths come back unchanged, and null gives an empty string.
        /// </summary>
        public static string RegularDateFormat(string d)
        {
            if (d != null)
            {
                // d is in YYYYMMdd  we need YYYY/MM/DD
                if (d.Length == 8)
                {
                    d = d.Substring(0, 4) + "/" + d.Substring(4, 2) + "/" + d.Substring(6, 2);
                    DateTime dt = System.Convert.ToDateTime("1900/01/01");
                    if (DateTime.TryParse(d, out dt) == true)
                    {
                        return (d);
                    }
                }
                else
                {
                    return (d);
                }
            }
            return ("");
        }

        /// <summary>
        /// Adds colons to ADIF times: four digits such as 1430 become 14:30, and six digits such as
        /// 143015 become 14:30:15. Other lengths come back unchanged, and null becomes an empty
        /// string.
        /// </summary>
        public static string RegularTimeFormat(string d)
        {
            if (d != null)
            {
                if (d.Length == 4)
                {
                    d = d.Substring(0, 2) + ":" + d.Substring(2, 2);
                    DateTime dt = System.Convert.ToDateTime("12:00");
                    if (DateTime.TryParse(d, out dt) == true)
                    {
                        return (d);
                    }
                }
                if (d.Length == 6)
                {
                    d = d.Substring(0, 2) + ":" + d.Substring(2, 2) + ":" + d.Substring(4, 2);
                    DateTime dt = System.Convert.ToDateTime("12:00:00");
                    DateTime.TryParse(d, out dt);
                    return (d);
                }
                return (d);
            }
            return ("");
        }
        /// <summary>
        /// Completes and normalizes an imported record before it is stored. The steps run in a
        /// fixed order because later steps read what earlier ones filled. First the DXCC number
        /// sets the country name. Next the call sign lookup fills any country, continent or zone
        /// that is still empty. Only then is an empty DXCC number derived from the country. State
        /// is taken from section, SPC, Alaska or Hawaii, or SPCNum, in that order, each only while
        /// state is still empty.
        /// </summary>
        public static void FinalCheckBeforeAdding(ref VariablesQSORecord qso)
        {
            if (qso.fldComments != null)
            {
                // A comment longer than 250 characters is cut, so a 300-character comment loses
                // its last 50.
                if (qso.fldComments.Length > 250)
                {
                    qso.fldComments = qso.fldComments.Substring(0, 250);
                }
            }
            // A DXCC number replaces any imported country name with the table's name for that
            // number. A number missing from the table leaves the country empty, which the call
            // sign lookup below can then fill.
            if (qso.fldCountryDXCC != null)
            {
                if (qso.fldCountryDXCC.Length > 0)
                {
                    qso.fldCountryWorked = DetermineADIFCountryName(qso.fldCountryDXCC);
                }
            }
            // The band was already converted when BAND was read, and converting it again leaves
            // table values unchanged, so 20 stays 20 and 6cm stays 6cm.
            if (qso.fldBand != null)
            {
                if (qso.fldBand.Length > 0)
                {
                    qso.fldBand = (BandFormatForImport(qso.fldBand));
                }
            }
            if (qso.fldCall != null)
            {
                if (qso.fldCall.Length > 0)
                {
                    int matchByte = 0;
                    int matchPosition = 0;
                    byte prefixLenBasis = 0;
                    // The lookup reports through its ref arguments. Its data is used only when
                    // prefixLenBasis comes back as 1, and then only to fill fields the file left
                    // empty.
                    CountryList.CountryLookup(qso.fldCall, CountryList.countryPrefix, CountryList.countryCounter - 1, ref matchPosition, ref matchByte, ref prefixLenBasis);

                    if (prefixLenBasis == 1)
                    {
                        if (qso.fldContinent == null || qso.fldContinent.Length == 0)
                        { qso.fldContinent = CountryList.countryContinent[matchPosition]; }
                        if (qso.fldCountryWorked == null || qso.fldCountryWorked.Length == 0)
                        { qso.fldCountryWorked = CountryList.countryName[matchPosition]; }
                        if (qso.fldCQZone == null || qso.fldCQZone.Length == 0)
                        { qso.fldCQZone = CountryList.countryCQZone[matchPosition]; }
                        if (qso.fldITUZone == null || qso.fldITUZone.Length == 0)
                        { qso.fldITUZone = CountryList.countryITUZone[matchPosition]; }
                    }
                }
            }
            // This runs after the lookup above, so a country found from the call sign also gets
            // its DXCC number.
            if (qso.fldCountryDXCC == null || qso.fldCountryDXCC.Length == 0)
            {
                if (qso.fldCountryWorked != null)
                {
                    if (qso.fldCountryWorked.Length > 0)
                    {
                        qso.fldCountryDXCC = DetermineADIFNumber(qso.fldCountryWorked);
                    }
                }
            }
            if (qso.fldCall != null)
            {
                if (qso.fldCall.Length > 0)
                {
                    if (qso.fldPrefix == null || qso.fldPrefix.Length == 0)
                    {
                        qso.fldPrefix = CountryList.DeterminePrefix(qso.fldCall);
                    }
                }
            }
            if (qso.fldState == null || qso.fldState.Length == 0)
            {
                // A section is tried first as the source of an empty state.
                if (qso.fldSection != null)
                {
                    if (qso.fldSection.Length > 0)
                    {
                        qso.fldState = BandSectionStateLookup.StateFromSection(qso.fldSection);
                    }
                }
                // Whatever state results, even an empty one, is checked with
                // CheckIfStateOrProvince and cleared to empty when that returns 0.
                if (BandSectionStateLookup.CheckIfStateOrProvince(qso.fldState, false) == 0)
                {
                    qso.fldState = "";
                }
            }
            if (qso.fldState == null || qso.fldState.Length == 0)
            {
                if (qso.fldSPC != null)
                {
                    // Only SPC values of one to three characters are tried as a section.
                    if (qso.fldSPC.Length < 4 && qso.fldSPC.Length > 0)
                    {
                        qso.fldState = BandSectionStateLookup.StateFromSection(qso.fldSPC);
                    }
                }
            }

            if (qso.fldState == null || qso.fldState.Length == 0)
            {
                if (qso.fldCountryWorked != null)
                {
                    // The same Alaska and Hawaii rule as on export.
                    if (qso.fldCountryWorked.ToUpper() == "ALASKA")
                    {
                        qso.fldState = "AK";
                    }
                    if (qso.fldCountryWorked.ToUpper() == "HAWAII")
                    {
                        qso.fldState = "HI";
                    }
                }
            }

            // An SPCNum of one to three characters that is not a whole number, such as an
            // abbreviation rather than 123, is tried as a section while the state is still empty.
            // The result is cleared when CheckIfStateOrProvince returns 0.
            if (qso.fldSPCNum != null)
            {
                if (qso.fldSPCNum.Length < 4 && qso.fldSPCNum.Length > 0)
                {
                    int g = 0;
                    if (int.TryParse(qso.fldSPCNum, out g) == false)
                    {
                        if (qso.fldState == null || qso.fldState.Length == 0)
                        {
                            if (qso.fldSPCNum != null)
                            {
                                if (qso.fldSPCNum.Length < 4 && qso.fldSPCNum.Length > 0)
                                {
                                    qso.fldState = BandSectionStateLookup.StateFromSection(qso.fldSPCNum);
                                }
                            }
                            if (BandSectionStateLookup.CheckIfStateOrProvince(qso.fldState, false) == 0)
                            {
                                qso.fldState = "";
                            }
                        }
                    }
                }
            }

            // An empty SPCNum is filled from the non-empty values among country, state, section
            // and serial received. Each later assignment overwrites the earlier one, so with both
            // a state and a serial, the serial wins.
            if (qso.fldSPCNum == null || qso.fldSPCNum.Length == 0)
            {
                if (qso.fldCountryWorked != null && qso.fldCountryWorked.Length > 0)
                {
                    qso.fldSPCNum = qso.fldCountryWorked;
                }
                if (qso.fldState != null && qso.fldState.Length > 0)
                {
                    qso.fldSPCNum = qso.fldState;
                }
                if (qso.fldSection != null && qso.fldSection.Length > 0)
                {
                    qso.fldSPCNum = qso.fldSection;
                }
                if (qso.fldSerialNoR != null && qso.fldSerialNoR.Length > 0)
                {
                    qso.fldSPCNum = qso.fldSerialNoR;
                }
            }

            if (qso.fldBand == null || qso.fldBand.Length == 0)
            {
                if (qso.fldFrequency != null)
                {
                    if (qso.fldFrequency.Length > 0)
                    {
                        // FREQ was already converted to the locale's form when it was read, so the
                        // frequency is in that form here.
                        qso.fldBand = BandSectionStateLookup.BandFromFrequency(qso.fldFrequency);
                    }
                }
            }
            // Mode and contest mode fill each other. An empty mode takes the contest mode, and
            // then an empty contest mode takes RigInterface.PH_CWorDig of the mode.
            if (qso.fldMode == null || qso.fldMode.Length == 0)
            {
                if (qso.fldModeContest != null)
                {
                    if (qso.fldModeContest.Length > 0)
                    {
                        qso.fldMode = qso.fldModeContest;
                    }
                }
            }
            if (qso.fldModeContest == null || qso.fldModeContest.Length == 0)
            {
                if (qso.fldMode != null)
                {
                    if (qso.fldMode.Length > 0)
                    {
                        qso.fldModeContest = (RigInterface.PH_CWorDig(qso.fldMode));
                    }
                }
            }
            if (qso.fldDateStr != null)
            {
                if (qso.fldDateStr.Length > 0)
                {
                    // ADIF dates and times are turned back into the stored YYYY/MM/DD and HH:MM
                    // forms, which ADIFDateFormat and ADIFTimeFormat read on export.
                    qso.fldDateStr = RegularDateFormat(qso.fldDateStr);
                }
            }
            if (qso.fldTimeOnStr != null)
            {
                if (qso.fldTimeOnStr.Length > 0)
                {
                    qso.fldTimeOnStr = RegularTimeFormat(qso.fldTimeOnStr);
                }
            }
            if (qso.fldTimeOffStr != null)
            {
                if (qso.fldTimeOffStr.Length > 0)
                {
                    qso.fldTimeOffStr = RegularTimeFormat(qso.fldTimeOffStr);
                }
            }

            if (qso.fldCountyR != null)
            {
                if (qso.fldCountyR.Length > 0)
                {
                    // Strips the state prefix that ProcessCountyForExport adds, for example
                    // XX,NAME becomes NAME.
                    qso.fldCountyR = ProcessCountyForImport(qso.fldCountyR);
                }
            }
            if (qso.fldCountyS != null)
            {
                if (qso.fldCountyS.Length > 0)
                {
                    qso.fldCountyS = ProcessCountyForImport(qso.fldCountyS);
                }
            }
            if (qso.fldCQZone != null)
            {
                // Single-digit zones are padded to two digits, so CQ zone 5 becomes 05; longer
                // values are left alone.
                if (qso.fldCQZone.Length == 1)
                {
                    qso.fldCQZone = "0" + qso.fldCQZone;
                }
            }
            if (qso.fldCQZone != null)
            {
                if (qso.fldCQZone.Length == 1)
                {
                    qso.fldCQZone = "0" + qso.fldCQZone;
                }
            }
            if (qso.fldITUZone != null)
            {
                if (qso.fldITUZone.Length == 1)
                {
                    qso.fldITUZone = "0" + qso.fldITUZone;
                }
            }
            if (qso.fldGridR != null)
            {
                if (qso.fldGridR.Length > 0)
                {
                    qso.fldGridR = StringFunctions.Ensure6DigitGridHasProperCase(qso.fldGridR);
                }
            }
            if (qso.fldGridS != null)
            {
                if (qso.fldGridS.Length > 0)
                {
                    qso.fldGridS = StringFunctions.Ensure6DigitGridHasProperCase(qso.fldGridS);
                }
            }


            // QSL statuses are normalized last, so a record without them is stored with N.
            qso.fldQSLR = QSLValue(qso.fldQSLR);
            qso.fldQSLS = QSLValue(qso.fldQSLS);
        }

        /// <summary>
        /// Removes a leading two characters and comma, so XX,NAME becomes NAME. Values of three
        /// characters or fewer, or with no comma at index 2, come back unchanged. The input must
        /// not be null.
        /// </summary>
        private static string ProcessCountyForImport(string qCounty)
        {
            if (qCounty.Length > 3)
            {
                if (qCounty.Substring(2, 1) == ",")
                {
                    return qCounty.Substring(3);
                }
            }
            return qCounty;
        }

        /// <summary>
        /// Joins state and county with a comma, so XX and NAME give XX,NAME; ProcessCountyForImport
        /// reverses this.
        /// </summary>
        public static string ProcessCountyForExport(string qState, string qCounty)
        {
            string returnValue = qState + "," + qCounty;
            return returnValue;
        }

        /// <summary>
        /// Rebuilds the submode list before each export. When the mapping file is missing from the
        /// shared user folder, it tries one download and ignores any failure, then reads the file
        /// if it now exists as comma-delimited SubMode,Mode lines. A line with fewer than two
        /// columns ends the read through the catch, keeping the entries read so far. With no file,
        /// the list stays empty and every mode is exported as MODE only.
        /// </summary>
        private static void LoadSubModeList()
        {
            SubModetoModeList.SubModeToModelist.Clear();

            string filepath = MainWorker.userPathShared + "\\SubModeList.txt";
            if (!ApplicationPath.FileExists(filepath))
            {
                try
                {
                    WebClient webClient = new WebClient();
                    webClient.DownloadFile("HTTP://www.fenvidex.example/downloads/SubModeList.txt", MainWorker.userPathShared + "\\SubModeList.txt");
                }
                catch
                {
                }
            }


            if (ApplicationPath.FileExists(filepath))
            {
                try
                {
                    List<string> fromFile = new List<string>();
                    fromFile = FileFunctions.ReadAsciiFile(filepath, true);
                    foreach (string t in fromFile)
                    {
                        List<string> returnList = StringFunctions.ParseCommaDelimitedData(t);
                        VariablesSubModeToMode tempData = new VariablesSubModeToMode();
                        tempData.SubMode = returnList[0];
                        tempData.Mode = returnList[1];
                        SubModetoModeList.SubModeToModelist.Add(tempData);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error Reading SubMode List Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Unable to find \r\n" + filepath + "\r\n\r\nTo properly export sub modes, please retrieve the sub mode mapping file.  From the main form's menu options, please click File > Download Country Files from AD1C.", "Unable to find the SubModeList.txt File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Looks up the mapped mode among the submodes by exact, case-sensitive match, and the
        /// first matching row wins. For example, with a row of SubMode PSK31 and Mode PSK, the
        /// value PSK31 gives MODE PSK and SUBMODE PSK31. Without a match, the value is written as
        /// MODE alone.
        /// </summary>
        private static void CheckForSubModeExport(string mode)
        {
            for (int i = 0; i < SubModetoModeList.SubModeToModelist.Count; i++)
            {
                if (mode == SubModetoModeList.SubModeToModelist[i].SubMode)
                {
                    AddField("Mode", SubModetoModeList.SubModeToModelist[i].Mode);
                    AddField("Submode", SubModetoModeList.SubModeToModelist[i].SubMode);
                    return;
                }
            }
            AddField("Mode", mode);
        }
    }
}
