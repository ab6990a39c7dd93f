/*
 * Receives messages from the shared wsjt endpoint and turns them into logging-form commands,
 * rig-control calls and callsign highlight requests. It also answers with Configure and highlight
 * messages of its own. StartListening attaches Wsjt_NewMessage once and opens the endpoint. Each
 * Decode joins the current time batch in DecodeList and is looked up into RecentDecodesList, whose
 * entries carry a highlight status. Reindex rebuilds the confirmed grid, country and CQ-zone lists
 * from QSOList for the current WSJT band and mode, and EnterEvent folds the newest logged QSO into
 * those lists and re-colours the affected recent decodes; all state is static, and most methods
 * swallow their exceptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Speech.Synthesis;

namespace ZalleDor
{
    public static class WSJTWorker
    {
        /// <summary>
        /// Raised when a Decode with a new time stamp empties DecodeList, before that decode is
        /// added, so listeners see the empty batch first.
        /// </summary>
        public delegate void ClearedDecodeBatch();
        public static event ClearedDecodeBatch DecodeBatchCleared;

        /// <summary>
        /// Raised after each decode is added, with total being DecodeList.Count, e.g. 3 for the
        /// third decode of the current period.
        /// </summary>
        public delegate void NewDecode(int total);
        public static event NewDecode NewDecodeArrived;

        /// <summary>
        /// The single endpoint that every send and receive in this class goes through, including
        /// the highlight, Configure and stop calls.
        /// </summary>
        public static WSJT wsjt = new WSJT();

        public static bool WSJTEnabled = false;

        /// <summary>
        /// Default port value; StartListening uses its own arguments rather than this field.
        /// </summary>
        public static int WSJTport = 2237;
        public static string WSJTip = "";
        /// <summary>
        /// Guards the event subscription so Wsjt_NewMessage is attached once; subscribing again
        /// would run the handler twice for every message.
        /// </summary>
        private static bool WSJTInitialized = false;
        /// <summary>
        /// An empty ip ignores the port argument and listens on 2237 with an empty address;
        /// failures to open are shown in a message box rather than thrown to the caller.
        /// </summary>
        public static void StartListening(int port, string ip)
        {
            try
            {
                if (!WSJTInitialized)
                    InitializeWSJTEvent();

                if (ip.Length > 0)
                    wsjt.StartListening(port, ip);
                else
                    wsjt.StartListening(2237, "");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Open Port for WSJT", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        public static void InitializeWSJTEvent()
        {
            WSJTInitialized = true;
            wsjt.NewMessage += Wsjt_NewMessage;
        }
        public static void StopListening()
        {
            try
            {
                // Highlights are cleared before the endpoint stops, because ClearHighlightCall
                // sends through wsjt.
                ResetRecentDecodesList();
                wsjt.StopListening();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Close Port for WSJT", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Set true while Reindex runs; because it starts as true, decodes looked up before the
        /// first completed Reindex record indexingNow as true.
        /// </summary>
        public static bool IndexingNow = true;
        public static bool WSJTcolorDupes = true;
        public static bool WSJTcolorNewStates = false;
        public static bool WSJTcolorNewCountries = true;
        public static bool WSJTcolorNewGrids = true;
        public static bool WSJTColorWatchList = true;
        /// <summary>
        /// Passed to DXFiltering.ModeToCheck wherever this class compares modes, so it decides how
        /// each mode is reduced before comparison.
        /// </summary>
        public static bool DupesAreDigitalModeSpecific = false;

        public static bool WSJTSpeakDecodedWatchList = false;

        /// <summary>
        /// Holds the decodes of the current time period only; it is emptied when a decode with a
        /// different time arrives.
        /// </summary>
        public static List<WSJT.Message> DecodeList = new List<WSJT.Message>();
        /// <summary>
        /// One entry per callsign heard recently, with its lookup results and highlight status;
        /// entries older than three minutes are pruned.
        /// </summary>
        public static List<CallQTHInfo> RecentDecodesList = new List<CallQTHInfo>();


        /// <summary>
        /// Filled by Reindex and EnterEvent for the current band and mode; only the grid, country
        /// and CQ zone lists are added to here, the others are only cleared.
        /// </summary>
        public static List<string> GridsConfirmed = new List<string>();
        public static List<string> CountriesConfirmed = new List<string>();
        public static List<string> StatesConfirmed = new List<string>();
        public static List<string> CQZonesConfirmed = new List<string>();
        public static List<string> ITUZonesConfirmed = new List<string>();
        public static List<string> PrefixesConfirmed = new List<string>();
        public static List<string> ContinentsConfirmed = new List<string>();

        /// <summary>
        /// Null until the first Status message with a non-empty dxCall; after that it follows every
        /// Status dxCall, including empty ones.
        /// </summary>
        private static string LastDXCall = null;
        public static string BandFromWSJT = "";
        public static string ModeFromWSJT = "";
        public static double FrequencyFromWSJT = 0;
        /// <summary>
        /// Kept in Hz, as Status messages report it; used so the rig is sent only changed
        /// frequencies.
        /// </summary>
        private static ulong LastDialFrequency = 0;

        /// <summary>
        /// Static, so the rig-settings recommendation appears at most once per run.
        /// </summary>
        private static bool AlreadyAskedAboutUpdatingRigInterface = false;
        /// <summary>
        /// Dispatches on message type. Status messages pass through two blocks in order: the rig
        /// and recommendation block at the top, then the form and frequency block in the else-if
        /// chain. Any exception ends processing of that message and re-enables the rig interface.
        /// </summary>
        private static void Wsjt_NewMessage(WSJT.Message message)
        {
            try
            {
                if (message.type == WSJT.MessageType.Status)
                {
                    // Mirrors the transmit state to the rig; the toggle check sends a command only
                    // when the state changes, not on every Status.
                    if (RigInterface.PollingRig)
                    {
                        if (message.transmitting && !RigInterface.TransmittingNowToggle)
                            RigInterface.SetRigToTransmit(true);
                        else if (!message.transmitting && RigInterface.TransmittingNowToggle)
                            RigInterface.SetRigToReceive(true);
                    }

                    if (!AlreadyAskedAboutUpdatingRigInterface && RigInterface.PollingRig)
                    {
                        // Any one of the three rig-interface mode settings being off triggers the
                        // one-time notice.
                        if (!RigInterface.ModeFromFrequency || !RigInterface.ModeByFrequencyReturnAllModes || !RigInterface.ReturnMode)
                        {
                            AlreadyAskedAboutUpdatingRigInterface = true;
                            System.Media.SystemSounds.Beep.Play();
                            // The notice goes to the form's update dialogue rather than to a
                            // message box.
                            N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Recommend clicking Settings > Rig Interface > Return mode by frequency for all digital modes.</VALUE><FORECOLOR>Blue</FORECOLOR><BACKCOLOR>White</BACKCOLOR></CMD>");
                        }
                    }
                }
                if (message.type == WSJT.MessageType.Decode)
                {
                    if (message.type == WSJT.MessageType.Decode)
                    {
                        // Decodes of one period share a time; the first decode with a different
                        // time starts a new batch, e.g. a 12:00:15 decode arriving after 12:00:00
                        // decodes clears them.
                        if (DecodeList.Count > 0)
                        {
                            if (DecodeList[0].time != message.time)
                            {
                                DecodeList.Clear();
                                // Pruning runs only at batch boundaries, so entries older than
                                // three minutes stay until the next period starts.
                                ClearOlderRecentDecodes();
                                if (DecodeBatchCleared != null)
                                    DecodeBatchCleared();
                            }
                        }

                        DecodeList.Add(message);
                        // Looks up or refreshes the entry for the call found in the decode text,
                        // which also applies any highlight.
                        GetQTHInfoFromCall(DetermineCallFromMessage(message.message), DetermineGridFromMessage(message.message));

                        if (NewDecodeArrived != null)
                            NewDecodeArrived(DecodeList.Count);
                    }
                }

                else if (message.type == WSJT.MessageType.Clear)
                {
                    // A Clear from the peer clears the logging form.
                    N3FJPTCP.FormAction("<CMD><ACTION><VALUE>CLEAR</VALUE></CMD>");
                }

                else if (message.type == WSJT.MessageType.Status)
                {
                    // Fills the form only when the DX call changes from a previously seen value
                    // and the form's call field doesn't already hold it; the first non-null DX
                    // call is only recorded.
                    if (message.dxCall != LastDXCall && LastDXCall != null && CW.CallField != message.dxCall)
                    {
                        N3FJPTCP.FormAction("<CMD><ACTION><VALUE>CLEAR</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>" + CommandValue(message.dxCall) + "</VALUE></CMD>");

                        // dialFrequency is in Hz; e.g. 14074000 becomes 14.074, which
                        // BandFromFrequency turns into a band.
                        double d = (double)message.dialFrequency;
                        d /= 1000000;
                        string tempband = BandSectionStateLookup.BandFromFrequency(d.ToString());

                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYFREQUENCY</CONTROL><VALUE>" + d.ToString() + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYBAND</CONTROL><VALUE>" + tempband + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYMODE</CONTROL><VALUE>" + CommandValue(message.mode) + "</VALUE></CMD>");
                        // Power is copied from the last QSO in the log; with an empty log the
                        // power field is left alone.
                        if (QSOList.QSOlist.Count > 0)
                            N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYPOWER</CONTROL><VALUE>" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPower + "</VALUE></CMD>");
                    }

                    // Once LastDXCall is set it tracks every value, so clearing the DX call still
                    // counts as a change on the next Status.
                    if (LastDXCall != null || message.dxCall != "")
                        LastDXCall = message.dxCall;

                    // Zero is skipped, and only a changed frequency is sent to the rig, converted
                    // to MHz.
                    if (message.dialFrequency != 0 && message.dialFrequency != LastDialFrequency)
                    {
                        if (RigInterface.PollingRig)
                            RigInterface.ChangeFrequency(message.dialFrequency / 1000000.0);

                        LastDialFrequency = message.dialFrequency;
                    }
                        

                    // Runs on every Status, after the form update.
                    UpdateBandModeFrequency(message);
                }


                else if (message.type == WSJT.MessageType.QSOLogged)
                {
                    // The logged QSO's band and frequency come from txFrequency, not from the dial
                    // frequency.
                    double d = (double)message.txFrequency;
                    d /= 1000000;
                    string tempband = BandSectionStateLookup.BandFromFrequency(d.ToString());

                    // Held true while the form is filled and entered; it is reset both after ENTER
                    // and in the catch, so a failure doesn't leave it set.
                    RigInterface.TemporarilyDisableRigInterface = true;

                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYBAND</CONTROL><VALUE>" + tempband + "</VALUE></CMD>");
                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYMODE</CONTROL><VALUE>" + CommandValue(message.mode) + "</VALUE></CMD>");
                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYFREQUENCY</CONTROL><VALUE>" + d.ToString() + "</VALUE></CMD>");
                    if (message.txPower != null && message.txPower.Length > 0)
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYPOWER</CONTROL><VALUE>" + CommandValue(message.txPower) + "</VALUE></CMD>");


                    // With an exchange, the call and the exchange go as one CONTESTEX command
                    // instead of the individual fields; e.g. dxCall K1ABC and exchange " 599 05 "
                    // give "K1ABC 599 05".
                    if (message.exchangeReceived != null && message.exchangeReceived.Length > 0)
                    {
                        string sent = message.dxCall + " " + message.exchangeReceived.Trim();
                        N3FJPTCP.FormAction("<CMD><CONTESTEX><VALUE>" + CommandValue(sent) + "</VALUE><SUPPRESSCALLTAB>TRUE</SUPPRESSCALLTAB></CMD>");
                    }
                    else
                    {
                        // The date is formatted year/month/day and passed through DateSlashEnsure;
                        // times use H:mm:ss, so 09:05:00 becomes 9:05:00.
                        string date = StringFunctions.DateSlashEnsure(message.dateTimeOn.ToString("yyyy/MM/dd"));
                        string timeon = message.dateTimeOn.ToString("H:mm:ss");
                        string timeoff = message.dateTimeOff.ToString("H:mm:ss");

                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>" + CommandValue(message.dxCall) + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYRSTR</CONTROL><VALUE>" + CommandValue(message.reportReceived) + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYRSTS</CONTROL><VALUE>" + CommandValue(message.reportSent) + "</VALUE></CMD>");
                        // Grid and comments are sent only when non-empty, so otherwise the form
                        // keeps what those fields already hold.
                        if (message.dxGrid != null && message.dxGrid.Length > 0)
                            N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYGRID</CONTROL><VALUE>" + CommandValue(message.dxGrid) + "</VALUE></CMD>");
                        if (message.comments != null && message.comments.Length > 0)
                            N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCOMMENTS</CONTROL><VALUE>" + CommandValue(message.comments) + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYDATE</CONTROL><VALUE>" + date + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYTIMEON</CONTROL><VALUE>" + timeon + "</VALUE></CMD>");
                        N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYTIMEOFF</CONTROL><VALUE>" + timeoff + "</VALUE></CMD>");
                    }

                    // ENTER comes after every field update so that the record is saved with all of
                    // them.
                    N3FJPTCP.FormAction("<CMD><ACTION><VALUE>ENTER</VALUE></CMD>");

                    RigInterface.TemporarilyDisableRigInterface = false;
                }
            }
            catch (Exception)
            {
                RigInterface.TemporarilyDisableRigInterface = false;
            }
        }


        /// <summary>
        /// Strips angle brackets so a value can't open or close a tag in the command string, e.g.
        /// "&lt;K1ABC&gt;" becomes "K1ABC". Null is returned as is and concatenates as empty.
        /// </summary>
        private static string CommandValue(string value)
        {
            if (value == null)
                return value;

            return value.Replace("<", "").Replace(">", "");
        }

        /// <summary>
        /// Like the other Configure senders below, it sets one field on a new Configure message and
        /// ignores any send failure.
        /// </summary>
        public static void ChangeWSJTMode(string mode)
        {
            try
            {
                WSJT.Message message = new WSJT.Message(WSJT.MessageType.Configure);
                message.mode = mode;
                wsjt.Send(message);
            }
            catch { }
        }

        public static void ChangeWSJTCall(string call)
        {
            try
            {
                WSJT.Message message = new WSJT.Message(WSJT.MessageType.Configure);
                message.dxCall = call;
                wsjt.Send(message);
            }
            catch { }
        }

        public static void ChangeWSJTGrid(string grid)
        {
            try
            {
                WSJT.Message message = new WSJT.Message(WSJT.MessageType.Configure);
                message.dxGrid = grid;
                wsjt.Send(message);
            }
            catch { }
        }

        /// <summary>
        /// Sets only generateMessages on the Configure message.
        /// </summary>
        public static void GenerateWSJTMessages()
        {
            try
            {
                WSJT.Message message = new WSJT.Message(WSJT.MessageType.Configure);
                message.generateMessages = true;
                wsjt.Send(message);
            }
            catch { }
        }

        /// <summary>
        /// Highlight colours as System.Drawing colours; HighlightCall copies their R, G and B into
        /// WSJT.QColor and drops alpha.
        /// </summary>
        public static Color DupeForecolor = Color.FromArgb(255, 255, 100);
        public static Color DupeBackcolor = Color.FromArgb(255, 0, 0);
        public static Color CountryForecolor = Color.FromArgb(255, 255, 255);
        public static Color CountryBackcolor = Color.FromArgb(118, 161, 48);
        public static Color StateForecolor = Color.FromArgb(255, 255, 255);
        public static Color StateBackcolor = Color.FromArgb(68, 135, 214);
        public static Color GridForecolor = Color.FromArgb(255, 255, 255);
        public static Color GridBackcolor = Color.FromArgb(204, 134, 235);
        public static Color WatchlistForecolor = Color.FromArgb(255, 255, 255);
        public static Color WatchlistBackcolor = Color.FromArgb(64, 0, 64);

        /// <summary>
        /// Status 0, or WSJTEnabled false, sends nothing; a status outside 1 to 6 sends white on
        /// black.
        /// </summary>
        public static void HighlightCall(string call, byte HighlightStatus = 0)
        {
            try
            {
                if (WSJTEnabled && HighlightStatus > 0)
                {
                    //HighlightStatus: 1=dupe, 2=country, 3=state, 4=grid, 5=watchlist 6=dupe_on_watchlist
                    WSJT.QColor forecolor = new WSJT.QColor(255, 255, 255);
                    WSJT.QColor backcolor = new WSJT.QColor(0, 0, 0);

                    if (HighlightStatus == 1)
                    {
                        forecolor = new WSJT.QColor(DupeForecolor.R, DupeForecolor.G, DupeForecolor.B);
                        backcolor = new WSJT.QColor(DupeBackcolor.R, DupeBackcolor.G, DupeBackcolor.B);
                    }
                    if (HighlightStatus == 2)
                    {
                        forecolor = new WSJT.QColor(CountryForecolor.R, CountryForecolor.G, CountryForecolor.B);
                        backcolor = new WSJT.QColor(CountryBackcolor.R, CountryBackcolor.G, CountryBackcolor.B);
                    }
                    if (HighlightStatus == 3)
                    {
                        forecolor = new WSJT.QColor(StateForecolor.R, StateForecolor.G, StateForecolor.B);
                        backcolor = new WSJT.QColor(StateBackcolor.R, StateBackcolor.G, StateBackcolor.B);
                    }
                    if (HighlightStatus == 4)
                    {
                        forecolor = new WSJT.QColor(GridForecolor.R, GridForecolor.G, GridForecolor.B);
                        backcolor = new WSJT.QColor(GridBackcolor.R, GridBackcolor.G, GridBackcolor.B);
                    }
                    if (HighlightStatus == 5)
                    {
                        forecolor = new WSJT.QColor(WatchlistForecolor.R, WatchlistForecolor.G, WatchlistForecolor.B);
                        backcolor = new WSJT.QColor(WatchlistBackcolor.R, WatchlistBackcolor.G, WatchlistBackcolor.B);
                    }
                    // Status 6 combines the dupe foreground with the watch-list background, e.g.
                    // yellow text on dark purple with the default colours.
                    if (HighlightStatus == 6)
                    {
                        forecolor = new WSJT.QColor(DupeForecolor.R, DupeForecolor.G, DupeForecolor.B);
                        backcolor = new WSJT.QColor(WatchlistBackcolor.R, WatchlistBackcolor.G, WatchlistBackcolor.B);
                    }

                    WSJT.Message message = new WSJT.Message(WSJT.MessageType.HighlightCallsignIn);
                    message.callsign = call;
                    message.backgroundColor = backcolor;
                    message.foregroundColor = forecolor;
                    wsjt.Send(message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends a highlight message with only the callsign set; the colour fields keep whatever
        /// the WSJT.Message constructor gives them.
        /// </summary>
        public static void ClearHighlightCall(string call)
        {
            try
            {
                WSJT.Message message = new WSJT.Message(WSJT.MessageType.HighlightCallsignIn);
                message.callsign = call;
                wsjt.Send(message);
            }
            catch { }
        }

        /// <summary>
        /// A non-zero numeric argument wins over the string. The string is parsed only when the
        /// number is 0, and a failed parse leaves 0, so nothing is sent.
        /// </summary>
        public static void ChangeWSJTFreq(double frequencyinMhz = 0, string frequencyinMhzs = "")
        {
            try
            {
                if (frequencyinMhz == 0 && frequencyinMhzs.Length > 0)
                    double.TryParse(frequencyinMhzs, out frequencyinMhz);
                if (frequencyinMhz > 0)
                {
                    WSJT.Message message = new WSJT.Message(WSJT.MessageType.Configure);
                    message.generateMessages = true;
                    wsjt.Send(message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns early when the dial frequency is unchanged, so a mode change at the same
        /// frequency is not picked up here. Otherwise it stores the new MHz frequency, band and
        /// txMode. It asks the form to change band and mode if they differ from Variables, and
        /// reindexes only when band or mode changed.
        /// </summary>
        private static void UpdateBandModeFrequency(WSJT.Message message)
        {
            try
            {
                bool NeedToMakeAnIndexRefresh = false;

                ulong tempfreq = message.dialFrequency;
                // FrequencyFromWSJT is in MHz, so it is scaled back to Hz for the comparison, e.g.
                // 14.074 becomes 14074000.
                if (tempfreq == FrequencyFromWSJT * 1000000)
                    return;

                FrequencyFromWSJT = tempfreq / 1000000D;
               
                string tempBand = BandSectionStateLookup.BandFromFrequency(FrequencyFromWSJT.ToString());
                
                if(tempBand != BandFromWSJT || message.txMode != ModeFromWSJT)
                    NeedToMakeAnIndexRefresh = true;

                ModeFromWSJT = message.txMode;
                BandFromWSJT = tempBand;

                if(Variables.currentMode != ModeFromWSJT  || Variables.currentBand != BandFromWSJT)
                    N3FJPTCP.FormAction("<CMD><CHANGEBM><BAND>" + CommandValue(BandFromWSJT) + "</BAND><MODE>" + CommandValue(ModeFromWSJT) + "</MODE></CMD>");


                if(NeedToMakeAnIndexRefresh)
                    Reindex();
            }
            catch { }
        }

        /// <summary>
        /// Strips angle brackets, splits on spaces and keeps the last token that is not a number,
        /// longer than two characters, not RR73, free of + and -, not a grid, and accepted by
        /// CheckIfValidCall. For "CQ K1ABC FN42", CQ is too short and FN42 is a grid, leaving K1ABC
        /// if valid. For "W1AW K1ABC -12" both calls qualify and the later K1ABC wins.
        /// </summary>
        public static string DetermineCallFromMessage(string message)
        {
            try
            {
                if (message == null)
                    return "";

                string call = "";

                message = message.Replace("<", "");
                message = message.Replace(">", "");
                string[] parts = message.Split(' ');
                
                for (int i = 0; i< parts.Length; i++)
                {
                    if (!double.TryParse(parts[i], out double freq) && parts[i].Length > 2 && parts[i] != "RR73" && !parts[i].Contains("-") && !parts[i].Contains("+") && !DetermineIfGrid(parts[i]) && MainWorker.CheckIfValidCall(parts[i], false))
                        call = parts[i];
                }

                return call;
            }
            catch 
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the last space-separated token only if it is a grid, e.g. "CQ K1ABC FN42" gives
        /// FN42 and "W1AW K1ABC RR73" gives empty; a null message throws inside and yields empty.
        /// </summary>
        public static string DetermineGridFromMessage(string message)
        {
            try
            {
                string grid = "";
                string[] parts = message.Split(' ');

                if (DetermineIfGrid(parts[parts.Count() - 1]))
                    return parts[parts.Count() - 1];

                return grid;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// True for exactly four characters: two ASCII capitals A–Z followed by two digits, e.g.
        /// FN42. RR73 fits that pattern and is rejected first, and lowercase such as fn42 fails.
        /// </summary>
        public static bool DetermineIfGrid(string s)
        {
            if (s.Length == 4)
            {
                if (s == "RR73")
                    return false;

                Byte[] txtBytesAll;
                txtBytesAll = Encoding.ASCII.GetBytes(s);

                if (txtBytesAll[0] < 65 || txtBytesAll[0] > 90)
                    return false;

                if (txtBytesAll[1] < 65 || txtBytesAll[1] > 90)
                    return false;

                if (txtBytesAll[2] < 48 || txtBytesAll[2] > 57)
                    return false;

                if (txtBytesAll[3] < 48 || txtBytesAll[3] > 57)
                    return false;

                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs a known band and mode. It clears every confirmed list and the recent decodes along
        /// with their highlights, then walks the whole log, adding the grid, country and CQ zone of
        /// each QSO that passes IndexItemOKtoAdd. IndexingNow is cleared even when the walk throws,
        /// since the catch swallows the exception.
        /// </summary>
        public static void Reindex()
        {
            if (!WSJTEnabled || ModeFromWSJT == null || BandFromWSJT == null || ModeFromWSJT.Length == 0 || BandFromWSJT.Length == 0)
                return;

            IndexingNow = true;

            try
            {
                GridsConfirmed.Clear();
                CountriesConfirmed.Clear();
                StatesConfirmed.Clear();
                CQZonesConfirmed.Clear();
                ITUZonesConfirmed.Clear();
                PrefixesConfirmed.Clear();
                ContinentsConfirmed.Clear();

                ResetRecentDecodesList();

                for (int i = 0; i < QSOList.QSOlist.Count; i++)
                {
                    if (IndexItemOKtoAdd(i))
                        UpdateIndexListForItem(i);
                }

                int entriesfound = DXFiltering.CallStateList.Count;
            }
            catch { }

            IndexingNow = false;
        }

        /// <summary>
        /// Always returns 3, so IndexItemOKtoAdd counts only QSOs on the same band and with a
        /// matching ModeToCheck result.
        /// </summary>
        private static byte GetWSJTNewAlertSetting()
        {
            byte index = 3;

            return index;
        }

        /// <summary>
        /// Setting 1 takes any QSO, 2 the same band, 4 the same mode after ModeToCheck, and 3 or 5
        /// both band and mode. E.g. with 3, a 20m QSO counts when BandFromWSJT is 20m and both
        /// modes reduce to the same value.
        /// </summary>
        private static bool IndexItemOKtoAdd(int i)
        {
            byte WSJTDupeCheckType = GetWSJTNewAlertSetting();

            if ((WSJTDupeCheckType == 3 || WSJTDupeCheckType == 5) && QSOList.QSOlist[i].fldBand == BandFromWSJT && DXFiltering.ModeToCheck(QSOList.QSOlist[i].fldMode, DupesAreDigitalModeSpecific) == DXFiltering.ModeToCheck(ModeFromWSJT, DupesAreDigitalModeSpecific))
                return true;

            if (WSJTDupeCheckType == 1)
                return true;

            if (WSJTDupeCheckType == 2 && QSOList.QSOlist[i].fldBand == BandFromWSJT)
                return true;

            if ((WSJTDupeCheckType == 4)&& DXFiltering.ModeToCheck(QSOList.QSOlist[i].fldMode, DupesAreDigitalModeSpecific) == DXFiltering.ModeToCheck(ModeFromWSJT, DupesAreDigitalModeSpecific))
                return true;

            return false;
        }

        /// <summary>
        /// Grids are cut to four characters, e.g. FN42ab counts as FN42, and Contains keeps
        /// duplicates out. One try covers all three fields, so a failure on the grid skips country
        /// and zone for that record.
        /// </summary>
        private static void UpdateIndexListForItem(int i)
        {
            try
            {
                if (QSOList.QSOlist[i].fldGridR.Length > 3)
                {
                    string grid = QSOList.QSOlist[i].fldGridR.Substring(0, 4);
                    if (!GridsConfirmed.Contains(grid))
                        GridsConfirmed.Add(grid);
                }
                if (QSOList.QSOlist[i].fldCountryWorked.Length > 0 && !CountriesConfirmed.Contains(QSOList.QSOlist[i].fldCountryWorked))
                    CountriesConfirmed.Add(QSOList.QSOlist[i].fldCountryWorked);

                if (QSOList.QSOlist[i].fldCQZone.Length > 0 && !CQZonesConfirmed.Contains(QSOList.QSOlist[i].fldCQZone))
                    CQZonesConfirmed.Add(QSOList.QSOlist[i].fldCQZone);
            }
            catch { }
        }
        public static void ResetRecentDecodesList()
        {
            try
            {
                // Every highlighted entry is cleared before the list is emptied, so no colour
                // outlives its entry; ToArray gives a copy to iterate.
                foreach (CallQTHInfo c in RecentDecodesList.ToArray())
                    if (c.Highlighted > 0)
                        ClearHighlightCall(c.call);

                RecentDecodesList.Clear();
            }
            catch { }
        }
        private static void ClearOlderRecentDecodes()
        {
            try
            {
                // Entries not decoded within three minutes are unhighlighted and then removed;
                // e.g. at 12:10:00 UTC anything last heard before 12:07:00 goes.
                DateTime t = DateTime.UtcNow.AddMinutes(-3);


                foreach (CallQTHInfo c in RecentDecodesList.ToArray())
                    if (c.Highlighted > 0 && c.LastDecodeDate < t)
                        ClearHighlightCall(c.call);

                RecentDecodesList.RemoveAll(r => r.LastDecodeDate < t);
            }
            catch { }
        }
        /// <summary>
        /// Returns 1 if the log holds a QSO with the same call, band and ModeToCheck result,
        /// otherwise 0, and an empty band or mode falls back to the current values. callstatus
        /// starts at 1 and becomes 0 only when the search finishes without a match.
        /// </summary>
        public static byte CallStatus(string Call, string band = "", string mode = "")
        {
            if (band == "")
                band = BandFromWSJT;
            if (mode == "")
                mode = ModeFromWSJT;

            mode = DXFiltering.ModeToCheck(mode, DupesAreDigitalModeSpecific);

            byte callstatus = 1;
            try
            {
                VariablesQSORecord r = null;
                r = QSOList.QSOlist.Find(delegate (VariablesQSORecord c) { return c.fldCall == Call && c.fldBand == band && DXFiltering.ModeToCheck(c.fldMode, DupesAreDigitalModeSpecific) == mode; });

                if (r == null)
                    callstatus = 0;
            }
            catch { }

            return callstatus;
        }
        /// <summary>
        /// Days between now (UTC) and the record's date plus time-on; -1 for a negative index or
        /// one the list lacks. A date that fails to parse leaves DateTime.MinValue, which gives a
        /// very large result.
        /// </summary>
        public static double DaysSinceLastQSOByRecordNumber(int recNum)
        {
            if (recNum < 0)
                return -1;

            try
            {
                DateTime nowdate = DateTime.UtcNow;

                DateTime qsodate = DateTime.UtcNow;

                DateTime.TryParse(QSOList.QSOlist[recNum].fldDateStr + " " + QSOList.QSOlist[recNum].fldTimeOnStr, out qsodate);

                TimeSpan time = nowdate - qsodate;
                return time.TotalDays;
            }
            catch 
            {
                return -1;
            }
        }
        /// <summary>
        /// Walks the log from the end and returns the index of the first record with the same call,
        /// band and exact mode string, or -1. With StopSearchingAfterXDays at 0 or more, the first
        /// non-matching record older than that limit ends the search with -1; e.g. a limit of 30
        /// stops at a 45-day-old record even if a match lies further back.
        /// </summary>
        public static int MainLogQSOListIndexMostRecentPreviousContact(string Call, string band = "", string mode = "", int StopSearchingAfterXDays = -1)
        {

            if (band == "")
                band = BandFromWSJT;
            if (mode == "")
                mode = ModeFromWSJT;

            int qsoindex_ofmostrecentpreviouscontact = -1;
            try
            {
                DateTime nowdate = DateTime.UtcNow;

                for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
                {
                    DateTime qsodate = DateTime.UtcNow;
                    if (QSOList.QSOlist[i].fldCall == Call && QSOList.QSOlist[i].fldBand == band && QSOList.QSOlist[i].fldMode == mode)
                    {
                        qsoindex_ofmostrecentpreviouscontact = i;
                        break;
                    }
                    else if (StopSearchingAfterXDays > -1)
                    {
                        DateTime.TryParse(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr, out qsodate);

                        if ((nowdate - qsodate).TotalDays > (double)StopSearchingAfterXDays)
                            return -1;
                    }
                }
            }
            catch { }

            return qsoindex_ofmostrecentpreviouscontact;
        }
        /// <summary>
        /// Treats the last log entry as the new QSO: it indexes that entry, then re-evaluates
        /// recent decodes that are highlighted or share its call, when they also share its call,
        /// state, country or grid. Confirmation flags only move from false to true here. The
        /// highlight status is sent only when it actually changes.
        /// </summary>
        public static void EnterEvent()
        {
            if (!WSJTEnabled || ModeFromWSJT == null || BandFromWSJT == null || ModeFromWSJT.Length == 0 || BandFromWSJT.Length == 0)
                return;

            try
            {
                int qsorecnum = QSOList.QSOlist.Count - 1;

                if (IndexItemOKtoAdd(qsorecnum))
                    UpdateIndexListForItem(qsorecnum);

                string call = QSOList.QSOlist[qsorecnum].fldCall;
                string state = QSOList.QSOlist[qsorecnum].fldState;
                string country = QSOList.QSOlist[qsorecnum].fldCountryWorked;
                string grid = QSOList.QSOlist[qsorecnum].fldGridR;

                foreach (CallQTHInfo c in RecentDecodesList.ToArray())
                    if (c.Highlighted > 0 || c.call == call)
                        if (c.call == call || c.state == state || c.country == country || c.grid == grid)
                        {
                            // The previous status is kept so the recomputed one can be compared
                            // with it.
                            byte HighlightStatus = c.Highlighted;
                            c.callConfirmationStatus = CallStatus(c.call, BandFromWSJT, ModeFromWSJT);

                            if (!c.gridConfirmed && c.grid.Length == 4)
                                c.gridConfirmed = GridsConfirmed.Contains(c.grid);

                            if (!c.countryConfirmed)
                                c.countryConfirmed = CountriesConfirmed.Contains(c.country);

                            c.Highlighted = GetHighlightStatus(c);

                            if (c.Highlighted != HighlightStatus)
                            {
                                if (c.Highlighted == 0)
                                    ClearHighlightCall(c.call);

                                if (c.Highlighted > 0)
                                    HighlightCall(c.call, c.Highlighted);
                            }
                        }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Rebuilds RecentDecodesList from the current decode batch, so highlights are recomputed
        /// against the current confirmed lists.
        /// </summary>
        public static void ResetRecentDecodesAndAddDataFromDecodeList()
        {
            if (WSJTEnabled)
                try
                {
                    ResetRecentDecodesList();

                    foreach(WSJT.Message message in DecodeList.ToArray())
                    {
                        GetQTHInfoFromCall(DetermineCallFromMessage(message.message), DetermineGridFromMessage(message.message));
                    }
                }
                catch { }
        }
        /// <summary>
        /// An empty or null call returns a blank entry that is not stored. A call already in the
        /// list only gains a missing grid and a fresh LastDecodeDate, and gets the new-grid
        /// highlight only if it had none. A new call gets country data, watch-list and dupe status,
        /// a highlight and a place in the list.
        /// </summary>
        public static CallQTHInfo GetQTHInfoFromCall(string call, string grid = "")
        {
            CallQTHInfo c = new CallQTHInfo();

            if (call == null || call.Length == 0)
                return c;

            try
            {
                CallQTHInfo r = null;
                r = RecentDecodesList.Find(delegate (CallQTHInfo recent) { return recent.call == call; });

                if (r != null)
                {
                    // A grid is filled in only when the stored one is missing or shorter than four
                    // characters and the new one has exactly four.
                    if (r.grid == null || r.grid.Length < 4)
                        if (grid.Length == 4)
                        {
                            r.grid = grid;
                            r.gridConfirmed = GridsConfirmed.Contains(grid);
                            if (r.Highlighted == 0 && WSJTcolorNewGrids && !r.gridConfirmed)
                            {
                                WSJT.QColor forecolor;
                                WSJT.QColor backcolor;
                                forecolor = new WSJT.QColor(GridForecolor.R, GridForecolor.G, GridForecolor.B);
                                backcolor = new WSJT.QColor(GridBackcolor.R, GridBackcolor.G, GridBackcolor.B);

                                r.Highlighted = 4;
                                HighlightCall(call, r.Highlighted);
                            }
                        }

                    r.LastDecodeDate = DateTime.UtcNow;

                    return r;
                }

                int prefixindex = 0;
                int countryindex = 0;
                byte callcounter = 0;

                // prefixindex, countryindex and callcounter are outputs; the country fields are
                // filled only when callcounter comes back as 1.
                CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref prefixindex, ref countryindex, ref callcounter);

                c.call = call;
                if (grid.Length == 4)
                {
                    c.grid = grid;
                    c.gridConfirmed = GridsConfirmed.Contains(grid);
                }
                c.LastDecodeDate = DateTime.UtcNow;

                if (callcounter == 1)
                {
                    c.country = CountryList.countryName[prefixindex];
                    c.prefix = CountryList.DeterminePrefix(call);
                    c.continent = CountryList.countryContinent[prefixindex];


                    c.CQZone = CountryList.countryCQZone[prefixindex];
                    // Single-digit zones are padded to two digits, e.g. 5 becomes 05.
                    if(c.CQZone.Length == 1)
                        c.CQZone = "0" + c.CQZone;

                    c.ITUZone = CountryList.countryITUZone[prefixindex];
                    if (c.ITUZone.Length == 1)
                        c.ITUZone = "0" + c.ITUZone;

                    // Bearing and distance use the country's latitude and longitude, not the
                    // decoded grid.
                    c.bearing = MainWorker.CalculateBearing(CountryList.countryLatitude[prefixindex], CountryList.countryLongitude[prefixindex], Variables.userLatitude, Variables.userLongitude);
                    c.miles = MainWorker.CalculateDistance(CountryList.countryLatitude[prefixindex], CountryList.countryLongitude[prefixindex], Variables.userLatitude, Variables.userLongitude);

                    c.indexingNow = IndexingNow;
                    c.countryConfirmed = CountriesConfirmed.Contains(c.country);
                    
                    c.CQZoneConfirmed = CQZonesConfirmed.Contains(c.CQZone);
                }
                c.WatchListStatus = WatchList.SearchWatchListBool(call);

                // Watch-list calls are announced without blocking when speaking is enabled.
                if(c.WatchListStatus && WSJTSpeakDecodedWatchList)
                {
                    SpeakText st = new SpeakText();
                    st.SpeakASynchronously(c.call + " decoded!");
                }

                c.callConfirmationStatus = CallStatus(call, BandFromWSJT, ModeFromWSJT);


                c.Highlighted = GetHighlightStatus(c);
                // HighlightCall ignores status 0, so unflagged calls send nothing.
                HighlightCall(call, c.Highlighted);

                RecentDecodesList.Add(c);

            }
            catch (Exception)
            {
            }

            return c;
        }
        /// <summary>
        /// Later checks override earlier ones, so the priority runs dupe on watch list (6), dupe
        /// (1), watch list (5), new country (2), new state (3), new grid (4). E.g. an unconfirmed
        /// country on the watch list, not yet worked, gets 5; once worked it gets 6 when dupe and
        /// watch-list colouring are both on.
        /// </summary>
        private static byte GetHighlightStatus(CallQTHInfo ci)
        {
            byte HighlightStatus = 0;

            if (WSJTcolorNewGrids && !ci.gridConfirmed && ci.grid.Length > 0)
                HighlightStatus = 4;//GridForecolor, GridBackcolor

            // Only USA entries are checked for state, using stateConfirmed below 2.
            if (WSJTcolorNewStates && ci.country == "USA" && ci.stateConfirmed < 2)
                HighlightStatus = 3;//StateForecolor, StateBackcolor

            if (WSJTcolorNewCountries && !ci.countryConfirmed)
                HighlightStatus = 2;//CountryForecolor, CountryBackcolor

            if (WSJTColorWatchList && ci.WatchListStatus)
                HighlightStatus = 5;//WatchlistForecolor, WatchlistBackcolor

            if (WSJTcolorDupes && ci.callConfirmationStatus > 0)
                HighlightStatus = 1;//DupeForecolor, DupeBackcolor

            if (WSJTcolorDupes && WSJTColorWatchList && ci.callConfirmationStatus > 0 && ci.WatchListStatus)
                HighlightStatus = 6;//DupeForecolor, WatchlistBackcolor


            return HighlightStatus;
        }
        /// <summary>
        /// Returns UtcNow when the record can't be read, and DateTime.MinValue when its date and
        /// time text doesn't parse.
        /// </summary>
        private static DateTime GetDateTimeLastQSO(int i)
        {
            DateTime datetimelastqso = DateTime.UtcNow;

            try
            {
                DateTime.TryParse(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr, out datetimelastqso);
            }
            catch { }

            return datetimelastqso;
        }

        public static string PrefixFromCall(string call)
        {
            return CountryList.DeterminePrefix(call);
        }

        /// <summary>
        /// Asks only when one of the three mode settings is off. The flag is set whether or not the
        /// user agrees, and Yes turns all three on and saves them to RigSettings.xml under the user
        /// settings path.
        /// </summary>
        public static void OptionToUpdateRigInterfaceSettings()
        {
            if (!RigInterface.ModeFromFrequency || !RigInterface.ModeByFrequencyReturnAllModes || !RigInterface.ReturnMode)
            {
                AlreadyAskedAboutUpdatingRigInterface = true;
                DialogResult result = MessageBox.Show("When connected to WSJT-X and performing rig interface from FENVIDEX Software, we recommend that you set rig interface to return mode by frequency for all digital modes.\r\n\r\nIf you plan to have WXJT-X perform rig interface, it is not necessary to modify these settings.\r\n\r\nWould you like to update your FENVIDEX rig interface settings in this application now?", "Update Rig Interface Settings?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    RigInterface.ReturnMode = true;
                    RigInterface.ModeFromFrequency = true;
                    RigInterface.ModeByFrequencyReturnAllModes = true;
                    RigInterface.SaveRigInterfaceSettings(MainWorker.userPathSettings + "\\RigSettings.xml");
                    MessageBox.Show("Settings updated!  When operating CW, you may wish to deselect the option to return all digital modes.  You can modify your settings anytime by clicking Settings > Rig Interface and adjusting the Mode By settings.", "Settings Updated!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private static void spotDecode(WSJT.Message message)
        {
            string call = DetermineCallFromMessage(message.message);
            if (call != null && call.Length > 0)
            {
                // Audio offset plus the last dial frequency, in MHz; e.g. 1500 Hz plus 14074000 Hz
                // gives 14.0755.
                double freq = ((double)message.deltaFrequency + (double)LastDialFrequency) / 1000000;
            }
        }
    }
}
