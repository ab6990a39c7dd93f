/*
 * Talks to one transceiver at a time and keeps its frequency and mode current. OpenPort sets up
 * the serial port or the API back end named by RigName and starts a timer at half the polling
 * rate. Each tick, PollRig alternates, through readWriteSwitch, between sendCommand writing a
 * query and ReadBuffer handing the reply to a rig-specific parser. FrequencyModeSwitch alternates
 * frequency and mode queries where a rig needs two. Parsers fill the static numFrequency,
 * strFrequency and strMode, and OnFrequencyData reports them through FrequencyData.
 * ChangeFrequency, ChangeMode and the transmit methods pause the timer, write encoded commands,
 * then restart it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace ZalleDor
    {
    //Interface to rig, giving frequency, mode, band change etc functions
    public class RigInterface
        {
        /// <summary>
        /// A single serial port shared by every instance and static method. OpenPort applies the
        /// settings fields below to it.
        /// </summary>
        public static SerialPort comPort = new SerialPort();//static used as only connected to one rig at a time

        #region Variables
        //Rig Interface Settings
        public static string comPortName = " ";
        /// <summary>
        /// Defaults apply until LoadRigInterfaceSettings replaces them. OpenPort parses parity and
        /// stopBits with Enum.Parse, which accepts names or numbers, so "2" becomes StopBits.Two.
        /// </summary>
        public static int baudRate = 4800;
        public static string parity = "None";
        public static string stopBits = "2";
        public static int dataBits = 8;
        /// <summary>
        /// "RTS", "DTR" or "Both" raises those lines right after opening; ClosePort lowers both.
        /// </summary>
        public static string powerOption = "RTS";

        //Public read-only variables
        public static double numFrequency = 0.00000;
        /// <summary>
        /// numFrequency formatted with "N5": five decimals plus the culture's group separator.
        /// 14.025 gives "14.02500" and 1296.1 gives "1,296.10000" in an English culture.
        /// </summary>
        public static string strFrequency = "";
        public static string strMode = "";

        //Additional settings
        public static bool PollingRig = false;
        /// <summary>
        /// Every rig-specific branch in this class matches this string exactly. "None" disables
        /// polling and commands. OpenPort does not open comPort for "Client API", "FENVIDEX API",
        /// "Flex API" or "Ten Tec Pegasus".
        /// </summary>
        public static string RigName = "None";
        /// <summary>
        /// Milliseconds for a full query-and-read cycle. The timer ticks at half this value because
        /// sending and reading each take one tick, so 2000 gives 1000 ms ticks.
        /// </summary>
        public static int pollingRate = 2000;
        /// <summary>
        /// Text read from comPort by ReadBuffer. Parsers read this field directly, and ClearBuffer
        /// empties it when it discards pending input.
        /// </summary>
        public static string buffer = "";//holds the rig's response
        /// <summary>
        /// The form depends on the rig. It can be plain text such as "FA;", spaced hex pairs whose
        /// third pair is the rig address used in outgoing frames, "host:port" for the FENVIDEX API,
        /// or "VS;" to make newer Yaesu-type rigs report the active VFO first.
        /// </summary>
        public static string readFrequencyCommand = "";//holds frequency command
        /// <summary>
        /// Left empty for rigs whose frequency reply also carries the mode.
        /// </summary>
        public static string readModeCommand = "";//holds mode command
        public static bool ReturnMode = true;//polls rig for modes
        public static bool ReturnFrequency = true;//polls rig for frequency
        public static bool ChangeRigWhenChangingBandFromSoftware = false;//change rig if user changes band from software menu (instead of being polled for it)
        public static bool ModeFromFrequency = false;//if user wants mode to determined from frequency
        public static bool ConvertCommandToHex = false;//rig commands need to be converted to hex for sending
        /// <summary>
        /// 0 means the next tick sends a query and 1 means it reads the reply. sendCommand sets 1
        /// and ReadBuffer sets 0.
        /// </summary>
        static byte readWriteSwitch = 0;//2 nibbles - polls rig and processes buffer alternatively
        /// <summary>
        /// 0 asks for frequency and 1 for mode on rigs with separate queries. It is toggled after
        /// each parsed reply and held at 0 for rigs that answer both at once.
        /// </summary>
        static byte FrequencyModeSwitch = 0;//for rig that require frequency polled separately from mode
        public static bool ShowUSBorLSB = false;//show USB and LSB (as opposed to SSB)
        /// <summary>
        /// When this is 1, ChangeFrequency addresses VFO B with "FB". Any other value, including
        /// the starting 10, selects "FA".
        /// </summary>
        static byte Kenwood2Function = 10;//holds state of VFO (active or idle) from Kenwood2 command
        /// <summary>
        /// In this class it only suppresses the lost-connection warning in ReadBuffer.
        /// </summary>
        public static bool TemporarilyDisableRigInterface = false;//user can temporarily override rig commands without changing settings
        /// <summary>
        /// Makes OnFrequencyData report a value only after two polls in a row agree.
        /// </summary>
        public static bool DoubleCheckData = false;//poll rig twice before reporting
        /// <summary>
        /// When true, LoopingDataPause returns at once.
        /// </summary>
        public static bool ImmediatelySendCommand = true;//sometimes rigs don't respond well when commands are sent immediately after receipt
        public static bool DontSendCWCommandIfAlreadyOnMode = false;//sometimes rigs don't respond to CW command if the rig is already set to CW
        /// <summary>
        /// Checked by ChangeFrequency before the mode command it sends ahead of the frequency for
        /// Flex API and for serial rigs other than "Elecraft".
        /// </summary>
        public static bool DontSendModeCommandForFrequencyChange = false;//some rigs don't allow frequency changes when transmitting
        public static bool AddOffsetToFreqChange = false;//user can add a frequency offset
        /// <summary>
        /// ChangeFrequency adds this only when the target is not a phone frequency. 600 Hz turns
        /// 14.025 into 14.0256 MHz.
        /// </summary>
        public static double OffsetAmount = 0;//amount of offset - converted from Hz to MH
        public static bool ModeByFrequencyReturnAllModes = false;//when determining mode using frequency, the software naturall attempts to place rig on common frequencies to the convention's rules
        /// <summary>
        /// Reverses the sign of the Up and Down steps in TuneVFOFromKeypress.
        /// </summary>
        public static bool InvertKeyboardUpDown = false;//for larger bands a user may wish to invert up and down keys
        public static bool EnableCtrlKeyTuning = true;//sometimes going down a band with keyboard you may go past lower limit and wish to block from going futher
        /// <summary>
        /// When true, ChangeFrequency refuses a band that another station on the network already
        /// reports.
        /// </summary>
        public static bool ProhibitBandOverlap = true;//prohibit changing bands if another client is working where you want go
        /// <summary>
        /// Counts empty reads in a row while a frequency is known, so ReadBuffer can detect a rig
        /// that has gone silent.
        /// </summary>
        static int EmptyBufferCount = 0;//check number of empty buffers in a row
        /// <summary>
        /// MHz added to every frequency a parser reads, so a rig reporting 28.125 with an offset of
        /// 116 shows 144.125.
        /// </summary>
        public static double TransverterOffset = 0;//used for transverter operation to subtract frequency for changes and to add frequency for polling
        /// <summary>
        /// SetRigToTransmit sets it and SetRigToReceive clears it, even for rig types that get no
        /// command.
        /// </summary>
        public static bool TransmittingNowToggle = false;//used to test whether transmitting or not - used for tune to frequency behavior
        #endregion

        #region Frequency Mode data polling / sending /response

        /// <summary>
        /// Per-instance values from the previous report, used by the double-check. Both start empty
        /// and are seeded by the first report.
        /// </summary>
        string LastModePolled = "";
        string LastFrequencyPolled = "";
        
        //events and delegates for communication of data back to form
        static System.Timers.Timer aTimer;

        /// <summary>
        /// Receives the frequency text and mode text each time OnFrequencyData reports.
        /// </summary>
        public delegate void FrequencyUpdate(string frequency, string mode);
        public event FrequencyUpdate FrequencyData;
        /// <summary>
        /// Nothing runs without a FrequencyData subscriber. The steps go in order: derive the mode
        /// from the frequency, fold USB or LSB into SSB, apply the double-check, raise the event,
        /// save the raw values, then run the network band check and the clear-on-tune-away check.
        /// </summary>
        public void OnFrequencyData()
            {
            if (FrequencyData != null)
                {
                if (ModeFromFrequency == true)
                    {
                    if (ModeByFrequencyReturnAllModes == false)
                        {
                        // DetermineMode's CW result is kept here, and anything else becomes "PH".
                        // That includes USB, LSB, and the empty string it returns on 160 m.
                        strMode = DetermineMode(numFrequency, strMode);
                        if (strMode != "CW") { strMode = "PH"; }
                        }
                    else
                        {
                        // With the sub-segment flag, DetermineMode may return the mode name stored
                        // in the privilege list for that frequency.
                        strMode = DetermineMode(numFrequency, strMode, true );
                        }
                    }

                if (ShowUSBorLSB != true)
                    {
                    if (strMode == "USB" || strMode == "LSB")
                        {
                        strMode = "SSB";
                        }
                    }

                //Double Check Data
                #region Double Check Data
                //in some cases we want to poll twice to BE POSITIVE that new data is correct and not part way through changing
                //this could be the case in a really sketchy RFI situation
                if (LastFrequencyPolled.Length == 0) LastFrequencyPolled = strFrequency;
                if (LastModePolled.Length == 0) LastModePolled = strMode;

                // Suppose the previous poll gave 14.02500 and this one gives 14.03000. With
                // DoubleCheckData on, the event reports 14.02500 now, and 14.03000 only if the
                // next poll agrees. A value that changes on every poll is reported one poll late.
                string lastFrequencyLocal = strFrequency;
                if (lastFrequencyLocal != LastFrequencyPolled)
                    {
                    //if we didn't get the same frequency and mode that we did last time then return the last data instead of the new data...
                    lastFrequencyLocal = LastFrequencyPolled;
                    }

                string lastModeLocal = strMode;
                if (lastModeLocal != LastModePolled)
                    {
                    lastModeLocal = LastModePolled;
                    }

                //don't tune to the new frequency until we are sure that frequency is stable && only send the command to tune it to software if different
                if (DoubleCheckData == true)
                    {
                    FrequencyData(lastFrequencyLocal, lastModeLocal);
                    }
                else
                    {
                    FrequencyData(strFrequency, strMode);
                    }
                #endregion

                // Saved after raising, so the next call compares against this poll's raw values,
                // not against what was reported.
                LastFrequencyPolled = strFrequency;
                LastModePolled = strMode;

                //check to see if FENVIDEX is requesting to have rig band and mode changed
                N3FJPTCP.CheckForBandModeFrequencyUpdates();

                ClearOnTuneAway();
                }
            }

        //Used to keep track of most recent commands to check for a lock-up in rig response
        public static DateTime timeLastCommandSent = DateTime.Now;

        /// <summary>
        /// Returns true once polling is set up. Serial rigs get port, speed, framing, a
        /// byte-for-byte encoding and 3 s timeouts, and "Flex API" and "FENVIDEX API" start their
        /// own clients instead. Any exception closes the port, shows a message and returns false. A
        /// failed FENVIDEX connection beeps and returns false.
        /// </summary>
        public bool OpenPort()
            {
            try
                {
                if (RigName != "Ten Tec Pegasus" && RigName != "FENVIDEX API" && RigName != "Client API" && RigName != "Flex API" && RigName != "None")
                    {
                    comPort.PortName = comPortName;
                    comPort.BaudRate = baudRate;
                    // Unrecognised parity or stop-bit text throws here and lands in the catch
                    // below.
                    comPort.Parity = (Parity)Enum.Parse(typeof(Parity), parity);
                    comPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBits);
                    comPort.DataBits = dataBits;
                    // ISO-8859-1 maps characters 0 to 255 to the same byte values. Commands built
                    // from hex pairs go out unchanged, and each reply byte reads back as one
                    // character.
                    comPort.Encoding = Encoding.GetEncoding("iso-8859-1");
                    comPort.ReadTimeout = 3000;
                    comPort.WriteTimeout = 3000;
                    comPort.Open();

                    if (powerOption == "RTS" || powerOption == "Both")
                        {
                        comPort.RtsEnable = true;
                        }

                    if (powerOption == "DTR" || powerOption == "Both")
                        {
                        comPort.DtrEnable = true;
                        }
                    }

                if (RigName == "Flex API")
                    {
                    Flex.Initialize();
                    }

                if (RigName == "FENVIDEX API")
                    {
                    // Host and port are split at the first colon, so "PC1:1100" gives host "PC1"
                    // and port 1100. No colon, a non-numeric port, or a clash with this program's
                    // own server port returns false before connecting.
                    int position = readFrequencyCommand.IndexOf(":");
                    if (position > -1)
                        {
                        N3FJPAPIClient.Host = readFrequencyCommand.Substring(0, position);
                        bool validIntegerPort = Int32.TryParse(readFrequencyCommand.Substring(position + 1), out N3FJPAPIClient.Port);
                        if (N3FJPAPIClient.Port == Variables.N3FJPTCPPort && Variables.N3FJPTCPEnabled == true)
                            {
                            MessageBox.Show("You are already using port " + N3FJPAPIClient.Port.ToString() + " as a server to listen for incoming connections, so the same port can't also be used as a client." + "\r\n\r\nTo use this port for rig interface, click Settings > Application Program Interface (API) and disable the server on the form that appears.", "Rig Interace Connection Error - Port Already in Use", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                            }
                        if (validIntegerPort != true) { MessageBox.Show("Please enter the host PC name, a colon and then a port number.", "Invalid Port", MessageBoxButtons.OK, MessageBoxIcon.Information); return false; }
                        }
                    else
                        {
                        MessageBox.Show("Please enter the host PC name, a colon and then a port number.", "Invalid Host / Port", MessageBoxButtons.OK, MessageBoxIcon.Information); return false;
                        }

                    if (N3FJPAPIClient.ConnectClient(N3FJPAPIClient.Host, N3FJPAPIClient.Port) == false)
                        {
                        SystemSounds.Beep.Play();
                        return false;
                        }
                    }

                // Both switches restart at 0, so the first exchange is a frequency query.
                readWriteSwitch = 0;
                FrequencyModeSwitch = 0;
                if (RigName != "Client API")
                    {
                    // Integer division: a pollingRate of 2000 gives 1000 ms ticks and 1500 gives
                    // 750. "Client API" gets no timer and only sets PollingRig.
                    aTimer = new System.Timers.Timer(pollingRate / 2);
                    GC.KeepAlive(aTimer);//make sure timer doesn't garbage collect
                    aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                    PollingRig = true;

                    //hack fix to leave data stream mode
                    if (RigName == "Yaesu - Older" && comPort.IsOpen == true)
                        {
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters("00 00 00 00 00"));
                        }

                    // This call sends the query, so the first timer tick reads the reply. An
                    // exception here reaches the catch before the timer is enabled.
                    PollRig();//poll once to see whether exception will appear first
                    aTimer.Enabled = true;
                    }
                else
                    {
                    PollingRig = true;
                    }

                return true;
                }
            catch (Exception ex)
                {
                ClosePort();
                MessageBox.Show(ex.Message + "\r\n\r\nMake sure that you have selected a valid port and you are not attempting to share the port with any other function such as sending CW.", "Error Opening Com Port for Rig Interface", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            return false;
            }

        //loop to poll the rig per the polling interval
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
            {
            // An exception while polling or parsing resets both switches, so the next tick starts
            // over with a frequency query.
            try
                {
                if (RigName != "Client API")
                    {
                    PollRig();
                    }
                }
            catch (Exception)
                {
                readWriteSwitch = 0;
                FrequencyModeSwitch = 0;
                }
            }

        /// <summary>
        /// Disconnects according to RigName, then clears the frequency, mode and both switches so a
        /// later OpenPort starts clean. The FENVIDEX branch runs only while its client exists.
        /// Every rig other than "Flex API" that misses that branch lowers DTR and RTS and closes
        /// comPort. Errors are shown in a message box.
        /// </summary>
        public void ClosePort()
            {
            try
                {
                if (RigName == "FENVIDEX API" && N3FJPAPIClient.APIClient != null)
                    {
                    PollingRig = false;
                    N3FJPAPIClient.CloseClient();
                    if (aTimer != null) aTimer.Enabled = false;
                    }
                else if (RigName != "Flex API")
                    {
                    comPort.DtrEnable = false;
                    comPort.RtsEnable = false;
                    PollingRig = false;
                    if (comPort.IsOpen == true) aTimer.Enabled = false;//don't check if aTimer is null because can be called accidentally when port is open but not through the form
                    comPort.Close();
                    }

                if (RigName == "Flex API")
                    {
                    PollingRig = false;
                    if (aTimer != null)
                        {
                        aTimer.Enabled = false;
                        }
                    }

                numFrequency = 0.0d;
                strFrequency = "";
                strMode = "";
                readWriteSwitch = 0;
                FrequencyModeSwitch = 0;
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, "Unable to Close Port", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        /// <summary>
        /// Runs one half of the poll cycle per tick. While keyboard CW is sending, a tick within
        /// 2000 ms of the last command does nothing and leaves both switches unchanged. With the
        /// last command 1.2 s ago the tick is skipped; at 2.5 s it proceeds.
        /// </summary>
        public void PollRig()
            {
            if (RigName != "None")
                {
                //prevents CW sending at the same time that frequency is being grabbed
                if (CW.keyboardSending == true)
                    {
                    TimeSpan ts = DateTime.Now.Subtract(timeLastCommandSent);
                    if (ts.TotalMilliseconds < 2000)
                        {
                        return;
                        }
                    }//end if just sent message

                //record the time of command 
                timeLastCommandSent = DateTime.Now;
                //alternate between sending the poll command and reading the response
                if (readWriteSwitch == 0)
                    {
                    sendCommand();
                    }
                else
                    {
                    ReadBuffer();
                    }

                timeLastCommandSent = DateTime.Now;
                }//end if not == none
            }

        /// <summary>
        /// Writes the query and sets readWriteSwitch to 1 so the next tick reads. "Ten Tec Pegasus"
        /// sends nothing and only flips the switch. The FENVIDEX API asks its server for band, mode
        /// and frequency, or closes and warns if the link dropped. "Flex API" polls and reports in
        /// one step without flipping the switch, so every tick polls it.
        /// </summary>
        public void sendCommand()
            {
            //TenTec Pegasus communicates frequency and mode changed by writing to a text file
            if (RigName == "Ten Tec Pegasus")
                {
                readWriteSwitch = 1;
                return;
                }

            //FENVIDEX API communicates with other FENVIDEX programs over the network
            #region FENVIDEX API
            if (RigName == "FENVIDEX API")
                {
                readWriteSwitch = 1;
                if (N3FJPAPIClient.APIClient.Connected == true)
                    {
                    N3FJPAPIClient.Send("<CMD><READBMF></CMD>", false);
                    }
                else
                    {
                    ClosePort();
                    SystemSounds.Beep.Play();
                    MessageBox.Show("Lost connection to an FENVIDEX Program with the server API enabled on " + N3FJPAPIClient.Host + ":" + N3FJPAPIClient.Port.ToString() + " for rig interface." + "\r\n\r\nPlease start the program that is actually interfaced directly with your rig (usually Amateur Contact Log).  From that program's menu options click Settings > Application Program Interface (API) and enable the server.  Then try connecting again from this program.", "Rig Interface API Server Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                return;
                }
            #endregion

            //Flex 6000 Series talks to Flex API
            if (RigName == "Flex API")
                {
                Flex.Poll();
                numFrequency = Flex.numFrequency;
                strFrequency = Flex.strFrequency;
                strMode = Flex.strMode;

                OnFrequencyData();
                return;//no need to process further, and exit
                }

            // The writes below need an open port and a frequency query of at least two characters.
            if (comPort.IsOpen == true && readFrequencyCommand.Length > 1)
                {
                //SEND COMMANDS THROUGH COM PORT
                switch (RigName)
                    {
                    // The query sent follows FrequencyModeSwitch, which ReadBuffer toggles after
                    // parsing, so frequency and mode are asked for on alternate cycles.
                    case "Kenwood":
                    case "FlexRadio":
                    case "Elecraft":
                        if (FrequencyModeSwitch == 0)//get frequency
                            {
                            comPort.Write(readFrequencyCommand);
                            }
                        else //get mode
                            {
                            comPort.Write(readModeCommand);
                            }
                        break;

                    // One reply carries both values. "Other" sends the stored query as text, or as
                    // bytes decoded from hex pairs when ConvertCommandToHex is set.
                    case "Kenwood2":
                    case "Other":
                        FrequencyModeSwitch = 0;//this one returns all info for freq and mode

                        if (ConvertCommandToHex == false)
                            {
                            comPort.Write(readFrequencyCommand);
                            }
                        else
                            {
                            comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(readFrequencyCommand));
                            }
                        break;

                    // These rigs store both queries as spaced hex pairs, which are converted to
                    // raw bytes before writing.
                    case "Icom":
                    case "Icom2":
                    case "Icom 735":
                    case "Ten Tec Omni VI":
                    case "Ten Tec Fnt Pnl":
                        if (FrequencyModeSwitch == 0)
                            {
                            string response = StringFunctions.HexValuesSplitAndCreateCharacters(readFrequencyCommand);
                            comPort.Write(response);
                            }
                        else
                            {
                            comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(readModeCommand));
                            }
                        break;

                    // These rigs answer frequency and mode together, so the switch is held at 0
                    // and only the frequency query is sent, converted from hex pairs.
                    case "Yaesu - Older":
                    case "Yaesu 100D":
                    case "Yaesu 757 GX II":
                    case "Yaesu 890":
                    case "Yaesu 900":
                    case "Yaesu 920":
                    case "Yaesu 920A":
                    case "Yaesu 990":
                    case "Yaesu 1000":
                    case "Yaesu 1000 D":
                        FrequencyModeSwitch = 0;

                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(readFrequencyCommand));
                        StringFunctions.ConvertFromHex(StringFunctions.HexValuesSplitAndCreateCharacters(readFrequencyCommand), true);
                        break;

                    // These go through the VFO helpers. With a "VS;" query, the frequency slot
                    // alternates between asking which VFO is active and reading that VFO's
                    // frequency.
                    case "Yaesu - Newer":
                    case "Yaesu - Newer 2":
                    case "Yaesu 891":
                    case "Yaesu 991"://same as yaesu older but returns hex for some reason
                        if (FrequencyModeSwitch == 0)
                            {
                            comPort.Write(YaesuSendCommandActiveVFOorFreq());
                            }
                        else
                            {
                            comPort.Write(YaesuAssignVFOModeCommand());
                            }
                        break;

                    // Both queries go out in the same tick, each ended with a carriage return.
                    // TenTecOrion then reads both answers from one buffer.
                    case "Ten Tec Orion":
                    case "Ten Tec Eagle":
                    case "Ten Tec Argonaut VI":
                        if (readFrequencyCommand.Length > 0)
                            {
                            comPort.Write(readFrequencyCommand + "\r"); 
                            }

                        if (readModeCommand.Length > 0)
                            {
                            comPort.Write(readModeCommand + "\r"); 
                            }
                        break;
                    // Alternates its two queries like the two-query rigs above, each ended with a
                    // carriage return.
                    case "Ten Tec Omni VII":
                        if (FrequencyModeSwitch == 0)
                            {
                            if (readFrequencyCommand.Length > 0)
                                {
                                comPort.Write(readFrequencyCommand + "\r");
                                }
                            }
                        else if (readModeCommand.Length > 0) comPort.Write(readModeCommand + "\r"); 
                        break;
                    }//end switch on rignames

                readWriteSwitch = 1;
                return;//don't need to continue through rest of sub procedure
                }

            // A port found closed while polling stops the timer and is reported both to the
            // network form and in a message box.
            if (comPort.IsOpen == false)
                {
                string warning = "" + comPortName + " for rig interface is closed. Click Settings > Rig Interface to correct and then press Esc.";
                //NETWORK EVENT
                N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>" + warning + "</VALUE></CMD>");
                ClosePort();
                if (aTimer != null) aTimer.Enabled = false;
                MessageBox.Show(warning, "Com Port for Rig Interface Has Closed.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } 
            }

        /// <summary>
        /// Parses the reply to the previous query, then sets readWriteSwitch to 0 so the next tick
        /// sends again. "Ten Tec Pegasus" returns before that reset, so its switch stays 1 and
        /// every later tick rereads its file. The FENVIDEX API only reports the current values.
        /// </summary>
        public void ReadBuffer()
            {
            if (RigName == "Ten Tec Pegasus")
                {
                TenTecPegasus();
                OnFrequencyData();
                return;//no need to process further, and exit
                }

            if (RigName == "FENVIDEX API")
                {
                readWriteSwitch = 0;
                OnFrequencyData();
                return;
                }

            //*** CODE FOR READING COM PORTS AND PROCESSING RESPONSE FROM RIGS ***
            if (comPort.IsOpen == true)
                {
                // ReadExisting returns whatever has arrived so far, which may be part of a reply
                // or more than one reply.
                buffer = comPort.ReadExisting();

                //Send important warning if we hardly get any response to commands
                //only reset to 0 if we have smth in buffer (old rigs will send back whole info garbled for some reason if we read when nothing is returned)
                if (buffer == "" && numFrequency > 0) EmptyBufferCount++;
                else EmptyBufferCount = 0;

                // The limit is 20 seconds' worth of ticks: with 1000 ms ticks, the warning comes
                // on the 21st empty read in a row. Reads happen every other tick, so that is about
                // 40 seconds of silence. Zeroing numFrequency stops the counting until a frequency
                // is parsed again.
                if ((double)EmptyBufferCount > (20000 / aTimer.Interval)
                    && TemporarilyDisableRigInterface == false 
                    && ReturnFrequency == true 
                    && RigName != "Client API")
                    {
                    EmptyBufferCount = 0;
                    strFrequency = "";
                    numFrequency = 0;
                    string message = "<BACKCOLOR>Orange</BACKCOLOR>";
                    N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Lost rig connection on " + comPortName + ". Please check rig, cables, RFI, drivers, Settings > Rig Interface and then press Esc.</VALUE>" + message + "</CMD>");
                    }

                #region PROCESS BUFFER TO GET MODE AND FREQ
                // An empty read is neither parsed nor reported, so the last values stay on
                // display.
                if (buffer.Length > 0)
                    {
                    switch (RigName)
                        {
                        case "Kenwood":
                        case "FlexRadio":
                        case "Elecraft":
                            if (FrequencyModeSwitch == 0)
                                {
                                KenwoodFrequency();
                                }
                            else
                                {
                                KenwoodMode();
                                }

                            // Toggled after parsing, so the next send asks for the other value. A
                            // reply that did not parse still flips it.
                            ToggleFrequencyModeSwitch();
                            break;

                        case "Kenwood2":
                            FrequencyModeSwitch = 0;//this function gets both frequency and mode
                            Kenwood2();
                            break;

                        case "Icom":
                        case "Icom2":
                        case "Icom 735":
                        case "Ten Tec Omni VI":
                            if (FrequencyModeSwitch == 0)
                                {
                                ICOMFrequency();
                                }
                            else
                                {
                                ICOMMode();
                                }

                            ToggleFrequencyModeSwitch();
                            break;

                        case "Yaesu - Older":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            YaesuOlder();
                            break;

                        case "Yaesu 100D":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu100D();
                            break;

                        case "Yaesu 757 GX II":
                            FrequencyModeSwitch = 0;//this one gets both frequency and mode in ONE command
                            Yaesu757GXII();
                            break;

                        case "Yaesu 890":
                        case "Yaesu 900":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu890();
                            break;

                        case "Yaesu 920":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu920();
                            break;
                        case "Yaesu 920A":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu920A();
                            break;

                        case "Yaesu 990":
                        case "Yaesu 1000 D":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu990();
                            break;

                        case "Yaesu 1000":
                            FrequencyModeSwitch = 0;//gets both mode and frequency in one response
                            Yaesu1000();
                            break;

                        // YaesuNewer and Yaesu991 toggle the switch themselves, except when the
                        // reply was only a VFO report.
                        case "Yaesu - Newer":
                            YaesuNewer();
                            break;

                        case "Yaesu - Newer 2":
                        case "Yaesu 891":
                        case "Yaesu 991":
                            Yaesu991();
                            break;

                        case "Ten Tec Orion":
                        case "Ten Tec Eagle":
                        case "Ten Tec Argonaut VI":
                            FrequencyModeSwitch = 0;//this one gets both frequency and mode in ONE command
                            TenTecOrion();
                            break;

                        case "Ten Tec Omni VII":
                            if (FrequencyModeSwitch == 0)
                                {
                                TenTecOmniVIIFrequency();
                                }
                            else
                                {
                                TenTecOmniVIIMode();
                                }

                            ToggleFrequencyModeSwitch();
                            break;

                        case "Ten Tec Fnt Pnl":
                            if (FrequencyModeSwitch == 0)
                                {
                                TenTecFrontPanelFrequency();
                                }
                            else
                                {
                                TenTecFrontPanelMode();
                                }

                            ToggleFrequencyModeSwitch();
                            break;
                        }//end switch for rig type

                    OnFrequencyData();
                    }//end if we got something in the buffer
                #endregion
                }//end if port is open

            readWriteSwitch = 0;
            }//end readbuffer sub procedure

        private void ToggleFrequencyModeSwitch()
            {
            if (FrequencyModeSwitch == 0)
                {
                FrequencyModeSwitch = 1;
                }
            else
                {
                FrequencyModeSwitch = 0;
                }
            }
        #endregion
        #region GetFreqModeProcMethods

        /// <summary>
        /// Reads a reply like "FA00014025000;". The digits between the prefix and the next ";" are
        /// Hz: 14025000 becomes 14.025 MHz and "14.02500". The prefix searched for follows the
        /// query (FA or FB), falling back to whichever appears. Without a ";" after the prefix
        /// nothing changes. If the digits do not parse, strFrequency keeps them raw and
        /// numFrequency becomes 0.
        /// </summary>
        private void KenwoodFrequency()
            {
            if (buffer.Length > 2)
                {
                int position = -1;
                if (readFrequencyCommand.Contains("FA") == true)
                    {
                    position = buffer.IndexOf("FA");
                    }
                if (readFrequencyCommand.Contains("FB") == true)
                    {
                    position = buffer.IndexOf("FB");
                    }

                if (position == -1)
                    {
                    position = buffer.IndexOf("FA");
                    if (position == -1) position = buffer.IndexOf("FB");
                    }

                if (position > -1)
                    {
                    int lastPosition = buffer.IndexOf(";", position);
                    const int FIXEDPOSITION = 2;
                    if (lastPosition > position + FIXEDPOSITION)//unit may not turn on extra decimal points
                        {
                        strFrequency = buffer.Substring(position + FIXEDPOSITION, (lastPosition - (position + FIXEDPOSITION)));
                        if (double.TryParse(strFrequency, out numFrequency) == true)
                            {
                            numFrequency = ((numFrequency / 1000000) + TransverterOffset);
                            strFrequency = numFrequency.ToString("N5");
                            }
                        }
                    }
                }
            }
        /// <summary>
        /// Takes the single character after "MD", so "MD3;" gives "3", and maps it with
        /// ModeMapKenwood.
        /// </summary>
        private void KenwoodMode()
            {
            if (buffer.Length > 2)
                {
                int position;
                // IndexOf returns -1 if "MD" is missing, and then the reply is ignored.
                position = buffer.IndexOf("MD");
                if (position < 0 || buffer.Length < position + 3) return;
                strMode = buffer.Substring(position + 2, 1);

                //common to kenwood and elecraft pass through to subroutine
                ModeMapKenwood(strMode);
                }
            }
        /// <summary>
        /// Characters with no mapping, such as "0" or "8", return without a change, so strMode
        /// keeps the raw character the caller stored. "6" is RTTY except when RigName is
        /// "Elecraft", where it is DATA.
        /// </summary>
        private void ModeMapKenwood(string i)
            {
            //mapping for both kenwood and elecraft since commands are similar
            if (i == "3" || i == "7") { strMode = "CW"; return; }
            if (i == "1") { strMode = "LSB"; return; }
            if (i == "2") { strMode = "USB"; return; }
            if (i == "4") { strMode = "FM"; return; }
            if (i == "5") { strMode = "AM"; return; }
            if (i == "6")
                {
                strMode = "RTTY";                
                if (RigName == "Elecraft")
                    {
                    strMode = "DATA";
                    }
                return;
                }
            if (i == "9") { strMode = "FSK"; return; }//yes I know this is not a mode supported by the software period.
            if (i == "A" || i == "B") { strMode = "PSK"; return; }

            //data modes for Kenwood TS590S
            if (i == "C") { strMode = "LSB"; return; }
            if (i == "D") { strMode = "USB"; return; }
            if (i == "E") { strMode = "FM"; return; }
            if (i == "F") { strMode = "AM"; return; }
            if (i == "G") { strMode = "LSB"; return; }
            if (i == "H") { strMode = "USB"; return; }
            if (i == "I") { strMode = "FM"; return; }
            if (i == "J") { strMode = "AM"; return; }
            if (i == "K") { strMode = "LSB"; return; }
            if (i == "L") { strMode = "USB"; return; }
            if (i == "M") { strMode = "FM"; return; }
            if (i == "N") { strMode = "AM"; return; }
            }
        /// <summary>
        /// The IF reply carries frequency, mode and VFO together. It holds 11 digits of Hz after
        /// "IF", the mode character at offset 29 from "IF", and the VFO digit right after that,
        /// which is kept in Kenwood2Function for ChangeFrequency. Replies of 30 characters or fewer
        /// are ignored.
        /// </summary>
        private void Kenwood2()
            {
            //IF000014237532     +00000400131020;FR1FT1319000701C1F;
            if (buffer.Length > 30)
                {
                int position = buffer.IndexOf("IF");
                if (position > -1)
                    {
                    strFrequency = buffer.Substring(position + 2, 11);
                    if (Double.TryParse(strFrequency, out numFrequency) == true)
                        {
                        numFrequency = ((numFrequency / 1000000) + TransverterOffset);
                        strFrequency = numFrequency.ToString("N5");
                        }

                    strMode = buffer.Substring(position + 29, 1);
                    ModeMapKenwood(strMode);
                    Byte.TryParse(buffer.Substring(position + 30, 1), out Kenwood2Function);
                    }//end if not -1
                }//end if not < 30            
            }

        /// <summary>
        /// IcomProcessBuffer returns the digits in reading order, such as "0014025000", which
        /// parses as 14025000 Hz and shows as 14.02500 MHz. Fewer than eight digits means no reply
        /// was found, and nothing changes.
        /// </summary>
        private void ICOMFrequency()
            {
            string strFreq = IcomProcessBuffer();

            if (strFreq.Length > 7)
                {
                if (Double.TryParse(strFreq, out numFrequency) == true)
                    {
                    numFrequency = ((numFrequency / 1000000) + TransverterOffset);
                    strFrequency = numFrequency.ToString("N5");
                    }//end if numeric
                }
            }

        /// <summary>
        /// Takes the last two characters of the reordered payload as a decimal number, so "03" is
        /// 3, which maps to CW.
        /// </summary>
        private void ICOMMode()
            {
            string strMd = IcomProcessBuffer();

            if (strMd.Length > 1)
                {
                int pos;
                strMd = strMd.Substring(strMd.Length - 2, 2);
                pos = 0;

                if (Int32.TryParse(strMd, out pos) == true)
                    {
                    ModeMapIcom(pos);
                    }//end if numeric
                }//end if proper length
            }

        /// <summary>
        /// Numbers not listed leave strMode unchanged.
        /// </summary>
        private void ModeMapIcom(int i)
            {
            if (i == 3) strMode = "CW";
            if (i == 0) strMode = "LSB";
            if (i == 1) strMode = "USB";
            if (i == 4) strMode = "RTTY";
            if (i == 2) strMode = "AM";
            if (i == 5) strMode = "FM";
            if (i == 12) strMode = "PSK";//not really supported but nice to have anyway
            if (i == 13) strMode = "PSK-R";//not really supported but nice to have anyway

            /*
	Cw 03
	LSB 00
	USB 01
	RTTY 04
	AM 02
	FM 05
	PSK 12
 PSK-R 13
             */
            }

        /// <summary>
        /// Finds the rig's answer in the buffer and returns its payload with the byte order
        /// reversed, or "" when any step fails. The buffer is turned into hex text. The first three
        /// pairs of the query, such as "FEFE64", locate the echo of the command just sent. After
        /// the echo's "FD", the next "FEFE" starts the reply. Its first "FD" must be the last two
        /// characters, and its payload starts 10 hex digits (five bytes) after the reply start.
        /// "Icom2" uses IcomProcessBuffer2.
        /// </summary>
        private string IcomProcessBuffer()
            {
            string retVal = "";
            string bufferInHex = "";
            string endReturnString = "";

            bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if(RigName == "Icom2")
                {
                return IcomProcessBuffer2(bufferInHex);
                }

            if (bufferInHex.Length > 10 && readFrequencyCommand.Length > 8)
                {
                string compareFrequencyAndMode;
                compareFrequencyAndMode = readFrequencyCommand.Substring(0, 2) + readFrequencyCommand.Substring(3, 2) + readFrequencyCommand.Substring(6, 2);
                int PositionOfStartOfSender = -1;
                int startOfFreqData = -1;
                int startOfDagteData = -1;
                int StartofEndData = -1;

                PositionOfStartOfSender = bufferInHex.IndexOf(compareFrequencyAndMode);

                if (PositionOfStartOfSender > -1)
                    {
                    startOfFreqData = bufferInHex.IndexOf("FD", PositionOfStartOfSender + 6);

                    if (startOfFreqData > 6)
                        {
                        startOfDagteData = bufferInHex.IndexOf("FEFE", startOfFreqData);
                        if (startOfDagteData > -1)
                            {
                            StartofEndData = bufferInHex.IndexOf("FD", startOfDagteData);
                            }

                        if (StartofEndData > startOfDagteData && startOfDagteData > -1 && StartofEndData > 5)
                            {
                            if (StartofEndData == (bufferInHex.Length - 2))
                                {
                                retVal = bufferInHex.Substring(startOfDagteData + 10, (StartofEndData) - (startOfDagteData + 10));

                                //flip the hex from left to right to get proper frequency
                                bufferInHex = "";
                                // Byte pairs are reversed, so payload "00502401" becomes
                                // "01245000".
                                for (int i = retVal.Length; i >= 2; i -= 2)
                                    {
                                    endReturnString += retVal.Substring(i - 2, 2);
                                    }
                                }//end if fd is where it should be
                            }//end if have elements we need
                        }
                    }//end if we got a response with the right startup address
                }//end if long enough

            return endReturnString;
            }

        /// <summary>
        /// If the echo of the query appears anywhere, the first 12 hex digits (six bytes, the
        /// length of the query) are dropped. The first "FEFE" left is then taken as the reply,
        /// followed by the same end check and byte reversal as IcomProcessBuffer.
        /// </summary>
        string IcomProcessBuffer2(string q)
            {
            string retVal = "";
            string endReturnString = "";
            string compareFrequencyAndMode;
            compareFrequencyAndMode = readFrequencyCommand.Substring(0, 2) + readFrequencyCommand.Substring(3, 2) + readFrequencyCommand.Substring(6, 2);
            int startOfDagteData = -1;
            int StartofEndData = -1;

            if (q.IndexOf(compareFrequencyAndMode) > -1)//remove part of string if it starts with a readback command
                {
                q = q.Substring(12);
                }

            startOfDagteData = q.IndexOf("FEFE");
            if (startOfDagteData > -1)
                {
                StartofEndData = q.IndexOf("FD", startOfDagteData);
                }

            if (StartofEndData > startOfDagteData && startOfDagteData > -1 && StartofEndData > 5)
                {
                if (StartofEndData == (q.Length - 2))
                    {
                    retVal = q.Substring(startOfDagteData + 10, (StartofEndData) - (startOfDagteData + 10));

                    //flip the hex from left to right to get proper frequency
                    for (int i = retVal.Length; i >= 2; i -= 2)
                        {
                        endReturnString += retVal.Substring(i - 2, 2);
                        }
                    }//end if fd is where it should be
                }//end if have elements we need
            
            return endReturnString;
            }

        private void Yaesu857()
            {
            //Always Yaesu857 and sends Yaesu older command
            YaesuOlder(true);
            }
        /// <summary>
        /// The reply is five bytes. As hex text, the first four are eight digits in 10 Hz units,
        /// which FormatDisplayYaesu turns into MHz text: "01425000" becomes "14.25000". The fifth
        /// byte is the mode, and codes whose case only breaks leave strMode unchanged.
        /// </summary>
        private void YaesuOlder(bool Y857=false)
            {
            //05759788 -- convert to hex and then 5 BYTES: 8 integers
            //08 -- FM

            if (buffer.Length > 4)
                {
                string strFreq;
                strFreq = buffer.Substring(0, 5);
                strFreq = StringFunctions.ConvertFromHex(strFreq, false);
                strFreq = FormatDisplayYaesu(strFreq);


                if (Y857 == true)
                    {
                    double outFrequency = 0;
                    Double.TryParse(strFreq, out outFrequency);
                    strFreq = (outFrequency / 100).ToString();
                    }

                strFrequency = strFreq;
                FormatStringFrequencyToNumeric();

                string strModeTemp = buffer.Substring(4, 1);
                strModeTemp = StringFunctions.ConvertFromHex(strModeTemp, false);

                switch (StringFunctions.DecodeHexTwoCharacterALREADYNumericDecimal(strModeTemp))
                    {
                    case 0: //lsb

                        strMode = "LSB"; break;

                    case 1: //usb

                        strMode = "USB"; break;

                    case 2: //cw-u

                        strMode = "CW"; break;

                    case 3: //cw-l

                        strMode = "CW"; break;

                    case 4: //am

                        strMode = "AM"; break;

                    case 8: //fm

                        strMode = "FM"; break;

                    case 82: //cw-u narrow

                        strMode = "CW"; break;

                    case 83: //cw-l narrow

                        strMode = "CW"; break;

                    case 84: //am narrow

                        strMode = "AM"; break;

                    case 88: //fm narrow

                        strMode = "FM"; break;

                    case 90: //dig

                        strMode = "DIG"; break;

                    case 10: //dig

                        strMode = "DIG"; break;

                    case 5: //dig-u

                        break;

                    case 6: //p-kt fm

                        break;

                    case 7: //dig-l

                        break;

                    case 9: //pkt-u

                        break;

                    case 11: //pkt-l

                        break;

                    case 85: //dig-u narrow

                        break;

                    case 86: //dig-l narrow

                        break;

                    case 87: //dig narrow

                        break;

                    case 89: //dig fm  narrow

                        break;

                    case 12: //dig fm  narrow

                        strMode = "PKT"; break;
                    }//end switch

                }//end if proper length
            }

        /// <summary>
        /// The frequency comes from hex digits 2 to 9 through YaesuCrazyCalc and the divisor shown.
        /// The mode is hex digit 11; digits outside 0 to 7 leave strMode unchanged.
        /// </summary>
        private void Yaesu100D()
            {
            if (buffer.Length > 1)
                {
                string bufferInHex = "";
                string strFreq = "";
                string strModeTemp = "";

                bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
                if (bufferInHex.Length > 11)//includes 5 characters + spaces around them
                    {
                    strFreq = bufferInHex.Substring(2, 8);
                    strModeTemp = bufferInHex.Substring(11, 1);

                    double frequency = YaesuCrazyCalc(strFreq) / 800000;
                    numFrequency = frequency + TransverterOffset;
                    strFrequency = numFrequency.ToString("N5");

                    //Yaesu official command mode conversion chart
                    switch (strModeTemp)
                        {
                        case "0": strMode = "LSB"; return;
                        case "1": strMode = "USB"; return;
                        case "2": strMode = "CW"; return;
                        case "3": strMode = "CW"; return;
                        case "4": strMode = "AM"; return;
                        case "5": strMode = "DIG"; return;
                        case "6": strMode = "FM"; return;
                        case "7": strMode = "FM"; return;
                        }
                    }
                }
            }

        /// <summary>
        /// Four byte pairs are read backwards from hex offset 16. Pairs "00", "50", "42", "01" at
        /// offsets 10 to 16 give "01425000", which divided by 100000 is 14.25 MHz. Hex digits 18
        /// and 19 are read as a decimal mode number.
        /// </summary>
        private void Yaesu757GXII()
            {
            if (buffer.Length > 1)
                {
                string bufferInHex = "";
                string strFrq = "";
                string strModeTemp = "";
                int decModeTemp = 0;

                bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
                for (int i = 16; i > 9; i -= 2)
                    {
                    strFrq += bufferInHex.Substring(i, 2);
                    }

                //frequency value
                if (double.TryParse(strFrq, out numFrequency) == true)
                    {
                    numFrequency = ((numFrequency / 100000) + TransverterOffset);
                    strFrequency = numFrequency.ToString("N5");
                    }//end if we got the frequency - don't need frequency command anylonger

                //mode                
                strModeTemp = bufferInHex.Substring(18, 2);
                decModeTemp = 0;
                Int32.TryParse(strModeTemp, out decModeTemp);

                //Yaesu official command mode conversion chart
                switch (decModeTemp)
                    {
                    case 0: strMode = "LSB"; return;
                    case 1: strMode = "USB"; return;
                    case 2: strMode = "CW"; return;
                    case 3: strMode = "CW"; return;
                    case 4: strMode = "AM"; return;
                    case 5: strMode = "FM"; return;
                    }
                }//end if proper length
            }

        /// <summary>
        /// Hex digits 4 to 9 form a binary count of 10 Hz steps. "15BE68" is 1425000, which divided
        /// by 100000 gives 14.25 MHz. The mode is hex digit 15, and digits outside 0 to 7 leave
        /// strMode unchanged.
        /// </summary>
        private void Yaesu890()
            {
            //93F40814, 97 == PKT-L, 9B == PKT-FM, 9D == PKT-U

            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 15)
                {
                string strFreq = "";
                string strModeTemp = "";

                strFreq = bufferInHex.Substring(4, 6);
                strModeTemp = bufferInHex.Substring(15, 1);

                double frequency = YaesuCrazyCalc(strFreq) / 100000;
                numFrequency = frequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");

                //Yaesu official command mode conversion chart
                switch (strModeTemp)
                    {
                    case "0": strMode = "LSB"; return;
                    case "1": strMode = "USB"; return;
                    case "2": strMode = "CW"; return;
                    case "3": strMode = "SSB"; return;
                    case "4": strMode = "AM"; return;
                    case "5": strMode = "AM"; return;
                    case "6": strMode = "FM"; return;
                    case "7": strMode = "FM"; return;
                    }
                }
            }

        /// <summary>
        /// Same layout as Yaesu890, but with eight hex digits from offset 2, read as Hz and divided
        /// by 1,000,000.
        /// </summary>
        private void Yaesu920()
            {
            //93F4020C FM default, why?
            //93F40814 also FM, while letting in other stations, even unmodded rx will see 920 in FM
            //93F40814, 97 == PKT-L, 9B == PKT-FM, 9D == PKT-U
            //930F010000 modded 920 on cw, which is NOT supported by CIV - radio bug

            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 15)
                {
                string strFreq = "";
                string strModeTemp = "";

                strFreq = bufferInHex.Substring(2, 8);
                strModeTemp = bufferInHex.Substring(15, 1);

                double frequency = (YaesuCrazyCalc(strFreq) / 1000000);
                numFrequency = ((double)frequency + TransverterOffset);
                strFrequency = numFrequency.ToString("N5");

                //Yaesu official command mode conversion chart
                switch (strModeTemp)
                    {
                    case "0": strMode = "LSB"; return;
                    case "1": strMode = "USB"; return;
                    case "2": strMode = "CW"; return;
                    case "3": strMode = "SSB"; return;
                    case "4": strMode = "AM"; return;
                    case "5": strMode = "AM"; return;
                    case "6": strMode = "FM"; return;
                    case "7": strMode = "FM"; return;
                    }
                }
            }

        /// <summary>
        /// Same frequency layout as Yaesu920, with its own single-character mode table that also
        /// accepts "@" and "A".
        /// </summary>
        private void Yaesu920A()
            {
            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 15)
                {
                string strFreq = "";
                string strModeTemp = "";

                strFreq = bufferInHex.Substring(2, 8);
                strModeTemp = bufferInHex.Substring(15, 1);

                double frequency = YaesuCrazyCalc(strFreq) / 1000000;
                numFrequency = frequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");

                switch (strModeTemp)
                    {
                    case "0": strMode = "LSB"; return;
                    case "1": strMode = "CW"; return;
                    case "2": strMode = "AM"; return;
                    case "3": strMode = "FM"; return;
                    case "64": strMode = "USB"; return;
                    case "65": strMode = "CW"; return;//CW-R but listed as CW
                    case "4": strMode = "DATA-LSB"; return;
                    case "5": strMode = "DATA-USB"; return;
                    case "6": strMode = "DATA-FM"; return;
                    case "@": strMode = "USB"; return;
                    case "A": strMode = "CW"; return;//CW-R but listed as CW
                    }//end switch
                }//end if proper length
            }

        /// <summary>
        /// Six hex digits from offset 2 in 10 Hz units, with the same mode table as Yaesu890.
        /// </summary>
        private void Yaesu990()
            {
            //93F40814, 97 == PKT-L, 9B == PKT-FM, 9D == PKT-U
            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 15)
                {
                string strFreq = "";
                string strModeTemp = "";

                strFreq = bufferInHex.Substring(2, 6);
                strModeTemp = bufferInHex.Substring(15, 1);

                double frequency = YaesuCrazyCalc(strFreq) / 100000;
                numFrequency = frequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");

                //Yaesu official command mode conversion chart
                switch (strModeTemp)
                    {
                    case "0": strMode = "LSB"; return;
                    case "1": strMode = "USB"; return;
                    case "2": strMode = "CW"; return;
                    case "3": strMode = "SSB"; return;
                    case "4": strMode = "AM"; return;
                    case "5": strMode = "AM"; return;
                    case "6": strMode = "FM"; return;
                    case "7": strMode = "FM"; return;
                    }//end switch
                }//end if proper length
            }

        /// <summary>
        /// Like Yaesu990, but the six frequency digits start at hex offset 3.
        /// </summary>
        private void Yaesu1000()
            {
            //93F40814, 97 == PKT-L, 9B == PKT-FM, 9D == PKT-U
            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 15)
                {
                string strFreq = "";
                string strModeTemp = "";

                strFreq = bufferInHex.Substring(3, 6);
                strModeTemp = bufferInHex.Substring(15, 1);

                double frequency = YaesuCrazyCalc(strFreq) / 100000;
                numFrequency = frequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");

                //Yaesu official command mode conversion chart
                switch (strModeTemp)
                    {
                    case "0": strMode = "LSB"; return;
                    case "1": strMode = "USB"; return;
                    case "2": strMode = "CW"; return;
                    case "3": strMode = "SSB"; return;
                    case "4": strMode = "AM"; return;
                    case "5": strMode = "AM"; return;
                    case "6": strMode = "FM"; return;
                    case "7": strMode = "FM"; return;
                    }//end switch
                }//end if proper length
            }

        /// <summary>
        /// A reply that is exactly "VS0;" or "VS1;" only records the active VFO and returns without
        /// toggling, so the next send repeats the same kind of query. Otherwise the frequency
        /// follows the current VFO's two-letter prefix: "FA14250000;" gives 14250000 Hz, or 14.25
        /// MHz. The mode is the character after the first three letters of the mode query, so
        /// "MD02;" is USB.
        /// </summary>
        private void YaesuNewer()
            {
            if(YaesuReadCommandActiveVFOorFreq(buffer) == true)
                return; //was a vfo command, not a frequency so ignore reading

            int position = buffer.IndexOf(YaesuAssignVFOFrequencyCommand().Substring(0, 2));
            if (position > -1 && buffer.Length > (position + 7))
                {
                strFrequency = buffer.Substring(position + 2, 8);
                if (Double.TryParse(strFrequency, out numFrequency) == true)
                    {
                    numFrequency = ((numFrequency / 1000000) + TransverterOffset);
                    strFrequency = numFrequency.ToString("N5");
                    }
                }

            position = buffer.IndexOf(YaesuAssignVFOModeCommand().Substring(0, 3));
            if (position > -1 && buffer.Length > (position + 2))
                {
                string foundModeString = buffer.Substring(position + 3, 1);
                if (foundModeString == "1") strMode = "LSB";
                if (foundModeString == "2") strMode = "USB";
                if (foundModeString == "3")  strMode = "CW";
                if (foundModeString == "4")  strMode = "FM";
                if (foundModeString == "5")  strMode = "AM";
                if (foundModeString == "6")  strMode = "RTTY";
                if (foundModeString == "7")  strMode = "CW";
                }

            ToggleFrequencyModeSwitch();
            }

        /// <summary>
        /// Eight of the nine frequency digits are read and divided by 100000. "FA014250000;" yields
        /// "01425000", or 14.25 MHz, which matches the nine-digit form ChangeFrequency writes for
        /// these rigs.
        /// </summary>
        private void Yaesu991()
            {            
            //Implementation should be identical to YaesuNewer with additional mode defines
            if (YaesuReadCommandActiveVFOorFreq(buffer) == true)
                return; //was a vfo command, not a frequency so ignore reading

            int position = buffer.IndexOf(YaesuAssignVFOFrequencyCommand().Substring(0, 2));
            if (position > -1 && buffer.Length > (position + 7))
                {
                strFrequency = buffer.Substring(position + 2, 8);
                if (Double.TryParse(strFrequency, out numFrequency) == true)
                    {
                    numFrequency = ((numFrequency / 100000) + TransverterOffset);
                    strFrequency = numFrequency.ToString("N5");
                    }
                }

            position = buffer.IndexOf(YaesuAssignVFOModeCommand().Substring(0, 3));
            if (position > -1 && buffer.Length > (position + 2))
                {
                string foundModeString = buffer.Substring(position + 3, 1);
                
                // page 83 of ftx1 command reference                    
                if (foundModeString == "1") strMode = "LSB";
                if (foundModeString == "2") strMode = "USB";
                if (foundModeString == "3") strMode = "CW";
                if (foundModeString == "4") strMode = "FM";
                if (foundModeString == "5") strMode = "AM";
                if (foundModeString == "6") strMode = "RTTY";
                if (foundModeString == "7") strMode = "CW";
                if (foundModeString == "8") strMode = "DIG";//fsk
                if (foundModeString == "9") strMode = "RTTY";//fsk-r
                if (foundModeString == "A") strMode = "DIG";//psk
                if (foundModeString == "B") strMode = "FM";//color fm "FM"?
                if (foundModeString == "C") strMode = "DIG";//psk-r
                if (foundModeString == "D") strMode = "AM";//color am "AM"?
                if (foundModeString == "E") strMode = "DIG";//psk data?                
                }

            ToggleFrequencyModeSwitch();
            }

        private void TenTecOrion()
            {
            int position = buffer.IndexOf("@AF");
            if (position > -1)
                {
                int positionOfLastChar = buffer.IndexOf("\r", position);
                if (positionOfLastChar > position)
                    {
                    strFrequency = buffer.Substring(position + 3, positionOfLastChar - (position + 3));
                    Double.TryParse(strFrequency, out numFrequency);
                    numFrequency = (numFrequency / 1000000) + TransverterOffset;
                    strFrequency = numFrequency.ToString("N5");
                    }
                }

            //mode
            position = buffer.IndexOf("@RMM");
            if (position > -1)
                {
                string tempMode = buffer.Substring(position + 4, 1);
                if (tempMode == "0") strMode = "USB";
                if (tempMode == "1") strMode = "LSB";
                if (tempMode == "2" || tempMode == "3") strMode = "CW";
                if (tempMode == "4") strMode = "AM";
                if (tempMode == "5") strMode = "FM";
                if (tempMode == "6") strMode = "RTTY";
                }
            }

        private void TenTecOmniVIIFrequency()
            {
            //Bug with the Omni VII, we don't get a proper response unless we send Front Panel commands

            if (buffer.Substring(0, 3).CompareTo("@AF") != 0)//Omni VII
                {
                TenTecFrontPanelFrequency();
                return;
                }

            string bufferToProcess = buffer;
            if (bufferToProcess.Length > 7)
                {
                int position = bufferToProcess.IndexOf("A");
                if (position > -1)
                    {
                    int lastPosition = bufferToProcess.IndexOf("\r", position);
                    if (lastPosition > position)
                        {
                        strFrequency = bufferToProcess.Substring(position + 2, lastPosition - 3);
                        Double.TryParse(strFrequency, out numFrequency);
                        numFrequency = (numFrequency / 1000000) + TransverterOffset;
                        strFrequency = numFrequency.ToString("N5");
                        }
                    }
                }
            }
        /// <summary>
        /// The character after the first "M" is the mode digit. Unlisted digits leave that raw
        /// character in strMode.
        /// </summary>
        private void TenTecOmniVIIMode()
            {
            //show New Mode
            if (buffer.Length > 1)
                {
                int position = buffer.IndexOf("M");//order of parsing is important!!!
                if (position > -1)
                    {
                    strMode = buffer.Substring(position + 1, 1);
                    switch (strMode)
                        {
                        case "0":
                            strMode = "AM";
                            break;
                        case "1":
                            strMode = "USB";
                            break;
                        case "2":
                            strMode = "LSB";
                            break;
                        case "3":
                            strMode = "CW";
                            break;
                        case "4":
                            strMode = "FM";
                            break;
                        case "5":
                            strMode = "CW";
                            break;
                        case "6":
                            strMode = "RTTY";
                            break;
                        }
                    }//end if we have an m
                }//end if proper length
            }

        /// <summary>
        /// Hex digits 2 to 9 are the frequency in Hz as a binary number, converted by
        /// YaesuCrazyCalc and divided by 1,000,000.
        /// </summary>
        private void TenTecFrontPanelFrequency()
            {
            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 9)
                {
                bufferInHex = bufferInHex.Substring(2, 8);
                numFrequency = YaesuCrazyCalc(bufferInHex) / 1000000;
                numFrequency = numFrequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");
                }
            }
        /// <summary>
        /// The mode is hex digit 3; digits outside 0 to 4 leave strMode unchanged.
        /// </summary>
        private void TenTecFrontPanelMode()
            {
            //mode
            string bufferInHex = StringFunctions.ConvertFromHex(buffer, false);
            if (bufferInHex.Length > 2)
                {
                bufferInHex = bufferInHex.Substring(3, 1);
                switch (bufferInHex)
                    {
                    case "0":
                        strMode = "AM";
                        break;

                    case "1":
                        strMode = "USB";
                        break;

                    case "2":
                        strMode = "LSB";
                        break;

                    case "3":
                        strMode = "CW";
                        break;

                    case "4":
                        strMode = "FM";
                        break;
                    }
                }//end if proper length
            }

        /// <summary>
        /// Reads frequency and mode from the first two lines of a fixed file. The frequency goes
        /// through FormatStringFrequencyToNumeric, so TransverterOffset applies.
        /// </summary>
        private void TenTecPegasus()
            {
            List<string> myList = FileFunctions.ReadAsciiFile("c:\\Pegasus\\PEGASUS.OUT", false);
            strFrequency = myList[0];
            FormatStringFrequencyToNumeric();
            strMode = myList[1];
            }

        #endregion
        #region SupportingMethods
        /// <summary>
        /// Turns eight digits in 10 Hz units into MHz text. Up to two leading zeros are dropped and
        /// the culture's decimal separator goes after the third digit: "01425000" gives "14.25000"
        /// and "14425000" gives "144.25000". Requires at least eight characters.
        /// </summary>
        private string FormatDisplayYaesu(string strDisplay)
            {
            //******* FORMATS A DISPLAY FROM HEX CODE RESPONSE.  REMOVES 0's AND ADDS A DECIMAL POINT ************

            string strDis;
            int i;

            strDis = "";

            for (i = 1; i < 9; i++)
                {
                switch (i)
                    {
                    case 1:                       
                        if (strDisplay.Substring(0, 1) != "0") strDis = strDis + strDisplay.Substring(0, 1);
                        break;

                    case 2:                        
                        if (strDisplay.Substring(0, 2) != "00") strDis = strDis + strDisplay.Substring(1, 1);
                        break;

                    case 3:                        
                        if (strDisplay.Substring(0, 3) != "000") strDis = strDis + strDisplay.Substring(2, 1);
                        if (StringFunctions.CheckIfCommaForDecimalFormat() == false) strDis = strDis + ".";
                        else strDis = strDis + ",";
                        break;

                    case 4:                        
                        strDis = strDis + strDisplay.Substring(3, 1);
                        break;

                    case 5:                        
                        strDis = strDis + strDisplay.Substring(4, 1);
                        break;

                    case 6:                        
                        strDis = strDis + strDisplay.Substring(5, 1);
                        break;

                    case 7:                        
                        strDis = strDis + strDisplay.Substring(6, 1);
                        break;

                    case 8:                        
                        strDis = strDis + strDisplay.Substring(7, 1);
                        break;
                    }
                }

            return strDis;
            }

        /// <summary>
        /// Reads qFrequency as a hexadecimal number, weighting each digit by a power of 16, so
        /// "15BE68" gives 1425000.
        /// </summary>
        static double YaesuCrazyCalc(string qFrequency)
            {
            //Fixed Yaesu Calculation that doesn't use floating point numbers to improve accuracy
            double retVal = 0;
            double newNumber = 0;
            for (int i = 0; i < qFrequency.Length; i++)
                {
                newNumber = (StringFunctions.DecodeHexSingleCharacterToNumeric(qFrequency.Substring(i, 1))) * (Math.Pow(16, qFrequency.Length - (i + 1)));
                retVal += newNumber;
                }
            return retVal;
            }

        /// <summary>
        /// Text that does not parse is left as it is, and numFrequency becomes 0.
        /// </summary>
        private static void FormatStringFrequencyToNumeric()
            {
            if (double.TryParse(strFrequency, out numFrequency) == true)
                {
                numFrequency = numFrequency + TransverterOffset;
                strFrequency = numFrequency.ToString("N5");
                }//end if we got the frequency                
            }
        #endregion

        #region Methods to Change Frequency and Mode
        /// <summary>
        /// Steps, in order. A band already worked by another station on the network stops the
        /// change with a message. OffsetAmount is added for non-phone targets. The cached frequency
        /// is updated while polling, so TuneVFOFromKeypress steps from the new value. The network
        /// is told. Then the rig-specific branch writes. Serial rigs stop the timer, change mode
        /// before the frequency ("Elecraft" after), clear input, reset both switches and restart
        /// the timer. After an exception the timer restarts only if the port is open.
        /// </summary>
        public static void ChangeFrequency(double qfrequencyChange, bool ChangeModeOption = true, bool CalledFromAPI = false)
            {
            try
                {
                if (ProhibitBandOverlap == true)
                    {
                    if (BandOverlapCheckNetwork(BandSectionStateLookup.BandFromFrequency(qfrequencyChange.ToString())) == true)
                        {
                        DisplayBandOverlapMessage(qfrequencyChange.ToString());
                        return;
                        }
                    }

                if (AddOffsetToFreqChange == true)
                    {
                    string workingMode = "";
                    // The target's default mode decides whether to add the offset. With an empty
                    // privilege list, 14.025 falls in a CW range, so 600 Hz gives 14.0256 MHz,
                    // while 14.250 gets no offset.
                    workingMode = PH_CWorDig(DetermineMode(qfrequencyChange, workingMode));
                    if (workingMode != "PH")  //this should be the mode that the software has been requested to go will go to, the actual mode may not be CW yet but close enough for determining if we are going to CW
                        {
                        qfrequencyChange += (OffsetAmount / 1000000);
                        }
                    }

                if (PollingRig == true)
                    {
                    numFrequency = qfrequencyChange;
                    strFrequency = numFrequency.ToString("N5");
                    }
               
                //no need to change software band because frequency change is followed by software change anyway, and for
                //FENVIDEX API won't be able to change the band while rig is transmitting during keyboarding.  So it works out better this way.
                if (CalledFromAPI == false)
                    {
                    N3FJPTCP.Send("<CMD><CHANGEFREQ><VALUE>" + qfrequencyChange.ToString() + "</VALUE></CMD>");
                    }
                else
                    {
                    N3FJPTCP.Send("<CMD><CHANGEFREQRESPONSE><VALUE>" + qfrequencyChange.ToString() + "</VALUE></CMD>");
                    }

                // These rig names stop after the cache update and the network notice.
                if (RigName == "Client API" || RigName == "None")
                    {
                    return;
                    }
                //TenTec Pegasus communicates frequency and mode changed by writing to a text file
                if (RigName == "Ten Tec Pegasus")
                    {
                    GeneralDelay(205);
                    FileFunctions.WriteAsciiFile((qfrequencyChange.ToString().Trim()) + "\r\n" + DetermineMode(qfrequencyChange, "").Trim() + "\r\n", "c:\\Pegasus\\PEGASUS.IN", true);
                    return;
                    }

                //FENVIDEX API communicates with other FENVIDEX programs over the network
                #region FENVIDEX API
                if (RigName == "FENVIDEX API")
                    {
                    RFIAPIN3FJPChangeFrequency(qfrequencyChange);
                    return;
                    }
                #endregion

                //Flex 6000 Series talks to Flex API
                if (RigName == "Flex API")
                    {
                    Flex.ChangeFrequency(qfrequencyChange);

                    //assuming there is a 6800, don't need to change mode especially since that seems to cause issues
                    //send mode command at this point
                    if (ChangeModeOption == true && DontSendModeCommandForFrequencyChange == false)
                        {
                        ChangeMode(qfrequencyChange, "");
                        }
                    
                    return;
                    }

                if (comPort.IsOpen == true)
                    {
                    //turn off looping data
                    if (aTimer != null) aTimer.Enabled = false;
                    ClearBuffer();

                    // The mode goes first for every serial rig except "Elecraft", which gets it
                    // after the frequency.
                    if (RigName != "Elecraft")
                        {
                        //change mode and then change frequency
                        if (ChangeModeOption == true && DontSendModeCommandForFrequencyChange == false)
                            {
                            ChangeMode(qfrequencyChange, "");
                            ClearBuffer();
                            LoopingDataPause();
                            //make sure Kenwood TS-2000 or equivilant catches escape command
                            System.Windows.Forms.Application.DoEvents();
                            }
                        }

                    string hexMe = "";
                    int si;
                    int counter;
                    switch (RigName)
                        {
                        #region switch frequency
                        case "Kenwood":
                        case "Kenwood2":
                        case "FlexRadio":
                        case "Elecraft":
                            {
                            GeneralDelay(205);
                            // Hz padded to 11 digits behind the query's two-letter prefix. 14.0255
                            // MHz gives 14025500, then "00014025500", and with "FA;" the command
                            // "FA00014025500;".
                            double multiplyFreq = Math.Round(qfrequencyChange * 1000000, 0);
                            hexMe = multiplyFreq.ToString("###########");
                            int lengthFreq = hexMe.Length;
                            while (lengthFreq < 11)
                                {
                                hexMe = "0" + hexMe;
                                lengthFreq = lengthFreq + 1;
                                }

                            if (RigName == "Kenwood" || RigName == "FlexRadio")
                                {
                                hexMe = (readFrequencyCommand.Substring(0, 2) + hexMe + ";");
                                }

                            if (RigName == "Kenwood2")
                                {
                                // Addresses the VFO last reported in the IF reply.
                                if (Kenwood2Function == 1) hexMe = ("FB" + hexMe + ";");
                                else hexMe = ("FA" + hexMe + ";");
                                }

                            // Adds about 1.2 s of waiting before the write.
                            if (RigName == "Elecraft")
                                {
                                GeneralDelay(205);
                                Application.DoEvents();
                                GeneralDelay(1000);
                                hexMe = (readFrequencyCommand.Substring(0, 2) + hexMe + ";");
                                }

                            comPort.Write(hexMe);

                            if (RigName == "Elecraft")
                                {
                                LoopingDataPause();
                                ChangeMode(qfrequencyChange, "");
                                }

                            break;
                            }

                        case "Icom":
                        case "Icom2":
                        case "Ten Tec Omni VI":
                            {
                            GeneralDelay(140);
                            if (RigName == "Ten Tec Omni VI") GeneralDelay(220);
                            // Hz as 10 digits sent as byte pairs in reverse order. 14.025 MHz
                            // gives "0014025000", reversed to "0050021400". It is framed by
                            // "FEFE", the address from the query and "E005", ended by "FD", and
                            // converted to bytes.
                            double multiplyFreq = Math.Round(qfrequencyChange * 1000000, 0);
                            hexMe = multiplyFreq.ToString("##########");

                            int lengthFreq = hexMe.Length;
                            string strBuild = "";
                            while (lengthFreq < 10)
                                {
                                hexMe = "0" + hexMe;
                                lengthFreq = lengthFreq + 1;
                                }

                            //flip numbers over: Icom, Ten Tec                                
                            strBuild = "";
                            for (si = 0; si < (hexMe.Length) - 1; si = si + 2)
                                {
                                strBuild = hexMe.Substring(si, 2) + strBuild;
                                }

                            hexMe = strBuild;
                            hexMe = ("FEFE" + (readFrequencyCommand.Substring(6, 2)) + "E005" + strBuild + "FD");

                            hexMe = StringFunctions.ConvertTwoCharacterPairsToHex(hexMe);
                            comPort.Write(hexMe);
                            break;
                            }

                        case "Icom 735":
                            {
                            GeneralDelay(140);
                            if (RigName == "Ten Tec Omni VI") GeneralDelay(220);

                            double multiplyFreq = Math.Round(qfrequencyChange * 1000000, 0);
                            // Same framing with eight digits: 14.025 MHz gives "14025000",
                            // reversed to "00500214", with "E000" after the address.
                            hexMe = multiplyFreq.ToString("########");

                            int lengthFreq = hexMe.Length;
                            string strBuild = "";
                            while (lengthFreq < 8)
                                {
                                hexMe = "0" + hexMe;
                                lengthFreq = lengthFreq + 1;
                                }

                            //flip numbers over: Icom, Ten Tec                                
                            strBuild = "";
                            for (si = 0; si < (hexMe.Length) - 1; si = si + 2)
                                {
                                strBuild = hexMe.Substring(si, 2) + strBuild;
                                }

                            hexMe = strBuild;
                            hexMe = ("FEFE" + (readFrequencyCommand.Substring(6, 2)) + "E000" + strBuild + "FD");//"00 05" changed to to "E0 00" 

                            hexMe = StringFunctions.ConvertTwoCharacterPairsToHex(hexMe);
                            comPort.Write(hexMe);
                            break;
                            }

                        case "Ten Tec Fnt Pnl":
                        case "Ten Tec Omni VII":
                            {
                            int firstDigit;
                            string strMessage;
                            strMessage = "";
                            counter = 1;
                            GeneralDelay(205);
                            // Hz is turned into hex digits by repeated division by 16, then padded
                            // to eight: 14250000 gives "D97010", then "00D97010". The loop ends
                            // after the digit whose quotient is 0. The result is framed by "2A41"
                            // and "0D" and converted to bytes.
                            qfrequencyChange = Math.Round(qfrequencyChange * 1000000, 0);

                            while (true)
                                {
                                firstDigit = (int)Math.Floor(qfrequencyChange / 16);
                                int whichLetter = (int)(Math.Floor(Math.Round(qfrequencyChange - (Math.Floor(qfrequencyChange / 16) * 16), 0)));
                                string letterHex = "";
                                switch (whichLetter)
                                    {
                                    case 10:
                                        letterHex = "A";
                                        break;

                                    case 11:
                                        letterHex = "B";
                                        break;

                                    case 12:
                                        letterHex = "C";
                                        break;

                                    case 13:
                                        letterHex = "D";
                                        break;

                                    case 14:
                                        letterHex = "E";
                                        break;

                                    case 15:
                                        letterHex = "F";
                                        break;

                                    default:
                                        break;
                                    }

                                if (whichLetter < 10)
                                    {
                                    strMessage = whichLetter.ToString().Trim() + strMessage;
                                    }
                                else
                                    {
                                    strMessage = letterHex.Trim() + strMessage;
                                    }

                                qfrequencyChange = Math.Floor(qfrequencyChange / 16);
                                if (firstDigit <= 0) break;
                                }

                            hexMe = strMessage;
                            int padLimit = 9 - hexMe.Length;
                            for (counter = 1; counter < padLimit; counter++)
                                {
                                hexMe = "0" + hexMe;
                                }

                            //send this command
                            //the normal 2A 46 48 etc 0D command does not work for freq change!!!                            
                            hexMe = "2A41" + hexMe + "0D";
                            hexMe = StringFunctions.ConvertTwoCharacterPairsToHex(hexMe);
                            comPort.Write(hexMe);
                            break;
                            }

                        case "Ten Tec Orion":
                        case "Ten Tec Eagle":
                        case "Ten Tec Argonaut VI":
                            GeneralDelay(205);
                            // Hz as plain text, so 14.25 MHz sends "*AF14250000" and a carriage
                            // return.
                            comPort.Write("*AF" + Math.Round(qfrequencyChange * 1000000, 0).ToString().Trim() + "\r");
                            break;

                        case "Yaesu - Older":
                            {
                            //5 BYTES = 10 characters + "01" after                                                    
                            GeneralDelay(205);

                            // Eight digits in 10 Hz units followed by "01": 14.25 MHz gives
                            // "01425000" plus "01", sent as five bytes.
                            Int64 tempInt = Convert.ToInt64(Math.Round(qfrequencyChange * 100000, 0));
                            hexMe = tempInt.ToString("D8").Trim();
                            hexMe += "01";
                            hexMe = StringFunctions.ConvertTwoCharacterPairsToHex(hexMe);
                            comPort.Write(hexMe);
                            break;
                            }

                        case "Yaesu 890":
                        case "Yaesu 900":
                        case "Yaesu 920":
                        case "Yaesu 920A":
                        case "Yaesu 990":
                        case "Yaesu 1000 D":
                        case "Yaesu 1000":
                        case "Yaesu 757 GX II":
                        case "Yaesu 100D":
                            {
                            string strBuild7;
                            if(RigName == "Yaesu 1000")
                                {
                                GeneralDelay(10);
                                }
                            else
                                {
                                GeneralDelay(205);
                                }
                            
                            // The same eight digits, with the byte pairs reversed and "0A" added:
                            // "01425000" becomes "00504201" plus "0A". "Yaesu 1000" waits 10 ms
                            // instead of 205 ms.
                            Int64 tempInt = Convert.ToInt64(Math.Round(qfrequencyChange * 100000, 0));
                            hexMe = tempInt.ToString("D8").Trim();
                            strBuild7 = "";
                            counter = 0;
                            while (true)
                                {
                                strBuild7 = hexMe.Substring(counter, 2) + strBuild7;
                                counter += 2;
                                if (counter >= hexMe.Length) break;
                                }

                            hexMe = strBuild7 + "0A";
                            hexMe = StringFunctions.ConvertTwoCharacterPairsToHex(hexMe);
                            comPort.Write(hexMe);
                            break;
                            }
                        case "Yaesu - Newer":
                            {
                            GeneralDelay(205);
                            // Hz as at least eight digits after the current VFO's prefix, so 14.25
                            // MHz gives "FA14250000;". At 100 MHz and up the number has nine
                            // digits.
                            Int64 tempInt = Convert.ToInt64(Math.Round(qfrequencyChange * 1000000, 0));
                            hexMe = tempInt.ToString("D8").Trim();
                            hexMe = YaesuAssignVFOFrequencyCommand().Substring(0, 2) + hexMe + ";";
                            comPort.Write(hexMe);
                            break;
                            }
                        case "Yaesu - Newer 2":
                        case "Yaesu 891":
                        case "Yaesu 991":
                            {
                            GeneralDelay(205);
                            Int64 tempInt = Convert.ToInt64(Math.Round(qfrequencyChange * 1000000, 0));
                            // Nine digits, as in "FA014250000;", which is the form Yaesu991
                            // parses.
                            hexMe = tempInt.ToString("D9").Trim();
                            hexMe = YaesuAssignVFOFrequencyCommand().Substring(0, 2) + hexMe + ";";
                            comPort.Write(hexMe);
                            break;
                            }
                        }
                    #endregion

                    // Discards any reply to the command and waits for quiet. Both switches are
                    // reset so polling resumes with a fresh frequency query.
                    ClearBuffer();
                    LoopingDataPause();
                    //reset switches so proper data comes back
                    FrequencyModeSwitch = 0;
                    readWriteSwitch = 0;

                    if (aTimer != null) aTimer.Enabled = true;
                    }//end if port open
                }
            catch
                {
                if (aTimer != null && comPort.IsOpen == true) aTimer.Enabled = true;
                }
            }

        /// <summary>
        /// An empty ModeToChangeTo is filled in by DetermineMode from qfrequencyChange. "Ten Tec
        /// Pegasus", "FENVIDEX API", "Client API" and "Flex API" hand the mode on and return. For
        /// serial rigs, qfrequencyChange of exactly 1 makes this call stop and later restart the
        /// poll timer itself. ChangeFrequency passes the real frequency and handles the timer on
        /// its own side.
        /// </summary>
        public static void ChangeMode(double qfrequencyChange, string ModeToChangeTo)
            {
            try
                {
                if (RigName != "None" && ModeToChangeTo == "")
                    {
                    ModeToChangeTo = DetermineMode(qfrequencyChange, ModeToChangeTo);
                    }

                if (RigName == "Ten Tec Pegasus")
                    {
                    GeneralDelay(205);
                    FileFunctions.WriteAsciiFile(strFrequency + "\r\n" + ModeToChangeTo + "\r\n", "c:\\Pegasus\\PEGASUS.IN", true);
                    return;
                    }

                //FENVIDEX API communicates with other FENVIDEX programs over the network
                #region FENVIDEX API
                if (RigName == "FENVIDEX API")
                    {
                    RFIAPIN3FJPChangeMode(ModeToChangeTo);
                    return;
                    }
                #endregion

                if (RigName == "Client API")
                    {
                    N3FJPTCP.Send("<CMD><CHANGEMODE><VALUE>" + ModeToChangeTo + "</VALUE></CMD>");
                    return;
                    }

                if (RigName == "Flex API")
                    {
                    if (ModeToChangeTo.Length > 0)
                        {
                        Flex.ChangeMode(ModeToChangeTo);
                        }
                    return;
                    }

                string hexMe;
                hexMe = "";
                if (comPort.IsOpen == true)
                    {
                    //turn off looping data and pause a little                   
                    if (qfrequencyChange == 1)//don't pause if we are already in the middle of a change frequency, such as Elecraft needs
                        {
                        aTimer.Enabled = false;
                        GeneralDelay(205);
                        ClearBuffer();
                        LoopingDataPause();
                        }

                    if (RigName != "None" && ModeToChangeTo != "")
                        {
                        //If rig is already on CW and DontSendCWCommandIfAlreadyOnMode is true 
                        if (ModeToChangeTo == "CW" &&
                            Variables.currentMode == "CW" &&
                            strMode == "CW" &&
                            DontSendCWCommandIfAlreadyOnMode == true)
                            {
                            strMode = "CW";//fake out, assuming that we are listening in another mode and need to fake out display
                            System.Windows.Forms.Application.DoEvents();
                            if (qfrequencyChange == 1) aTimer.Enabled = true;
                            return;
                            }

                        System.Windows.Forms.Application.DoEvents();
                        LoopingDataPause();
                        GeneralDelay(99);
                        switch (RigName)
                            {
                            #region switch Mode to Change to
                            case "Kenwood":
                            case "FlexRadio":
                            case "Kenwood2":
                            case "Elecraft":
                                // "CW" sends "MD3;", matching the "3" that ModeMapKenwood reads
                                // back.
                                if (ModeToChangeTo == "CW") hexMe = "MD3;";
                                if (ModeToChangeTo == "LSB") hexMe = "MD1;";
                                if (ModeToChangeTo == "USB") hexMe = "MD2;";
                                if (ModeToChangeTo == "AM") hexMe = "MD5;";
                                if (ModeToChangeTo == "RTTY") hexMe = "MD6;";
                                if (ModeToChangeTo == "FM") hexMe = "MD4;";
                                if (ModeToChangeTo == "FSK") hexMe = "MD6;";
                                comPort.Write(hexMe);
                                break;

                            case "Icom":
                            case "Icom2":
                            case "Ten Tec Omni VI":
                            case "Icom 735":
                                // The rig address is characters 6 and 7 of the spaced query, such
                                // as "64" from "FE FE 64 E0 03 FD".
                                hexMe = "FEFE" + (readFrequencyCommand.Substring(6, 2));
                                if (ModeToChangeTo == "CW") hexMe += "E00603FD";
                                if (ModeToChangeTo == "LSB") hexMe += "E00600FD";
                                if (ModeToChangeTo == "USB") hexMe += "E00601FD";
                                if (ModeToChangeTo == "AM") hexMe += "E00602FD";
                                if (ModeToChangeTo == "RTTY") hexMe += "E00604FD";
                                if (ModeToChangeTo == "FM") hexMe += "E00605FD";
                                if (ModeToChangeTo == "CW-R") hexMe += "E00607FD";
                                if (ModeToChangeTo == "RTTY-R") hexMe += "E00608FD";
                                comPort.Write(StringFunctions.ConvertTwoCharacterPairsToHex(hexMe));
                                break;

                            case "Ten Tec Orion":
                            case "Ten Tec Eagle":
                            case "Ten Tec Argonaut VI":
                                if (ModeToChangeTo == "CW") hexMe = "3";
                                if (ModeToChangeTo == "LSB") hexMe = "1";
                                if (ModeToChangeTo == "USB") hexMe = "0";
                                if (ModeToChangeTo == "AM") hexMe = "4";
                                if (ModeToChangeTo == "RTTY") hexMe = "6";
                                if (ModeToChangeTo == "FM") hexMe = "5";
                                if (ModeToChangeTo == "CW-R") hexMe = "2";
                                comPort.Write("*RMM" + (hexMe) + "\r");
                                break;

                            case "Ten Tec Fnt Pnl":
                            case "Ten Tec Omni VII":
                                if (ModeToChangeTo == "CW") hexMe = "3";
                                if (ModeToChangeTo == "LSB") hexMe = "2";
                                if (ModeToChangeTo == "USB") hexMe = "1";
                                if (ModeToChangeTo == "AM") hexMe = "0";
                                if (ModeToChangeTo == "RTTY") hexMe = "6";
                                if (ModeToChangeTo == "FM") hexMe = "4";
                                // The mode digit is written twice after "*M".
                                comPort.Write("*M" + hexMe + hexMe + "\r");
                                break;

                            case "Yaesu - Older":
                                if (ModeToChangeTo == "CW") hexMe = "0200000007";
                                if (ModeToChangeTo == "LSB") hexMe = "0000000007";
                                if (ModeToChangeTo == "USB") hexMe = "0100000007";
                                if (ModeToChangeTo == "AM") hexMe = "0400000007";
                                if (ModeToChangeTo == "DIG") hexMe = "0A00000007";
                                if (ModeToChangeTo == "RTTY") hexMe = "0A00000007";
                                if (ModeToChangeTo == "FM") hexMe = "0800000007";
                                if (ModeToChangeTo == "PKT") hexMe = "0C00000007";//page 127 Yaesu Official Command File.pdf
                                comPort.Write(StringFunctions.ConvertTwoCharacterPairsToHex(hexMe));
                                break;

                            case "Yaesu 757 GX II":
                            case "Yaesu 890":
                            case "Yaesu 900":
                            case "Yaesu 920":
                            case "Yaesu 920A":
                            case "Yaesu 990":
                            case "Yaesu 1000":
                            case "Yaesu 1000 D":
                            case "Yaesu 100D":
                                if (ModeToChangeTo == "CW") hexMe = "000000020C";
                                if (ModeToChangeTo == "CW-R") hexMe = "000000030C";
                                if (ModeToChangeTo == "LSB") hexMe = "000000000C";
                                if (ModeToChangeTo == "USB") hexMe = "000000010C";
                                if (ModeToChangeTo == "AM") hexMe = "000000040C";
                                if (ModeToChangeTo == "DIG") hexMe = ""; //no value                            
                                if (ModeToChangeTo == "RTTY") hexMe = "000000080C";
                                if (ModeToChangeTo == "FM") hexMe = "000000060C";
                                if (ModeToChangeTo == "PKT") hexMe = "0000000A0C";//page 127 Yaesu Official Command File.pdf
                                comPort.Write(StringFunctions.ConvertTwoCharacterPairsToHex(hexMe));
                                break;

                            case "Yaesu - Newer":
                            case "Yaesu - Newer 2":
                            case "Yaesu 891":
                            case "Yaesu 991":
                                // The first three characters of the mode query plus a digit, so
                                // with "MD0;" a CW request sends "MD03;".
                                if (ModeToChangeTo == "CW") hexMe = YaesuAssignVFOModeCommand().Substring(0,3)+ "3;";
                                if (ModeToChangeTo == "LSB") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "1;";
                                if (ModeToChangeTo == "USB") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "2;";
                                if (ModeToChangeTo == "FM") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "4;";
                                if (ModeToChangeTo == "AM") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "5;";
                                if (ModeToChangeTo == "RTTY") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "6;";
                                if (ModeToChangeTo == "CW-R") hexMe = YaesuAssignVFOModeCommand().Substring(0, 3) + "7;";
                                comPort.Write(hexMe);
                                break;
                                #endregion
                            }//end switch for rignames
                        ClearBuffer();
                        LoopingDataPause();
                        }//end if != none
                    //restart looping data
                    if (qfrequencyChange == 1)
                        {
                        aTimer.Enabled = true;
                        }
                    }//end if port is open
                }
            catch
                {
                if (qfrequencyChange == 1 && aTimer != null && comPort.IsOpen == true) aTimer.Enabled = true;
                }
            }

        //Using a VFO frequency and mode software will determine whether the mode being changed to is available on that VFO
        public static string DetermineMode(double qFrequencyChange, string ModeToChangeTo, bool returnSubSegment = false)
            {
            try
                {
                bool license_CW_HF = false;
                //Primary Mode Determination
                if (qFrequencyChange < 222)  //only need to check frequencies below VHF
                    {
                    if (FrequencyPrivilegeList.FrequencyprivilegeList.Count > 0)//lookup in contest settings if it's not there in settings yet
                        {
                        if (FrequencyPrivilegeList.FrequencyprivilegeList.Find(c => c.fldLicenseClass == "E" && c.fldModePhCwAll == "CW" && c.fldLowerLimit < qFrequencyChange && c.fldUpperLimit > qFrequencyChange) != null)
                            {
                            license_CW_HF = true;
                            ModeToChangeTo = "CW";
                            }
                        else if (FrequencyPrivilegeList.FrequencyprivilegeList.Find(c => c.fldLicenseClass == "E" && c.fldModePhCwAll == "PH" && c.fldLowerLimit < qFrequencyChange && c.fldUpperLimit > qFrequencyChange) != null)
                            {
                            license_CW_HF = true;
                            ModeToChangeTo = "USB";
                            }
                        }
                    }

                //for example, 3925 could have CW, USB, or LSB - we want to return a subsegment to know if we should try (but still not force) a mode change
                if (returnSubSegment == true)
                    {
                    if (FrequencyPrivilegeList.FrequencyprivilegeList.Count > 0)//lookup in contest settings if it's not there in settings yet
                        {
                        int position = FrequencyPrivilegeList.FrequencyprivilegeList.FindIndex(a => a.fldLicenseClass == "S" && a.fldLowerLimit <= qFrequencyChange && a.fldUpperLimit > qFrequencyChange);
                        if (position > -1)
                            {
                            return FrequencyPrivilegeList.FrequencyprivilegeList[position].fldModePhCwAll;
                            }
                        }
                    }

                //Default Mode if not already determined from the frequency privilege list           
                if (license_CW_HF == false)
                    {
                    // With no list match, 7.050 gives CW and 7.200 gives USB, which then becomes
                    // LSB. 14.250 stays USB. 5.3305 becomes LSB, then USB again. 1.840 gives "".
                    ModeToChangeTo = "USB";
                    if (qFrequencyChange >= 3.5000000 && qFrequencyChange <= 3.6000000) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 7 && qFrequencyChange <= 7.125) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 10.1 && qFrequencyChange <= 10.15) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 14 && qFrequencyChange <= 14.150) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 18.068 && qFrequencyChange <= 18.110) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 21.000 && qFrequencyChange <= 21.200) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 24.89 && qFrequencyChange <= 24.93) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 28.000 && qFrequencyChange <= 28.300) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 50 && qFrequencyChange <= 50.100) { ModeToChangeTo = "CW"; }
                    else if (qFrequencyChange >= 144 && qFrequencyChange <= 144.100) { ModeToChangeTo = "CW"; }
                    }            

                //no mode is forced in the 160 meter band
                if (qFrequencyChange >= 1.8 && qFrequencyChange <= 2)
                    {
                    ModeToChangeTo = "";
                    }

                //Use LSB instead of USB below 7.3 MHz
                if (ModeToChangeTo == "USB")
                    {
                    if (qFrequencyChange < 7.3001000)
                        {
                        ModeToChangeTo = "LSB";
                        }
                    }

                //5 MHz section should default to USB because that's what the FCC dictates
                if (qFrequencyChange >= 5.3000000 && qFrequencyChange <= 5.450000)
                    {
                    ModeToChangeTo = "USB";
                    }

                return ModeToChangeTo;
                }
            catch
                {
                return "";
                }
            }
                       

        /// <summary>
        /// Extra mode names for the current contest. PH_CWorDig returns a matching entry, compared
        /// without case, before applying its own groups.
        /// </summary>
        public static List<String> ContestSpecificModeList = new List<String>();
        #endregion

        #region Supporting Methods

        /// <summary>
        /// When ImmediatelySendCommand is off, this returns at once if no bytes are waiting.
        /// Nothing is read inside the loop, so once bytes are waiting it spins on the calling
        /// thread for the full 2 seconds.
        /// </summary>
        static void LoopingDataPause()
            {
            if (ImmediatelySendCommand == true) return;//don't pause

            double a = 2000;//note when delay was 9,significant number of settings did not get sent to Kenwood TS-590S
            Stopwatch stopWatch = new Stopwatch();//this pauses looping data allowing rig to catch up, stopwatch because thread.sleep lowering data rate

            stopWatch.Start();
            do
                {
                if (comPort.BytesToRead <= 0) break;//if nothing coming through then don't need to delay longer, exit out
                }
            while (stopWatch.ElapsedMilliseconds < a);
            stopWatch.Stop();

            return;
            }

        //remove crap from beginning of buffer
        public static void ClearBuffer()
            {
            // Discards bytes already received, so the next read holds only the reply to the next
            // command. Skipped for "Ten Tec Pegasus" and "Flex API", and errors are ignored.
            try
                {
                if (comPort != null)
                    {
                    if (comPort.IsOpen == true && RigName != "Ten Tec Pegasus" && RigName != "Flex API")
                        {
                        if (comPort.BytesToRead > 0)
                            {
                            buffer = comPort.ReadExisting();
                            buffer = "";
                            }
                        }
                    }
                }
            catch
                {
                //unable to clear buffer
                }
            }

        private static void GeneralDelay(int milliseconds)
            {
            Thread.Sleep(milliseconds);
            }

        /// <summary>
        /// Guards only the ToUpper call in PH_CWorDig.
        /// </summary>
        private static object lockThis = new object();

        /// <summary>
        /// Groups a mode after upper-casing it: "usb" and "" give PH, "CW-R" gives CW, and "RTTY"
        /// or any unknown name gives DIG. A contest-specific name wins over these groups and is
        /// returned with its listed spelling.
        /// </summary>
        public static string PH_CWorDig(string q)  //convert CW, CW-R, USB, LSB, SSB into PH or CW or DIG
            {
            try
                {
                lock (lockThis)
                    {
                    q = q.ToUpper();
                    }

                //Check ContestSpecific Modes
                if (ContestSpecificModeList.Count > 0)
                    {
                    for (int i = 0; i < ContestSpecificModeList.Count; i++)
                        {
                        if (q == ContestSpecificModeList[i].ToUpper())
                            {
                            return ContestSpecificModeList[i];
                            }
                        }//end for
                    }

                //Normal QSONDOUT Modes
                if (q == "SSB"
                    || q == "LSB"
                    || q == "USB"
                    || q == "FM"
                    || q == "AM"
                    || q == "PH"
                    || q == "SSTV"
                    || q == ""
                    )
                    {
                    return "PH";
                    }//end if q should be PH
                else if (q == "CW" || q == "CW-R")
                    {
                    return "CW";
                    }//end if CW or CW-R

                return "DIG";
                }
            catch
                {
                return "DIG";
                }
            }

        //LINK TO FENVIDEX API
        private static void RFIAPIN3FJPChangeFrequency(double qFreqChange)
            {
            try
                {
                // Forwards the change to the FENVIDEX API server, and any failure is ignored.
                N3FJPAPIClient.Send("<CMD><CHANGEFREQ><VALUE>" + qFreqChange.ToString() + "</VALUE></CMD>", false);
                return;
                }
            catch
                {
                return;
                }
            }
        

        //LINK TO FENVIDEX API
        private static void RFIAPIN3FJPChangeMode(string ModeToChangeTo)
            {
            try
                {
                N3FJPAPIClient.Send("<CMD><CHANGEMODE><VALUE>" + ModeToChangeTo + "</VALUE></CMD>", false);
                return;
                }
            catch
                {
                return;
                }
            }

        #endregion

        #region RigConnectionAndSettingsFunctions
        /// <summary>
        /// Key names must match SaveRigInterfaceSettings. A missing file, or one with at most one
        /// entry, changes nothing. A missing key gives "": strings become "", numbers 0 and flags
        /// false, because TryParse clears its out argument. Flags that start true, such as
        /// ImmediatelySendCommand, then become false. TransverterOffset falls back to "0".
        /// </summary>
        public static void LoadRigInterfaceSettings(string path)
            {
            if (ApplicationPath.FileExists(path) == false) return;

            UserPreferencesGeneric settings = new UserPreferencesGeneric();
            settings.LoadSettingsFile(path);
            if (settings.preferenceData.Length <= 1) return;//nothing saved in the file

            //com port settings
            comPortName = settings.GetUserPerferences("Comportname", "");
            int.TryParse(settings.GetUserPerferences("baudRate", ""), out baudRate);
            parity = settings.GetUserPerferences("parity", "");
            stopBits = settings.GetUserPerferences("stopBits", "");
            int.TryParse(settings.GetUserPerferences("dataBits", ""), out dataBits);
            powerOption = settings.GetUserPerferences("powerOption", "");

            //rig and polling settings
            RigName = settings.GetUserPerferences("RigName", "");
            int.TryParse(settings.GetUserPerferences("pollingRate", ""), out pollingRate);
            readFrequencyCommand = settings.GetUserPerferences("readFrequencyCommand", "");
            readModeCommand = settings.GetUserPerferences("readModeCommand", "");
            bool.TryParse(settings.GetUserPerferences("ReturnMode", ""), out ReturnMode);
            bool.TryParse(settings.GetUserPerferences("ReturnFrequency", ""), out ReturnFrequency);
            bool.TryParse(settings.GetUserPerferences("ModeFromFrequency", ""), out ModeFromFrequency);
            bool.TryParse(settings.GetUserPerferences("ConvertCommandToHex", ""), out ConvertCommandToHex);
            bool.TryParse(settings.GetUserPerferences("PollingRig", ""), out PollingRig);
            bool.TryParse(settings.GetUserPerferences("ChangeRigOnSoftwareMenuChange", ""), out ChangeRigWhenChangingBandFromSoftware);
            bool.TryParse(settings.GetUserPerferences("USBorLSB", ""), out ShowUSBorLSB);
            bool.TryParse(settings.GetUserPerferences("ImmediatelySendCommand", ""), out ImmediatelySendCommand);
            bool.TryParse(settings.GetUserPerferences("DontSendCWCommand", ""), out DontSendCWCommandIfAlreadyOnMode);
            bool.TryParse(settings.GetUserPerferences("DontChangeMode", ""), out DontSendModeCommandForFrequencyChange);

            //offsets and tuning behavior
            bool.TryParse(settings.GetUserPerferences("UseOffset", ""), out AddOffsetToFreqChange);
            double.TryParse(settings.GetUserPerferences("OffsetAmt", ""), out OffsetAmount);
            bool.TryParse(settings.GetUserPerferences("ModeByFreqReturnAllModes", ""), out ModeByFrequencyReturnAllModes);
            bool.TryParse(settings.GetUserPerferences("InvertKeyboardUpDown", ""), out InvertKeyboardUpDown);
            bool.TryParse(settings.GetUserPerferences("EnableCtrlKeyTuning", ""), out EnableCtrlKeyTuning);
            bool.TryParse(settings.GetUserPerferences("BlockBandOverlap", ""), out ProhibitBandOverlap);
            double.TryParse(settings.GetUserPerferences("TransverterOffset", "0"), out TransverterOffset);
            bool.TryParse(settings.GetUserPerferences("ClearOnTuneAwayEnabled", ""), out ClearOnTuneAwayEnabled);
            }

        /// <summary>
        /// Every value is written as text, with numbers in the current culture, matching the
        /// parsing in LoadRigInterfaceSettings.
        /// </summary>
        public static void SaveRigInterfaceSettings(string path)
            {
            UserPreferencesGeneric settings = new UserPreferencesGeneric();

            //com port settings
            settings.UpdateUserPreferences("Comportname", comPortName);
            settings.UpdateUserPreferences("baudRate", baudRate.ToString());
            settings.UpdateUserPreferences("parity", parity);
            settings.UpdateUserPreferences("stopBits", stopBits);
            settings.UpdateUserPreferences("dataBits", dataBits.ToString());
            settings.UpdateUserPreferences("powerOption", powerOption);

            //rig and polling settings
            settings.UpdateUserPreferences("RigName", RigName);
            settings.UpdateUserPreferences("pollingRate", pollingRate.ToString());
            settings.UpdateUserPreferences("readFrequencyCommand", readFrequencyCommand);
            settings.UpdateUserPreferences("readModeCommand", readModeCommand);
            settings.UpdateUserPreferences("ReturnMode", ReturnMode.ToString());
            settings.UpdateUserPreferences("ReturnFrequency", ReturnFrequency.ToString());
            settings.UpdateUserPreferences("ModeFromFrequency", ModeFromFrequency.ToString());
            settings.UpdateUserPreferences("ConvertCommandToHex", ConvertCommandToHex.ToString());
            settings.UpdateUserPreferences("PollingRig", PollingRig.ToString());
            settings.UpdateUserPreferences("ChangeRigOnSoftwareMenuChange", ChangeRigWhenChangingBandFromSoftware.ToString());
            settings.UpdateUserPreferences("USBorLSB", ShowUSBorLSB.ToString());
            settings.UpdateUserPreferences("ImmediatelySendCommand", ImmediatelySendCommand.ToString());
            settings.UpdateUserPreferences("DontSendCWCommand", DontSendCWCommandIfAlreadyOnMode.ToString());
            settings.UpdateUserPreferences("DontChangeMode", DontSendModeCommandForFrequencyChange.ToString());

            //offsets and tuning behavior
            settings.UpdateUserPreferences("UseOffset", AddOffsetToFreqChange.ToString());
            settings.UpdateUserPreferences("OffsetAmt", OffsetAmount.ToString());
            settings.UpdateUserPreferences("ModeByFreqReturnAllModes", ModeByFrequencyReturnAllModes.ToString());
            settings.UpdateUserPreferences("InvertKeyboardUpDown", InvertKeyboardUpDown.ToString());
            settings.UpdateUserPreferences("EnableCtrlKeyTuning", EnableCtrlKeyTuning.ToString());
            settings.UpdateUserPreferences("BlockBandOverlap", ProhibitBandOverlap.ToString());
            settings.UpdateUserPreferences("TransverterOffset", TransverterOffset.ToString());
            settings.UpdateUserPreferences("ClearOnTuneAwayEnabled", ClearOnTuneAwayEnabled.ToString());

            settings.SaveSettingsFile(path);
            }

        //Default connection settings for each supported rig type
        public static void LoadRigSettings()
            {
            // Each call appends every entry again, so calling it twice lists each rig twice. Hex
            // commands are stored as spaced pairs and flagged with ConvertToHex. In the "FE FE"
            // commands, the third pair is the rig address used in outgoing frames.
            RigList.Riglist.Add(new RigListSettings { RigName = "None", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Client API", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Elecraft", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Flex API", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "FlexRadio", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Icom", baudRate = 1200, dataBits = 8, parity = "None", readFrequencyCommand = "FE FE 64 E0 03 FD", readModeCommand = "FE FE 64 E0 04 FD", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Icom2", baudRate = 38400, dataBits = 8, parity = "None", readFrequencyCommand = "FE FE 00 E0 03 FD", readModeCommand = "FE FE 00 E0 04 FD", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Icom 735", baudRate = 1200, dataBits = 8, parity = "None", readFrequencyCommand = "FE FE 64 E0 03 FD", readModeCommand = "FE FE 64 E0 04 FD", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Kenwood", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Kenwood2", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "IF;", readModeCommand = "", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "FENVIDEX API", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Argonaut VI", baudRate = 56000, dataBits = 8, parity = "None", readFrequencyCommand = "?AF", readModeCommand = "?RMM", stopBits = "1", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Eagle", baudRate = 56000, dataBits = 8, parity = "None", readFrequencyCommand = "?AF", readModeCommand = "?RMM", stopBits = "1", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Fnt Pnl", baudRate = 56000, dataBits = 8, parity = "None", readFrequencyCommand = "3F 41 0D", readModeCommand = "3F 4D 0D", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Omni VI", baudRate = 1200, dataBits = 8, parity = "None", readFrequencyCommand = "FE FE 04 E0 03 FD", readModeCommand = "FE FE 04 E0 04 FD", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Omni VII", baudRate = 56000, dataBits = 8, parity = "None", readFrequencyCommand = "?A", readModeCommand = "?M", stopBits = "1", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Orion", baudRate = 56000, dataBits = 8, parity = "None", readFrequencyCommand = "?AF", readModeCommand = "?RMM", stopBits = "1", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Ten Tec Pegasus", baudRate = 1200, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "1", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu - Older", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 00 03", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 100D", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 757 GX II", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 00 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 890", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 891", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD0;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 900", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 920", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 920A", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 990", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 991", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD0;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 1000", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu 1000 D", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "00 00 00 02 10", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu - Newer", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD0;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Yaesu - Newer 2", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "FA;", readModeCommand = "MD0;", stopBits = "2", ConvertToHex = false });
            RigList.Riglist.Add(new RigListSettings { RigName = "Other", baudRate = 4800, dataBits = 8, parity = "None", readFrequencyCommand = "", readModeCommand = "", stopBits = "2", ConvertToHex = true });
            }

        public static void TestCommandFromRigInterfaceFormPollingRig()
            {            
            //This sub runs at Poll Rig button on RigInterface form  //hack fix to leave data stream mode            
            string command = "";
            
            StringFunctions.HexValuesSplitAndCreateCharacters(command);
            ClearBuffer();
            System.Windows.Forms.Application.DoEvents();
            comPort.Write(command);
            }

        //Toggle Rig Transmit and Receive
        public static void SetRigToTransmit(bool ignoreDelays = false)
            {
            // Does nothing unless PollingRig is set. It stops the timer, sets
            // TransmittingNowToggle and clears pending input. After 50 ms (no wait for "Flex API")
            // it writes the transmit command, then waits 500 ms before restarting the timer.
            // ignoreDelays skips the clearing and the 500 ms wait. Rig names without a case, such
            // as "Other", get no command but still pause. The timer also restarts after an error.
            try
                {                
                if (PollingRig == false) return;
                if (aTimer != null) aTimer.Stop();
                TransmittingNowToggle = true;

                if (ignoreDelays == false)
                    {
                    ClearBuffer();
                    }

                System.Windows.Forms.Application.DoEvents();
                if (RigName != "Flex API")
                    {
                    GeneralDelay(50);//give any tuning a chance
                    }

                string hexMe;
                switch (RigName)
                    {
                    case "Icom":
                    case "Icom2":
                    case "Icom 735":
                        // Takes the rig address from characters 6 and 7 of the query.
                        hexMe = "FE FE " + (readFrequencyCommand.Substring(6, 2)) + " E0 1C 00 01 FD";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        break;

                    case "FlexRadio":
                    case "Elecraft":
                    case "Kenwood":
                    case "Kenwood2":
                        hexMe = "TX;";
                        comPort.Write(hexMe);
                        break;

                    case "Flex API":
                        Flex.SetRigToTransmit();
                        break;

                    case "Ten Tec Orion":
                    case "Ten Tec Eagle":
                    case "Ten Tec Fnt Pnl":
                    case "Ten Tec Argonaut VI":
                    case "Ten Tec Omni VI":
                    case "Ten Tec Omni VII":
                        // The hex pairs are converted to characters before sending.
                        hexMe = "2A 54 4B 0D";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        break;

                    case "Yaesu - Older":
                    case "Yaesu 890":
                    case "Yaesu 900":
                    case "Yaesu 920":
                    case "Yaesu 920A":
                    case "Yaesu 990":
                    case "Yaesu 1000 D":
                    case "Yaesu 1000":
                    case "Yaesu 757 GX II":
                    case "Yaesu 100D":
                        hexMe = "00 00 00 01 0F";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        // The "Yaesu - Older" rig gets a second command 100 ms after the first.
                        if (RigName == "Yaesu - Older")
                            {
                            System.Windows.Forms.Application.DoEvents();
                            GeneralDelay(100);
                            hexMe = "00 00 00 00 08";
                            comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                            }
                        break;

                    case "Yaesu - Newer":
                    case "Yaesu - Newer 2":
                    case "Yaesu 891":
                    case "Yaesu 991":
                        hexMe = "TX1;";
                        comPort.Write(hexMe);
                        break;
                    }

                if (ignoreDelays == false)
                    {
                    GeneralDelay(500);
                    }

                if (aTimer != null) aTimer.Start();
                }
            catch
                {
                if (aTimer != null) aTimer.Start();
                }
            }
        /// <summary>
        /// Mirror of SetRigToTransmit with receive commands. It waits 150 ms before writing, for
        /// every rig including "Flex API", and clears TransmittingNowToggle.
        /// </summary>
        public static void SetRigToReceive(bool ignoreDelays = false)
            {
            try
                {
                if (PollingRig == false) return;
                if (aTimer != null) aTimer.Stop();
                TransmittingNowToggle = false;

                if (ignoreDelays == false)
                    {
                    ClearBuffer();
                    }

                System.Windows.Forms.Application.DoEvents();
                GeneralDelay(150);//give any tuning a chance

                string hexMe;
                switch (RigName)
                    {
                    case "Icom":
                    case "Icom2":
                    case "Icom 735":
                        hexMe = "FE FE " + (readFrequencyCommand.Substring(6, 2)) + " E0 1C 00 00 FD";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        break;

                    case "FlexRadio":
                    case "Elecraft":
                    case "Kenwood":
                    case "Kenwood2":
                        hexMe = "RX;";
                        comPort.Write(hexMe);
                        break;

                    case "Flex API":
                        Flex.SetRigToReceive();
                        break;

                    case "Ten Tec Orion":
                    case "Ten Tec Eagle":
                    case "Ten Tec Fnt Pnl":
                    case "Ten Tec Argonaut VI":
                    case "Ten Tec Omni VI":
                    case "Ten Tec Omni VII":
                        hexMe = "2A 54 55 0D";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        break;

                    case "Yaesu - Older":
                    case "Yaesu 890":
                    case "Yaesu 900":
                    case "Yaesu 920":
                    case "Yaesu 920A":
                    case "Yaesu 990":
                    case "Yaesu 1000 D":
                    case "Yaesu 1000":
                    case "Yaesu 757 GX II":
                    case "Yaesu 100D":
                        hexMe = "00 00 00 00 0F";
                        comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                        if (RigName == "Yaesu - Older")
                            {
                            System.Windows.Forms.Application.DoEvents();
                            GeneralDelay(100);
                            hexMe = "00 00 00 00 88";
                            comPort.Write(StringFunctions.HexValuesSplitAndCreateCharacters(hexMe));
                            }
                        break;

                    case "Yaesu - Newer":
                    case "Yaesu - Newer 2":
                    case "Yaesu 891":
                    case "Yaesu 991":
                        // The receive command reuses the TX command with a 0 argument.
                        hexMe = "TX0;";
                        comPort.Write(hexMe);
                        break;
                    }

                if (ignoreDelays == false)
                    {
                    GeneralDelay(500);
                    }

                if (aTimer != null) aTimer.Start();
                }
            catch //do nothing
                {
                if (aTimer != null) aTimer.Start();
                }
            }

        //Used when toggling rigs by hot key on the form - e.g Alt+X
        public static void SwapRigs(RigInterface rfi, Control bnd, Control mode, TextBox freq, Label bndl, Label model, Label freql,Label lblDialogue = null)
            {
            try
                {
                // Moves to the next of up to three rig setups. Display fields and cached values
                // are cleared, and the rig, CW and phone ports are all closed so the new setup can
                // open any of them. The rig file is loaded and opened unless RigName is "None".
                // The CW, Winkey and phone files follow, and the network is told which rig is
                // active. Errors show a message.
                string Rig = "";
                string CWPath = "";
                string PH = "";

                //toggling
                byte i = Variables.LastRigToggled;
                // Cycles 0, 1, 2, 0, skipping 2 when no third rig path is set. After index 1 with
                // no third rig, the next index is 0.
                i++;

                if (i > 2) i = 0;
                //skip Rig3 if it's not installed
                if (i == 2 && Variables.Rig3Path == "") i = 0;

                if (i == 0)
                    {
                    Rig = Variables.Rig1Path;
                    CWPath = Variables.CW1ConfigPath;
                    PH = Variables.PH1ConfigPath;
                    }
                if (i == 1)
                    {
                    Rig = Variables.Rig2Path;
                    CWPath = Variables.CW2ConfigPath;
                    PH = Variables.PH2ConfigPath;
                    }
                if (i == 2)
                    {
                    Rig = Variables.Rig3Path;
                    CWPath = Variables.CW3ConfigPath;
                    PH = Variables.PH3ConfigPath;
                    }

                // The index is saved before the file check, so the next press moves past a rig
                // whose file is missing.
                Variables.LastRigToggled = i;

                if (Rig.Length == 0 || ApplicationPath.FileExists(Rig) == false)
                    {
                    SystemSounds.Beep.Play();
                    if (lblDialogue != null) lblDialogue.Text = "Rig " + (Variables.LastRigToggled + 1).ToString() + " NOT FOUND!";
                    freql.Text = "Rig?";
                    return;
                    }

                bnd.Text = "";
                mode.Text = "";
                freq.Text = "";
                freql.Text = "";
                strFrequency = "";
                strMode = "";

                //Step 2: close port
                rfi.ClosePort();
                CW.ClosePort();
                PhoneWaves.ClosePort();
                System.Windows.Forms.Application.DoEvents();

                //Step 3: load new settings and open port
                LoadRigInterfaceSettings(Rig);
                if (lblDialogue != null) lblDialogue.Text = "Rig " + (Variables.LastRigToggled + 1).ToString() + " selected = "  + RigName + "     File Name = " + StringFunctions.GetFileNameFromFilePath(Rig);
                System.Windows.Forms.Application.DoEvents();

                if (RigName != "None")
                    {
                    rfi.OpenPort();
                    }

                if (CWPath.Length > 0)
                    {
                    CW.LoadCWSettings(CWPath);
                    CW.OnSettingsUpdated();
                    //LOAD WINKEY - CHECK FOR A WINKEY FILE WITH THE SAME NAME AS THE CWS FILE AND IF IT'S THERE LOAD THE WINKEY SETTINGS                            
                    string WinkeyPath = CWPath;

                    // With keying option 3, a ".wnk" file named like the ".cws" file is loaded if
                    // it exists: "contest.cws" looks for "contest.wnk".
                    if (CW.KeyingOption == 3 && WinkeyPath.Length > 4 && WinkeyPath.Substring(WinkeyPath.Length - 4, 4) == ".cws")
                        {
                        WinkeyPath = WinkeyPath.Substring(0, WinkeyPath.Length - 4) + ".wnk";
                        if (ApplicationPath.FileExists(WinkeyPath) == true)
                            {
                            Winkey.LoadWinkeySettings(WinkeyPath);
                            }
                        }
                    }

                if (PH.Length > 0)
                    {
                    PhoneWaves.LoadPhoneSettings(PH);
                    }

                N3FJPTCP.Send("<CMD><RIGSWAPEVENT><RIG>" + RigName + "</RIG><RIGINDEX>" + Variables.LastRigToggled.ToString() + "</RIGINDEX></CMD>");
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message);
                }
            }

        //TESTING FEATURE FOR NETWORK
        public static void SendRigAPICommand(string command, bool ConvertToHexIfNeeded)
            {
            //Sends command to gadget from ANOTHER PROGRAM (ANOTHER NETWORK NODE) 
            try
                {
                //FENVIDEX API communicates with other FENVIDEX programs over the network
                if (RigName == "FENVIDEX API")
                    {
                    // The FENVIDEX API passes the command to its server without any hex
                    // conversion.
                    N3FJPAPIClient.Send("<CMD><SENDRIGCOMMAND><VALUE>" + command + "</VALUE></CMD>", false);
                    return;
                    }

                // The serial path stops polling, resets both switches, waits out the 100 ms
                // spacing and discards pending input. It then writes the command (decoded from hex
                // pairs when asked), stamps the time and restarts polling. With the port closed,
                // nothing is sent.
                if (comPort.IsOpen == true)
                    {
                    //Reset Switches
                    aTimer.Enabled = false;
                    readWriteSwitch = 0;
                    FrequencyModeSwitch = 0;

                    //Keep loop going until process is complete
                    TimeSpan ts = DateTime.Now.Subtract(timeLastCommandSent);
                    // A busy wait: if the last command went out 40 ms ago, this spins for about 60
                    // ms on the calling thread.
                    while (ts.TotalMilliseconds < 100)
                        {
                        ts = DateTime.Now.Subtract(timeLastCommandSent);
                        }

                    //Execute Command                    
                    ClearBuffer();
                    System.Windows.Forms.Application.DoEvents();

                    //Convert to Hex if Needed
                    if (ConvertToHexIfNeeded == true)
                        {
                        command = StringFunctions.ConvertTwoCharacterPairsToHex(command);
                        }

                    comPort.Write(command);

                    //Remember the time of the command send                
                    timeLastCommandSent = DateTime.Now;

                    //Restart the loop
                    System.Windows.Forms.Application.DoEvents();
                    aTimer.Enabled = true;
                    }//end if com port is open
                }
            catch
                {
                //skip erroring on this procedure
                }
            }

        //Called by hotkeys to actually change the VFO frequency based on keystrokes
        public static void TuneVFOFromKeypress(string direction, bool FineTune = false)
            {
            try
                {
                if (RigInterface.PollingRig == true)//only active if polling rig field is checked on the 
                    {
                    // Steps are in Hz and depend on the mode group. Phone uses 500, 50 and 5000
                    // (150, 10 and 1000 fine); CW and digital use 250, 20 and 5000 (80, 5 and 1000
                    // fine). Left, Up and PageUp are negative. For example, Right in phone from
                    // 14.20000 MHz asks ChangeFrequency for 14.20050. An unknown direction gives a
                    // step of 0.
                    double NewFreq = 0;
                    bool isPh = false;

                    //Figure out if its PH or not
                    if (PH_CWorDig(Variables.currentMode) == "PH")
                        isPh = true;

                    //Determine Tuning Interval (in Hz)
                    if (isPh == true)
                        {
                        //PH tuning defaults                        
                        if (direction == "Right") { NewFreq = 500; if (FineTune == true) { NewFreq = 150; } }
                        if (direction == "Left") { NewFreq = -500; if (FineTune == true) { NewFreq = -150; } }

                        if (direction == "Down") { NewFreq = 50; if (FineTune == true) { NewFreq = 10; } }
                        if (direction == "Up") { NewFreq = -50; if (FineTune == true) { NewFreq = -10; } }

                        if (direction == "PageUp") { NewFreq = -5000; if (FineTune == true) { NewFreq = -1000; } }
                        if (direction == "Next") { NewFreq = 5000; if (FineTune == true) { NewFreq = 1000; } }
                        }
                    else
                        {
                        //CW or Digital tuning options                        
                        if (direction == "Right") { NewFreq = 250; if (FineTune == true) { NewFreq = 80; } }
                        if (direction == "Left") { NewFreq = -250; if (FineTune == true) { NewFreq = -80; } }

                        if (direction == "Down") { NewFreq = 20; if (FineTune == true) { NewFreq = 5; } }
                        if (direction == "Up") { NewFreq = -20; if (FineTune == true) { NewFreq = -5; } }

                        if (direction == "PageUp") { NewFreq = -5000; if (FineTune == true) { NewFreq = -1000; } }
                        if (direction == "Next") { NewFreq = 5000; if (FineTune == true) { NewFreq = 1000; } }
                        }

                    //Invert Keyboard Up and Down
                    if (RigInterface.InvertKeyboardUpDown == true)
                        {
                        if (direction == "Up" || direction == "Down")
                            {
                            // Only the Up and Down steps flip sign.
                            NewFreq *= -1;
                            }
                        }

                    NewFreq = NewFreq / 1000000;
                    RigInterface.ChangeFrequency(RigInterface.numFrequency + NewFreq);
                    }//end if polling rig
                }
            catch
                {
                //skip errors
                }
            }

        /// <summary>
        /// Returns true when another station in the network list reports qBand; this client's own
        /// entry is skipped by name. The loop runs over a ToArray copy, and an exception counts as
        /// no overlap.
        /// </summary>
        public static bool BandOverlapCheckNetwork(string qBand)
            {
            try
                {
                foreach (VariablesNetworkList nl in NetworkList.Networklist.ToArray())//check network status for band                    
                    {
                    if (NetworkBandAndChat.thisClientName != nl.fldStationName)
                        {
                        if (qBand == nl.fldBand)
                            {
                            return true;
                            }
                        }
                    }
                return false;
                }
            catch
                {
                return false;
                }
            }

        public static void DisplayBandOverlapMessage(string qfrequencyChange)
            {
            // Beeps and names the blocked band; ChangeFrequency returns after this without tuning.
            SystemSounds.Beep.Play();
            MessageBox.Show(BandSectionStateLookup.BandFromFrequency(qfrequencyChange.ToString()) + " meters is already in use!" + "\r\n\r\nClick Settings > Network to see the bands in use.\r\n\r\nClick Settings > Rig Interface if you wish to disable the overlap check.","Band Overlap Prohibited!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        #endregion

        #region YaesuFunctions and support
        
        /// <summary>
        /// The last exact "VS0;" or "VS1;" reply, which picks "FA;" or "FB;" as the frequency
        /// query.
        /// </summary>
        private static string YaesuLastVFODetected = "";
        /// <summary>
        /// Frequency queries sent to the known VFO since the last "VS;" check.
        /// </summary>
        private static byte YaesuLastVFOCheckCount = 0;

        /// <summary>
        /// Any query other than "VS;" is sent unchanged. With "VS;", once a VFO is known, two
        /// frequency queries go to that VFO and the third is "VS;" again. Counts 0 and 1 send "FA;"
        /// after "VS0;", and count 2 resets to 0 and sends "VS;".
        /// </summary>
        static string YaesuSendCommandActiveVFOorFreq()
                {
                string readCommand = readFrequencyCommand;

                if (readFrequencyCommand == "VS;")
                    {
                    if((YaesuLastVFOCheckCount < 2) && YaesuLastVFODetected != "")
                        {
                        readCommand = YaesuAssignVFOFrequencyCommand();
                        YaesuLastVFOCheckCount++;
                        }
                    else
                        {
                        YaesuLastVFOCheckCount = 0;
                        }
                    }
                return readCommand;
                }

        /// <summary>
        /// Returns true, after recording the VFO, only when the query is "VS;" and the whole reply
        /// is exactly "VS0;" or "VS1;". A reply with any extra characters is parsed as frequency
        /// data.
        /// </summary>
        private static bool YaesuReadCommandActiveVFOorFreq(string s)
            {
            if (readFrequencyCommand == "VS;")
                {              
                if (s == "VS0;" || s== "VS1;")
                    {
                    YaesuLastVFODetected = s;
                    return true;                
                    }  
                }

             return false;
            }

        //some rigs need frequency and mode commands other than for assigned VFO
        static string YaesuAssignVFOFrequencyCommand()
            {
            // Maps the last VFO reply to "FA;" or "FB;". With no VFO known yet, or a query other
            // than "VS;", the stored query is returned.
            string assignedCommand = readFrequencyCommand;

            if (readFrequencyCommand == "VS;")
                {
                if (YaesuLastVFODetected == "VS0;")
                    {
                    assignedCommand = "FA;";
                    }
                if (YaesuLastVFODetected == "VS1;")
                    {
                    assignedCommand = "FB;";
                    }
                }
            return assignedCommand;
            }

        /// <summary>
        /// The mode query is used as stored, whatever VFO is active.
        /// </summary>
        static string YaesuAssignVFOModeCommand()
            {
            return readModeCommand;
            }
        #endregion

        #region Clear on Tune Away
        /// <summary>
        /// Call sign and frequency captured when the call field last changed.
        /// </summary>
        static string CallForClearCheck = "";
        static double FrequencyForClearCheck = 0;
        public static bool ClearOnTuneAwayEnabled = false;

        /// <summary>
        /// A new call records the current frequency. While the call stays the same, moving more
        /// than 1 kHz in phone, or 400 Hz in other modes, sends a CLEAR action. A call entered at
        /// 14.02500 in CW is cleared at 14.02550, 500 Hz away, but not at 14.02530. Nothing happens
        /// while the feature is off or the call field is empty.
        /// </summary>
        static void ClearOnTuneAway()
            {
            try
                {
                //clearing function - if frequency changes by more than 1 kHz on phone (400 Hz otherwise) we clear and if we type a different Call we save the new starting frequency
                if (ClearOnTuneAwayEnabled == true)
                    {
                    if (CW.CallField.Length > 0)
                        {
                        if (CW.CallField != CallForClearCheck)
                            {
                            CallForClearCheck = CW.CallField;//current call
                            Double.TryParse(RigInterface.strFrequency, out FrequencyForClearCheck);//frequency when call was entered
                            }
                        else
                            {
                            double threshold = .001;//MHz
                            string cm = PH_CWorDig(Variables.currentMode);
                            if (cm != "PH")
                                {
                                threshold = .0004;
                                }

                            double newFrequency = 0;
                            Double.TryParse(RigInterface.strFrequency, out newFrequency);//current frequency

                            if (newFrequency < (FrequencyForClearCheck - threshold) ||
                                newFrequency > (FrequencyForClearCheck + threshold))
                                {
                                N3FJPTCP.FormAction("<CMD><ACTION><VALUE>CLEAR</VALUE></CMD>");
                                }
                            }//end else
                        }//end is there's a call
                    }//end if Settings > Rig Interface is selected
                }
            catch
                {
                }//skip error
            }
        #endregion
    }//end class
    }//end namespace
