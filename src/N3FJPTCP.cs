/*
 * Runs a line-based TCP command server that lets outside programs drive and query the logging
 * form, its rig link, CW keying and the QSO log. Text from the AuroraEngine Server arrives in
 * server_DataProcess and collects in a shared buffer. ProcessBuffer cuts each <CMD>...</CMD>
 * record from it and hands it to FormAction, which moves onto the form's UI thread and dispatches
 * on the first tag it recognizes. Most handlers answer through Send, which writes one line only
 * while the server runs, has a client and is not closing. Initialize is expected before Open: it
 * wires the data handler and sets the form and control lists that every handler uses.
 */
using AuroraEngine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// All state is static, so there is one server and one form binding per process.
    /// </summary>
    class N3FJPTCP
    {
        /// <summary>
        /// Reported to clients by the PROGRAM and APIVER queries.
        /// </summary>
        public static string APIVersion = "2.2";
        /// <summary>
        /// The single shared server; Open overwrites the port given here with the configured port
        /// from Variables before each start.
        /// </summary>
        public static Server serverTCP = new Server(1100);
        /// <summary>
        /// Guards the one-time server setup in Initialize, which can be called again later to
        /// rebind controls.
        /// </summary>
        static bool Initialized = false;
        /// <summary>
        /// Set by Close after its final send and cleared by Open; while true, incoming data is
        /// dropped unbuffered and Send writes nothing.
        /// </summary>
        static bool ClosingNow = false;
        /// <summary>
        /// -999 means no callbook position is pending; CallTabEvent prefers a set pair over the
        /// country-list coordinates and then resets both to -999.
        /// </summary>
        public static double LatFromCallbookLookup = -999;
        public static double LongFromCallbookLookup = -999;
        /// <summary>
        /// Searched by name, ignoring case, for UPDATE, FOCUS and READ, and walked in full by the
        /// field-listing queries; Initialize appends to it and nothing here clears it.
        /// </summary>
        static List<Control> tbList = new List<Control>();           // Holds all textbox controls //
        /// <summary>
        /// When true, UpdateAllTextboxChanges echoes each control text change to clients; set by
        /// SETUPDATESTATE.
        /// </summary>
        public static bool UpdateAllTextboxEnabled = false;
        /// <summary>
        /// 0 sends no key events, 2 sends every key, and any other value sends only keys whose name
        /// starts with F; set by SETKEYBOARDSTATE.
        /// </summary>
        public static byte SendKeypressValues = 0;
        /// <summary>
        /// Rebuilt by each Initialize from the visible txtEntry controls in tab order; CONTESTEX
        /// fills it by position and CallFieldTab uses its first two entries.
        /// </summary>
        static List<Control> tbContestList = new List<Control>();    // Holds txtEntry controls for contest exchange filling
        /// <summary>
        /// Gates RelayDXSpots; set by RELAYDXSPOTS.
        /// </summary>
        public static bool DXSpotsRelayEnabled = false;
        /// <summary>
        /// Gates CallTabEvent and EnterEvent; set by CALLTABENTEREVENTS.
        /// </summary>
        public static bool SendTabAndEnterEvents = true;
        /// <summary>
        /// While true, ProcessBuffer still removes complete records from the buffer but discards
        /// them instead of dispatching, so they are lost, not deferred.
        /// </summary>
        public static bool SortingOrDeleting = false;
        /// <summary>
        /// Holds the VALUE of the most recent ACTION record and keeps it after the action has run.
        /// </summary>
        public static string Form1Action = "";
        /// <summary>
        /// Band, mode and frequency text last reported by ReadBandModeFrequency;
        /// CheckForBandModeFrequencyUpdates compares against these three so that only changes are
        /// pushed.
        /// </summary>
        static string LastBandSent = "";
        static string LastModeSent = "";
        static string LastFrequencySent = "";
        /// <summary>
        /// Accumulates received text across reads, because one record can arrive split over several
        /// DataProcess events; ProcessBuffer removes each complete record from the front.
        /// </summary>
        static StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// Empty form until Initialize supplies the main form; every handler that casts f1 to Form1
        /// relies on that assignment having happened.
        /// </summary>
        public static Form f1 = new Form();
        /// <summary>
        /// Its OnFrequencyData is raised when a client sends a rig poll; Initialize replaces this
        /// instance with the caller's.
        /// </summary>
        public static RigInterface rfi = new RigInterface();

        /// <summary>
        /// Signature of NewEventNow; the argument is the whole RECEIVE record text, tags included.
        /// </summary>
        public delegate void NewEvent(string RecData);

        public static event NewEvent NewEventNow;

        /// <summary>
        /// Raises NewEventNow only when at least one handler is attached; with none, the record is
        /// dropped silently.
        /// </summary>
        public static void OnNewEvent(string RecData)
        {
            if (NewEventNow != null)
            {
                NewEventNow(RecData);
            }
        }

        /// <summary>
        /// Binds the main form, entry controls, dialogue control and rig interface, sets the server
        /// up once, and rebuilds the contest-field list. The controls in c are added to tbList each
        /// call. The server setup block runs only on the first call, because a second pass would
        /// attach server_DataProcess again and every record would then be processed twice.
        /// </summary>
        public static void Initialize(Form f, List<Control> c, Control l, RigInterface r)
        {
            f1 = f;
            rfi = r;

            // UpdateDialogue later writes text and colors to this control through the API client
            // class.
            N3FJPAPIClient.ControlToUpdate = l;

            foreach (Control ttt in c)
            {
                tbList.Add(ttt);
            }

            if (!Initialized)
            {
                // Sets the record terminator and the ASCII encoding the server uses for client
                // lines.
                serverTCP.TerminalSignal = "\r\n";
                serverTCP.Encoding = Encoding.ASCII;
                serverTCP.DataProcess += new EventHandler<AuroraEngine.DataProcessEventArgs>(server_DataProcess);
                // Entity-lookup connection is made right after client init, and only when that
                // lookup is enabled.
                N3FJPAPIClient.Initialize();
                Initialized = true;

                if (N3FJPAPIClient.APIClientEntityLookupEnabled)
                {
                    N3FJPAPIClient.ConnectClient(N3FJPAPIClient.Host, N3FJPAPIClient.Port);
                }
            }

            // The contest list is cleared and refilled on every call, so it reflects the controls'
            // current visibility and tab order.
            if (tbList.Count > 0)
            {
                tbContestList.Clear();

                foreach (Control ttt in tbList)
                {
                    if (ttt.Visible)
                    {
                        // Only visible controls whose names begin with txtEntry, compared
                        // case-sensitively, join the contest list; for example txtEntryCall joins
                        // and lblDialogue does not.
                        if (ttt.Name.Substring(0, 8) == "txtEntry")
                        {
                            tbContestList.Add(ttt);
                        }
                    }
                }

                // Sorting by TabIndex makes position 0 the first contest field the user tabs into,
                // so CONTESTEX values land in tab order.
                tbContestList = tbContestList.OrderBy(x => x.TabIndex).ToList();
            }

            // Runs on every Initialize; it changes nothing unless the program is running under
            // Wine.
            EnableWineCompatability(f1);
        }

        /// <summary>
        /// Server callback for received text: appends it to the shared buffer and extracts any
        /// complete records. While a close is under way the text is dropped and never buffered.
        /// </summary>
        private static void server_DataProcess(object sender, AuroraEngine.DataProcessEventArgs e)
        {
            if (!ClosingNow)
            {
                buffer.Append(e.IncomingData.ToString());

                ProcessBuffer();
            }
        }

        /// <summary>
        /// Writes one line only when the server runs, at least one client is connected and no close
        /// is in progress; otherwise the text is discarded without notice, and write exceptions are
        /// swallowed too.
        /// </summary>
        public static void Send(string t)
        {
            try
            {
                if (serverTCP.IsRunning && serverTCP.ConnectedClients > 0 && !ClosingNow)
                {
                    serverTCP.WriteLine(t);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the server if it is running. The empty line must be sent before ClosingNow is set,
        /// since Send refuses to write once it is true. DoEvents before and after Stop lets pending
        /// window messages be handled around the shutdown.
        /// </summary>
        public static void Close()
        {
            try
            {
                if (serverTCP.IsRunning)
                {
                    Send("\r\n");
                    ClosingNow = true;
                    Application.DoEvents();
                    serverTCP.Stop();
                    Application.DoEvents();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears ClosingNow and starts the server if it is not running. A start failure, such as
        /// another program already holding the port, is shown to the user in a message box and the
        /// server stays stopped.
        /// </summary>
        public static void Open()
        {
            try
            {
                ClosingNow = false;

                if (!serverTCP.IsRunning)
                {
                    // The port is read again on every start, so a changed setting takes effect
                    // after Close and Open.
                    serverTCP.Port = Variables.N3FJPTCPPort;
                    serverTCP.Start();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("There was an error starting the TCP Application Program Interface server connection.  Only one program can act as a server for a given port.  Also, make sure your Internet protection software is allowing this program to access the port.  Please click Settings > Application Program Interface for more information." + "\r\n\r\n" + ex.Message, "Error Starting TCP API Server Connection.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Cuts complete &lt;CMD&gt;...&lt;/CMD&gt; records from the front of the buffer and
        /// dispatches them in arrival order; a trailing partial record stays for the next read.
        /// Example: buffer xx&lt;CMD&gt;&lt;APIVER&gt;&lt;/CMD&gt;yy gives startIndex 2 and
        /// endIndex 15, so the record is the 8 characters &lt;APIVER&gt; starting at 7, and
        /// removing endIndex + 6 = 21 characters leaves yy.
        /// </summary>
        private static void ProcessBuffer()
        {
            try
            {
                // Length > 5 requires more than the five characters of <CMD> alone before looking
                // for a closing tag.
                int startIndex = buffer.ToString().IndexOf("<CMD>");                             // Start of an instruction

                if ((startIndex > -1) && (buffer.Length > 5))
                {
                    // The closing-tag search starts after the opening tag's five characters.
                    int endIndex = buffer.ToString().IndexOf("</CMD>", startIndex + 5);           // End of an instruction

                    while ((startIndex > -1) && (endIndex > -1))
                    {
                        // Substring starts just past <CMD> and its length is the distance to
                        // </CMD> minus the five-character opening tag.
                        string currentRecord = buffer.ToString().Substring(startIndex + 5, (endIndex - startIndex - 5));  // Remove the <CMD> </CMD> tags

                        // Everything up to the end of </CMD> is removed, including any text that
                        // preceded <CMD>, so stray characters between records are dropped with the
                        // record.
                        buffer.Remove(0, endIndex + 6);                                            //  Remove the clipped record

                        // The record has already left the buffer at this point, so skipping
                        // dispatch means it is gone for good.
                        if (!SortingOrDeleting)
                        {
                            FormAction(currentRecord);                                              //  Preform the action
                        }

                        // Rescans from the buffer start for the next record; the loop ends once no
                        // opening or closing tag remains.
                        startIndex = buffer.ToString().IndexOf("<CMD>");     //Check for more data
                        if ((startIndex > -1) && (buffer.Length > 5))
                        {
                            endIndex = buffer.ToString().IndexOf("</CMD>");    //Check for more data
                        }
                    }
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Lets FormAction hand itself to Invoke and run again on the form's thread with the same
        /// record.
        /// </summary>
        private delegate void formActionDelegate(string currentRecord);

        /// <summary>
        /// Executes one record on the form's UI thread. ACTION records run the named form action;
        /// every other record is tested against the tag chain in order, and the first tag found
        /// anywhere in the record wins, so order matters when a field value contains another
        /// command's tag. Exceptions from any handler that lacks its own catch end in this method's
        /// empty catch.
        /// </summary>
        public static void FormAction(string currentRecord)
        {
            try
            {
                // Server callbacks come from outside the UI thread, while controls must be changed
                // on the thread that created the form.
                if (f1.InvokeRequired)          // Must invoke if we want to update text on the main form. 
                {
                    formActionDelegate thisone = new formActionDelegate(FormAction);
                    // Invoke blocks the calling thread until the UI thread has run this record, so
                    // records are handled one at a time and in order.
                    f1.Invoke(thisone, new object[] { currentRecord });
                }
                else
                {
                    // An ACTION record's VALUE picks one form action; a value not listed here runs
                    // nothing and sends no reply.
                    if (currentRecord.IndexOf("<ACTION>") > -1)
                    {
                        Form1Action = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                        if (Form1Action == "CLEAR")
                        {
                            ClearFields((Form1)f1);
                        }
                        if (Form1Action == "ENTER")
                        {
                            Enter((Form1)f1);
                        }
                        if (Form1Action == "DUPECHECK")
                        {
                            DupeCheckForm1((Form1)f1);
                        }
                        if (Form1Action == "CALLTAB")
                        {
                            CallFieldTab((Form1)f1);
                        }
                        if (Form1Action == "CALLTAB2")
                        {
                            CallFieldTab2((Form1)f1);
                        }
                        if (Form1Action == "CALLTAB3")
                        {
                            CallFieldTab3((Form1)f1);
                        }
                    }
                    // Every record without an ACTION tag goes through this chain.
                    if (currentRecord.IndexOf("<ACTION>") == -1)
                    {
                        if (currentRecord.IndexOf("<UPDATE>") > -1)
                        {
                            UpdateTextbox(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<FOCUS>") > -1)
                        {
                            FocusTextbox(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<READ>") > -1)
                        {
                            ReadTextbox(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<READBMF>") > -1)
                        {
                            ReadBandModeFrequency(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CHANGEFREQ>") > -1)
                        {
                            ChangeFrequency(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CHANGEMODE>") > -1)
                        {
                            ChangeMode(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<DUPECHECK>") > -1)
                        {
                            DupeChecker(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<NEXTSERIALNUMBER>") > -1)
                        {
                            QueryNextSerialNumber(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETSERIALNUMBER>") > -1)
                        {
                            SetSerialNumber(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CHANGEBM>") > -1)
                        {
                            ChangeBandMode(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<PROGRAM>") > -1)
                        {
                            QueryProgram(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<APIVER>") > -1)
                        {
                            QueryAPIVER(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<RIGENABLED>") > -1)
                        {
                            QueryRig(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<OPINFO>") > -1)
                        {
                            QueryOp(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETOPINFO>") > -1)
                        {
                            SetOpInfo(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<FORMINFO>") > -1)
                        {
                            QueryForm(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<FORMSET>") > -1)
                        {
                            FormSet(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<FILEPATH>") > -1)
                        {
                            QueryFile(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETTINGSPATH>") > -1)
                        {
                            QuerySettings(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETTINGSPATHSHARED>") > -1)
                        {
                            QuerySettingsShared(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<QSOCOUNT>") > -1)
                        {
                            QueryQSOs(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<QSORATE>") > -1)
                        {
                            QueryQSORate(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETUPDATESTATE>") > -1)
                        {
                            SetUpdateAllState(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SETKEYBOARDSTATE>") > -1)
                        {
                            SetKeyboardState(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CALLTABENTEREVENTS>") > -1)
                        {
                            SetCallEnterEventState(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<ALLFIELDS>") > -1)
                        {
                            QueryAllFields(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<ALLFIELDSTAB>") > -1)
                        {
                            QueryAllFieldsTab(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<VISIBLEFIELDS>") > -1)
                        {
                            QueryVisibleFields(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<VISIBLEFIELDSTAB>") > -1)
                        {
                            QueryVisibleFieldsTab(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<ALLFIELDSWITHVALUES>") > -1)
                        {
                            QueryAllFieldsWithValues();
                        }
                        else if (currentRecord.IndexOf("<LIST>") > -1)
                        {
                            ListRecords(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SEARCH>") > -1)
                        {
                            // Searching runs on a new thread so the UI thread and the dispatcher
                            // are not held during the scan; that thread sends the reply itself.
                            Thread thread1 = new Thread(delegate () { SearchRecords(currentRecord); });
                            thread1.Start();
                        }
                        else if (currentRecord.IndexOf("<ATNO>") > -1)
                        {
                            ATNO(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<MAINFORMLIST>") > -1)
                        {
                            MainFormList(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<OPENLOG>") > -1)
                        {
                            OpenLog(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<CHECKLOG>") > -1)
                        {
                            CheckLog(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<OPENLOGNEWRECORDS>") > -1)
                        {
                            OpenLogNewRecords((Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<SENDSQL>") > -1)
                        {
                            SendSQL(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<SENDSQLSTAYOPEN>") > -1)
                        {
                            SendSQLStayOpen(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<SQLCLOSE>") > -1)
                        {
                            CloseSQLConnection(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<RELAYDXSPOTS>") > -1)
                        {
                            RelayDXSpotsState(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<IGNORERIGPOLLS>") > -1)
                        {
                            IgnoreRigPolls(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SPEAKTEXT>") > -1)
                        {
                            SpeakAPIText(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<ADDDIRECT>") > -1)
                        {
                            AddDirect(currentRecord, (Form1)f1);
                        }
                        else if (currentRecord.IndexOf("<COUNTRYLISTLOOKUP>") > -1)
                        {
                            CountryListLookup(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWSEND>") > -1)
                        {
                            CWSend(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWSTOP>") > -1)
                        {
                            CWStop(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWFASTER>") > -1)
                        {
                            CWFaster(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWSLOWER>") > -1)
                        {
                            CWSlower(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWSETSPEED>") > -1)
                        {
                            CWSetSpeed(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<UPDATEDIALOGUE>") > -1)
                        {
                            UpdateDialogue(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWCOMPORTKEYDOWN>") > -1)
                        {
                            CWComPortKeyDown(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CWCOMPORTKEYUP>") > -1)
                        {
                            CWComPortKeyUp(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<RIGTX>") > -1)
                        {
                            RigTX(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<RIGRX>") > -1)
                        {
                            RigRX(currentRecord);
                        }
                        else if ((currentRecord.IndexOf("<SENDRIGPOLE>") > -1) || (currentRecord.IndexOf("<SENDRIGPOLL>") > -1))
                        {
                            SendRigPole(currentRecord);
                        }

                        else if (currentRecord.IndexOf("<READOFFSET>") > -1)
                        {
                            ReadOffset();
                        }
                        else if (currentRecord.IndexOf("<SETOFFSET>") > -1)
                        {
                            SetOffset(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<READMODEDEFAULTSUPPRESS>") > -1)
                        {
                            ReadModeDefaultSuppress();
                        }
                        else if (currentRecord.IndexOf("<SETMODEDEFAULTSUPPRESS>") > -1)
                        {
                            SetModeDefaultSuppress(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<READOFFSETENABLED>") > -1)
                        {
                            ReadOffsetEnabled();
                        }
                        else if (currentRecord.IndexOf("<SETOFFSETENABLED>") > -1)
                        {
                            SetOffsetEnabled(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<SENDRIGCOMMAND>") > -1)
                        {
                            SendRigCommand(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<RECEIVE>") > -1)
                        {
                            Receive(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<CONTESTEX>") > -1)
                        {
                            ContestExchange(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<GETUSERSETTINGS>") > -1)
                        {
                            GetUserSettings(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<GETRIGPOLLINGRATE>") > -1)
                        {
                            GetUserRigPollingRate(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<GETCALLQTHINFO>") > -1)
                        {
                            GetCallQTHInfo(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<QSOINPROGRESS>") > -1)
                        {
                            QSOinProgress(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<UPDATEANDLOG>") > -1)
                        {
                            UpdateAndLog(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<REINDEXWSJT>") > -1)
                        {
                            ReindexWSJT(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<ADDADIFRECORD>") > -1)
                        {
                            ADDADIFRecord(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<GETDYNAMICRESULTS>") > -1)
                        {
                            GetDynamicResults(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<UPLOADELOGS>") > -1)
                        {
                            UploadELogs(currentRecord);
                        }
                        else if (currentRecord.IndexOf("<GETOTHERFIELDTITLES>") > -1)
                        {
                            GetOtherFieldTitles(currentRecord);
                        }
                        else
                        {
                            // Any record with no recognized tag gets this reply so the client
                            // knows it was not handled.
                            Send("<CMD><CMD_NOT_FOUND></CMD>");
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the text of the first bound control whose name equals CONTROL ignoring case, and
        /// for a TextBox puts the caret after the new text. Example: CONTROL txtentrycall with
        /// VALUE ABC updates txtEntryCall and places the caret at index 3. No matching control
        /// means no change and no reply.
        /// </summary>
        private static void UpdateTextbox(string currentRecord)
        {
            try
            {
                string ctrl = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CONTROL");
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");

                foreach (Control temp in tbList)
                {
                    if (temp.Name.ToUpper() == ctrl.ToUpper())
                    {
                        FormFunctions.SetTextToControl(f1, temp, val, 0, true);

                        // An empty VALUE clears the field but leaves the selection start alone.
                        if (temp is TextBox)
                        {
                            if (val.Length > 0)
                            {
                                FormFunctions.SetNewSelectionStart(f1, (TextBox)temp, val.Length);
                            }
                        }

                        // Stops at the first match, so a later control with the same name is never
                        // updated.
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the contest fields in tab order from VALUE, split on spaces, or on | when VALUE
        /// contains any |. An empty piece leaves its field alone but still uses a position: 5NN||ME
        /// puts 5NN in field 0 and ME in field 2. Pieces beyond the last field are ignored. Unless
        /// SUPPRESSCALLTAB is exactly TRUE, the call-field tab action then runs.
        /// </summary>
        private static void ContestExchange(string currentRecord)
        {
            try
            {
                string allf = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                string[] indvls = allf.Split(' ');

                if (allf.IndexOf("|") > -1)
                {
                    indvls = allf.Split('|');
                }

                string supresscalltab = StringFunctions.ParseFieldInXMLRecord(currentRecord, "SUPPRESSCALLTAB");

                int i = 0;
                foreach (string temp in indvls)
                {
                    if (temp.Length > 0)
                    {
                        if (i <= tbContestList.Count - 1)
                        {
                            FormFunctions.SetTextToControl(f1, tbContestList[i], temp, 0, true);
                        }
                    }

                    i++;
                }

                // Handles pending window messages so the text changes are processed before the tab
                // action runs.
                Application.DoEvents();

                if (supresscalltab != "TRUE")
                {
                    CallFieldTab((Form1)f1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves focus to the first bound control whose name equals CONTROL ignoring case; no reply
        /// is sent.
        /// </summary>
        private static void FocusTextbox(string currentRecord)
        {
            try
            {
                string ctrl = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CONTROL");
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");      // Not used yet

                foreach (Control temp in tbList)
                {
                    if (temp.Name.ToUpper() == ctrl.ToUpper())
                    {
                        FormFunctions.SetNewControlFocus(f1, temp);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the text of every matching control, not just the first, each reply naming
        /// the control by the upper-cased requested name. With no match nothing is sent.
        /// </summary>
        private static void ReadTextbox(string currentRecord)
        {
            try
            {
                string ctrl = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CONTROL");

                foreach (Control temp in tbList)
                {
                    if (temp.Name.ToUpper() == ctrl.ToUpper())
                    {
                        Send("<CMD><READRESPONSE><CONTROL>" + ctrl.ToUpper() + "</CONTROL><VALUE>" + temp.Text + "</VALUE></CMD>");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports band, mode, mode class and frequency, then records them as the last values sent.
        /// While the rig is being polled, the rig's mode is reported instead of the logged mode.
        /// The frequency uses N6 format, e.g. 14.074 becomes 14.074000, and N format also inserts
        /// the culture's group separator above 999.
        /// </summary>
        private static void ReadBandModeFrequency(string currentRecord)
        {
            try
            {
                string qMode = Variables.currentMode;

                if (RigInterface.PollingRig)
                {
                    qMode = RigInterface.strMode;
                }

                Send("<CMD><READBMFRESPONSE><BAND>" + Variables.currentBand + "</BAND><MODE>" + qMode + "</MODE><MODETEST>" + RigInterface.PH_CWorDig(qMode) + "</MODETEST><FREQ>" + RigInterface.numFrequency.ToString("N6") + "</FREQ></CMD>");

                // These must equal exactly what was sent, or CheckForBandModeFrequencyUpdates
                // would see a difference and resend on every call.
                LastBandSent = Variables.currentBand;
                LastModeSent = qMode;
                LastFrequencySent = RigInterface.numFrequency.ToString("N6");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tunes the polled rig to VALUE. When band overlap is prohibited and
        /// BandOverlapCheckNetwork returns true for the band derived from the frequency, the client
        /// gets BANDOVERLAP and nothing changes. The successful path sends no reply.
        /// </summary>
        private static void ChangeFrequency(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                double freq = 0;

                // An unparsable VALUE leaves freq at 0, which skips the rig change below.
                double.TryParse(val, out freq);

                if (RigInterface.ProhibitBandOverlap && RigInterface.BandOverlapCheckNetwork(BandSectionStateLookup.BandFromFrequency(freq.ToString())))
                {
                    Send("<CMD><CHANGEFREQRESPONSE><VALUE>" + "BANDOVERLAP" + "</VALUE></CMD>");
                    return;
                }

                // Nothing is sent to the rig unless it is being polled and the frequency is
                // positive.
                if (RigInterface.PollingRig && freq > 0)
                {
                    bool suppressmodedefault = true;

                    // bool.TryParse writes false when SUPPRESSMODEDEFAULT is missing or not a
                    // boolean, so only an explicit true value takes the first branch.
                    bool.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "SUPPRESSMODEDEFAULT"), out suppressmodedefault);

                    if (suppressmodedefault)
                    {
                        RigInterface.ChangeFrequency(freq, false, true);
                    }
                    else
                    {
                        RigInterface.ChangeFrequency(freq, true, true);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes VALUE to the rig as its new mode, only while the rig is being polled; no reply is
        /// sent.
        /// </summary>
        private static void ChangeMode(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");

                if (RigInterface.PollingRig)
                {
                    RigInterface.ChangeMode(1, val);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks CALL for a dupe against an optional BAND and MODE. The global current band and
        /// mode are swapped in only for the DupeCheckFromList call and restored on both the normal
        /// and the exception path, so the form keeps its band and mode. An empty BAND or MODE keeps
        /// the current one; MODE is upper-cased.
        /// </summary>
        private static void DupeChecker(string currentRecord)
        {
            // Saved before the try so the catch can restore them as well.
            string lastBand = Variables.currentBand;
            string lastMode = Variables.currentMode;

            try
            {
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");

                if (band.Length > 0)
                {
                    Variables.currentBand = band;
                }
                if (mode.Length > 0)
                {
                    Variables.currentMode = mode.ToUpper();
                }

                string dupeStatus = DupeCheck.DupeCheckFromList(call, "", "");

                Variables.currentMode = lastMode;
                Variables.currentBand = lastBand;

                // Replies with the call and whatever status text DupeCheckFromList returned.
                Send("<CMD><DUPECHECKRESPONSE><CALL>" + call + "</CALL><VALUE>" + dupeStatus + "</VALUE></CMD>");
            }
            catch
            {
                Variables.currentMode = lastMode;
                Variables.currentBand = lastBand;
            }
        }

        /// <summary>
        /// Replies with the serial number DetermineSerialNumberSent(false) computes.
        /// </summary>
        private static void QueryNextSerialNumber(string currentRecord)
        {
            try
            {
                string val = MainWorker.DetermineSerialNumberSent(false);
                Send("<CMD><NEXTSERIALNUMBERRESPONSE><VALUE>" + val + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the text of each bound control named exactly lblSerialNext, case-sensitive, and
        /// echoes VALUE back even when no such control is bound.
        /// </summary>
        private static void SetSerialNumber(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                int cnt = 0;

                while (cnt <= tbList.Count - 1)
                {
                    if (tbList[cnt].Name == "lblSerialNext")
                    {
                        tbList[cnt].Text = val;
                    }

                    cnt++;
                }

                Send("<CMD><SETSERIALNUMBERRESPONSE><VALUE>" + val + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the program name, Constants.ProgramVersion and APIVersion.
        /// </summary>
        private static void QueryProgram(string currentRecord)
        {
            try
            {
                Send("<CMD><PROGRAMRESPONSE><PGM>FENVIDEX's NDQP Contest Log (Out of State)</PGM><VER>" + Constants.ProgramVersion + "</VER><APIVER>" + APIVersion + "</APIVER></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with APIVersion only.
        /// </summary>
        private static void QueryAPIVER(string currentRecord)
        {
            try
            {
                Send("<CMD><APIVERRESPONSE><APIVER>" + APIVersion + "</APIVER></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the rig name and the index of the last rig toggled.
        /// </summary>
        private static void QueryRig(string currentRecord)
        {
            try
            {
                Send("<CMD><RIGRESPONSE><RIG>" + RigInterface.RigName + "</RIG><RIGINDEX>" + Variables.LastRigToggled.ToString() + "</RIGINDEX></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the stored operator details, each wrapped by CreateFieldForXMLRecord;
        /// currentRecord is ignored, which is why SetOpInfo can call it with an empty string.
        /// </summary>
        private static void QueryOp(string currentRecord)
        {
            try
            {
                Send("<CMD><OPINFORESPONSE>" + StringFunctions.CreateFieldForXMLRecord("CALL", Variables.userCall, true) + StringFunctions.CreateFieldForXMLRecord("NAME", Variables.userName, true) + StringFunctions.CreateFieldForXMLRecord("STATE", Variables.userState, true) + StringFunctions.CreateFieldForXMLRecord("SECTION", Variables.userSection, true) + StringFunctions.CreateFieldForXMLRecord("CLASS", Variables.userClass, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", Variables.userCountry, true) + StringFunctions.CreateFieldForXMLRecord("CQZ", Variables.userCQZone, true) + StringFunctions.CreateFieldForXMLRecord("ITUZ", Variables.userITUZone, true) + StringFunctions.CreateFieldForXMLRecord("LAT", Variables.userLatitude.ToString(), true) + StringFunctions.CreateFieldForXMLRecord("LONG", Variables.userLongitude.ToString(), true) + StringFunctions.CreateFieldForXMLRecord("CNTY", Variables.userCounty, true) + StringFunctions.CreateFieldForXMLRecord("CONT", Variables.userContinent, true) + StringFunctions.CreateFieldForXMLRecord("GRID", Variables.userGrid, true) + "</CMD>");
            }
            catch
            {
            }
        }


        /// <summary>
        /// Overwrites an operator setting only when its field is present and non-empty, then
        /// replies with the full set through QueryOp. LAT and LONG are parsed as numbers; a present
        /// but unparsable value becomes 0, since TryParse writes the default on failure.
        /// </summary>
        private static void SetOpInfo(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                if (val.Length > 0)
                {
                    Variables.userCall = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "NAME");
                if (val.Length > 0)
                {
                    Variables.userName = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "STATE");
                if (val.Length > 0)
                {
                    Variables.userState = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "SECTION");
                if (val.Length > 0)
                {
                    Variables.userSection = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CLASS");
                if (val.Length > 0)
                {
                    Variables.userClass = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "COUNTRY");
                if (val.Length > 0)
                {
                    Variables.userCountry = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CQZ");
                if (val.Length > 0)
                {
                    Variables.userCQZone = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "ITUZ");
                if (val.Length > 0)
                {
                    Variables.userITUZone = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "LAT");
                if (val.Length > 0)
                {
                    double.TryParse(val, out Variables.userLatitude);
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "LONG");
                if (val.Length > 0)
                {
                    double.TryParse(val, out Variables.userLongitude);
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CNTY");
                if (val.Length > 0)
                {
                    Variables.userCounty = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CONT");
                if (val.Length > 0)
                {
                    Variables.userContinent = val;
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "GRID");
                if (val.Length > 0)
                {
                    Variables.userGrid = val;
                }

                QueryOp("");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the main form's position, size and window state, the state as the enum name
        /// Normal, Minimized or Maximized.
        /// </summary>
        private static void QueryForm(string currentRecord)
        {
            try
            {
                Send("<CMD><FORMINFORESPONSE><LEFT>" + f1.Left.ToString() + "</LEFT><TOP>" + f1.Top.ToString() + "</TOP><WIDTH>" + f1.Width.ToString() + "</WIDTH><HEIGHT>" + f1.Height.ToString() + "</HEIGHT><WINDOWSTATE>" + f1.WindowState.ToString() + "</WINDOWSTATE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies an optional WINDOWSTATE first, then LEFT, TOP, WIDTH and HEIGHT, and replies
        /// with the resulting geometry. Each value is applied only when present and different from
        /// the current one; a present but unparsable number becomes 0. Width and height changes are
        /// wrapped in the FormResize begin and end calls, as a manual resize would be.
        /// </summary>
        private static void FormSet(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "WINDOWSTATE");
                // The state matches case-insensitively; any other value leaves the window state
                // unchanged.
                val = val.ToUpper();
                if (val == "MAXIMIZED")
                {
                    if (f1.WindowState != FormWindowState.Maximized)
                    {
                        f1.WindowState = FormWindowState.Maximized;
                    }
                }
                if (val == "NORMAL")
                {
                    if (f1.WindowState != FormWindowState.Normal)
                    {
                        f1.WindowState = FormWindowState.Normal;
                    }
                }
                if (val == "MINIMIZED")
                {
                    if (f1.WindowState != FormWindowState.Minimized)
                    {
                        f1.WindowState = FormWindowState.Minimized;
                    }
                }

                int left = f1.Left;
                int top = f1.Top;
                int width = f1.Width;
                int height = f1.Height;

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "LEFT");
                if (val.Length > 0)
                {
                    int.TryParse(val, out left);

                    if (f1.Left != left)
                    {
                        f1.Left = left;
                    }
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "TOP");
                if (val.Length > 0)
                {
                    int.TryParse(val, out top);

                    if (f1.Top != top)
                    {
                        f1.Top = top;
                    }
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "WIDTH");
                if (val.Length > 0)
                {
                    int.TryParse(val, out width);

                    if (f1.Width != width)
                    {
                        FormResize.UserManualResizeBegin(f1);
                        f1.Width = width;
                        FormResize.UserManualResizeEnd(f1, true, true, false, true);
                    }
                }

                val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "HEIGHT");
                if (val.Length > 0)
                {
                    int.TryParse(val, out height);

                    if (f1.Height != height)
                    {
                        FormResize.UserManualResizeBegin(f1);
                        f1.Height = height;
                        FormResize.UserManualResizeEnd(f1, true, true, false, true);
                    }
                }

                // The reply reads the form back, so it reports the values the form actually holds
                // after the changes.
                Send("<CMD><FORMSETRESPONSE><LEFT>" + f1.Left.ToString() + "</LEFT><TOP>" + f1.Top.ToString() + "</TOP><WIDTH>" + f1.Width.ToString() + "</WIDTH><HEIGHT>" + f1.Height.ToString() + "</HEIGHT><WINDOWSTATE>" + f1.WindowState.ToString() + "</WINDOWSTATE></CMD>");
            }
            catch
            {
            }
        }

        private static void QueryFile(string currentRecord)
        {
            try
            {
                // Replies with the current log file path.
                Send("<CMD><FILEPATHRESPONSE><VALUE>" + MainWorker.userPathFile + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        private static void QuerySettings(string currentRecord)
        {
            try
            {
                // Replies with the settings folder joined to Settings.xml.
                Send("<CMD><SETTINGSPATHRESPONSE><VALUE>" + MainWorker.userPathSettings + @"\Settings.xml" + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        private static void QuerySettingsShared(string currentRecord)
        {
            try
            {
                Send("<CMD><SETTINGSPATHSHAREDRESPONSE><VALUE>" + MainWorker.userPathShared + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        private static void QueryQSOs(string currentRecord)
        {
            try
            {
                // Counts the in-memory QSO list.
                int count = QSOList.QSOlist.Count;
                Send("<CMD><QSOCOUNTRESPONSE><VALUE>" + count.ToString() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the score, QSO total, the 20- and 60-minute figures and five label/value
        /// pairs from WebContestStatusUploader.
        /// </summary>
        private static void QueryQSORate(string currentRecord)
        {
            try
            {
                double score = MainWorker.TotalScore;

                // When TotalScore is exactly 0, TotalQSOPoints is reported in its place.
                if (score == 0)
                {
                    score = MainWorker.TotalQSOPoints;
                }

                string s1 = "<CMD><QSORATERESPONSE><TOTSCORE>" + score.ToString() + "</TOTSCORE><TOTQSOS>" + QSOList.QSOlist.Count.ToString() + "</TOTQSOS><20MIN>" + WebContestStatusUploader.Q20 + "</20MIN><60MIN>" + WebContestStatusUploader.Q60 +  "</60MIN>";

                s1 += "<L1>" + WebContestStatusUploader.LabelScore1 + "</L1><V1>" + WebContestStatusUploader.ValueScore1 + "</V1>";
                s1 += "<L2>" + WebContestStatusUploader.LabelScore2 + "</L2><V2>" + WebContestStatusUploader.ValueScore2 + "</V2>";
                s1 += "<L3>" + WebContestStatusUploader.LabelScore3 + "</L3><V3>" + WebContestStatusUploader.ValueScore3 + "</V3>";
                s1 += "<L4>" + WebContestStatusUploader.LabelScore4 + "</L4><V4>" + WebContestStatusUploader.ValueScore4 + "</V4>";
                s1 += "<L5>" + WebContestStatusUploader.LabelScore5 + "</L5><V5>" + WebContestStatusUploader.ValueScore5 + "</V5>";

                Send(s1 + "</CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with one record per visible bound control, giving its upper-cased name and text,
        /// all joined into a single line. With no visible control an empty string reaches Send.
        /// </summary>
        private static void QueryVisibleFields(string currentRecord)
        {
            try
            {
                string s1 = "";

                foreach (Control temp in tbList)
                {
                    if (temp.Visible)
                    {
                        s1 += "<CMD><VISIBLEFIELDSRESPONSE><CONTROL>" + temp.Name.ToUpper() + "</CONTROL><VALUE>" + temp.Text + "</VALUE></CMD>";
                    }
                }

                Send(s1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as the visible-field query but reports each control's TabIndex instead of its text.
        /// </summary>
        private static void QueryVisibleFieldsTab(string currentRecord)
        {
            try
            {
                string s1 = "";

                foreach (Control temp in tbList)
                {
                    if (temp.Visible)
                    {
                        s1 += "<CMD><VISIBLEFIELDSTABRESPONSE><CONTROL>" + temp.Name.ToUpper() + "</CONTROL><VALUE>" + temp.TabIndex.ToString() + "</VALUE></CMD>";
                    }
                }

                Send(s1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists every bound control, visible or not, with its upper-cased name and text in one
        /// line.
        /// </summary>
        private static void QueryAllFields(string currentRecord)
        {
            try
            {
                string s1 = "";

                foreach (Control temp in tbList)
                {
                    s1 += "<CMD><ALLFIELDSRESPONSE><CONTROL>" + temp.Name.ToUpper() + "</CONTROL><VALUE>" + temp.Text + "</VALUE></CMD>";
                }

                Send(s1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists every bound control with its TabIndex in one line.
        /// </summary>
        private static void QueryAllFieldsTab(string currentRecord)
        {
            try
            {
                string s1 = "";

                foreach (Control temp in tbList)
                {
                    s1 += "<CMD><ALLFIELDSTABRESPONSE><CONTROL>" + temp.Name.ToUpper() + "</CONTROL><VALUE>" + temp.TabIndex.ToString() + "</VALUE></CMD>";
                }

                Send(s1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists only controls that have text.
        /// </summary>
        private static void QueryAllFieldsWithValues()
        {
            try
            {
                string s1 = "";
                foreach (Control temp in tbList)
                {
                    if (temp.Text.Length > 0)
                    {
                        s1 += "<CMD><ALLFIELDSWVRESPONSE><CONTROL>" + temp.Name.ToUpper() + "</CONTROL><VALUE>" + temp.Text + "</VALUE></CMD>";
                    }
                }

                // When no field has text, a single empty response record is sent so the client
                // still gets an answer.
                if (s1.Length == 0)
                {
                    s1 = "<CMD><ALLFIELDSWVRESPONSE></CMD>";
                }

                Send(s1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears all entry fields, puts focus in the call field, blanks and recolors the dialogue
        /// label, and refreshes the call list at row -1, the row MainFormList uses for a record
        /// without VALUE.
        /// </summary>
        private static void ClearFields(Form1 form1)
        {
            try
            {
                form1.ClearLocalAllEntryTextBoxes();

                foreach (Control temp in tbList)
                {
                    if (temp.Name.ToUpper() == "TXTENTRYCALL")
                    {
                        FormFunctions.SetNewControlFocus(f1, temp);
                    }

                    if (temp.Name.ToUpper() == "LBLDIALOGUE")
                    {
                        FormFunctions.SetTextToControl(f1, temp, "", 0, true);
                        FormFunctions.SetNewControlColor(f1, temp, temp.ForeColor, System.Drawing.Color.FromArgb(0, 192, 192));
                    }
                }

                MainFormList("", form1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs the contact and replies with how many records were added, taken from the list count
        /// before and after: 57 before and 58 after gives 1, a contact the form refuses gives 0.
        /// There is no local catch, so exceptions reach FormAction's.
        /// </summary>
        private static void Enter(Form1 form1)
        {
            int cnt = QSOList.QSOlist.Count;

            form1.LogTheContact();

            Send("<CMD><ENTERRESPONSE><VALUE>" + (QSOList.QSOlist.Count - cnt).ToString() + "</VALUE></CMD>");
        }

        /// <summary>
        /// Runs the form's dupe check from the call field; no reply is sent.
        /// </summary>
        private static void DupeCheckForm1(Form1 form1)
        {
            form1.DupeCheckForm1TabFromCall();
        }

        /// <summary>
        /// Triggers the call field's exit logic by moving focus from the first contest field to the
        /// second and back. If the first field does not take focus, or indexing throws because
        /// fewer contest fields exist, CallFieldTab2 calls the leave handler directly instead.
        /// </summary>
        private static void CallFieldTab(Form1 form1)
        {
            try
            {
                FormFunctions.SetNewControlFocus(form1, tbContestList[0]);

                if (!tbContestList[0].Focused)
                {
                    CallFieldTab2(form1);
                    return;
                }

                FormFunctions.SetNewControlFocus(form1, tbContestList[1]);

                // Here the direct call also runs, but focus is still returned to the first field
                // below.
                if (!tbContestList[1].Focused)
                {
                    CallFieldTab2(form1);
                }

                FormFunctions.SetNewControlFocus(form1, tbContestList[0]);
            }
            catch
            {
                CallFieldTab2(form1);
            }
        }

        /// <summary>
        /// Calls the call field's Leave handler directly with null sender and event arguments; any
        /// exception it raises is swallowed.
        /// </summary>
        private static void CallFieldTab2(Form1 form1)
        {
            object sender = null;
            EventArgs e = null;

            try
            {
                form1.txtEntryCall_Leave(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blanks and recolors the first bound control named LBLDIALOGUE, ignoring case, then calls
        /// DXFiltering.OnCompletedClicking.
        /// </summary>
        private static void CallFieldTab3(Form1 form1)
        {
            try
            {
                foreach (Control temp in tbList)
                {
                    if (temp.Name.ToUpper() == "LBLDIALOGUE")
                    {
                        FormFunctions.SetTextToControl(f1, temp, "", 0, true);
                        FormFunctions.SetNewControlColor(f1, temp, temp.ForeColor, System.Drawing.Color.FromArgb(0, 192, 192));
                        break;
                    }
                }

                DXFiltering.OnCompletedClicking();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the current band and/or mode from BAND and MODE, then runs the form's band and mode
        /// routines and writes the values into the band and mode entry fields. An empty field keeps
        /// the current value; with both empty the form is not touched.
        /// </summary>
        private static void ChangeBandMode(string currentRecord)
        {
            try
            {
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");

                if (band.Length > 0)
                {
                    Variables.currentBand = band;
                }
                if (mode.Length > 0)
                {
                    Variables.currentMode = mode.ToUpper();
                }

                // Runs even when MODE is empty, so after this call the stored mode is in
                // PH_CWorDig form.
                Variables.currentMode = RigInterface.PH_CWorDig(Variables.currentMode);

                if ((band.Length > 0) || (mode.Length > 0))
                {
                    ChangeBandModeForm1((Form1)f1);

                    if (mode.Length > 0)
                    {
                        // Goes through UpdateTextbox with a built record; the field gets MODE as
                        // sent, not the normalized value.
                        UpdateTextbox("<CMD><UPDATE><CONTROL>TXTENTRYMODE</CONTROL><VALUE>" + mode + "</VALUE></CMD>");
                    }

                    if (band.Length > 0)
                    {
                        UpdateTextbox("<CMD><UPDATE><CONTROL>TXTENTRYBAND</CONTROL><VALUE>" + band + "</VALUE></CMD>");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs band change and band check, then mode change and mode check; an exception in one
        /// stops the rest and is swallowed.
        /// </summary>
        private static void ChangeBandModeForm1(Form1 form1)
        {
            try
            {
                form1.mnuBandChangeActions();
                form1.mnuBandCheckOnStartup();
                form1.mnuModeChangeActions();
                form1.mnuModeCheckOnStartup();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Event handler that expects a Control as sender: when update-all is on and a client is
        /// connected it sends the control's upper-cased name and new text. Any other sender type
        /// throws and is swallowed.
        /// </summary>
        public static void UpdateAllTextboxChanges(Object sender, EventArgs e)
        {
            try
            {
                if (UpdateAllTextboxEnabled)
                {
                    if (serverTCP.IsRunning && (serverTCP.ConnectedClients > 0))
                    {
                        Control virbox = (Control)sender;
                        string name = virbox.Name;
                        string value = virbox.Text;

                        Send("<CMD><UPDATERESPONSE><CONTROL>" + name.ToUpper() + "</CONTROL><VALUE>" + value + "</VALUE></CMD>");
                    }
                }

                // Runs even with per-field updates off, so band, mode and frequency changes still
                // reach clients.
                CheckForBandModeFrequencyUpdates();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pushes a band/mode/frequency report when the frequency text, the effective mode or the
        /// band differs from what was last sent, and only while a client is connected.
        /// </summary>
        public static void CheckForBandModeFrequencyUpdates()
        {
            try
            {
                if (serverTCP.IsRunning && (serverTCP.ConnectedClients > 0))
                {
                    string qMode = Variables.currentMode;

                    if (RigInterface.PollingRig)
                    {
                        qMode = RigInterface.strMode;
                    }

                    if ((RigInterface.numFrequency.ToString("N6") != LastFrequencySent) || (qMode != LastModeSent) || (Variables.currentBand != LastBandSent))
                    {
                        // A frequency of 0 with mode and band unchanged returns without sending,
                        // so a zero reading alone is never reported and the last-sent frequency
                        // stays as it was.
                        if ((RigInterface.numFrequency == 0) && (qMode == LastModeSent) && (Variables.currentBand == LastBandSent))
                        {
                            return;
                        }

                        ReadBandModeFrequency("");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps spot text in a DXSPOT record and writes it when relaying is on. It writes directly
        /// instead of through Send, so neither the client count nor ClosingNow is checked.
        /// </summary>
        public static void RelayDXSpots(string s)
        {
            try
            {
                if (DXSpotsRelayEnabled && serverTCP.IsRunning)
                {
                    serverTCP.WriteLine("<CMD><DXSPOT>" + s + "</CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the exact string TRUE enables; anything else, including lowercase true or a missing
        /// field, disables. The reply states the new value.
        /// </summary>
        private static void SetUpdateAllState(string currentRecord)
        {
            try
            {
                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE") == "TRUE")
                {
                    UpdateAllTextboxEnabled = true;
                    Send("<CMD><SETUPDATESTATERESPONSE><VALUE>" + "TRUE" + "</VALUE></CMD>");
                }
                else
                {
                    UpdateAllTextboxEnabled = false;
                    Send("<CMD><SETUPDATESTATERESPONSE><VALUE>" + "FALSE" + "</VALUE></CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing, unparsable or above-255 VALUE sets SendKeypressValues to 0, since TryParse
        /// writes its default on failure; the reply echoes the stored number.
        /// </summary>
        private static void SetKeyboardState(string currentRecord)
        {
            try
            {
                byte.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), out SendKeypressValues);
                Send("<CMD><SETKEYBOARDSTATERESPONSE><VALUE>" + SendKeypressValues.ToString() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same exact-TRUE rule as SETUPDATESTATE, applied to DX spot relaying.
        /// </summary>
        private static void RelayDXSpotsState(string currentRecord)
        {
            try
            {
                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE") == "TRUE")
                {
                    DXSpotsRelayEnabled = true;
                    Send("<CMD><DXSPOTSSTATERESPONSE><VALUE>" + "TRUE" + "</VALUE></CMD>");
                }
                else
                {
                    DXSpotsRelayEnabled = false;
                    Send("<CMD><DXSPOTSSTATERESPONSE><VALUE>" + "FALSE" + "</VALUE></CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets TemporarilyDisableRigInterface by the exact-TRUE rule; QSOinProgress and
        /// UpdateAndLog send TRUE and FALSE around their band and mode changes.
        /// </summary>
        private static void IgnoreRigPolls(string currentRecord)
        {
            try
            {
                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE") == "TRUE")
                {
                    RigInterface.TemporarilyDisableRigInterface = true;
                    Send("<CMD><IGNORERIGPOLLSRESPONSE><VALUE>" + "TRUE" + "</VALUE></CMD>");
                }
                else
                {
                    RigInterface.TemporarilyDisableRigInterface = false;
                    Send("<CMD><IGNORERIGPOLLSRESPONSE><VALUE>" + "FALSE" + "</VALUE></CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Speaks a non-empty VALUE asynchronously; an empty one does nothing, and no reply is
        /// sent.
        /// </summary>
        private static void SpeakAPIText(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (val.Length > 0)
                {
                    SpeakText t = new SpeakText();
                    t.SpeakASynchronously(val);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the dialogue control's text and colors; VALUE, FORECOLOR and BACKCOLOR are each
        /// applied only when non-empty. Colors are looked up by name through Color.FromName, e.g.
        /// Red. New text is also spoken while voice navigation is on.
        /// </summary>
        private static void UpdateDialogue(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                string fcolor = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FORECOLOR");
                string bcolor = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BACKCOLOR");

                if (val.Length > 0)
                {
                    N3FJPAPIClient.ControlToUpdate.Text = val;

                    if (Variables.VoiceNavigationEnabled > 0)
                    {
                        SpeakText t = new SpeakText();
                        t.SpeakASynchronously(val);
                    }
                }

                if (fcolor.Length > 0)
                {
                    N3FJPAPIClient.ControlToUpdate.ForeColor = (Color.FromName(fcolor));
                }

                if (bcolor.Length > 0)
                {
                    N3FJPAPIClient.ControlToUpdate.BackColor = (Color.FromName(bcolor));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refreshes the form's call list at the row in VALUE; a missing VALUE gives -1 and an
        /// unparsable one gives 0.
        /// </summary>
        private static void MainFormList(string currentRecord, Form1 form1)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");

                int row = -1;

                if (val.Length > 0)
                {
                    int.TryParse(val, out row);
                }

                form1.ListCallsAPI(row);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reloads the whole log file and refreshes the list with the file timer paused during the
        /// reload; errors reach FormAction's catch.
        /// </summary>
        private static void OpenLog(string currentRecord, Form1 form1)
        {
            form1.SetFileTimerAPI(false);
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            form1.ListCallsAPI(-1);
            form1.SetFileTimerAPI(true);
        }

        /// <summary>
        /// Runs the form's file-timer tick once on demand, with the timer paused around the direct
        /// call.
        /// </summary>
        private static void CheckLog(string currentRecord, Form1 form1)
        {
            try
            {
                Object sender = new Object();
                EventArgs e = new EventArgs();
                form1.SetFileTimerAPI(false);
                form1.fileTimer_Tick(sender, e);
                form1.SetFileTimerAPI(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the records newly added to the log file, refreshes the list, resumes the timer and
        /// flags that a backup is needed.
        /// </summary>
        private static void OpenLogNewRecords(Form1 form1)
        {
            form1.SetFileTimerAPI(false);
            MainWorker.UpdateLogFile(MainWorker.userPathFile);
            form1.ListCallsAPI(-1);
            form1.SetFileTimerAPI(true);
            Backup.needToBackup = true;
        }

        /// <summary>
        /// Runs VALUE as an SQL command on the log file with the file timer paused, then flags a
        /// backup; an empty VALUE does nothing and no reply is sent.
        /// </summary>
        private static void SendSQL(string currentRecord, Form1 form1)
        {
            try
            {
                string sqlcommand = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (sqlcommand.Length > 0)
                {
                    form1.SetFileTimerAPI(false);
                    AccessDatabaseManager.SendSQLCommand(MainWorker.userPathFile, sqlcommand);
                    form1.SetFileTimerAPI(true);
                    Backup.needToBackup = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs VALUE on a connection that stays open and leaves the file timer paused; SQLCLOSE
        /// closes that connection and turns the timer back on.
        /// </summary>
        private static void SendSQLStayOpen(string currentRecord, Form1 form1)
        {
            try
            {
                string sqlcommand = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (sqlcommand.Length > 0)
                {
                    form1.SetFileTimerAPI(false);
                    AccessDatabaseManager.SendSQLCommandStayOpen(sqlcommand);
                }
            }
            catch
            {
            }
        }

        private static void CloseSQLConnection(string currentRecord, Form1 form1)
        {
            try
            {
                form1.SetFileTimerAPI(false);
                AccessDatabaseManager.CloseMDBConnection();
                form1.SetFileTimerAPI(true);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds a QSO built from the record's fields straight into the log. With EXCLUDEDUPES
        /// exactly TRUE, a record matching an existing one on the duplicate criteria is skipped.
        /// STAYOPEN exactly TRUE passes 1 to AddRecord, otherwise 0. The file timer is paused
        /// throughout and resumed on each exit: normal, skip and exception.
        /// </summary>
        private static void AddDirect(string currentRecord, Form1 form1)
        {
            try
            {
                form1.SetFileTimerAPI(false);

                bool excludedupes = false;
                byte stayopen = 0;

                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "EXCLUDEDUPES") == "TRUE")
                {
                    excludedupes = true;
                }

                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "STAYOPEN") == "TRUE")
                {
                    stayopen = 1;
                }

                if (excludedupes)
                {
                    if (CheckForDuplicateACLogTransferCriteria(currentRecord))
                    {
                        form1.SetFileTimerAPI(true);
                        return;
                    }
                }

                VariablesQSORecord qRec = new VariablesQSORecord();

                qRec = NetworkLogging.CreateQSORecord(currentRecord);

                // The record is passed by ref, so whatever FinalCheckBeforeAdding sets is what
                // AddRecord receives.
                ADIF.FinalCheckBeforeAdding(ref qRec);

                MainWorker.AddRecord(qRec, stayopen);

                form1.SetFileTimerAPI(true);
            }
            catch
            {
                form1.SetFileTimerAPI(true);
            }
        }

        /// <summary>
        /// Returns true when an existing QSO equals the incoming one on call, date, time to the
        /// minute, band, mode, both grids, state and both counties, all compared case-sensitively.
        /// A missing date or time becomes the current UTC value, and an unparsable one becomes
        /// DateTime.MinValue.
        /// </summary>
        private static bool CheckForDuplicateACLogTransferCriteria(string currentRecord)
        {
            try
            {
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldCall");
                string dateString = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldDateStr");
                string timeOnString = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldTimeOnStr");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldBand");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldMode");
                string GridR = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldGridR");
                string GridS = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldGridS");
                string sstate = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldState");
                string countyR = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldCountyR");
                string countyS = StringFunctions.ParseFieldInXMLRecord(currentRecord, "fldCountyS");

                DateTime date = DateTime.UtcNow;
                if (dateString.Length > 0)
                {
                    DateTime.TryParse(dateString, out date);
                }

                // Normalized to yyyy/MM/dd so it compares with the stored date text in that form.
                dateString = date.ToString("yyyy/MM/dd");

                date = DateTime.UtcNow;
                if (timeOnString.Length > 0)
                {
                    DateTime.TryParse(timeOnString, out date);
                }

                timeOnString = date.ToString("HH:mm:ss");

                string tempTimeOn = timeOnString;

                // Time is compared to the minute: 14:23:45 and a stored 14:23:10 both shorten to
                // 14:23 and match.
                if (tempTimeOn.Length > 5)
                {
                    tempTimeOn = tempTimeOn.Substring(0, 5);
                }


                int i = 0;

                for (i = 0; i < QSOList.QSOlist.Count; i++)
                {
                    string temp_tempTimeOn = QSOList.QSOlist[i].fldTimeOnStr;
                    if (temp_tempTimeOn.Length > 5)
                    {
                        temp_tempTimeOn = temp_tempTimeOn.Substring(0, 5);
                    }

                    if ((call == QSOList.QSOlist[i].fldCall) &&
                        (dateString == QSOList.QSOlist[i].fldDateStr) &&
                        (tempTimeOn == temp_tempTimeOn) &&
                        (band == QSOList.QSOlist[i].fldBand) &&
                        (mode == QSOList.QSOlist[i].fldMode) &&
                        (GridR == QSOList.QSOlist[i].fldGridR) &&
                        (GridS == QSOList.QSOlist[i].fldGridS) &&
                        (sstate == QSOList.QSOlist[i].fldState) &&
                        (countyR == QSOList.QSOlist[i].fldCountyR) &&
                        (countyS == QSOList.QSOlist[i].fldCountyS))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Searches the QSO list from its end and replies with up to MAXRECORDS matches, each its
        /// own SEARCHRESPONSE record, in one line. Every filter is optional and empty matches all;
        /// comparisons ignore case and GRID matches as a substring. Missing MAXRECORDS allows every
        /// record; an unparsable one becomes 0 and returns none. Errors are shown in a message box.
        /// </summary>
        private static void SearchRecords(string currentRecord)
        {
            try
            {
                string searchCall = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                string searchBand = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string searchMode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                string searchCountry = StringFunctions.ParseFieldInXMLRecord(currentRecord, "COUNTRYWORKED");
                string searchDXCC = StringFunctions.ParseFieldInXMLRecord(currentRecord, "DXCC");
                string searchConfirm = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CONFIRMED");
                string maxRecords = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MAXRECORDS");
                string searchGrid = StringFunctions.ParseFieldInXMLRecord(currentRecord, "GRID");
                string searchState = StringFunctions.ParseFieldInXMLRecord(currentRecord, "STATE");
                string searchPropagation = StringFunctions.ParseFieldInXMLRecord(currentRecord, "PROP_MODE");

                int maxRecordCount = QSOList.QSOlist.Count;
                if (maxRecords.Length > 0)
                {
                    int.TryParse(maxRecords, out maxRecordCount);
                }

                if (searchMode.Length > 0)
                {
                    // Normalized through PH_CWorDig before it is compared with each record's
                    // fldModeContest.
                    searchMode = RigInterface.PH_CWorDig(searchMode);
                }

                // CONFIRMED TRUE and FALSE become the Y and N stored in fldQSLR; any other value
                // is compared as given.
                if (searchConfirm == "TRUE")
                {
                    searchConfirm = "Y";
                }

                if (searchConfirm == "FALSE")
                {
                    searchConfirm = "N";
                }

                StringBuilder sRecord = new StringBuilder();
                sRecord.Append("");

                bool includeAll = false;

                // INCLUDEALL anywhere in the record asks AppendRecord for the full field set.
                if (currentRecord.IndexOf("<INCLUDEALL>") > -1)
                {
                    includeAll = true;
                }

                for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
                {
                    if (maxRecordCount <= 0)
                    {
                        break;
                    }

                    if (CheckSearch(QSOList.QSOlist[i].fldCall, searchCall) &&
                        CheckSearch(QSOList.QSOlist[i].fldBand, searchBand) &&
                        CheckSearch(QSOList.QSOlist[i].fldModeContest, searchMode) &&
                        CheckSearch(QSOList.QSOlist[i].fldCountryWorked, searchCountry) &&
                        CheckSearch(QSOList.QSOlist[i].fldCountryDXCC, searchDXCC) &&
                        CheckSearch(QSOList.QSOlist[i].fldQSLR, searchConfirm) &&
                        CheckSearch(QSOList.QSOlist[i].fldGridR, searchGrid, true) &&
                        CheckSearch(QSOList.QSOlist[i].fldState, searchState) &&
                        CheckSearch(QSOList.QSOlist[i].fldPropMode, searchPropagation))
                    {
                        // A match with an empty call adds no text but still counts against the
                        // limit.
                        sRecord.Append(AppendRecord(i, includeAll, "<SEARCHRESPONSE>"));
                        maxRecordCount--;
                    }
                }

                // An empty result still gets an empty SEARCHRESPONSE so the client is answered.
                if (sRecord.Length == 0)
                {
                    Send("<CMD><SEARCHRESPONSE></SEARCHRESPONSE></CMD>");
                }
                else
                {
                    Send(sRecord.ToString());
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Filter test: a null or empty v passes everything, a null record fails, otherwise
        /// case-insensitive equality or, with accepInStr, a case-insensitive contains. Example:
        /// record FN42ab with v fn42 fails the exact test but passes the contains test.
        /// </summary>
        private static bool CheckSearch(string record, string v, bool accepInStr = false)
        {
            if (v == null || v.Length == 0)
            {
                return true;
            }

            if (record == null)
            {
                return false;
            }

            if (!accepInStr)
            {
                if (record.ToUpper() != v.ToUpper())
                {
                    return false;
                }
            }
            else
            {
                if (!record.ToUpper().Contains(v.ToUpper()))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up CALL in the country prefix list and replies with country, DXCC number,
        /// continent, zones, coordinates and prefix, or COUNTRY NOT FOUND when the lookup reports
        /// it invalid. An empty CALL gets no reply.
        /// </summary>
        private static void CountryListLookup(string currentRecord)
        {
            try
            {
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");

                if (call.Length > 0)
                {
                    int y = 0;
                    int mult = 0;
                    byte valid = 0;

                    // CountryLookup returns the country index in y and sets valid to 1 on success;
                    // mult is not read here.
                    CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref y, ref mult, ref valid);

                    if (valid == 1)
                    {
                        string countryName = CountryList.countryName[y];
                        Send("<CMD><COUNTRYLISTLOOKUPRESPONSE>" + StringFunctions.CreateFieldForXMLRecord("CALL", call, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", countryName, true) + StringFunctions.CreateFieldForXMLRecord("DXCC", ADIF.DetermineADIFNumber(countryName), true) + StringFunctions.CreateFieldForXMLRecord("CONT", CountryList.countryContinent[y], true) + StringFunctions.CreateFieldForXMLRecord("CQZ", CountryList.countryCQZone[y], true) + StringFunctions.CreateFieldForXMLRecord("ITUZ", CountryList.countryITUZone[y], true) + StringFunctions.CreateFieldForXMLRecord("LAT", CountryList.countryLatitude[y].ToString(), true) + StringFunctions.CreateFieldForXMLRecord("LON", CountryList.countryLongitude[y].ToString(), true) + StringFunctions.CreateFieldForXMLRecord("PFX", CountryList.DeterminePrefix(call), true) + "</CMD>");
                    }
                    else
                    {
                        Send("<CMD><COUNTRYLISTLOOKUPRESPONSE>" + StringFunctions.CreateFieldForXMLRecord("CALL", call, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", "NOT FOUND", true) + "</CMD>");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Classifies a country, band and mode against the log, scanning from the end of the list.
        /// Four flags are collected: country worked, country confirmed with fldQSLR Y, band and
        /// mode worked in that country, and band and mode confirmed, which ends the scan. Filters
        /// follow CheckSearch, so an empty field matches any record.
        /// </summary>
        private static void ATNO(string currentRecord)
        {
            try
            {
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                string country = StringFunctions.ParseFieldInXMLRecord(currentRecord, "COUNTRYWORKED");
                string dxcc = StringFunctions.ParseFieldInXMLRecord(currentRecord, "DXCC");

                // The requested mode and each record's fldMode both pass through PH_CWorDig so
                // they are compared by the same classification.
                if (mode.Length > 0)
                {
                    mode = RigInterface.PH_CWorDig(mode);
                }

                bool countryFound = false;
                bool countryConfirmed = false;
                bool bandModeFound = false;
                bool bandModeConfirmed = false;
                for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
                {
                    if (!countryFound)
                    {
                        if (CheckSearch(QSOList.QSOlist[i].fldCountryWorked, country) && CheckSearch(QSOList.QSOlist[i].fldCountryDXCC, dxcc))
                        {
                            countryFound = true;
                        }
                    }

                    if (!countryConfirmed)
                    {
                        if (CheckSearch(QSOList.QSOlist[i].fldCountryWorked, country) && CheckSearch(QSOList.QSOlist[i].fldCountryDXCC, dxcc) && CheckSearch(QSOList.QSOlist[i].fldQSLR, "Y"))
                        {
                            countryConfirmed = true;
                        }
                    }

                    if (!bandModeFound)
                    {
                        if (CheckSearch(QSOList.QSOlist[i].fldBand, band) && CheckSearch(RigInterface.PH_CWorDig(QSOList.QSOlist[i].fldMode), mode) && CheckSearch(QSOList.QSOlist[i].fldCountryWorked, country) && CheckSearch(QSOList.QSOlist[i].fldCountryDXCC, dxcc))
                        {
                            bandModeFound = true;
                        }
                    }

                    if (CheckSearch(QSOList.QSOlist[i].fldBand, band) && CheckSearch(RigInterface.PH_CWorDig(QSOList.QSOlist[i].fldMode), mode) && CheckSearch(QSOList.QSOlist[i].fldCountryWorked, country) && CheckSearch(QSOList.QSOlist[i].fldCountryDXCC, dxcc) && CheckSearch(QSOList.QSOlist[i].fldQSLR, "Y"))
                    {
                        bandModeConfirmed = true;
                        // Nothing outranks BMC, so the scan stops here.
                        break;
                    }
                }

                // Each later rule overrides the earlier ones: ATNO, OW, OC, OWBMW, OCBMW, BMC.
                // Example: country worked and worked on this band and mode but never confirmed
                // ends as OWBMW.
                string returnValue = "ATNO";

                if (countryFound)
                {
                    returnValue = "OW";
                }

                if (countryConfirmed)
                {
                    returnValue = "OC";
                }

                // Band and mode worked outranks plain country confirmation only while the country
                // is unconfirmed; a confirmed country takes OCBMW below.
                if ((!countryConfirmed) && bandModeFound)
                {
                    returnValue = "OWBMW";
                }

                if (countryConfirmed && bandModeFound)
                {
                    returnValue = "OCBMW";
                }

                if (bandModeConfirmed)
                {
                    returnValue = "BMC";
                }

                Send("<CMD><ATNORESPONSE><COUNTRYWORKED>" + country + "</COUNTRYWORKED><DXCC>" + dxcc + "</DXCC><VALUE>" + returnValue + "</VALUE><BAND>" + band + "</BAND><MODE>" + mode + "</MODE></CMD>");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replies with the last VALUE records, newest index first, each a LISTRESPONSE record, in
        /// one line. A missing, zero or unparsable VALUE lists every record. Example: 10 records
        /// and VALUE 3 give begRecord 7 and send records 9, 8 and 7; VALUE 50 gives -40, clamped to
        /// 0.
        /// </summary>
        private static void ListRecords(string currentRecord)
        {
            try
            {
                string val = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");

                int maxRecordCount = 0;
                if (val.Length > 0)
                {
                    int.TryParse(val, out maxRecordCount);
                }

                int begRecord = 0;
                if (maxRecordCount > 0)
                {
                    begRecord = QSOList.QSOlist.Count - maxRecordCount;
                }

                if (begRecord < 0)
                {
                    begRecord = 0;
                }

                StringBuilder sRecord = new StringBuilder();
                sRecord.Append("");

                bool includeAll = false;

                if (currentRecord.IndexOf("<INCLUDEALL>") > -1)
                {
                    includeAll = true;
                }

                // The bound begRecord - 1 makes begRecord itself the last record sent.
                for (int i = QSOList.QSOlist.Count - 1; i > begRecord - 1; i--)
                {
                    sRecord.Append(AppendRecord(i, includeAll, "<LISTRESPONSE>"));
                }

                // Nothing is sent when the list is empty or every selected record has an empty
                // call.
                if (sRecord.Length > 0)
                {
                    Send(sRecord.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends VALUE as CW, upper-cased with every ! removed, passing SendBuffer a new label that
        /// belongs to no form.
        /// </summary>
        private static void CWSend(string currentRecord)
        {
            try
            {
                string s = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                s = s.Replace("!", "");
                string s1 = s.ToUpper();
                Label lab = new Label();
                CW.SendBuffer(s1, lab);
            }
            catch
            {
            }
        }

        private static void CWStop(string currentRecord)
        {
            try
            {
                CW.StopSendingNow();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes VALUE to CWSpeedFaster, defaulting to 1 when missing; an unparsable value becomes
        /// 0.
        /// </summary>
        private static void CWFaster(string currentRecord)
        {
            try
            {
                int divideBy = 1;
                string s = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (s.Length > 0)
                {
                    int.TryParse(s, out divideBy);
                }

                CW.CWSpeedFaster(divideBy);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes VALUE to CWSpeedSlower, defaulting to 1 when missing; an unparsable value becomes
        /// 0.
        /// </summary>
        private static void CWSlower(string currentRecord)
        {
            try
            {
                int divideBy = 1;
                string s = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (s.Length > 0)
                {
                    int.TryParse(s, out divideBy);
                }
                CW.CWSpeedSlower(divideBy);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets words per minute from VALUE, defaulting to 20 when missing and 0 when unparsable,
        /// and calls the keyer speed update when CW.KeyingOption is 3.
        /// </summary>
        private static void CWSetSpeed(string currentRecord)
        {
            try
            {
                int wpm = 20;
                string s = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
                if (s.Length > 0)
                {
                    int.TryParse(s, out wpm);
                }
                CW.WordsPerMinute = wpm;

                if (CW.KeyingOption == 3)
                {
                    Winkey.SetWinkeySpeed();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one response record for QSO i, opened with tag and closed with &lt;/CMD&gt;, or
        /// returns an empty string when the call is null or empty. The short form carries call,
        /// date, time on, band and both modes; allFields adds the rest. AddListField omits empty
        /// values and upper-cases tag names, so TimeOn is sent as TIMEON.
        /// </summary>
        private static string AppendRecord(int i, bool allFields, string tag)
        {
            string Out = "";

            if ((QSOList.QSOlist[i].fldCall != null) && (QSOList.QSOlist[i].fldCall.Length > 0))
            {
                Out = "<CMD>" + tag;               // Closed later with </CMD>

                Out = Out + AddListField(QSOList.QSOlist[i].fldCall, "CALL");
                Out = Out + AddListField(QSOList.QSOlist[i].fldDateStr, "DATE");
                Out = Out + AddListField(QSOList.QSOlist[i].fldTimeOnStr, "TimeOn");
                Out = Out + AddListField(QSOList.QSOlist[i].fldBand, "Band");
                Out = Out + AddListField(QSOList.QSOlist[i].fldMode, "Mode");
                Out = Out + AddListField(QSOList.QSOlist[i].fldModeContest, "MODETEST");
                if (allFields)
                {
                    Out = Out + AddListField(QSOList.QSOlist[i].fldTenTen, "1010");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldAge, "Age");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldARCI, "ARCI");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCategory, "Category");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCheck, "Check");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldClass, "Class");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldComments, "Comments");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldContinent, "Continent");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCountryWorked, "CountryWorked");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCountryDXCC, "fldCountryDXCC");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCountyR, "CountyR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCQZone, "CQZone");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldFists, "Fists");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldFrequency, "Frequency");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldGridR, "Grid");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldIARUZone, "IARUzone");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldIOTA, "IOTA");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldITUZone, "ITUz");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldLightHouse, "LightHouse");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldNameR, "NameR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther1, "Other1");
                    // When the user has renamed an Other field, its value is sent twice: under
                    // OTHER1 and under the upper-cased user title; with title County both OTHER1
                    // and COUNTY carry the value.
                    if (Variables.UserOther1Title.ToUpper() != "OTHER")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther1, Variables.UserOther1Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther2, "Other2");
                    if (Variables.UserOther2Title.ToUpper() != "OTHER2")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther2, Variables.UserOther2Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther3, "Other3");
                    if (Variables.UserOther3Title.ToUpper() != "OTHER3")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther3, Variables.UserOther3Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther4, "Other4");
                    if (Variables.UserOther4Title.ToUpper() != "OTHER4")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther4, Variables.UserOther4Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther5, "Other5");
                    if (Variables.UserOther5Title.ToUpper() != "OTHER5")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther5, Variables.UserOther5Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther6, "Other6");
                    if (Variables.UserOther6Title.ToUpper() != "OTHER6")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther6, Variables.UserOther6Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther7, "Other7");
                    if (Variables.UserOther7Title.ToUpper() != "OTHER7")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther7, Variables.UserOther7Title);
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOther8, "Other8");
                    if (Variables.UserOther8Title.ToUpper() != "OTHER8")
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldOther8, Variables.UserOther8Title);
                    }
                    // Points are included only when positive.
                    if (QSOList.QSOlist[i].fldPoints > 0)
                    {
                        Out = Out + AddListField(QSOList.QSOlist[i].fldPoints.ToString(), "Points");
                    }
                    Out = Out + AddListField(QSOList.QSOlist[i].fldPower, "Power");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldPrecedence, "Precedence");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldPrefix, "Prefix");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldPropMode, "PropMode");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldQSLConfByR, "QSLConfByR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldQSLConfByS, "QSLConfByS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldQTHGroup, "txtEntryQTHGroup");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldRstR, "RSTR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldRstS, "RSTS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSatName, "SatName");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSection, "Section");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSerialNoR, "SerialNoR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSPC, "SPC");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSPCNum, "SpcNum");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldState, "State");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldTimeOffStr, "TimeOff");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldCountyS, "fldCountyS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldGridS, "fldGridS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldInitials, "fldInitials");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldNameS, "fldNameS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldOperator, "fldOperator");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldQSLR, "fldQSLR");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldQSLS, "fldQSLS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldSerialNoS, "fldSerialNoS");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldStation, "fldStation");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldTransmitterID, "fldTransmitterID");
                    Out = Out + AddListField(QSOList.QSOlist[i].fldPrimaryKey.ToString(), "fldPrimaryKey");
                }

                Out = Out + "</CMD>";
            }

            return Out;
        }

        /// <summary>
        /// Returns the value wrapped in the upper-cased tag name, e.g. f 599 and tbname RstS give
        /// &lt;RSTS&gt;599&lt;/RSTS&gt;, or an empty string when the value is null or empty.
        /// </summary>
        private static string AddListField(string f, string tbname)
        {
            string t = "";

            tbname = tbname.ToUpper();

            if (f != null)
            {
                if (f.Length > 0)
                {
                    if (tbname != null)
                    {
                        if (tbname.Length > 0)
                        {
                            t = "<" + tbname + ">" + f + "</" + tbname + ">";
                        }
                    }
                }
            }

            return t;
        }

        /// <summary>
        /// Returns the text between the first &lt; and the first &gt; found at or after index 2, or
        /// an empty string for records of two characters or fewer or lacking either character.
        /// Example: &lt;READ&gt;&lt;CONTROL&gt; gives endIndex 0, moved past the &lt;, and
        /// startIndex 5, so Substring(1, 4) is READ.
        /// </summary>
        private static string GetCurrentInstruction(string currentRecord)
        {
            if (currentRecord.Length > 2)
            {
                int endIndex = currentRecord.ToUpper().IndexOf("<");

                int startIndex = currentRecord.ToUpper().IndexOf(">", 2);

                if ((endIndex > -1) && (startIndex > -1))
                {
                    endIndex++;

                    currentRecord = currentRecord.Substring(endIndex, startIndex - endIndex);

                    return currentRecord;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Keys the CW port down; no reply is sent.
        /// </summary>
        private static void CWComPortKeyDown(string currentRecord)
        {
            try
            {
                CW.KeyDown();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the CW port key; no reply is sent.
        /// </summary>
        private static void CWComPortKeyUp(string currentRecord)
        {
            try
            {
                CW.KeyUp();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches the rig to transmit, passing the ImmediatelySendCommand setting through; no
        /// reply.
        /// </summary>
        private static void RigTX(string currentRecord)
        {
            try
            {
                RigInterface.SetRigToTransmit(RigInterface.ImmediatelySendCommand);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches the rig to receive, passing the ImmediatelySendCommand setting through; no
        /// reply.
        /// </summary>
        private static void RigRX(string currentRecord)
        {
            try
            {
                RigInterface.SetRigToReceive(RigInterface.ImmediatelySendCommand);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends key events by SendKeypressValues: with 2 every key goes out; with any other
        /// non-zero value only keys longer than one character starting with F, so F5 is sent but A
        /// and F are not; with 0 nothing is sent.
        /// </summary>
        public static void SendKeypress(string key, string modifier)
        {
            try
            {
                if (SendKeypressValues > 0)
                {
                    if (SendKeypressValues == 2)
                    {
                        Send("<CMD><KEYDOWN><KEYCODE>" + key + "</KEYCODE><MODIFIERKEYS>" + modifier + "</MODIFIERKEYS></CMD>");
                    }
                    else
                    {
                        if (key.Length > 1)
                        {
                            if (key.Substring(0, 1) == "F")       //Only send KeyDown for function keys in "Send Only Function Keys" mode
                            {
                                Send("<CMD><KEYDOWN><KEYCODE>" + key + "</KEYCODE><MODIFIERKEYS>" + modifier + "</MODIFIERKEYS></CMD>");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same exact-TRUE rule as the other switches, applied to the call-tab and enter events.
        /// </summary>
        private static void SetCallEnterEventState(string currentRecord)
        {
            try
            {
                if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE") == "TRUE")
                {
                    SendTabAndEnterEvents = true;
                    Send("<CMD><CALLTABENTEREVENTSSTATERESPONSE><VALUE>" + "TRUE" + "</VALUE></CMD>");
                }
                else
                {
                    SendTabAndEnterEvents = false;
                    Send("<CMD><CALLTABENTEREVENTSSTATERESPONSE><VALUE>" + "FALSE" + "</VALUE></CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a CALLTABEVENT for the current call field when events are enabled, the API option
        /// in Variables is on, the call is non-empty and a client is connected. It carries band,
        /// mode, frequency, country lookup results and the last retrieved position, bearing and
        /// distance. After sending, the pending callbook coordinates go back to -999 so they apply
        /// to one event only.
        /// </summary>
        public static void CallTabEvent(string qCountry)
        {
            try
            {
                if (SendTabAndEnterEvents && Variables.N3FJPTCPEnabled && (CW.CallField.Length > 0) && (serverTCP.ConnectedClients > 0))
                {
                    string qPfx = CountryList.DeterminePrefix(CW.CallField);
                    string qCont = "";
                    string qCQZ = "";
                    string qITUZ = "";
                    string qDXCC = "";
                    double Bear = 999;

                    int y = 0;
                    int mult = 0;
                    byte valid = 0;

                    // A failed lookup is swallowed here so the event still goes out with whichever
                    // fields were filled.
                    try
                    {
                        CountryList.CountryLookup(CW.CallField, CountryList.countryPrefix, CountryList.countryCounter, ref y, ref mult, ref valid);
                        if (valid == 1)
                        {
                            qCont = CountryList.countryContinent[y];
                            qCQZ = CountryList.countryCQZone[y];
                            qITUZ = CountryList.countryITUZone[y];
                            qDXCC = ADIF.DetermineADIFNumber(qCountry);
                            double t1 = CountryList.countryLatitude[y];
                            double t2 = CountryList.countryLongitude[y];

                            if ((LatFromCallbookLookup > -999) && (LongFromCallbookLookup > -999))
                            {
                                t1 = LatFromCallbookLookup;
                                t2 = LongFromCallbookLookup * -1;
                            }

                            string qLat = t1.ToString();
                            string qLon = (t2 * -1).ToString();
                        }

                        // LONGPATH is computed only for a bearing from 0 up to but not including
                        // 361; otherwise it stays 999.
                        if ((GetInfoFromCall.LastRetrievedBearing >= 0) && (GetInfoFromCall.LastRetrievedBearing < 361))
                        {
                            Bear = MainWorker.CalculateBearingLongPath(GetInfoFromCall.LastRetrievedBearing);
                        }
                    }
                    catch
                    {
                    }

                    // LON is sent with its sign flipped from LastRetrievedLong, as GetUserSettings
                    // does for the station longitude.
                    Send("<CMD><CALLTABEVENT>" + StringFunctions.CreateFieldForXMLRecord("CALL", CW.CallField, true) + StringFunctions.CreateFieldForXMLRecord("BAND", Variables.currentBand, true) + StringFunctions.CreateFieldForXMLRecord("MODE", Variables.currentMode, true) + StringFunctions.CreateFieldForXMLRecord("MODETEST", RigInterface.PH_CWorDig(Variables.currentMode), true) + StringFunctions.CreateFieldForXMLRecord("FREQ", RigInterface.strFrequency, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", qCountry, true) + StringFunctions.CreateFieldForXMLRecord("DXCC", qDXCC, true) + StringFunctions.CreateFieldForXMLRecord("MYCALL", Variables.userCall, true) + StringFunctions.CreateFieldForXMLRecord("OPERATOR", Variables.userOperator, true) + StringFunctions.CreateFieldForXMLRecord("QSOCOUNT", QSOList.QSOlist.Count.ToString(), true) + StringFunctions.CreateFieldForXMLRecord("PFX", qPfx, true) + StringFunctions.CreateFieldForXMLRecord("CONT", qCont, true) + StringFunctions.CreateFieldForXMLRecord("CQZ", qCQZ, true) + StringFunctions.CreateFieldForXMLRecord("ITUZ", qITUZ, true) + StringFunctions.CreateFieldForXMLRecord("LAT", GetInfoFromCall.LastRetrievedLat.ToString("N1"), true) + StringFunctions.CreateFieldForXMLRecord("LON", (GetInfoFromCall.LastRetrievedLong * -1).ToString("N1"), true) + StringFunctions.CreateFieldForXMLRecord("BEARING", GetInfoFromCall.LastRetrievedBearing.ToString("N1"), true) + StringFunctions.CreateFieldForXMLRecord("LONGPATH", Bear.ToString("N1"), true) + StringFunctions.CreateFieldForXMLRecord("DISTANCE", GetInfoFromCall.LastRetrievedDistance.ToString("N0"), true) + "</CMD>");

                    LatFromCallbookLookup = -999;
                    LongFromCallbookLookup = -999;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the last QSO list entry as an ENTEREVENT under the same enable conditions as the
        /// call-tab event, with date and time in ADIF format; an empty list sends nothing.
        /// </summary>
        public static void EnterEvent()
        {
            try
            {
                if (SendTabAndEnterEvents && Variables.N3FJPTCPEnabled && (serverTCP.ConnectedClients > 0) && (QSOList.QSOlist.Count > 0))
                {
                    int i = QSOList.QSOlist.Count - 1;

                    Send("<CMD><ENTEREVENT>" + StringFunctions.CreateFieldForXMLRecord("QSOCOUNT", QSOList.QSOlist.Count.ToString(), true) + StringFunctions.CreateFieldForXMLRecord("CALL", QSOList.QSOlist[i].fldCall, true) + StringFunctions.CreateFieldForXMLRecord("BAND", QSOList.QSOlist[i].fldBand, true) + StringFunctions.CreateFieldForXMLRecord("MODE", QSOList.QSOlist[i].fldMode, true) + StringFunctions.CreateFieldForXMLRecord("MODETEST", RigInterface.PH_CWorDig(QSOList.QSOlist[i].fldModeContest), true) + StringFunctions.CreateFieldForXMLRecord("FREQ", QSOList.QSOlist[i].fldFrequency, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", QSOList.QSOlist[i].fldCountryWorked, true) + StringFunctions.CreateFieldForXMLRecord("DXCC", QSOList.QSOlist[i].fldCountryDXCC, true) + StringFunctions.CreateFieldForXMLRecord("STATE", QSOList.QSOlist[i].fldState, true) + StringFunctions.CreateFieldForXMLRecord("ARRL_SECT", QSOList.QSOlist[i].fldSection, true) + StringFunctions.CreateFieldForXMLRecord("CONT", QSOList.QSOlist[i].fldContinent, true) + StringFunctions.CreateFieldForXMLRecord("QSO_DATE", ADIF.ADIFDateFormat(QSOList.QSOlist[i].fldDateStr), true) + StringFunctions.CreateFieldForXMLRecord("TIME_ON", ADIF.ADIFTimeFormat(QSOList.QSOlist[i].fldTimeOnStr), true) + StringFunctions.CreateFieldForXMLRecord("MYCALL", Variables.userCall, true) + StringFunctions.CreateFieldForXMLRecord("OPERATOR", Variables.userOperator, true) + StringFunctions.CreateFieldForXMLRecord("RST_Sent", QSOList.QSOlist[i].fldRstS, true) + StringFunctions.CreateFieldForXMLRecord("RST_Rcvd", QSOList.QSOlist[i].fldRstR, true) + StringFunctions.CreateFieldForXMLRecord("TX_PWR", QSOList.QSOlist[i].fldPower, true) + StringFunctions.CreateFieldForXMLRecord("Name", QSOList.QSOlist[i].fldNameR, true) + StringFunctions.CreateFieldForXMLRecord("Class", QSOList.QSOlist[i].fldClass, true) + StringFunctions.CreateFieldForXMLRecord("STATIONNAME", QSOList.QSOlist[i].fldStation, true) + "</CMD>");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts rig status from a client as if it were a poll result: stores FREQ and MODE,
        /// parses the frequency, 0 when unparsable, rewrites its text in N6 format, raises the
        /// frequency-data handler and marks the rig as polled. From then on ReadBandModeFrequency
        /// reports the client's mode.
        /// </summary>
        public static void SendRigPole(string currentRecord)
        {
            try
            {
                RigInterface.strFrequency = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FREQ");
                RigInterface.strMode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                double.TryParse(RigInterface.strFrequency, out RigInterface.numFrequency);
                RigInterface.strFrequency = RigInterface.numFrequency.ToString("N6");
                rfi.OnFrequencyData();
                // Set after OnFrequencyData, so that handler runs with PollingRig still holding
                // its previous value.
                RigInterface.PollingRig = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a dupe notice for call with the current band and mode when message is non-empty
        /// and a client is connected.
        /// </summary>
        public static void CallTabDupeEvent(string call, string message)
        {
            if ((message.Length > 0) && (serverTCP.IsRunning) && (serverTCP.ConnectedClients > 0))
            {
                Send("<CMD><CALLTABDUPEEVENT><CALL>" + call + "</CALL><BAND>" + Variables.currentBand + "</BAND><MODE>" + Variables.currentMode + "</MODE><MODETEST>" + RigInterface.PH_CWorDig(Variables.currentMode) + "</MODETEST><VALUE>" + message + "</VALUE></CMD>");
            }
        }

        /// <summary>
        /// Replies with the current rig offset amount.
        /// </summary>
        private static void ReadOffset()
        {
            try
            {
                Send("<CMD><READOFFSETRESPONSE><VALUE>" + RigInterface.OffsetAmount.ToString() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores VALUE as the offset, 0 when unparsable, and replies with the stored value.
        /// </summary>
        private static void SetOffset(string currentRecord)
        {
            try
            {
                double.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), out RigInterface.OffsetAmount);
                Send("<CMD><SETOFFSETRESPONSE><VALUE>" + RigInterface.OffsetAmount.ToString() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies TRUE or FALSE, the upper-cased bool text.
        /// </summary>
        private static void ReadOffsetEnabled()
        {
            try
            {
                Send("<CMD><READOFFSETENABLEDRESPONSE><VALUE>" + RigInterface.AddOffsetToFreqChange.ToString().ToUpper() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// bool.TryParse accepts true or false in any letter case; anything else stores false. The
        /// reply echoes the stored value.
        /// </summary>
        private static void SetOffsetEnabled(string currentRecord)
        {
            try
            {
                bool.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), out RigInterface.AddOffsetToFreqChange);
                Send("<CMD><SETOFFSETENABLEDRESPONSE><VALUE>" + RigInterface.AddOffsetToFreqChange.ToString().ToUpper() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies TRUE or FALSE for whether frequency changes suppress the mode command.
        /// </summary>
        private static void ReadModeDefaultSuppress()
        {
            try
            {
                Send("<CMD><READMODEDEFAULTSUPPRESSRESPONSE><VALUE>" + RigInterface.DontSendModeCommandForFrequencyChange.ToString().ToUpper() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same parse rule as SETOFFSETENABLED: anything but true or false stores false, and the
        /// reply echoes the stored value.
        /// </summary>
        private static void SetModeDefaultSuppress(string currentRecord)
        {
            try
            {
                bool.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), out RigInterface.DontSendModeCommandForFrequencyChange);
                Send("<CMD><SETMODEDEFAULTSUPPRESSRESPONSE><VALUE>" + RigInterface.DontSendModeCommandForFrequencyChange.ToString().ToUpper() + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes VALUE to the rig, with the ConvertCommandToHex setting passed along unchanged; no
        /// reply.
        /// </summary>
        private static void SendRigCommand(string currentRecord)
        {
            try
            {
                RigInterface.SendRigAPICommand(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), RigInterface.ConvertCommandToHex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the ADIF text in VALUE to APIADIF.adi in the settings folder and imports that
        /// file with a new form and progress bar that this code never shows, then runs CheckLog so
        /// the imported records reach the form.
        /// </summary>
        private static void ADDADIFRecord(string currentRecord)
        {
            try
            {
                FileFunctions.WriteAsciiFile(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE"), MainWorker.userPathSettings + "\\" + "APIADIF.adi", true);
                Form f = new Form();
                ProgressBar p = new ProgressBar();
                ADIF.ImportADIFFile(MainWorker.userPathSettings + "\\" + "APIADIF.adi", p, f);
                CheckLog("", (Form1)f1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the text from CreateUploadText placed between CRLFs inside VALUE.
        /// </summary>
        private static void GetDynamicResults(string currentRecord)
        {
            try
            {
                Send("<CMD><GETDYNAMICRESULTSRESPONSE><VALUE>" + "\r\n" + WebContestUploadOther.CreateUploadText("") + "\r\n" + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the upload-on-entry routine for all logs with a new label that belongs to no form;
        /// no reply.
        /// </summary>
        private static void UploadELogs(string currentRecord)
        {
            try
            {
                MainWorker.UploadOnEntryAll(new Label());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with each txtEntryOther field name and its user title on its own CRLF-separated
        /// line inside VALUE.
        /// </summary>
        private static void GetOtherFieldTitles(string currentRecord)
        {
            try
            {
                Send("<CMD><OTHERFIELDTITLESRESPONSE><VALUE>" + "\r\n" + "txtEntryOther1: " + Variables.UserOther1Title + "\r\n" + "txtEntryOther2: " + Variables.UserOther2Title + "\r\n" + "txtEntryOther3: " + Variables.UserOther3Title + "\r\n" + "txtEntryOther4: " + Variables.UserOther4Title + "\r\n" + "txtEntryOther5: " + Variables.UserOther5Title + "\r\n" + "txtEntryOther6: " + Variables.UserOther6Title + "\r\n" + "txtEntryOther7: " + Variables.UserOther7Title + "\r\n" + "txtEntryOther8: " + Variables.UserOther8Title + "\r\n" + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// The whole RECEIVE record is passed to NewEventNow subscribers; this path sends no reply.
        /// </summary>
        private static void Receive(string currentRecord)
        {
            try
            {
                OnNewEvent(currentRecord);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with station settings; LON is sent with its sign flipped.
        /// </summary>
        private static void GetUserSettings(string currentRecord)
        {
            try
            {
                Send("<CMD><GETUSERSETTINGSRESPONSE>" + StringFunctions.CreateFieldForXMLRecord("CALL", Variables.userCall, true) + StringFunctions.CreateFieldForXMLRecord("COUNTRY", Variables.userCountry, true) + StringFunctions.CreateFieldForXMLRecord("CONT", Variables.userContinent, true) + StringFunctions.CreateFieldForXMLRecord("LAT", Variables.userLatitude.ToString(), true) + StringFunctions.CreateFieldForXMLRecord("LON", (Variables.userLongitude * -1).ToString(), true) + StringFunctions.CreateFieldForXMLRecord("OPERATOR", Variables.userOperator, true) + StringFunctions.CreateFieldForXMLRecord("INITIALS", Variables.userInitials, true) + "</CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replies with the rig polling rate.
        /// </summary>
        private static void GetUserRigPollingRate(string currentRecord)
        {
            try
            {
                Send("<CMD><GETRIGPOLLINGRATERESPONSE>" + StringFunctions.CreateFieldForXMLRecord("VALUE", RigInterface.pollingRate.ToString(), true) + "</CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks up location, confirmation and history details for CALL through the worker's
        /// GetQTHInfoFromCall and replies with them; bearing and distance are rounded with N0 and
        /// days since last worked uses N5.
        /// </summary>
        private static void GetCallQTHInfo(string currentRecord)
        {
            try
            {
                string xml = "";
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");          // These values not used.
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");          // These values not used.

                CallQTHInfo c = new CallQTHInfo();

                c = WSJTWorker.GetQTHInfoFromCall(call, "");

                xml = StringFunctions.CreateFieldForXMLRecord("CALL", c.call, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("STATE", c.state, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("COUNTRY", c.country, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("CONT", c.continent, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("CQZ", c.CQZone, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("ITUZ", c.ITUZone, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("PFX", c.prefix, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("GRID", c.grid, true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("BEARING", c.bearing.ToString("N0"), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("DISTANCE", c.miles.ToString("N0"), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("INDEXINGNOW", c.indexingNow.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("STATECONF", c.stateConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("CONTCONF", c.continentConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("COUNTRYCONF", c.countryConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("CQZCONFCONF", c.CQZoneConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("ITUZCONF", c.ITUZoneConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("PFXCONF", c.prefixConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("GRIDCONF", c.gridConfirmed.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("CALLCONF", c.callConfirmationStatus.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("DAYSSINCE", c.callDaysSinceLastWorked.ToString("N5"), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("LOTWUSER", c.LoTWUser.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("LASTQSODATE", c.LastQSODate.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("WATCHLISTSTATUS", c.WatchListStatus.ToString(), true);
                xml = xml + StringFunctions.CreateFieldForXMLRecord("HIGHLIGHTSTATUS", c.Highlighted.ToString(), true);

                xml = "<CMD><GETCALLQTHINFORESPONSE>" + xml + "</CMD>";

                Send(xml);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prepares the entry form for a QSO the client has begun by feeding built records back
        /// through FormAction, which runs them at once since this already is the UI thread. BAND is
        /// derived from FREQ when empty. Then the form is cleared, the call entered and tabbed,
        /// frequency, band and mode written, and power copied from the last logged QSO.
        /// </summary>
        private static void QSOinProgress(string currentRecord)
        {
            try
            {
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                string freq = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FREQ");

                if ((band == "") && (freq.Length > 0))
                {
                    band = BandSectionStateLookup.BandFromFrequency(freq);
                }

                // Modes compare by PH_CWorDig class, so two modes of the same class do not trigger
                // a change; rig polls are ignored while CHANGEBM runs.
                if ((band != Variables.currentBand) || (RigInterface.PH_CWorDig(mode) != RigInterface.PH_CWorDig(Variables.currentMode)))
                {
                    FormAction("<CMD><IGNORERIGPOLLS><VALUE>TRUE</VALUE></CMD>");
                    FormAction("<CMD><CHANGEBM><BAND>" + band + "</BAND><MODE>" + mode + "</MODE></CMD>");
                    FormAction("<CMD><IGNORERIGPOLLS><VALUE>FALSE</VALUE></CMD>");
                }

                // The later frequency, band and mode updates overwrite anything the CALLTAB action
                // put in those fields.
                FormAction("<CMD><ACTION><VALUE>" + "CLEAR" + "</VALUE></CMD>");

                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYCALL" + "</CONTROL><VALUE>" + call + "</VALUE></CMD>");
                FormAction("<CMD><ACTION><VALUE>" + "CALLTAB" + "</VALUE></CMD>");

                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYFREQUENCY" + "</CONTROL><VALUE>" + freq + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYBAND" + "</CONTROL><VALUE>" + band + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYMODE" + "</CONTROL><VALUE>" + mode + "</VALUE></CMD>");

                if (QSOList.QSOlist.Count > 0)
                {
                    FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYPOWER" + "</CONTROL><VALUE>" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPower + "</VALUE></CMD>");
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Fills the entry form from the record and logs it with an ENTER action. DATE, TIMEON and
        /// TIMEOFF default to the current UTC time when missing or unparsable; times are written as
        /// H:mm:ss, e.g. 9:05:07. GRID and POWER are written only when present, while the other
        /// fields are written even when empty. The form is not cleared first.
        /// </summary>
        private static void UpdateAndLog(string currentRecord)
        {
            try
            {
                string call = StringFunctions.ParseFieldInXMLRecord(currentRecord, "CALL");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                string freq = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FREQ");
                string rsts = StringFunctions.ParseFieldInXMLRecord(currentRecord, "RSTS");
                string rstr = StringFunctions.ParseFieldInXMLRecord(currentRecord, "RSTR");
                string power = StringFunctions.ParseFieldInXMLRecord(currentRecord, "POWER");
                string grid = StringFunctions.ParseFieldInXMLRecord(currentRecord, "GRID");

                DateTime stationDate = DateTime.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "DATE"), out DateTime stationDateSent) ? stationDateSent : DateTime.UtcNow;
                DateTime stationTimeOn = DateTime.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "TIMEON"), out DateTime stationTimeOnSent) ? stationTimeOnSent : DateTime.UtcNow;
                DateTime stationTimeOff = DateTime.TryParse(StringFunctions.ParseFieldInXMLRecord(currentRecord, "TIMEOFF"), out DateTime stationTimeOffSent) ? stationTimeOffSent : DateTime.UtcNow;

                string qDate = StringFunctions.DateSlashEnsure(stationDate.ToString("yyyy/MM/dd"));
                string qTimeOn = stationTimeOn.ToString("H:mm:ss");
                string qTimeOff = stationTimeOff.ToString("H:mm:ss");

                // Band comes from FREQ when BAND is empty, as in QSOinProgress.
                if ((band == "") && (freq.Length > 0))
                {
                    band = BandSectionStateLookup.BandFromFrequency(freq);
                }

                if ((band != Variables.currentBand) || (RigInterface.PH_CWorDig(mode) != RigInterface.PH_CWorDig(Variables.currentMode)))
                {
                    FormAction("<CMD><IGNORERIGPOLLS><VALUE>TRUE</VALUE></CMD>");
                    FormAction("<CMD><CHANGEBM><BAND>" + band + "</BAND><MODE>" + mode + "</MODE></CMD>");
                    FormAction("<CMD><IGNORERIGPOLLS><VALUE>FALSE</VALUE></CMD>");
                }

                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYCALL" + "</CONTROL><VALUE>" + call + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYBAND" + "</CONTROL><VALUE>" + band + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYMODE" + "</CONTROL><VALUE>" + mode + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYRSTR" + "</CONTROL><VALUE>" + rstr + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYRSTS" + "</CONTROL><VALUE>" + rsts + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYFREQUENCY" + "</CONTROL><VALUE>" + freq + "</VALUE></CMD>");
                if (grid.Length > 0)
                {
                    FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYGRID" + "</CONTROL><VALUE>" + grid + "</VALUE></CMD>");
                }
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYDATE" + "</CONTROL><VALUE>" + qDate + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYTIMEON" + "</CONTROL><VALUE>" + qTimeOn + "</VALUE></CMD>");
                FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYTIMEOFF" + "</CONTROL><VALUE>" + qTimeOff + "</VALUE></CMD>");
                if (power.Length > 0)
                {
                    FormAction("<CMD><UPDATE><CONTROL>" + "TXTENTRYPOWER" + "</CONTROL><VALUE>" + power + "</VALUE></CMD>");
                }

                // ENTER replies with the number of records added, so the client learns whether the
                // log accepted the contact.
                FormAction("<CMD><ACTION><VALUE>" + "ENTER" + "</VALUE></CMD>");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the worker's band, derived from FREQ, and mode, then reindexes; no reply.
        /// </summary>
        private static void ReindexWSJT(string currentRecord)
        {
            try
            {
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
                string freq = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FREQ");

                WSJTWorker.BandFromWSJT = BandSectionStateLookup.BandFromFrequency(freq);
                WSJTWorker.ModeFromWSJT = mode;

                WSJTWorker.Reindex();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Under Wine only, hooks each top-level control named listView1 so a selection change
        /// calls the form's private listView1_Click through reflection; controls inside containers
        /// are not searched.
        /// </summary>
        public static void EnableWineCompatability(Form f)
        {
            if (ApplicationPath.IsWine)
            {
                try
                {
                    foreach (Control ttt in f.Controls)
                    {
                        if (ttt.Name == "listView1")
                        {
                            ((ListView)ttt).SelectedIndexChanged += (s, e) => { f.GetType().GetMethod("listView1_Click", 
                                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { s, e }); };
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
